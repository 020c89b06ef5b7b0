// Stand-in for HOTween (Holoville.HOTween), the tween engine the game uses. It is not HOTween's code:
// it is a small tween runner written from how the game calls it. HOTween.To never moves anything
// itself; a hidden GameObject's Update advances every tween by Time.deltaTime each frame, moves the
// named property (found by reflection: localPosition, localScale, color, ...) of the target from its
// value at the tween's start toward the end value by the ease, after any Delay, and when the tween
// ends sets the end value and calls OnComplete (its parameters in TweenEvent.parms).
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType
    {
        Linear,
        EaseInCirc,
        EaseOutCirc,
        EaseOutCubic,
        EaseInBack,
        EaseOutBack
    }

    /// <summary>
    /// What an OnComplete callback with parameters receives.
    /// </summary>
    public class TweenEvent
    {
        public object[] parms;

        internal TweenEvent(object[] parms)
        {
            this.parms = parms;
        }
    }

    /// <summary>
    /// The settings of one tween, set fluently: Prop, Ease, Delay, OnComplete.
    /// </summary>
    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
        internal EaseType easeType = EaseType.Linear;
        internal float delay;
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
        internal object[] onCompleteParms;

        public TweenParms Prop(string propertyName, object endValue)
        {
            props.Add(new KeyValuePair<string, object>(propertyName, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            this.easeType = easeType;
            return this;
        }

        public TweenParms Delay(float seconds)
        {
            delay = seconds;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            onCompleteWParms = null;
            onCompleteParms = null;
            return this;
        }

        public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms callback, params object[] parms)
        {
            onCompleteWParms = callback;
            onCompleteParms = parms;
            onComplete = null;
            return this;
        }
    }

    /// <summary>
    /// One running tween.
    /// </summary>
    public class Tweener
    {
        private class PropTween
        {
            public string name;
            public PropertyInfo property;
            public FieldInfo field;
            public object start;
            public object end;
        }

        private readonly object target;
        private readonly float duration;
        private readonly EaseType easeType;
        private readonly TweenParms parms;
        private readonly List<PropTween> props = new List<PropTween>();
        private float delayLeft;
        private float elapsed;
        internal bool started;
        internal bool finished;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            easeType = parms.easeType;
            delayLeft = parms.delay;
            Type type = target.GetType();
            foreach (KeyValuePair<string, object> prop in parms.props)
            {
                PropTween pt = new PropTween();
                pt.name = prop.Key;
                pt.end = prop.Value;
                pt.property = type.GetProperty(prop.Key, BindingFlags.Public | BindingFlags.Instance);
                if (pt.property == null)
                {
                    pt.field = type.GetField(prop.Key, BindingFlags.Public | BindingFlags.Instance);
                }
                if (pt.property == null && pt.field == null)
                {
                    throw new ArgumentException("HOTween: " + type.Name + " has no property " + prop.Key);
                }
                props.Add(pt);
            }
        }

        internal bool TargetGone
        {
            get
            {
                UnityEngine.Object uo = target as UnityEngine.Object;
                return ((object)uo != null) && uo == null;
            }
        }

        internal bool Overlaps(Tweener other)
        {
            if (!ReferenceEquals(target, other.target))
            {
                return false;
            }
            foreach (PropTween a in props)
            {
                foreach (PropTween b in other.props)
                {
                    if (a.name == b.name)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Advances the tween by dt seconds. justStarted tells the runner that the tween's delay
        /// ended on this step, so it can apply overwriting.
        /// </summary>
        internal void Advance(float dt, out bool justStarted)
        {
            justStarted = false;
            if (!started)
            {
                if (delayLeft > 0f)
                {
                    delayLeft -= dt;
                    if (delayLeft > 0f)
                    {
                        return;
                    }
                    dt = -delayLeft;
                }
                foreach (PropTween pt in props)
                {
                    pt.start = Get(pt);
                }
                started = true;
                justStarted = true;
            }
            elapsed += dt;
            // The small margin keeps float rounding of the summed frame times from adding a frame.
            if (elapsed + 0.0001f >= duration)
            {
                foreach (PropTween pt in props)
                {
                    Set(pt, pt.end);
                }
                finished = true;
                return;
            }
            float t = Ease(easeType, elapsed / duration);
            foreach (PropTween pt in props)
            {
                Set(pt, Interpolate(pt.start, pt.end, t));
            }
        }

        internal void CallOnComplete()
        {
            if (parms.onComplete != null)
            {
                parms.onComplete();
            }
            else if (parms.onCompleteWParms != null)
            {
                parms.onCompleteWParms(new TweenEvent(parms.onCompleteParms));
            }
        }

        private object Get(PropTween pt)
        {
            return pt.property != null ? pt.property.GetValue(target, null) : pt.field.GetValue(target);
        }

        private void Set(PropTween pt, object value)
        {
            if (pt.property != null)
            {
                pt.property.SetValue(target, value, null);
            }
            else
            {
                pt.field.SetValue(target, value);
            }
        }

        private static object Interpolate(object start, object end, float t)
        {
            if (start is Vector3 && end is Vector3)
            {
                Vector3 a = (Vector3)start;
                Vector3 b = (Vector3)end;
                return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
            }
            if (start is Color && end is Color)
            {
                Color a = (Color)start;
                Color b = (Color)end;
                return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
            }
            // A kind of value the game does not tween: it keeps its start value until the end.
            return start;
        }

        private static float Ease(EaseType ease, float t)
        {
            const float s = 1.70158f;
            float u = t - 1f;
            switch (ease)
            {
                case EaseType.EaseInCirc:
                    return 1f - (float)Math.Sqrt(1f - t * t);
                case EaseType.EaseOutCirc:
                    return (float)Math.Sqrt(1f - u * u);
                case EaseType.EaseOutCubic:
                    return u * u * u + 1f;
                case EaseType.EaseInBack:
                    return t * t * ((s + 1f) * t - s);
                case EaseType.EaseOutBack:
                    return u * u * ((s + 1f) * u + s) + 1f;
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// Starts tweens and runs them from a hidden GameObject's Update.
    /// </summary>
    public static class HOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();
        private static bool overwrite;
        private static GameObject runner;

        /// <summary>
        /// Global setup. The last flag turns on overwriting: when a tween starts, any running tween
        /// of the same property of the same target is dropped (without its OnComplete).
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstance, bool allowOverwrite)
        {
            overwrite = allowOverwrite;
            EnsureRunner();
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Tweener tween = new Tweener(target, duration, parms);
            EnsureRunner();
            tweens.Add(tween);
            return tween;
        }

        private static void EnsureRunner()
        {
            if (runner == null)
            {
                runner = new GameObject("HOTween");
                runner.AddComponent<HOTweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
        }

        internal static void Update(float dt)
        {
            Tweener[] now = tweens.ToArray();
            foreach (Tweener tween in now)
            {
                if (tween.finished || !tweens.Contains(tween))
                {
                    continue;
                }
                if (tween.TargetGone)
                {
                    tweens.Remove(tween);
                    continue;
                }
                bool justStarted;
                tween.Advance(dt, out justStarted);
                if (justStarted && overwrite)
                {
                    tweens.RemoveAll(other => other != tween && other.started && other.Overlaps(tween));
                }
                if (tween.finished)
                {
                    tweens.Remove(tween);
                    try
                    {
                        tween.CallOnComplete();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The hidden object's component that advances the tweens every frame.
    /// </summary>
    internal class HOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            HOTween.Update(Time.deltaTime);
        }
    }
}

namespace Holoville.HOTween.Core
{
    public class TweenDelegate
    {
        public delegate void TweenCallback();

        public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
    }
}

// The game names these namespaces in using lines only. A namespace with no type is not visible to
// another assembly, so each holds an empty internal class.
namespace Holoville.HOTween.Core.Easing
{
    internal static class NamespaceMarker
    {
    }
}

namespace Holoville.HOTween.Plugins
{
    internal static class NamespaceMarker
    {
    }
}

namespace Holoville.HOTween.Plugins.Core
{
    internal static class NamespaceMarker
    {
    }
}
