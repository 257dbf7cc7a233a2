// Stand-in for the tween library (namespace DG.Tweening), written from the calls the game makes: tweens and
// sequences that really change their targets over time, with eases, delays, loops and control by tween,
// by target and for all. The engine stand-in updates them once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutQuad, OutSine, InCirc, InBack, OutBack, InElastic, InBounce, OutBounce }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, delayElapsed, position;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal float amplitude = 1.70158f, period;
        internal bool playing = true, killed, nested, begun, autoKill = true;

        /// <summary>Moves to a time within one loop; false when a target has been destroyed.</summary>
        internal abstract bool Goto(float time);
        internal virtual void Rewind() => Goto(0);

        internal float Eased(float t)
        {
            const float c1 = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
                case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
                case Ease.InBack: return (amplitude + 1) * t * t * t - amplitude * t * t;
                case Ease.OutBack: return 1 + (amplitude + 1) * (float)Math.Pow(t - 1, 3) + amplitude * (float)Math.Pow(t - 1, 2);
                case Ease.InElastic:
                    if (t <= 0 || t >= 1) return t;
                    float p = period > 0 ? period : 0.3f, a = amplitude == c1 ? 1 : Math.Max(amplitude, 1);
                    float s = p / (2 * Mathf.PI) * (float)Math.Asin(1 / a);
                    return -(a * (float)Math.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1 - s) * 2 * Mathf.PI / p));
                case Ease.InBounce: return 1 - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        static float Bounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) return n * (t -= 1.5f / d) * t + 0.75f;
            if (t < 2.5 / d) return n * (t -= 2.25f / d) * t + 0.9375f;
            return n * (t -= 2.625f / d) * t + 0.984375f;
        }

        internal void Step(float dt)
        {
            if (killed || !playing) return;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            position += dt;
            while (!killed)
            {
                if (position < duration) { Check(Goto(position)); return; }
                Check(Goto(duration));
                if (killed) return;
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops || duration <= 0) { if (autoKill) killed = true; else playing = false; return; }
                position -= duration;
                Rewind();
            }
        }

        void Check(bool alive)
        {
            if (!alive) killed = true;
        }
    }

    public sealed class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;

        internal Tweener(object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            this.apply = apply;
        }

        internal override bool Goto(float time)
        {
            if (target is UnityEngine.Object o && o == null) return false;
            if (!begun) { begun = true; begin(); }
            apply(Eased(duration <= 0 ? 1 : Math.Min(time / duration, 1)));
            return true;
        }
    }

    public sealed class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }

        readonly List<Item> items = new List<Item>();
        float lastAt;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t, TweenCallback callback)
        {
            if (t != null)
            {
                t.nested = true;
                DOTween.tweens.Remove(t);
                duration = Math.Max(duration, at + t.delay + t.duration);
            }
            items.Add(new Item { at = at, tween = t, callback = callback });
            lastAt = at;
        }

        internal float End => duration;
        internal float LastAt => lastAt;

        internal override bool Goto(float time)
        {
            begun = true;
            float t = duration <= 0 ? time : Eased(Math.Min(time / duration, 1)) * duration;
            foreach (Item item in items.ToList())
            {
                if (killed) return true;
                if (item.callback != null)
                {
                    if (!item.fired && t >= item.at) { item.fired = true; item.callback(); }
                    continue;
                }
                // Nested tweens play one pass here and their loops are not applied, unlike the
                // library, where a nested tween's finite loops still run.
                float local = t - item.at - item.tween.delay;
                if (local >= 0 && !item.tween.Goto(local)) return false;
            }
            return true;
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                items[i].fired = false;
                if (items[i].tween != null && items[i].tween.begun) items[i].tween.Goto(0);
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Sequence Sequence() => Add(new Sequence());

        internal static T Add<T>(T t) where T : Tween
        {
            tweens.Add(t);
            return t;
        }

        internal static Tweener To(object target, float duration, Action begin, Action<float> apply) =>
            Add(new Tweener(target, duration, begin, apply));

        public static int PauseAll() => Each(null, t => t.Pause());
        public static int Kill(object target, bool complete = false) => Each(target, t => t.Kill(complete));

        internal static int Each(object target, Action<Tween> action)
        {
            List<Tween> found = tweens.Where(t => !t.killed && (target == null || Equals(t.target, target))).ToList();
            found.ForEach(action);
            return found.Count;
        }

        internal static void Update(float dt)
        {
            foreach (Tween t in tweens.ToList()) t.Step(dt);
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.ease = ease;
            t.amplitude = amplitude;
            t.period = period;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        /// <summary>Waits before the first loop only; inside a sequence it is a pause before the tween.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>false keeps the tween after it completes, so it can be restarted.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween
        {
            t.autoKill = autoKill;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.Add(s.End, t, null);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Add(s.LastAt, t, null);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            // lastAt is left where it was, so a Join after an interval starts with the item before
            // it. The library joins at the interval's start.
            s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.Add(s.End, null, callback);
            return s;
        }
    }

    /// <summary>Control calls; as in the real library they do nothing on a null tween.</summary>
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete) t.Goto(t.duration);
            t.killed = true;
        }

        public static void Pause(this Tween t)
        {
            if (t != null) t.playing = false;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1)
        {
            if (t == null || t.killed) return;
            if (changeDelayTo >= 0) t.delay = changeDelayTo;
            if (includeDelay) t.delayElapsed = 0;
            t.position = 0;
            t.loopsDone = 0;
            if (t.begun) t.Rewind();
            t.playing = true;
        }
    }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
        {
            Vector3 from = default, to = default;
            return DOTween.To(t, duration, () => { from = get(); to = end(from); }, k => set(Vector3.Lerp(from, to, k)));
        }

        static Tweener World(Transform t, float d, Func<Vector3, Vector3> end) => Move(t, d, () => t.position, v => t.position = v, end);
        static Tweener Local(Transform t, float d, Func<Vector3, Vector3> end) => Move(t, d, () => t.localPosition, v => t.localPosition = v, end);
        static Tweener Scale(Transform t, float d, Func<Vector3, Vector3> end) => Move(t, d, () => t.localScale, v => t.localScale = v, end);

        public static Tweener DOMove(this Transform t, Vector3 end, float duration) => World(t, duration, v => end);
        public static Tweener DOMoveX(this Transform t, float end, float duration) => World(t, duration, v => new Vector3(end, v.y, v.z));
        public static Tweener DOMoveY(this Transform t, float end, float duration) => World(t, duration, v => new Vector3(v.x, end, v.z));
        public static Tweener DOLocalMoveX(this Transform t, float end, float duration) => Local(t, duration, v => new Vector3(end, v.y, v.z));
        public static Tweener DOLocalMoveY(this Transform t, float end, float duration) => Local(t, duration, v => new Vector3(v.x, end, v.z));
        public static Tweener DOScale(this Transform t, Vector3 end, float duration) => Scale(t, duration, v => end);
        public static Tweener DOScale(this Transform t, float end, float duration) => Scale(t, duration, v => new Vector3(end, end, end));
        public static Tweener DOScaleX(this Transform t, float end, float duration) => Scale(t, duration, v => new Vector3(end, v.y, v.z));
        public static Tweener DOScaleY(this Transform t, float end, float duration) => Scale(t, duration, v => new Vector3(v.x, end, v.z));

        /// <summary>
        /// WorldAxisAdd and LocalAxisAdd both add to the Euler angles here, unlike the library,
        /// which turns about world or local axes.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
            Move(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, from =>
                mode == RotateMode.FastBeyond360 ? end
                : mode == RotateMode.Fast ? from + new Vector3(Mathf.DeltaAngle(from.x, end.x), Mathf.DeltaAngle(from.y, end.y), Mathf.DeltaAngle(from.z, end.z))
                : from + end);

        static Tweener Shake(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3> offset, bool fadeOut)
        {
            Vector3 from = default;
            return DOTween.To(t, duration, () => from = get(), k => set(k >= 1 ? from : from + offset() * (fadeOut ? 1 - k : 1))).SetEase(Ease.Linear);
        }

        /// <summary>
        /// vibrato, randomness and snapping are ignored here, and each frame takes a fresh random
        /// offset. The library uses them to shape the shake.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            Shake(t, duration, () => t.position, v => t.position = v, () => (Vector3)(UnityEngine.Random.insideUnitCircle * strength), fadeOut);

        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true) =>
            Shake(t, duration, () => t.eulerAngles, v => t.eulerAngles = v,
                () => new Vector3(strength.x * UnityEngine.Random.Range(-1f, 1f), strength.y * UnityEngine.Random.Range(-1f, 1f), strength.z * UnityEngine.Random.Range(-1f, 1f)), fadeOut);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DOPause(this Component target) => DOTween.Each(target, t => t.Pause());
        public static int DORestart(this Component target, bool includeDelay = true) => DOTween.Each(target, t => t.Restart(includeDelay));
    }
}
