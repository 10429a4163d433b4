// Stand-in for DOTween's Tween, Tweener, Sequence, callbacks and option enums: tweens that interpolate over virtual time.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        InQuint,
        InBack,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public enum PathMode
    {
        Full3D,
    }

    public enum PathType
    {
        Linear,
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
    }

    /// <summary>
    /// A tween on the loop. Time runs from 0 (delay first, then the loops); Goto places it at a time.
    /// </summary>
    public abstract class Tween
    {
        private const float Tolerance = 0.0001f;

        public TweenCallback onComplete;

        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;
        internal bool autoKill = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool isKilled;
        internal bool inSequence;
        internal bool started;
        internal float position;
        internal TweenCallback<int> onWaypointChange;
        // The object the tween changes; when it is destroyed the tween is killed, as DOTween's safe mode does.
        internal UnityEngine.Object target;

        private TaskCompletionSource<bool> completion;

        internal Tween()
        {
        }

        /// <summary>Delay plus all loops; infinite loops give infinity.</summary>
        internal float FullLength
        {
            get
            {
                if (duration <= 0f)
                {
                    return delay;
                }
                return loops < 0 ? float.PositiveInfinity : delay + duration * loops;
            }
        }

        /// <summary>Takes the start values (first time the tween leaves its delay).</summary>
        internal abstract void Begin();

        /// <summary>Sets the target to the eased progress of one loop (0 = start value, 1 = end value).</summary>
        internal abstract void Apply(float progress);

        /// <summary>Moves the tween to the given time (delay included); returns true at its end.</summary>
        internal bool Goto(float time)
        {
            if (time < delay)
            {
                return false;
            }
            if (!started)
            {
                started = true;
                Begin();
            }
            float t = time - delay;
            // Summed frame times fall a hair short of the exact end (60 x 1/60f < 1), hence the tolerance.
            bool done = duration <= 0f || (loops >= 0 && t >= duration * loops - Tolerance);
            int loop;
            float progress;
            if (done)
            {
                loop = Math.Max(loops, 1) - 1;
                progress = 1f;
            }
            else
            {
                loop = (int)(t / duration);
                progress = (t - loop * duration) / duration;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                progress = 1f - progress;
            }
            Apply(Eases.Evaluate(ease, progress));
            return done;
        }

        /// <summary>One frame of a top-level tween.</summary>
        internal void Advance(float deltaTime)
        {
            if (isKilled || isComplete || !isPlaying)
            {
                return;
            }
            if (target is not null && target == null)
            {
                Kill(false);
                return;
            }
            position += deltaTime;
            bool done = Goto(position);
            if (done && !isKilled)
            {
                Complete();
            }
        }

        /// <summary>Marks the tween complete, runs onComplete once and removes it if it auto-kills.</summary>
        internal void Complete()
        {
            isComplete = true;
            onComplete?.Invoke();
            completion?.TrySetResult(true);
            if (autoKill)
            {
                isKilled = true;
            }
        }

        internal void Kill(bool complete)
        {
            if (isKilled)
            {
                return;
            }
            if (complete && !isComplete)
            {
                if (loops < 0)
                {
                    // An infinite tween completes at the end of its first loop.
                    loops = 1;
                }
                position = FullLength;
                Goto(position);
                isComplete = true;
                onComplete?.Invoke();
            }
            isKilled = true;
            completion?.TrySetResult(true);
        }

        /// <summary>A task that ends when the tween completes or is killed; continuations stay on the loop.</summary>
        internal Task WaitForCompletion()
        {
            if (isKilled || isComplete)
            {
                return Task.CompletedTask;
            }
            if (completion == null)
            {
                completion = new TaskCompletionSource<bool>();
            }
            return completion.Task;
        }
    }

    /// <summary>
    /// A tween of one value: begin takes the start value, apply sets the value at a progress.
    /// </summary>
    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;

        internal Tweener()
        {
        }

        internal override void Begin()
        {
            begin();
        }

        internal override void Apply(float progress)
        {
            apply(progress);
        }
    }

    /// <summary>
    /// Tweens placed one after another (Append, AppendInterval); the sequence drives them.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> children = new List<Tween>();
        private readonly List<float> startTimes = new List<float>();

        internal Sequence()
        {
            // A sequence's own ease applies to its whole timeline; linear unless set.
            ease = Ease.Linear;
        }

        internal void Add(Tween tween)
        {
            tween.inSequence = true;
            children.Add(tween);
            startTimes.Add(duration);
            duration += tween.FullLength;
        }

        internal void AddInterval(float interval)
        {
            duration += Math.Max(0f, interval);
        }

        internal override void Begin()
        {
        }

        internal override void Apply(float progress)
        {
            float time = progress * duration;
            for (int i = 0; i < children.Count; i++)
            {
                if (startTimes[i] <= time && !isKilled)
                {
                    children[i].Goto(time - startTimes[i]);
                }
            }
        }
    }

    internal static class Eases
    {
        internal static float Evaluate(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.InSine:
                    return 1f - (float)Math.Cos(p * Math.PI / 2);
                case Ease.OutQuad:
                    return p * (2f - p);
                case Ease.InQuint:
                    return p * p * p * p * p;
                case Ease.InBack:
                    const float s = 1.70158f;
                    return p * p * ((s + 1f) * p - s);
                default:
                    return p;
            }
        }
    }
}
