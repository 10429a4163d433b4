// The stand-in engine's own driver (not a Unity API): the host (example/ and the tests) runs frames
// and game time with it, presses keys, says what is under the pointer, keeps prefab
// templates, sets the save folder, seeds Random and sees whether the game asked to quit. One thread,
// virtual time: a run repeats exactly.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>What EventSystem.RaycastAll reports as under the pointer.</summary>
        public static readonly List<GameObject> Hovered = new List<GameObject>();

        /// <summary>The loop's SynchronizationContext: async void methods resume here, on the loop.</summary>
        private static readonly LoopContext Context = new LoopContext();

        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            SceneManager.Update();
            foreach (var b in Lifecycle.Behaviours.ToList())
            {
                if (!b.started && !b.destroyed && b.isActiveAndEnabled && b.gameObject.Lives)
                {
                    b.started = true;
                    Lifecycle.Call(b, "Start");
                }
            }
            Input.BeginFrame();
            foreach (var b in Lifecycle.Behaviours.ToList())
            {
                if (b.started && !b.destroyed && b.isActiveAndEnabled && b.gameObject.Lives)
                {
                    Lifecycle.Call(b, "Update");
                }
            }
            Animator.TickAll();
            UniRx.RxLoop.Tick();
            Cysharp.Threading.Tasks.UniTaskLoop.Tick();
            DG.Tweening.TweenLoop.Tick(Time.deltaTime);
            Context.RunPending();
            Time.frameCount++;
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                Frame();
            }
        }

        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end)
            {
                Frame();
            }
        }

        /// <summary>Runs frames until the condition holds; false if it still does not after the time given.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 60)
        {
            float end = Time.time + maxSeconds;
            while (!condition())
            {
                if (Time.time >= end)
                {
                    return false;
                }
                Frame();
            }
            return true;
        }

        /// <summary>The key is down in the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        /// <summary>The left mouse button is down in the next frame.</summary>
        public static void Click() => Input.pressed.Add(KeyCode.Mouse0);

        public static void SetPersistentDataPath(string path)
        {
            System.IO.Directory.CreateDirectory(path);
            Application.persistentDataPath = path;
        }

        public static void Seed(int seed) => Random.rng = new System.Random(seed);

        /// <summary>The game called Application.Quit: the host ends its run.</summary>
        public static bool QuitAsked => Application.quitAsked;

        /// <summary>Keeps the object as a template outside the scene, as a prefab asset is.</summary>
        public static T MakePrefab<T>(T prefab) where T : Object
        {
            var go = GameObject.Of(prefab);
            foreach (var g in go.SelfAndDescendants())
            {
                g.isPrefab = true;
                GameObject.Live.Remove(g);
            }
            go.SetActiveSilently(true);
            return prefab;
        }

        /// <summary>Destroys every object and empties every queue: a fresh engine, for the next test.</summary>
        public static void Reset()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            foreach (var go in GameObject.Live.Where(g => g.transform.parent == null).ToList())
            {
                Object.Destroy(go);
            }
            GameObject.Live.Clear();
            Lifecycle.Behaviours.Clear();
            SceneManager.Reset();
            UniRx.RxLoop.Reset();
            Cysharp.Threading.Tasks.UniTaskLoop.Reset();
            DG.Tweening.TweenLoop.Reset();
            Lean.Pool.LeanPool.Reset();
            Context.Clear();
            Hovered.Clear();
            Input.pressed.Clear();
            Input.down.Clear();
            Time.frameCount = 0;
            Application.quitAsked = false;
            Seed(0);
        }

        private sealed class LoopContext : SynchronizationContext
        {
            private readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state)
            {
                lock (queue)
                {
                    queue.Enqueue((d, state));
                }
            }

            internal void RunPending()
            {
                while (true)
                {
                    (SendOrPostCallback d, object state) item;
                    lock (queue)
                    {
                        if (queue.Count == 0)
                        {
                            return;
                        }
                        item = queue.Dequeue();
                    }
                    item.d(item.state);
                }
            }

            internal void Clear()
            {
                lock (queue)
                {
                    queue.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Work that a library's loop step runs once a frame (UniRx's per-frame work, UniTask's waits):
    /// each step runs again next frame while it returns true; steps added while it runs start next
    /// frame; a step that throws is logged and dropped and the rest run, as in Unity's player loop.
    /// </summary>
    internal sealed class FrameQueue
    {
        private List<Func<bool>> steps = new List<Func<bool>>();

        internal void Add(Func<bool> step) => steps.Add(step);

        internal void Tick()
        {
            var current = steps;
            steps = new List<Func<bool>>();
            var kept = new List<Func<bool>>();
            foreach (var step in current)
            {
                bool again;
                try
                {
                    again = step();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    again = false;
                }
                if (again)
                {
                    kept.Add(step);
                }
            }
            kept.AddRange(steps);
            steps = kept;
        }

        internal void Clear() => steps = new List<Func<bool>>();
    }
}
