// Stand-in for UniRx.Triggers: ObservableStateMachineTrigger (animator state enter/exit as streams) and UpdateAsObservable.
using System;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using UnityEngine;
using RxLinq = System.Reactive.Linq.Observable;

namespace UniRx.Triggers
{
    public class ObservableStateMachineTrigger : StateMachineBehaviour
    {
        private readonly Subject<OnStateInfo> stateEnter = new Subject<OnStateInfo>();
        private readonly Subject<OnStateInfo> stateExit = new Subject<OnStateInfo>();

        public class OnStateInfo
        {
            /// <summary>
            /// Only the state info is kept; UniRx's OnStateInfo also carries the Animator and the
            /// layer index, which the enter and exit overrides here drop.
            /// </summary>
            internal OnStateInfo(AnimatorStateInfo stateInfo)
            {
                StateInfo = stateInfo;
            }

            public AnimatorStateInfo StateInfo { get; }
        }

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            stateEnter.OnNext(new OnStateInfo(stateInfo));
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            stateExit.OnNext(new OnStateInfo(stateInfo));
        }

        public IObservable<OnStateInfo> OnStateEnterAsObservable()
        {
            return stateEnter;
        }

        public IObservable<OnStateInfo> OnStateExitAsObservable()
        {
            return stateExit;
        }
    }

    public static class ObservableTriggerExtensions
    {
        // Emits once a frame (in RxLoop) while the component's GameObject is active; completes when
        // the GameObject is destroyed.
        public static IObservable<Unit> UpdateAsObservable(this Component component)
        {
            GameObject gameObject = component.gameObject;
            return RxLinq.Create<Unit>(observer =>
            {
                if (gameObject == null)
                {
                    observer.OnCompleted();
                    return Disposable.Empty;
                }
                return RxLoop.EveryFrame(() =>
                {
                    if (gameObject == null)
                    {
                        observer.OnCompleted();
                        return false;
                    }
                    if (gameObject.activeInHierarchy)
                    {
                        observer.OnNext(default(Unit));
                    }
                    return true;
                });
            });
        }
    }
}
