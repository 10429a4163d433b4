/*
 * Plays a boss-round alert: the sprite fades in while a sound effect repeats, then it fades out
 * and is hidden. StartAnimation drives the whole sequence and completes only after the fade-out.
 */
using UnityEngine;
using DG.Tweening;
using Cysharp.Threading.Tasks;
using System.Threading;

public class BossAlertAnimation : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    Animator animator;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        SetEnabled(false);
    }

    public async UniTask StartAnimation(float fadeTime, int seCount)
    {
        SetEnabled(true);
        animator.SetTrigger(Constants.CBossAlertAnimation.Alert.ToString());

        // This fade-in is not awaited, so it runs alongside the sound loop.
        Fade(1, fadeTime);

        // The sound plays seCount times with one-second gaps and no wait after the last. For
        // example, with seCount 3 it plays at 0, 1 and 2 seconds; with 0 it skips straight to
        // Idle.
        for (int i = 0; i < seCount; i++)
        {
            SEController.BossRound();
            if (i >= seCount - 1) break;
            // Because ignoreTimeScale is false, the one-second gap scales with Time.timeScale.
            await UniTask.Delay(
                millisecondsDelay: 1000,
                ignoreTimeScale: false,
                PlayerLoopTiming.Update,
                cancellationToken: CancellationToken.None
                );
        }

        animator.SetTrigger(Constants.CBossAlertAnimation.Idle.ToString());
        await Fade(0, fadeTime);

        SetEnabled(false);
    }

    public async UniTask Fade(int endAlpha, float time)
    {
        await spriteRenderer.DOFade(endAlpha, time);
    }

    private void SetEnabled(bool enabled)
    {
        spriteRenderer.enabled = enabled;
    }
}
