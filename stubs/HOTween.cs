// Replacement for the HOTween plugin (Holoville.HOTween, Holoville.HOTween.Core): To and From on
// Vector3 properties named by string, with an ease and OnComplete handing back its parameters.
// It runs on the DOTween replacement's tweens.
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween.Core
{
    public class TweenEvent
    {
        public object[] parms;
    }

    public static class TweenDelegate
    {
        public delegate void TweenCallbackWParms(TweenEvent callbackData);
    }
}

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseOutBack
    }

    public class TweenParms
    {
        internal readonly List<(string Name, Vector3 EndValue)> m_props = new List<(string, Vector3)>();
        /// <summary>
        /// Linear unless Ease is called; HOTween's own default is EaseOutQuad.
        /// </summary>
        internal EaseType m_ease = EaseType.Linear;
        internal TweenDelegate.TweenCallbackWParms m_onComplete;
        internal object[] m_onCompleteParms;

        public TweenParms Prop(string propName, object endValue)
        {
            // End values must be Vector3 here, where HOTween tweens many value types.
            m_props.Add((propName, (Vector3)endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            m_ease = easeType;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms function, params object[] funcParms)
        {
            m_onComplete = function;
            m_onCompleteParms = funcParms;
            return this;
        }
    }

    public static class HOTween
    {
        /// <summary>
        /// Returns nothing here, while HOTween.To returns the Tweener it makes.
        /// </summary>
        public static void To(object target, float duration, TweenParms parms)
        {
            Run(target, duration, parms, false);
        }

        /// <summary>The property jumps to the value now and tweens back to where it was.</summary>
        public static void From(object target, float duration, string propName, object fromValue)
        {
            Run(target, duration, new TweenParms().Prop(propName, fromValue), true);
        }

        private static void Run(object target, float duration, TweenParms parms, bool isFrom)
        {
            Tweener last = null;
            foreach ((string name, Vector3 endValue) in parms.m_props)
            {
                PropertyInfo property = target.GetType().GetProperty(name);
                last = ShortcutExtensions.On(target, () => (Vector3)property.GetValue(target), v => property.SetValue(target, v), endValue, duration)
                    .SetEase(parms.m_ease == EaseType.EaseOutBack ? DG.Tweening.Ease.OutBack : DG.Tweening.Ease.Linear);
                if (isFrom)
                {
                    last.From();
                }
            }
            if (parms.m_onComplete != null)
            {
                last.OnComplete(() => parms.m_onComplete(new TweenEvent { parms = parms.m_onCompleteParms }));
            }
        }
    }
}
