// Replacement for the DOTween plugin (DG.Tweening): tweens that advance with the engine's frames,
// with the Linear and OutBack curves, From, sequences and OnComplete. Only what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only two eases exist here; DOTween has many more.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutBack
    }

    public abstract class Tween
    {
        internal object m_target;
        internal TweenCallback m_onComplete;
        /// <summary>
        /// Every tween here starts Linear, whereas DOTween gives new tweeners OutQuad unless its
        /// default ease is changed.
        /// </summary>
        internal Ease m_ease = Ease.Linear;
        internal float m_time;

        /// <summary>Returns true once the tween has reached its end.</summary>
        internal bool Advance(float deltaTime) => Goto(m_time + deltaTime);

        internal abstract bool Goto(float time);

        internal abstract float Length { get; }

        internal static float Evaluate(Ease ease, float t)
        {
            if (ease == Ease.OutBack)
            {
                const float overshoot = 1.70158f;
                return 1 + (overshoot + 1) * (t - 1) * (t - 1) * (t - 1) + overshoot * (t - 1) * (t - 1);
            }
            return t;
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly DOGetter<Vector3> m_getter;
        private readonly DOSetter<Vector3> m_setter;
        private readonly float m_duration;
        private Vector3 m_from;
        private Vector3 m_to;
        private bool m_started;

        internal Tweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            m_getter = getter;
            m_setter = setter;
            m_to = endValue;
            m_duration = duration;
        }

        internal override float Length => m_duration;

        /// <summary>The start value is read when the tween first runs.</summary>
        internal override bool Goto(float time)
        {
            if (!m_started)
            {
                m_started = true;
                m_from = m_getter();
            }
            m_time = time;
            float t = m_duration <= 0 ? 1 : Math.Min(time / m_duration, 1);
            m_setter(Vector3.Lerp(m_from, m_to, Evaluate(m_ease, t)));
            return t >= 1;
        }

        /// <summary>Jumps to the end value now and tweens back to where the target was.</summary>
        internal void Reverse()
        {
            Vector3 current = m_getter();
            m_setter(m_to);
            m_to = current;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float At, Tween Tween)> m_items = new List<(float, Tween)>();
        private readonly HashSet<Tween> m_done = new HashSet<Tween>();

        internal override float Length => Duration();

        public Sequence Append(Tween tween) => Insert(Duration(), tween);

        public Sequence Insert(float atPosition, Tween tween)
        {
            DOTween.s_running.Remove(tween);
            m_items.Add((atPosition, tween));
            return this;
        }

        public float Duration()
        {
            float end = 0;
            foreach ((float at, Tween tween) in m_items)
            {
                end = Math.Max(end, at + tween.Length);
            }
            return end;
        }

        internal override bool Goto(float time)
        {
            m_time = time;
            foreach ((float at, Tween tween) in m_items)
            {
                if (time >= at && !m_done.Contains(tween) && tween.Goto(time - at))
                {
                    m_done.Add(tween);
                    tween.m_onComplete?.Invoke();
                }
            }
            return time >= Duration();
        }
    }

    public static class DOTween
    {
        internal static List<Tween> s_running => UnityEngine.Engine.s_tweens;

        /// <summary>
        /// Only Vector3 values can be tweened here; DOTween.To also has overloads for float, int,
        /// Color and other types.
        /// </summary>
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Tweener tweener = new Tweener(getter, setter, endValue, duration);
            s_running.Add(tweener);
            return tweener;
        }

        public static Sequence Sequence()
        {
            Sequence sequence = new Sequence();
            s_running.Add(sequence);
            return sequence;
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>Only the snapping = false form is called: positions are not rounded.</summary>
        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return On(target, () => target.position, v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return On(target, () => target.position, v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return On(target, () => new Vector3(target.color.a, 0, 0), v => target.color = new Color(target.color.r, target.color.g, target.color.b, v.x), new Vector3(endValue, 0, 0), duration);
        }

        /// <summary>A tween whose target is destroyed stops with it.</summary>
        internal static Tweener On(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            Tweener tweener = DOTween.To(getter, setter, endValue, duration);
            tweener.m_target = target;
            return tweener;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.m_onComplete = action;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.m_ease = ease;
            return tween;
        }

        public static Tweener From(this Tweener tween)
        {
            tween.Reverse();
            return tween;
        }
    }
}
