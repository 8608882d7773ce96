// Stand-in for DOTween (animation): the static entry, the list of running tweens and the
// component that runs them with the UnityEngine stand-in's frame loop.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using UnityEngine;

namespace DG.Tweening
{
    public enum AutoPlay
    {
        None,
        All
    }

    public enum LogBehaviour
    {
        Default
    }

    public static class DOTween
    {
        /// <summary>Whether a new tween or sequence plays by itself from its creation.</summary>
        public static AutoPlay defaultAutoPlay = AutoPlay.All;

        public static Ease defaultEaseType = Ease.OutQuad;

        /// <summary>Makes the component that runs Normal tweens each frame.</summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null,
            LogBehaviour? logBehaviour = null)
        {
            TweenManager.EnsureComponent();
        }

        /// <summary>Advances the tweens whose update type is Manual.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            TweenManager.Update(UpdateType.Manual, deltaTime);
        }

        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }

        public static TweenerCore<float, float, Plugins.Options.NoOptions> To(DOGetter<float> getter,
            DOSetter<float> setter, float endValue, float duration)
        {
            return To(FloatPlugin.instance, getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, Plugins.Options.NoOptions> To(DOGetter<Vector3> getter,
            DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(Vector3Plugin.instance, getter, setter, endValue, duration);
        }

        public static TweenerCore<int, int, Plugins.Options.NoOptions> To(DOGetter<int> getter,
            DOSetter<int> setter, int endValue, float duration)
        {
            return To(IntPlugin.instance, getter, setter, endValue, duration);
        }

        public static TweenerCore<Color, Color, Plugins.Options.NoOptions> To(DOGetter<Color> getter,
            DOSetter<Color> setter, Color endValue, float duration)
        {
            return To(ColorPlugin.instance, getter, setter, endValue, duration);
        }

        /// <summary>A tween with no target: the setter gets the values from startValue to endValue.</summary>
        public static TweenerCore<float, float, Plugins.Options.NoOptions> To(DOSetter<float> setter,
            float startValue, float endValue, float duration)
        {
            var value = startValue;
            return To(() => value, x => setter(value = x), endValue, duration);
        }

        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(
            ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue,
            float duration) where TPlugOptions : struct
        {
            return TweenManager.Add(new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue, duration));
        }
    }

    /// <summary>The tweens that are neither killed nor inside a sequence.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _component;

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureComponent();
            _tweens.Add(tween);
            tween.isPlaying = DOTween.defaultAutoPlay == AutoPlay.All;
            return tween;
        }

        internal static void Remove(Tween tween)
        {
            _tweens.Remove(tween);
        }

        internal static void Clear()
        {
            _tweens.Clear();
        }

        /// <summary>Tweens made or killed by a callback during the update take effect next time.</summary>
        internal static void Update(UpdateType updateType, float deltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (tween.updateType == updateType) tween.Update(deltaTime);
            }
        }

        internal static void EnsureComponent()
        {
            if (_component != null) return;

            var gameObject = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(gameObject);
            _component = gameObject.AddComponent<DOTweenComponent>();
        }
    }

    /// <summary>Runs the Normal tweens in each frame's Update; the tweens end with it (the game quits).</summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            TweenManager.Update(UpdateType.Normal, Time.deltaTime);
        }

        private void OnDestroy()
        {
            TweenManager.Clear();
        }
    }
}
