/*
 * Shows and hides a panel by fading its CanvasGroup, starting it invisible and click-through in
 * Start. OpenPanel turns raycast blocking on only after the fade-in finishes, OpenPanelNonBlock
 * keeps it off throughout, and ClosePanel turns it off once faded out.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// パネルの開け閉めを担当します。
/// 開ける際は、blocksRaycastsがtrueに戻ります。
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class PanelController : MonoBehaviour
{
    CanvasGroup canvasGroup;
    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }
    private void Start()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// パネルを開けます。
    /// </summary>
    /// <param name="duration"></param>
    public async void OpenPanel(float duration = 0.2f)
    {
        await canvasGroup.FadeIn(duration);
        // Setting this after the await keeps the panel from taking input while it is still fading
        // in.
        canvasGroup.blocksRaycasts = true;
    }    
    public async void OpenPanelNonBlock(float duration = 0.2f)
    {
        canvasGroup.blocksRaycasts = false;
        await canvasGroup.FadeIn(duration);
    }

    /// <summary>
    /// パネルを閉じます。
    /// </summary>
    /// <param name="duration"></param>
    public async void ClosePanel(float duration = 0.2f)
    {
        await canvasGroup.FadeOut(duration);
        canvasGroup.blocksRaycasts = false;
    }
}
