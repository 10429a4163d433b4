// Stand-in for UniRx's UnityUIComponentExtensions: a Button's clicks as a stream.
using System;
using System.Reactive.Disposables;
using UnityEngine.Events;
using UnityEngine.UI;
using RxLinq = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class UnityUIComponentExtensions
    {
        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return RxLinq.Create<Unit>(observer =>
            {
                UnityAction call = () => observer.OnNext(default(Unit));
                button.onClick.AddListener(call);
                return Disposable.Create(() => button.onClick.RemoveListener(call));
            });
        }
    }
}
