/*
 * Shows a sprite-based attack effect only while one triggered animation plays. Each call to
 * StartAnimation shows the sprite, fires the trigger, waits until the animator's layer 0 state
 * changes, then hides the sprite again.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;
using Dungeons;

public class AttackEffect : MonoBehaviour
{
    [SerializeField] private AnimConfig animConfig;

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
        // The configured AttackEffectTime is used as the animator's playback speed multiplier, not
        // as a duration.
        animator.speed = animConfig.AttackEffectTime;
    }

    public async UniTask StartAnimation(Constants.CAttackEffectAnimation triggerName)
    {
        SetEnabled(true);

        animator.SetTrigger(triggerName.ToString());

        // The trigger takes effect on the next animator update, so the hash is read a frame later
        // to capture the triggered state rather than the previous one.
        await UniTask.DelayFrame(1, PlayerLoopTiming.Update);

        var hash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
        // This only completes if the triggered state transitions away on its own.
        await UniTask.WaitUntil(() => animator.GetCurrentAnimatorStateInfo(0).fullPathHash != hash
                                , PlayerLoopTiming.Update
                                );

        SetEnabled(false);
    }

    public void SetEnabled(bool enabled)
    {
        spriteRenderer.enabled = enabled;
    }
}
