// Small working replacement for DOTween (namespace DG.Tweening): only the members the game's
// scripts call. Tweens run linearly in the engine's frames (scaled time). Not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public abstract class Tween
    {
        public float timeScale = 1;
        internal float delay, elapsed;
        internal int loops = 1, loopsDone;
        internal bool killed;
        internal TweenCallback onComplete, onStepComplete;
        internal abstract float Duration { get; }

        /// <summary>Puts the tween at the given time (0..Duration) within its current loop.</summary>
        internal abstract void Goto(float time);

        /// <summary>Advances by dt; returns false once the tween is over.</summary>
        internal bool Advance(float dt)
        {
            if (killed) return false;
            elapsed += dt * timeScale;
            if (elapsed < delay) return true;
            while (true)
            {
                float t = elapsed - delay;
                if (t < Duration) { Goto(t); return true; }
                Goto(Duration);
                loopsDone++;
                if (onStepComplete != null) onStepComplete();
                if (loops >= 0 && loopsDone >= loops)
                {
                    killed = true;
                    if (onComplete != null) onComplete();
                    return false;
                }
                elapsed -= Math.Max(Duration, 0.0001f);
                if (Duration <= 0) return true;
            }
        }
    }

    public class Tweener : Tween
    {
        internal Func<float> getter;
        internal Action<float> setter;
        internal Func<bool> alive;
        internal float to, duration;
        float loopStart;
        bool fromTaken;
        internal override float Duration { get { return duration; } }

        internal override void Goto(float time)
        {
            if (!alive()) { killed = true; return; }
            if (!fromTaken) { loopStart = getter(); fromTaken = true; }
            float k = duration <= 0 ? 1 : time / duration;
            setter(loopStart + (to - loopStart) * k);
        }
    }

    public class Sequence : Tween
    {
        internal List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        internal List<KeyValuePair<float, TweenCallback>> callbacks = new List<KeyValuePair<float, TweenCallback>>();
        internal float end, lastStart;
        float reached = -1;
        internal override float Duration { get { return end; } }

        internal override void Goto(float time)
        {
            foreach (var item in items)
            {
                float local = time - item.Key - item.Value.delay;
                if (local >= 0) item.Value.Goto(Math.Min(local, item.Value.Duration));
            }
            if (time < reached) reached = -1;
            foreach (var cb in callbacks)
                if (cb.Key > reached && cb.Key <= time) cb.Value();
            reached = time;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence() { return Runner.Add(new Sequence()); }
    }

    /// <summary>Drives every live tween in the engine's frames.</summary>
    internal class Runner : MonoBehaviour
    {
        static List<Tween> tweens = new List<Tween>();
        static Runner instance;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<Runner>();
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) { tweens.Remove(tween); }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
                if (!t.Advance(Time.deltaTime)) tweens.Remove(t);
        }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener To(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Runner.Add(new Tweener { getter = getter, setter = setter, to = endValue, duration = duration, alive = () => target != null });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale.x, v => target.localScale = new Vector3(v, v, v), endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition.x, v => target.localPosition = new Vector3(v, target.localPosition.y, target.localPosition.z), endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition.y, v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), endValue, duration);
        }

        /// <summary>Shakes around the start position with a strength that fades out, ending where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3 start = target.localPosition;
            return To(target, () => 0, k =>
            {
                float amount = (fadeOut ? 1 - k : 1) * strength * (float)Math.Sin(k * vibrato * Math.PI);
                target.localPosition = k >= 1 ? start : start + new Vector3(amount, amount, 0);
            }, 1, duration);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return ShortcutExtensions.To(target, () => target.color.a, v =>
            {
                Color c = target.color;
                target.color = new Color(c.r, c.g, c.b, v);
            }, endValue, duration);
        }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween { return t; }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete)
            {
                t.Goto(t.Duration);
                if (t.onComplete != null) t.onComplete();
            }
            t.killed = true;
            Runner.Remove(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            Runner.Remove(t);
            s.lastStart = s.end;
            s.items.Add(new KeyValuePair<float, Tween>(s.end, t));
            s.end += t.delay + t.Duration;
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            Runner.Remove(t);
            s.items.Add(new KeyValuePair<float, Tween>(s.lastStart, t));
            s.end = Math.Max(s.end, s.lastStart + t.delay + t.Duration);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.end += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.callbacks.Add(new KeyValuePair<float, TweenCallback>(s.end, callback));
            return s;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
    }
}
