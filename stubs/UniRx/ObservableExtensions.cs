// Stand-in for UniRx's ObservableExtensions.Subscribe(Action<T>): hands on to System.Reactive's Subscribe.
using System;

namespace UniRx
{
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return System.ObservableExtensions.Subscribe(source, onNext);
        }
    }
}
