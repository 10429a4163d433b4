// Stand-in for UniRx's Observable operators: they hand on to System.Reactive, with time on the game-time scheduler and frames on RxLoop.
using System;
using System.Reactive.Disposables;
using UnityEngine;
using RxLinq = System.Reactive.Linq.Observable;

namespace UniRx
{
    public static class Observable
    {
        // Emits once in the next frame, then completes.
        public static IObservable<Unit> NextFrame()
        {
            return RxLinq.Create<Unit>(observer =>
            {
                bool stopped = false;
                RxLoop.AfterFrames(1, () =>
                {
                    if (!stopped)
                    {
                        observer.OnNext(default(Unit));
                        observer.OnCompleted();
                    }
                });
                return Disposable.Create(() => stopped = true);
            });
        }

        public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return RxLinq.Delay(source, dueTime, RxLoop.Scheduler);
        }

        // Hands on each value (and the completion) frameCount frames after it came.
        public static IObservable<T> DelayFrame<T>(this IObservable<T> source, int frameCount)
        {
            // A negative frameCount is accepted here; UniRx throws ArgumentOutOfRangeException.
            return RxLinq.Create<T>(observer =>
            {
                bool stopped = false;
                IDisposable subscription = source.Subscribe(
                    value => RxLoop.AfterFrames(frameCount, () =>
                    {
                        if (!stopped)
                        {
                            observer.OnNext(value);
                        }
                    }),
                    observer.OnError,
                    () => RxLoop.AfterFrames(frameCount, () =>
                    {
                        if (!stopped)
                        {
                            observer.OnCompleted();
                        }
                    }));
                return Disposable.Create(() =>
                {
                    stopped = true;
                    subscription.Dispose();
                });
            });
        }

        public static IObservable<T> First<T>(this IObservable<T> source)
        {
            return RxLinq.FirstAsync(source);
        }

        public static IObservable<T> Skip<T>(this IObservable<T> source, int count)
        {
            return RxLinq.Skip(source, count);
        }

        // Completes the stream when the target's GameObject is destroyed.
        public static IObservable<T> TakeUntilDestroy<T>(this IObservable<T> source, Component target)
        {
            GameObject gameObject = target.gameObject;
            IObservable<Unit> destroyed = RxLinq.Create<Unit>(observer =>
            {
                bool stopped = false;
                Action onDestroyed = () =>
                {
                    if (!stopped)
                    {
                        observer.OnNext(default(Unit));
                        observer.OnCompleted();
                    }
                };
                gameObject.OnDestroyed(onDestroyed);
                return Disposable.Create(() => stopped = true);
            });
            return RxLinq.TakeUntil(source, destroyed);
        }

        public static IObservable<T> Throttle<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return RxLinq.Throttle(source, dueTime, RxLoop.Scheduler);
        }

        // Hands on a value, then drops the values that come within dueTime of it (game time).
        public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return RxLinq.Create<T>(observer =>
            {
                bool gateOpen = true;
                SerialDisposable gateTimer = new SerialDisposable();
                IDisposable subscription = source.Subscribe(
                    value =>
                    {
                        if (!gateOpen)
                        {
                            return;
                        }
                        gateOpen = false;
                        gateTimer.Disposable = RxLoop.Scheduler.Schedule(0, dueTime, (scheduler, state) =>
                        {
                            gateOpen = true;
                            return Disposable.Empty;
                        });
                        observer.OnNext(value);
                    },
                    observer.OnError,
                    observer.OnCompleted);
                return new CompositeDisposable(subscription, gateTimer);
            });
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return RxLinq.Where(source, predicate);
        }

        public static IObservable<TR> CombineLatest<T1, T2, T3, T4, TR>(this IObservable<T1> source1, IObservable<T2> source2, IObservable<T3> source3, IObservable<T4> source4, Func<T1, T2, T3, T4, TR> resultSelector)
        {
            return RxLinq.CombineLatest(source1, source2, source3, source4, resultSelector);
        }
    }
}
