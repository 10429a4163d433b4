// Stand-in for DOTween's update loop: the engine loop calls Tick once a frame with the virtual delta time.
using System.Collections.Generic;

namespace DG.Tweening
{
    internal static class TweenLoop
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>New tweens play from the next Tick (autoplay).</summary>
        internal static void Add(Tween tween)
        {
            tweens.Add(tween);
        }

        internal static void Tick(float deltaTime)
        {
            // Callbacks may create or kill tweens, so a copy is walked; new tweens wait for the next frame.
            Tween[] current = tweens.ToArray();
            foreach (Tween tween in current)
            {
                if (!tween.inSequence)
                {
                    tween.Advance(deltaTime);
                }
            }
            tweens.RemoveAll(tween => tween.isKilled || tween.inSequence);
        }

        internal static void Reset()
        {
            tweens.Clear();
        }
    }
}
