// Stand-in for UniTask's UniTask and UniTask<T>: awaitable structs over a completion source, whose waits run on the frame loop.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    /// <summary>
    /// Only Update exists in this stub, and every timing argument below is ignored; UniTask's enum
    /// names many player-loop points where a wait may run.
    /// </summary>
    public enum PlayerLoopTiming
    {
        Update
    }

    public struct AsyncUnit
    {
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        // null: already completed (default(UniTask)).
        private readonly UniTaskSource source;

        internal UniTask(UniTaskSource source)
        {
            this.source = source;
        }

        public Awaiter GetAwaiter()
        {
            return new Awaiter(source);
        }

        // Completes when game time has moved on by millisecondsDelay. The game only passes
        // CancellationToken.None, so the token is not watched; time scale is not modelled.
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update, CancellationToken cancellationToken = default(CancellationToken))
        {
            float due = Time.time + millisecondsDelay / 1000f;
            UniTaskSource waiting = new UniTaskSource();
            UniTaskLoop.Add(() =>
            {
                if (Time.time < due)
                {
                    return false;
                }
                waiting.TrySetResult();
                return true;
            });
            return new UniTask(waiting);
        }

        // Completes in the loop of the frame delayFrameCount frames after this one.
        public static UniTask DelayFrame(int delayFrameCount, PlayerLoopTiming delayTiming = PlayerLoopTiming.Update)
        {
            int frame = Time.frameCount + delayFrameCount;
            UniTaskSource waiting = new UniTaskSource();
            UniTaskLoop.Add(() =>
            {
                if (Time.frameCount < frame)
                {
                    return false;
                }
                waiting.TrySetResult();
                return true;
            });
            return new UniTask(waiting);
        }

        // Checks the predicate once a frame in the loop; completes on the first frame it is true.
        public static UniTask WaitUntil(Func<bool> predicate, PlayerLoopTiming timing = PlayerLoopTiming.Update)
        {
            UniTaskSource waiting = new UniTaskSource();
            UniTaskLoop.Add(() =>
            {
                bool done;
                try
                {
                    done = predicate();
                }
                catch (Exception e)
                {
                    waiting.TrySetException(e);
                    return true;
                }
                if (done)
                {
                    waiting.TrySetResult();
                }
                return done;
            });
            return new UniTask(waiting);
        }

        /// <summary>
        /// If a task throws, this stub still waits for all the rest and then faults with the first
        /// error; UniTask's WhenAll faults as soon as one task throws.
        /// </summary>
        public static UniTask WhenAll(params UniTask[] tasks)
        {
            UniTaskSource all = new UniTaskSource();
            int remaining = tasks.Length;
            Exception firstError = null;
            if (remaining == 0)
            {
                all.TrySetResult();
            }
            foreach (UniTask task in tasks)
            {
                Awaiter awaiter = task.GetAwaiter();
                awaiter.OnCompleted(() =>
                {
                    try
                    {
                        awaiter.GetResult();
                    }
                    catch (Exception e)
                    {
                        firstError = firstError ?? e;
                    }
                    remaining--;
                    if (remaining == 0)
                    {
                        if (firstError != null)
                        {
                            all.TrySetException(firstError);
                        }
                        else
                        {
                            all.TrySetResult();
                        }
                    }
                });
            }
            return new UniTask(all);
        }

        /// <summary>
        /// As in the non-generic overload, an error here waits for every task, unlike UniTask,
        /// which faults at the first.
        /// </summary>
        public static UniTask<T[]> WhenAll<T>(params UniTask<T>[] tasks)
        {
            UniTaskSource<T[]> all = new UniTaskSource<T[]>();
            T[] results = new T[tasks.Length];
            int remaining = tasks.Length;
            Exception firstError = null;
            if (remaining == 0)
            {
                all.TrySetResult(results);
            }
            for (int i = 0; i < tasks.Length; i++)
            {
                int index = i;
                UniTask<T>.Awaiter awaiter = tasks[i].GetAwaiter();
                awaiter.OnCompleted(() =>
                {
                    try
                    {
                        results[index] = awaiter.GetResult();
                    }
                    catch (Exception e)
                    {
                        firstError = firstError ?? e;
                    }
                    remaining--;
                    if (remaining == 0)
                    {
                        if (firstError != null)
                        {
                            all.TrySetException(firstError);
                        }
                        else
                        {
                            all.TrySetResult(results);
                        }
                    }
                });
            }
            return new UniTask<T[]>(all);
        }

        public UniTask<AsyncUnit> AsAsyncUnitUniTask()
        {
            UniTaskSource<AsyncUnit> result = new UniTaskSource<AsyncUnit>();
            Awaiter awaiter = GetAwaiter();
            awaiter.OnCompleted(() =>
            {
                try
                {
                    awaiter.GetResult();
                    result.TrySetResult(default(AsyncUnit));
                }
                catch (Exception e)
                {
                    result.TrySetException(e);
                }
            });
            return new UniTask<AsyncUnit>(result);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly UniTaskSource source;

            internal Awaiter(UniTaskSource source)
            {
                this.source = source;
            }

            public bool IsCompleted
            {
                get { return source == null || source.IsCompleted; }
            }

            public void GetResult()
            {
                source?.ThrowIfFaulted();
            }

            public void OnCompleted(Action continuation)
            {
                if (source == null)
                {
                    continuation();
                }
                else
                {
                    source.OnCompleted(continuation);
                }
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                OnCompleted(continuation);
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        // null: completed with default(T) (default(UniTask<T>)).
        private readonly UniTaskSource<T> source;

        internal UniTask(UniTaskSource<T> source)
        {
            this.source = source;
        }

        public Awaiter GetAwaiter()
        {
            return new Awaiter(source);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly UniTaskSource<T> source;

            internal Awaiter(UniTaskSource<T> source)
            {
                this.source = source;
            }

            public bool IsCompleted
            {
                get { return source == null || source.IsCompleted; }
            }

            public T GetResult()
            {
                if (source == null)
                {
                    return default(T);
                }
                source.ThrowIfFaulted();
                return source.Result;
            }

            public void OnCompleted(Action continuation)
            {
                if (source == null)
                {
                    continuation();
                }
                else
                {
                    source.OnCompleted(continuation);
                }
            }

            public void UnsafeOnCompleted(Action continuation)
            {
                OnCompleted(continuation);
            }
        }
    }
}
