// Stand-in for the DOTween package (DG.Tweening): tweens really move their value, linearly, frame by frame in
// scaled time, with loops, pause, autokill, play forward/backwards and sequences. Not DOTween's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Tweens add themselves to DOTween.tweens when made; DOTween.Step moves each free-standing one
    /// by the frame's scaled time, Goto turns that position into a loop number and a fraction, and
    /// a Sequence hands its own position on to the tweens it holds, each offset by its start.
    /// </summary>
    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal Component target;
        internal float duration, position;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = true, playing = true, backwards, started, killed;
        internal bool nested;
        internal float Total => duration * loops;

        internal virtual void Begin() => started = true;
        internal abstract void Apply(float fraction);

        internal void Goto(float p)
        {
            position = Math.Clamp(p, 0, Total);
            if (duration <= 0) { Apply(1); return; }
            int loop = Math.Min((int)(position / duration), loops - 1);
            float fraction = (position - loop * duration) / duration;
            Apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - fraction : fraction);
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;
        internal Tweener(Component target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }
        internal override void Begin() { base.Begin(); begin(); }
        internal override void Apply(float fraction) => apply(fraction);
    }

    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float start)> items = new List<(Tween, float)>();
        internal Sequence() => DOTween.tweens.Add(this);

        public Sequence Append(Tween t)
        {
            t.nested = true;
            items.Add((t, duration));
            duration += t.Total;
            return this;
        }
        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }
        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].tween, items[i].start + interval);
            duration += interval;
            return this;
        }
        internal override void Apply(float fraction)
        {
            float p = fraction * duration;
            foreach (var (t, start) in items)
            {
                if (t.killed || (!ReferenceEquals(t.target, null) && t.target == null)) continue;
                if (!t.started && p >= start) t.Begin();
                if (t.started) t.Goto(p - start);
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => new Sequence();

        internal static void Step(float dt)
        {
            foreach (var t in tweens.ToList())
            {
                if (t.nested || t.killed || !t.playing) continue;
                if (!ReferenceEquals(t.target, null) && t.target == null) { Kill(t); continue; }
                if (!t.started) t.Begin();
                t.Goto(t.position + (t.backwards ? -dt : dt));
                if (t.backwards ? t.position <= 0 : t.position >= t.Total)
                {
                    t.playing = false;
                    if (t.autoKill && !t.backwards) Kill(t);
                }
            }
            tweens.RemoveAll(t => t.killed || t.nested);
        }

        static void Kill(Tween t) => t.killed = true;

        internal static void Reset() => tweens.Clear();

        internal static int Play(Component target, bool backwards, bool restart)
        {
            var found = tweens.Where(t => !t.killed && !t.nested && ReferenceEquals(t.target, target)).ToList();
            foreach (var t in found)
            {
                if (!t.started) t.Begin();
                if (restart) t.Goto(0);
                t.backwards = backwards;
                t.playing = true;
            }
            return found.Count;
        }
    }

    public static class TweenExtensions
    {
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        /// <summary>
        /// A loops value of -1 means infinite loops in DOTween, but this stub has no such case and
        /// multiplies it into Total as it stands.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }

        public static int DOPlayForward(this Component target) => DOTween.Play(target, false, false);
        public static int DOPlayBackwards(this Component target) => DOTween.Play(target, true, false);
        public static int DORestart(this Component target) => DOTween.Play(target, false, true);

        /// <summary>
        /// DOTween rounds the tweened values to whole numbers when snapping is true, but this stub
        /// ignores the snapping argument in every shortcut that takes it.
        /// </summary>
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.anchoredPosition.y,
                f => target.anchoredPosition = new Vector2(target.anchoredPosition.x, from + (endValue - from) * f));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.localPosition.x, f =>
            {
                var p = target.localPosition;
                target.localPosition = new Vector3(from + (endValue - from) * f, p.y, p.z);
            });
        }

        // Blendable: adds its own change each frame, so it stacks with other moves of the same transform.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 applied = Vector3.zero;
            return new Tweener(target, duration, () => applied = Vector3.zero, f =>
            {
                var now = byValue * f;
                target.localPosition = target.localPosition + (now - applied);
                applied = now;
            });
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0;
            return new Tweener(target, duration, () => from = target.color.a, f =>
            {
                var c = target.color;
                target.color = new Color(c.r, c.g, c.b, from + (endValue - from) * f);
            });
        }
    }
}
