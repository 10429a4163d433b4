// Stand-in for UniTask's player loop: the waits (Delay, DelayFrame, WaitUntil) are checked once a frame on the loop thread.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    internal static class UniTaskLoop
    {
        // Each check returns true when its wait is over.
        private static List<Func<bool>> checks = new List<Func<bool>>();

        internal static void Add(Func<bool> check)
        {
            checks.Add(check);
        }

        // Continuations of finished waits run here. Waits added while this runs are first checked in
        // the next frame.
        internal static void Tick()
        {
            List<Func<bool>> current = checks;
            checks = new List<Func<bool>>();
            List<Func<bool>> kept = new List<Func<bool>>();
            foreach (Func<bool> check in current)
            {
                bool done;
                try
                {
                    done = check();
                }
                catch (Exception e)
                {
                    // As in Unity's player loop: logged and dropped, the other waits go on.
                    Debug.LogError(e);
                    done = true;
                }
                if (!done)
                {
                    kept.Add(check);
                }
            }
            kept.AddRange(checks);
            checks = kept;
        }

        internal static void Reset()
        {
            checks = new List<Func<bool>>();
        }
    }
}
