/*
 * Animates a loading indicator. The child images are laid out in a row, and each bounces in an
 * endless loop, staggered by its index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingAnimPlayer : MonoBehaviour
{
    private const float DURATION = 1.5f;
    private Sequence sequence;

    private void Start()
    {
        var images = GetComponentsInChildren<Image>();
        for (var i = 0; i < images.Length; i++)
        {
            // Images are spaced 50 units apart around the middle, using integer halving. Five
            // images get x -100 to 100; four images get x -100 to 50.
            images[i].rectTransform.anchoredPosition = new Vector2((i - images.Length / 2) * 50f, 0f);

            // Each loop raises the image 30 units over 0.375 s, lowers it over 0.375 s, then
            // waits. Image i of n starts after 0.75 * i / n seconds. SetLink kills the sequence
            // along with the game object.
            sequence = DOTween.Sequence()
                .SetLoops(-1, LoopType.Restart)
                .SetDelay(DURATION * 0.5f * ((float)i / images.Length))
                .Append(images[i].rectTransform.DOAnchorPosY(30.0f, DURATION * 0.25f))
                .Append(images[i].rectTransform.DOAnchorPosY(0.0f, DURATION * 0.25f))
                .AppendInterval(DURATION * 0.5f * ((float)(images.Length - 1 - i) / images.Length))
                .SetAutoKill(true)
                .SetLink(gameObject);
            sequence.Play();
        }
    }

    private void OnDisable()
    {
        // Kill is attempted only while a DOTween instance exists.
        if (DOTween.instance != null)
        {
            sequence?.Kill();
        }
    }
}
