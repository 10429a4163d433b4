using Cysharp.Threading.Tasks;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One clickable map balloon: a button that fades in and out and a label that floats up to show the
/// reward.
/// </summary>
public class MapEventBalloonController : MonoBehaviour
{
    [SerializeField] private CanvasGroup CanvasGroup_Label;
    [SerializeField] private TextMeshProUGUI Text_Label;
    [SerializeField] private CanvasGroup CanvasGroup_Button;
    [SerializeField] private Button button;

    private Vector3 labelLocalPosition;

    private void Start()
    {
        // The label's resting place, to which each reward label returns before it floats up.
        labelLocalPosition = Text_Label.transform.localPosition;
        // Both groups start hidden and ignore clicks until OpenBalloon runs.
        CanvasGroup_Label.alpha = 0;
        CanvasGroup_Button.alpha = 0;
        CanvasGroup_Label.blocksRaycasts = false;
        CanvasGroup_Button.blocksRaycasts = false;
    }

    public void SetButtonEvent(UnityAction action)
    {
        button.onClick.AddListener(action);
    }

    public async void OpenBalloon(float duration = 0.2f)
    {
        await CanvasGroup_Button.FadeIn(duration);

        // Clicks are enabled only after the fade-in has finished.
        CanvasGroup_Button.blocksRaycasts = true;
    }

    public async void CloseBalloon(float duration = 0.2f)
    {
        await CanvasGroup_Button.FadeOut(duration);

        // The button stays clickable until its fade-out ends; callers pass a duration of 0 to
        // close it at once.
        CanvasGroup_Button.blocksRaycasts = false;
    }

    public void SetText(string text)
    {
        Text_Label.text = text;
    }

    public async UniTask TimeoutBalloon(int duration = 3000)
    {
        OpenBalloon();
        await UniTask.Delay(duration);
        CloseBalloon();
    }

    public async UniTask TimeoutLabel(int duration = 3000, string text = "")
    {
        // アなんかないとちらつく
        await CanvasGroup_Label.FadeIn(0);
        SetText(text);
        // SetLink ties the tween to this object so it stops if the object is destroyed. Each call
        // moves the label up 0.2 from its resting place.
        Text_Label.transform.localPosition = labelLocalPosition;
        await Text_Label.transform.DOMoveY(Text_Label.transform.position.y + 0.2f, 0.3f).SetEase(Ease.Linear).SetLink(gameObject);
        await UniTask.Delay(duration);
        SetText("");
        await CanvasGroup_Label.FadeOut(0.2f);
    }
}
