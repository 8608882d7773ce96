// Stand-in for DOTween's extension methods (animation): settings and control of tweens, the
// parts of sequences, and the shortcuts that tween a Unity object's value.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>The only path type: straight lines between the waypoints.</summary>
    public enum PathType
    {
        Linear
    }

    /// <summary>The only path mode: the target moves in 3D and is not turned along the path.</summary>
    public enum PathMode
    {
        Full3D
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.easeType = ease;
            t.customEase = null;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.easeOvershootOrAmplitude = overshoot;
            return t.SetEase(ease);
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.customEase = (time, duration, overshoot, period) => animCurve.Evaluate(time / duration);
            return t;
        }

        public static T SetEase<T>(this T t, EaseFunction customEase) where T : Tween
        {
            t.customEase = customEase;
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween
        {
            t.updateType = updateType;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            // The target is dropped in this stub, unlike DOTween, which stores it on the tween so
            // that calls made by target, such as DOTween.Kill(target), can find the tween.
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) => s.Append(t);

        public static Sequence Join(this Sequence s, Tween t) => s.Join(t);

        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Insert(atPosition, t);

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) =>
            s.InsertCallback(s.duration, callback);

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) =>
            s.InsertCallback(atPosition, callback);

        public static Sequence AppendInterval(this Sequence s, float interval) => s.AppendInterval(interval);
    }

    public static class TweenExtensions
    {
        /// <summary>Starts or resumes the tween; a finished or killed one stays as it is.</summary>
        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isComplete && !t.isSequenced) t.isPlaying = true;
            return t;
        }

        public static bool IsActive(this Tween t) => t.active;

        public static bool IsPlaying(this Tween t) => t.active && t.isPlaying;

        /// <summary>Stops the tween for good; with complete, it first jumps to its end.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete && t.active && !float.IsInfinity(t.fullDuration)) t.Goto(t.fullDuration);
            t.Kill();
        }

        /// <summary>Goes back to the start and pauses.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            // includeDelay is ignored in this stub, so the delay always runs again after a rewind,
            // whereas DOTween skips the delay when it is false.
            if (t.active) t.Rewind();
        }

        public static float Duration(this Tween t, bool includeLoops = true) =>
            includeLoops ? t.fullDuration : t.duration;

        public static float Elapsed(this Tween t, bool includeLoops = true) =>
            includeLoops ? t.fullPosition : t.position;
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored in this stub; DOTween with true rounds each axis of the position
            // to a whole number.
            return DOTween.To(() => target.position, x => target.position = x, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            // snapping is ignored here too, unlike DOTween, which rounds x to a whole number when
            // it is true.
            return DOTween.To(() => target.position.x, x =>
            {
                var position = target.position;
                position.x = x;
                target.position = position;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(RotationPlugin.instance, () => target.rotation, x => target.rotation = x, endValue, duration);
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
        {
            return DOTween.To(PathPlugin.instance, () => target.position, x => target.position = x, path, duration);
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return Fade(() => target.color, x => target.color = x, endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Fade(() => target.color, x => target.color = x, endValue, duration);
        }

        /// <summary>For UI graphics, TextMeshPro texts among them.</summary>
        public static Tweener DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration)
        {
            return Fade(() => target.color, x => target.color = x, endValue, duration);
        }

        private static Tweener Fade(Func<Color> getColor, Action<Color> setColor, float endValue, float duration)
        {
            return DOTween.To(() => getColor().a, a =>
            {
                var color = getColor();
                color.a = a;
                setColor(color);
            }, endValue, duration);
        }
    }
}
