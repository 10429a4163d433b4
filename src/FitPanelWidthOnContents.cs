/*
 * Sets this panel's width to the widest preferred width among its child layout groups, apart from
 * the first two found, and keeps height unchanged. Start collects those groups first, then waits
 * for the LanguageSetting singleton, then refits each time its language value changes; the
 * subscription lives as long as this game object.
 */
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Constants;
using Cysharp.Threading.Tasks;

public class FitPanelWidthOnContents : MonoBehaviour
{
    private RectTransform rectTransform;
    private LayoutGroup[] layoutGroups;
    private LanguageSetting languageSetting;

    void Awake()
    {
        this.rectTransform = GetComponent<RectTransform>();
    }

    private async void Start()
    {
        this.layoutGroups = await GetLayoutGroups();

        // The assignment yields the instance, whose Unity bool conversion stays false until it
        // exists.
        await UniTask.WaitUntil(() => this.languageSetting = SingletonMonoBehaviour<LanguageSetting>.Instance);
        // The change observer emits the current value first, so the panel is fitted once
        // immediately.
        languageSetting.RPCLanguage
            .ObserveEveryValueChanged(a => a.Value)
            .Subscribe(_ =>
            {
                FitWidthOnContents();
            })
            .AddTo(this.gameObject);
    }
    
    private async UniTask<LayoutGroup[]> GetLayoutGroups()
    {
        var layoutGroupsInChildren = GetComponentsInChildren<LayoutGroup>();
        await UniTask.WaitUntil(() => layoutGroupsInChildren is not null);
        // Fewer than two groups makes this length negative and throws.
        var result = new LayoutGroup[layoutGroupsInChildren.Length - 2]; // 親ゲームオブジェクトと、帯広げでそもそも幅計算が不要なものを除く
        Array.Copy(layoutGroupsInChildren, 2, result, 0, result.Length);
        return result;
    }

    private void FitWidthOnContents()
    {
        SetWidth(GetMaxPanelWidth(layoutGroups));
    }

    private float GetMaxPanelWidth(LayoutGroup[] layoutGroups)
    {
        // An empty array leaves the width at 0; widths 120, 300, 250 give 300.
        var maxWidth = 0f;
        Array.ForEach(layoutGroups, layoutGroup =>
        {
            if (maxWidth < layoutGroup.preferredWidth)
            {
                maxWidth = layoutGroup.preferredWidth;
            }
        });
        return maxWidth;
    }

    private void SetWidth(float width)
    {
        rectTransform.sizeDelta = new Vector2(width, rectTransform.rect.height);
    }
}
