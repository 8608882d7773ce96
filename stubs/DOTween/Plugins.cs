// Stand-in for DOTween's plugins and easing (animation): a plugin keeps the start, end and change
// values of a tween and applies the eased value through the setter.
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions
    {
    }
}

namespace DG.Tweening.Plugins.Core
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct
    {
        /// <summary>Called when the tween is killed.</summary>
        public abstract void Reset(TweenerCore<T1, T2, TPlugOptions> t);

        public abstract void SetFrom(TweenerCore<T1, T2, TPlugOptions> t, bool isRelative);

        /// <summary>The start value, from the value that the getter gives when the tween starts.</summary>
        public abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);

        public abstract void SetRelativeEndValue(TweenerCore<T1, T2, TPlugOptions> t);

        /// <summary>Sets t.changeValue once the start value is known.</summary>
        public abstract void SetChangeValue(TweenerCore<T1, T2, TPlugOptions> t);

        public abstract float GetSpeedBasedDuration(TPlugOptions options, float unitsXSecond, T2 changeValue);

        /// <summary>Applies, through the setter, the value at the time elapsed of duration.</summary>
        public abstract void EvaluateAndApply(TPlugOptions options, Tween t, bool isRelative, DOGetter<T1> getter,
            DOSetter<T1> setter, float elapsed, T2 startValue, T2 changeValue, float duration,
            bool usingInversePosition, UpdateNotice updateNotice);
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        /// <summary>The eased progress, from 0 to 1 (beyond them for Back), at time of duration.</summary>
        public static float Evaluate(Tween t, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0) return 1;
            if (t.customEase != null) return t.customEase(time, duration, overshootOrAmplitude, period);

            var x = time / duration;
            var s = overshootOrAmplitude;
            switch (t.easeType)
            {
                case Ease.InQuad:
                    return x * x;
                case Ease.OutQuad:
                    return x * (2 - x);
                case Ease.InCubic:
                    return x * x * x;
                case Ease.InOutSine:
                    return (float)(1 - Math.Cos(Math.PI * x)) / 2;
                case Ease.InBack:
                    return x * x * ((s + 1) * x - s);
                case Ease.OutBack:
                    x -= 1;
                    return x * x * ((s + 1) * x + s) + 1;
                default:
                    return x;
            }
        }
    }
}

namespace DG.Tweening.Plugins
{
    /// <summary>Base of the plugins below, whose values lerp from the start by the change value.</summary>
    internal abstract class LerpPlugin<T1, T2> : ABSTweenPlugin<T1, T2, NoOptions>
    {
        /// <summary>
        /// Reset, SetFrom and SetRelativeEndValue do nothing in this stub; in DOTween's plugins
        /// SetFrom makes the tween run from the end value to the current one, and
        /// SetRelativeEndValue adds the start value to the end value.
        /// </summary>
        public override void Reset(TweenerCore<T1, T2, NoOptions> t)
        {
        }

        public override void SetFrom(TweenerCore<T1, T2, NoOptions> t, bool isRelative)
        {
        }

        public override void SetRelativeEndValue(TweenerCore<T1, T2, NoOptions> t)
        {
        }

        public override float GetSpeedBasedDuration(NoOptions options, float unitsXSecond, T2 changeValue)
        {
            // Throws in this stub for every plugin below; DOTween works out a speed-based tween's
            // duration from its change value and the units per second.
            throw new NotSupportedException("Speed based tweens are not used");
        }

        public override void EvaluateAndApply(NoOptions options, Tween t, bool isRelative, DOGetter<T1> getter,
            DOSetter<T1> setter, float elapsed, T2 startValue, T2 changeValue, float duration,
            bool usingInversePosition, UpdateNotice updateNotice)
        {
            setter(Lerp(startValue, changeValue,
                EaseManager.Evaluate(t, elapsed, duration, t.easeOvershootOrAmplitude, t.easePeriod)));
        }

        protected abstract T1 Lerp(T2 start, T2 change, float progress);
    }

    internal class FloatPlugin : LerpPlugin<float, float>
    {
        public static readonly FloatPlugin instance = new FloatPlugin();

        public override float ConvertToStartValue(TweenerCore<float, float, NoOptions> t, float value) => value;

        public override void SetChangeValue(TweenerCore<float, float, NoOptions> t) =>
            t.changeValue = t.endValue - t.startValue;

        protected override float Lerp(float start, float change, float progress) => start + change * progress;
    }

    /// <summary>The value is rounded to the nearest whole number.</summary>
    internal class IntPlugin : LerpPlugin<int, int>
    {
        public static readonly IntPlugin instance = new IntPlugin();

        public override int ConvertToStartValue(TweenerCore<int, int, NoOptions> t, int value) => value;

        public override void SetChangeValue(TweenerCore<int, int, NoOptions> t) =>
            t.changeValue = t.endValue - t.startValue;

        protected override int Lerp(int start, int change, float progress) =>
            (int)Math.Round(start + change * (double)progress);
    }

    internal class ColorPlugin : LerpPlugin<Color, Color>
    {
        public static readonly ColorPlugin instance = new ColorPlugin();

        public override Color ConvertToStartValue(TweenerCore<Color, Color, NoOptions> t, Color value) => value;

        public override void SetChangeValue(TweenerCore<Color, Color, NoOptions> t) =>
            t.changeValue = t.endValue - t.startValue;

        protected override Color Lerp(Color start, Color change, float progress) => start + change * progress;
    }

    internal class Vector3Plugin : LerpPlugin<Vector3, Vector3>
    {
        public static readonly Vector3Plugin instance = new Vector3Plugin();

        public override Vector3 ConvertToStartValue(TweenerCore<Vector3, Vector3, NoOptions> t, Vector3 value) => value;

        public override void SetChangeValue(TweenerCore<Vector3, Vector3, NoOptions> t) =>
            t.changeValue = t.endValue - t.startValue;

        protected override Vector3 Lerp(Vector3 start, Vector3 change, float progress) => start + change * progress;
    }

    /// <summary>Rotates by Euler angles, each the short way round (never more than 180 degrees).</summary>
    internal class RotationPlugin : LerpPlugin<Quaternion, Vector3>
    {
        public static readonly RotationPlugin instance = new RotationPlugin();

        public override Vector3 ConvertToStartValue(TweenerCore<Quaternion, Vector3, NoOptions> t, Quaternion value) =>
            value.eulerAngles;

        public override void SetChangeValue(TweenerCore<Quaternion, Vector3, NoOptions> t)
        {
            var change = t.endValue - t.startValue;
            t.changeValue = new Vector3(ShortAngle(change.x), ShortAngle(change.y), ShortAngle(change.z));
        }

        protected override Quaternion Lerp(Vector3 start, Vector3 change, float progress) =>
            Quaternion.Euler(start + change * progress);

        private static float ShortAngle(float angle)
        {
            angle %= 360;
            if (angle > 180) angle -= 360;
            if (angle < -180) angle += 360;
            return angle;
        }
    }

    /// <summary>
    /// Goes through the waypoints in straight lines at an even speed; the path starts where the
    /// target is when the tween starts.
    /// </summary>
    internal class PathPlugin : LerpPlugin<Vector3, Vector3[]>
    {
        public static readonly PathPlugin instance = new PathPlugin();

        public override Vector3[] ConvertToStartValue(TweenerCore<Vector3, Vector3[], NoOptions> t, Vector3 value)
        {
            var points = new Vector3[t.endValue.Length + 1];
            points[0] = value;
            t.endValue.CopyTo(points, 1);
            return points;
        }

        public override void SetChangeValue(TweenerCore<Vector3, Vector3[], NoOptions> t) => t.changeValue = t.startValue;

        protected override Vector3 Lerp(Vector3[] points, Vector3[] change, float progress)
        {
            var length = 0f;
            for (var i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);

            var left = length * progress;
            for (var i = 1; i < points.Length; i++)
            {
                var segment = Vector3.Distance(points[i - 1], points[i]);
                if (left <= segment && segment > 0) return Vector3.Lerp(points[i - 1], points[i], left / segment);
                left -= segment;
            }

            return points[points.Length - 1];
        }
    }
}
