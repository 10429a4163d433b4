/*
 * Fades a save-data panel's canvas group in or out over 0.2 seconds, starting hidden and not
 * catching clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Cysharp.Threading.Tasks;

[RequireComponent(typeof(CanvasGroup))]
public class SaveDataPanel : MonoBehaviour
{
    private CanvasGroup canvasGroup;

    private void Start()
    {
        this.canvasGroup = GetComponent<CanvasGroup>();

        this.canvasGroup.alpha = 0.0f;
        this.canvasGroup.blocksRaycasts = false;
    }

    public async void OpenPanel()
    {
        await canvasGroup.FadeIn(0.2f);
        // Raycasts turn on only after the fade-in ends, so clicks pass through while the panel
        // appears.
        this.canvasGroup.blocksRaycasts = true;
    }

    public async void ClosePanel()
    {
        await canvasGroup.FadeOut(0.2f);
        this.canvasGroup.blocksRaycasts = false;
    }
}
