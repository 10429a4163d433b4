// Stand-in for DOTween's ShortcutExtensions: tweens of Transform position, scale, rotation, paths and jumps, and Material alpha.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Here snapping is ignored in every shortcut that takes it, unlike DOTween, where true
        /// rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Float(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, y, p.z);
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Float(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(x, p.y, p.z);
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenFactory.Float(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                target.localPosition = new Vector3(p.x, y, p.z);
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenFactory.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        /// <summary>Interpolates the Euler angles from the current ones to endValue.</summary>
        /// <summary>Fast turns each angle the shortest way to the end rotation; FastBeyond360 turns the whole angle given.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Any mode other than Fast tweens the Euler angles straight from the current ones to
            // endValue in this stub, unlike DOTween, where LocalAxisAdd and WorldAxisAdd treat
            // endValue as a rotation to add.
            Func<float, float, float> from = (start, end) => mode == RotateMode.Fast ? end + ((start - end) % 360f + 540f) % 360f - 180f : start;
            return TweenFactory.Vector(target, () => new Vector3(from(target.eulerAngles.x, endValue.x), from(target.eulerAngles.y, endValue.y), from(target.eulerAngles.z, endValue.z)),
                v => target.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return TweenFactory.Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, a);
            }, endValue, duration);
        }

        /// <summary>
        /// Moves in straight lines from the current position through the waypoints at even speed.
        /// OnWaypointChange gets the index of each waypoint as it is reached (0 at once when the tween
        /// starts on the first waypoint).
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            // pathType and pathMode are ignored in this stub, which always moves along straight
            // segments, unlike DOTween, where PathType.CatmullRom gives a curved path through the
            // waypoints.
            Tweener t = new Tweener();
            Vector3[] points = null;
            float[] reach = null;
            int lastWaypoint = -1;
            t.begin = () =>
            {
                points = new Vector3[path.Length + 1];
                points[0] = target.position;
                Array.Copy(path, 0, points, 1, path.Length);
                reach = new float[points.Length];
                for (int i = 1; i < points.Length; i++)
                {
                    reach[i] = reach[i - 1] + TweenFactory.Distance(points[i - 1], points[i]);
                }
            };
            t.apply = p =>
            {
                float total = reach[reach.Length - 1];
                float dist = p * total;
                if (p >= 1f)
                {
                    target.position = points[points.Length - 1];
                    dist = total;
                }
                else
                {
                    int seg = 1;
                    while (seg < points.Length - 1 && reach[seg] < dist)
                    {
                        seg++;
                    }
                    float length = reach[seg] - reach[seg - 1];
                    float f = length > 0f ? (dist - reach[seg - 1]) / length : 1f;
                    target.position = TweenFactory.Lerp(points[seg - 1], points[seg], f);
                }
                // Waypoint i of path is point i + 1.
                while (lastWaypoint + 1 < path.Length && reach[lastWaypoint + 2] <= dist && !t.isKilled)
                {
                    lastWaypoint++;
                    t.onWaypointChange?.Invoke(lastWaypoint);
                }
            };
            return TweenFactory.Start(t, target, duration);
        }

        /// <summary>A sequence that moves to endValue with numJumps arcs of height jumpPower.</summary>
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 start = default(Vector3);
            Tweener jump = new Tweener();
            jump.duration = duration;
            jump.ease = Ease.Linear;
            jump.target = target;
            jump.begin = () => start = target.localPosition;
            jump.apply = p =>
            {
                Vector3 v = TweenFactory.Lerp(start, endValue, p);
                float f = p * numJumps - (float)Math.Floor(p * numJumps);
                target.localPosition = new Vector3(v.x, v.y + jumpPower * 4f * f * (1f - f), v.z);
            };
            Sequence s = DOTween.Sequence();
            s.target = target;
            return s.Append(jump);
        }
    }

    /// <summary>Builds value tweeners: the start value is taken when the tween starts (after its delay).</summary>
    internal static class TweenFactory
    {
        internal static Tweener Start(Tweener t, UnityEngine.Object target, float duration)
        {
            t.target = target;
            t.duration = duration;
            TweenLoop.Add(t);
            return t;
        }

        internal static Tweener Float(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            Tweener t = new Tweener();
            float start = 0f;
            float end = 0f;
            t.begin = () =>
            {
                start = getter();
                end = t.isRelative ? start + endValue : endValue;
            };
            t.apply = p => setter(start + (end - start) * p);
            return Start(t, target, duration);
        }

        internal static Tweener Vector(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            Tweener t = new Tweener();
            Vector3 start = default(Vector3);
            Vector3 end = default(Vector3);
            t.begin = () =>
            {
                start = getter();
                end = t.isRelative ? new Vector3(start.x + endValue.x, start.y + endValue.y, start.z + endValue.z) : endValue;
            };
            t.apply = p => setter(Lerp(start, end, p));
            return Start(t, target, duration);
        }

        internal static Tweener ColorTo(UnityEngine.Object target, Func<Color> getter, Action<Color> setter, Color endValue, float duration)
        {
            Tweener t = new Tweener();
            Color start = default(Color);
            t.begin = () => start = getter();
            t.apply = p => setter(new Color(
                start.r + (endValue.r - start.r) * p,
                start.g + (endValue.g - start.g) * p,
                start.b + (endValue.b - start.b) * p,
                start.a + (endValue.a - start.a) * p));
            return Start(t, target, duration);
        }

        /// <summary>Unclamped, so eases that overshoot (InBack) go past the ends.</summary>
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return new Vector3(a.x + (b.x - a.x) * p, a.y + (b.y - a.y) * p, a.z + (b.z - a.z) * p);
        }

        internal static float Distance(Vector3 a, Vector3 b)
        {
            float x = b.x - a.x;
            float y = b.y - a.y;
            float z = b.z - a.z;
            return (float)Math.Sqrt(x * x + y * y + z * z);
        }
    }
}
