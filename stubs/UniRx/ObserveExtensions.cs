// Stand-in for UniRx's ObserveEveryValueChanged: polls a value once a frame in RxLoop and reports it when it changes.
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using RxLinq = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class ObserveExtensions
    {
        // Emits the current value at once, then each frame the value differs; completes when the
        // source is a UnityEngine.Object that has been destroyed.
        public static IObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector)
            where TSource : class
        {
            return RxLinq.Create<TProperty>(observer =>
            {
                if (IsDestroyed(source))
                {
                    observer.OnCompleted();
                    return Disposable.Empty;
                }
                TProperty current = propertySelector(source);
                observer.OnNext(current);
                return RxLoop.EveryFrame(() =>
                {
                    if (IsDestroyed(source))
                    {
                        observer.OnCompleted();
                        return false;
                    }
                    TProperty next = propertySelector(source);
                    if (!EqualityComparer<TProperty>.Default.Equals(current, next))
                    {
                        current = next;
                        observer.OnNext(next);
                    }
                    return true;
                });
            });
        }

        private static bool IsDestroyed(object source)
        {
            UnityEngine.Object unityObject = source as UnityEngine.Object;
            return unityObject is not null && unityObject == null;
        }
    }
}
