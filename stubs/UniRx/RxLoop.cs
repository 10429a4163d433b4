// Stand-in for UniRx's main-thread dispatcher and scheduler: per-frame work and time operators driven by the frame loop.
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using UnityEngine;

namespace UniRx
{
    internal static class RxLoop
    {
        private static readonly FrameQueue frameWork = new FrameQueue();

        // Delay, Throttle and ThrottleFirst run on this clock of game time.
        internal static readonly GameTimeScheduler Scheduler = new GameTimeScheduler();

        // Runs step once in each frame's Tick, from the next Tick on, until it returns false or the
        // returned handle is disposed.
        internal static IDisposable EveryFrame(Func<bool> step)
        {
            FrameWork work = new FrameWork(step);
            frameWork.Add(() => !work.Disposed && work.Step() && !work.Disposed);
            return work;
        }

        // Runs action in the Tick of the frame frameCount frames after this one.
        internal static void AfterFrames(int frameCount, Action action)
        {
            int frame = Time.frameCount + frameCount;
            EveryFrame(() =>
            {
                if (Time.frameCount < frame)
                {
                    return true;
                }
                action();
                return false;
            });
        }

        internal static void Tick()
        {
            Scheduler.RunDue();
            frameWork.Tick();
        }

        internal static void Reset()
        {
            frameWork.Clear();
            Scheduler.Clear();
        }

        private sealed class FrameWork : IDisposable
        {
            internal FrameWork(Func<bool> step)
            {
                Step = step;
            }

            internal Func<bool> Step { get; }

            internal bool Disposed { get; private set; }

            public void Dispose()
            {
                Disposed = true;
            }
        }
    }

    // A System.Reactive scheduler whose clock is UnityEngine.Time.time; due actions run in RxLoop.Tick.
    internal sealed class GameTimeScheduler : IScheduler
    {
        private static readonly DateTimeOffset Origin = new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero);

        private readonly List<Item> queue = new List<Item>();
        private long nextOrder;

        public DateTimeOffset Now
        {
            get { return Origin + TimeSpan.FromSeconds(Time.time); }
        }

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, TimeSpan.Zero, action);
        }

        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            double due = Time.time + Math.Max(0.0, dueTime.TotalSeconds);
            Item item = new Item(due, nextOrder++, () => action(this, state));
            queue.Add(item);
            return item;
        }

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, dueTime - Now, action);
        }

        // Runs every action due by now, earliest first (in scheduling order when due together),
        // including those that come due while this runs.
        internal void RunDue()
        {
            while (true)
            {
                Item next = null;
                foreach (Item item in queue)
                {
                    if (item.Due <= Time.time && (next == null || item.Due < next.Due || (item.Due == next.Due && item.Order < next.Order)))
                    {
                        next = item;
                    }
                }
                if (next == null)
                {
                    return;
                }
                queue.Remove(next);
                try
                {
                    next.Run();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
        }

        internal void Clear()
        {
            queue.Clear();
        }

        private sealed class Item : IDisposable
        {
            private readonly Func<IDisposable> action;
            private IDisposable result;
            private bool cancelled;

            internal Item(double due, long order, Func<IDisposable> action)
            {
                Due = due;
                Order = order;
                this.action = action;
            }

            internal double Due { get; }

            internal long Order { get; }

            internal void Run()
            {
                if (!cancelled)
                {
                    result = action();
                }
            }

            public void Dispose()
            {
                cancelled = true;
                result?.Dispose();
            }
        }
    }
}
