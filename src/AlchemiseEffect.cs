/*
 * Plays an alchemy animation for one rarity at a given position and lets callers await its end.
 * Start hides the image, sets the animator speed from config and subscribes to the animator's
 * state-machine trigger. Entering any of the five rarity states shows the image, and leaving one
 * sets isAlchemised and hides the image again. StartAnimationAsync clears that flag, fires the
 * trigger and polls until the exit handler sets it. Its wait can only finish once Start's
 * subscriptions exist.
 */
using System;
using UnityEngine;
using Cysharp.Threading.Tasks;
using UniRx.Triggers;
using UniRx;
using UnityEngine.UI;

public class AlchemiseEffect : MonoBehaviour
{
    private Image Image_Effect;
    private Animator animator;
    /// <summary>
    /// Set only by the state-exit handler and cleared at the start of each StartAnimationAsync
    /// call; the awaited wait polls it.
    /// </summary>
    private bool isAlchemised;
    private void Awake()
    {
        Image_Effect = GetComponent<Image>();
        animator = GetComponent<Animator>();
    }
    
    private void Start()
    {
        SetEnabled(false);
        animator.speed = LoadCSVUtils.LoadCommonConfig().AlhecmiseEffectSpeed;

        ObservableStateMachineTrigger trigger = animator.GetBehaviour<ObservableStateMachineTrigger>();

        trigger
            .OnStateEnterAsObservable()
            .Subscribe(onStateInfo =>
            {
                AnimatorStateInfo stateInfo = onStateInfo.StateInfo;
                // A state matches when its name is "Base Layer." plus the enum member name, so
                // animator state names must equal those member names; the exit handler below
                // checks the same set.
                if (stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityS.ToString()) 
                    || stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityA.ToString())
                    || stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityB.ToString())
                    || stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityC.ToString())
                    || stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityD.ToString()))
                {
                    SetEnabled(true);
                }
            })
            .AddTo(this);
        trigger
            .OnStateExitAsObservable()
            .Subscribe(onStateInfo =>
            {
                AnimatorStateInfo stateInfo = onStateInfo.StateInfo;
                if (stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityS.ToString()) 
                    || stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityA.ToString()) 
                    || stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityB.ToString()) 
                    || stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityC.ToString()) 
                    || stateInfo.IsName("Base Layer." + Constants.CAlchemiseEffectAnimation.RarityD.ToString()))
                {
                    isAlchemised = true;
                    SetEnabled(false);
                }
            })
            .AddTo(this);
    }

    public async UniTask StartAnimationAsync(Transform startTransform, Constants.CAlchemiseEffectAnimation cAlchemiseEffectAnimation)
    {
        // Cleared before firing the trigger so a flag left true by the previous run cannot end
        // this wait at once.
        isAlchemised = false;
        // Only x and y are copied; assigning a Vector2 to position sets z to 0.
        transform.position = new Vector2(startTransform.position.x, startTransform.position.y);
        animator.SetTrigger(cAlchemiseEffectAnimation.ToString());
        await UniTask.WaitUntil(() => isAlchemised);
    }

    private void SetEnabled(bool enabled)
    {
        Image_Effect.enabled = enabled;
    }
}
