// Stand-in for UniTask's player loop: the waits (Delay, DelayFrame, WaitUntil) are checked once a frame on the loop thread.
using System;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    internal static class UniTaskLoop
    {
        // Each check returns true when its wait is over; continuations of finished waits run in Tick.
        private static readonly FrameQueue checks = new FrameQueue();

        internal static void Add(Func<bool> check)
        {
            checks.Add(() => !check());
        }

        internal static void Tick()
        {
            checks.Tick();
        }

        internal static void Reset()
        {
            checks.Clear();
        }
    }
}
