/*
 * Costume picker that starts hidden and becomes visible only when the DLCManager singleton's DLC
 * flag is true. Its two public handlers play the apply sound, tween the selection marker to the
 * chosen costume's slot and store costume index 0 for the original or 1 for the DLC costume.
 * Visibility is driven entirely through the CanvasGroup.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class DLCSelect : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    /// <summary>
    /// 選択されたキャラ
    /// </summary>
    [SerializeField] private GameObject charaSelect;

    /// <summary>
    /// 初期衣装のポジション
    /// </summary>
    [SerializeField] private GameObject original;

    /// <summary>
    /// DLC衣装のポジション
    /// </summary>
    [SerializeField] private GameObject dlc;

    void Start()
    {
        // The CanvasGroup must be cached before SetDisplay, which uses it.
        canvasGroup = GetComponent<CanvasGroup>();
        SetDisplay(false);
        DLCSelectDisplay();
    }

    /// <summary>
    /// DLCセレクト画面の表示非表示
    /// </summary>
    private void DLCSelectDisplay()
    {
        if (SingletonMonoBehaviour<DLCManager>.Instance.DLC_2222230)
        {
            SetDisplay(true);
        }
    }


    public void CaroOriginalCostume()
    {
        SEController.ClickApplyButton();
        // DOTween moves the marker to the original slot's local position over 0.6 seconds.
        charaSelect.transform.DOLocalMove(original.transform.localPosition, 0.6f);
        SingletonMonoBehaviour<DLCManager>.Instance.SetCaroCostume(0);
    }

    public void CaroDLCCostume()
    {
        SEController.ClickApplyButton();
        charaSelect.transform.DOLocalMove(dlc.transform.localPosition, 0.6f);
        SingletonMonoBehaviour<DLCManager>.Instance.SetCaroCostume(1);
    }

    private void SetDisplay(bool isDisplay)
    {
        // Convert.ToSingle maps true to 1 and false to 0, so the panel is either fully opaque or
        // fully transparent.
        canvasGroup.alpha = Convert.ToSingle(isDisplay);
        canvasGroup.interactable = isDisplay;
        // Turning off raycast blocking as well keeps a hidden panel from catching clicks.
        canvasGroup.blocksRaycasts = isDisplay;
    }
}
