// Stand-in for DOTween (animation): a small tween engine written from the calls that the game
// makes on it. A tween moves its value from the start (read when it starts) to its end value over
// its duration as the frame loop runs, and then calls its callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InCubic,
        InOutSine,
        InBack,
        OutBack
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>Normal tweens run with the frame loop's Update; Manual ones with DOTween.ManualUpdate.</summary>
    public enum UpdateType
    {
        Normal,
        Manual
    }

    /// <summary>
    /// A value animated over time. Time runs only while it plays; it starts with the first update
    /// after Play (or at once, by DOTween.defaultAutoPlay).
    /// </summary>
    public abstract class Tween
    {
        public TweenCallback onComplete;
        public TweenCallback onUpdate;
        public float easeOvershootOrAmplitude = 1.70158f;
        public float easePeriod;

        internal Ease easeType;
        internal EaseFunction customEase;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal UpdateType updateType = UpdateType.Normal;
        internal float duration;

        internal bool active = true;
        internal bool isPlaying;
        internal bool isComplete;
        internal bool startupDone;
        internal bool isSequenced;
        internal float elapsedDelay;
        internal float fullPosition;
        internal int currentLoop;

        internal float fullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Position inside the current loop.</summary>
        internal float position => duration <= 0 ? 0 : fullPosition - currentLoop * duration;

        internal abstract void Startup();

        /// <summary>Shows the tween at a time of one loop, between 0 and duration.</summary>
        internal abstract void Apply(float time);

        /// <summary>Shows the tween as it was before it started.</summary>
        internal abstract void ApplyStart();

        internal virtual void OnKill()
        {
        }

        /// <summary>Advances a playing tween by deltaTime; the delay runs first.</summary>
        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying) return;

            if (elapsedDelay < delay)
            {
                elapsedDelay += deltaTime;
                if (elapsedDelay < delay) return;
                deltaTime = elapsedDelay - delay;
                elapsedDelay = delay;
            }

            Goto(fullPosition + deltaTime);
            if (isComplete && !isSequenced) Kill();
        }

        /// <summary>
        /// Moves the tween to a time counted from its start, loops included: applies the value,
        /// then calls onUpdate, and onComplete when the end is reached.
        /// </summary>
        internal void Goto(float to)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }

            var complete = loops >= 0 && to >= fullDuration;
            if (complete) to = fullDuration;
            if (to < 0) to = 0;

            int loop;
            if (duration <= 0) loop = 0;
            else if (complete) loop = Math.Max(loops, 1) - 1;
            else loop = (int)(to / duration);

            // Crossing into a later loop first finishes the loop that ran, then starts the next.
            while (currentLoop < loop)
            {
                Apply(LoopTime(currentLoop, duration));
                currentLoop++;
                Apply(LoopTime(currentLoop, 0));
            }

            currentLoop = loop;
            fullPosition = to;
            Apply(LoopTime(loop, complete ? duration : to - loop * duration));

            onUpdate?.Invoke();

            if (complete && !isComplete)
            {
                isComplete = true;
                isPlaying = false;
                onComplete?.Invoke();
            }
            else if (!complete)
            {
                isComplete = false;
            }
        }

        /// <summary>A yoyo loop of odd index runs backwards.</summary>
        private float LoopTime(int loop, float time)
        {
            return loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - time : time;
        }

        internal void Rewind()
        {
            RewindNested();
            isPlaying = false;
            elapsedDelay = 0;
        }

        internal void RewindNested()
        {
            if (startupDone && (fullPosition > 0 || isComplete)) ApplyStart();
            currentLoop = 0;
            fullPosition = 0;
            isComplete = false;
        }

        internal void Kill()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
            TweenManager.Remove(this);
            OnKill();
        }
    }

    /// <summary>A tween of one value.</summary>
    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
            easeType = DOTween.defaultEaseType;
        }
    }

    /// <summary>
    /// A group of tweens and callbacks placed on one timeline. The tweens inside it are driven by
    /// it, and each reads its start value when the sequence reaches it.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Item> _items = new List<Item>();
        private float _lastInsertTime;
        private float _lastApplied;

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        internal Sequence Insert(float time, Tween tween)
        {
            if (tween == null || !tween.active || tween.isSequenced) return this;

            tween.isSequenced = true;
            tween.isPlaying = false;
            TweenManager.Remove(tween);
            _items.Add(new Item { time = time, tween = tween });
            _lastInsertTime = time;
            if (!float.IsInfinity(tween.fullDuration))
                duration = Math.Max(duration, time + tween.delay + tween.fullDuration);
            return this;
        }

        internal Sequence Append(Tween tween) => Insert(duration, tween);

        internal Sequence Join(Tween tween) => Insert(_lastInsertTime, tween);

        internal Sequence InsertCallback(float time, TweenCallback callback)
        {
            if (callback == null) return this;

            _items.Add(new Item { time = time, callback = callback });
            _lastInsertTime = time;
            duration = Math.Max(duration, time);
            return this;
        }

        internal Sequence AppendInterval(float interval)
        {
            _lastInsertTime = duration;
            duration += interval;
            return this;
        }

        internal override void Startup()
        {
            // Stable order by time, so items at one time run in the order they were added.
            var ordered = _items.OrderBy(i => i.time).ToList();
            _items.Clear();
            _items.AddRange(ordered);
        }

        internal override void Apply(float time)
        {
            var eased = duration > 0
                ? EaseManager.Evaluate(this, time, duration, easeOvershootOrAmplitude, easePeriod) * duration
                : time;

            if (eased >= _lastApplied) ApplyForward(eased);
            else ApplyBackward(eased);
        }

        internal override void ApplyStart()
        {
            ApplyBackward(0);
        }

        /// <summary>Runs the tweens reached and not yet finished, and the callbacks reached.</summary>
        private void ApplyForward(float eased)
        {
            foreach (var item in _items)
            {
                if (item.callback != null)
                {
                    if (!item.fired && eased >= item.time)
                    {
                        item.fired = true;
                        item.callback();
                    }

                    continue;
                }

                var local = eased - item.time - item.tween.delay;
                if (local < 0 || item.tween.isComplete && local >= item.tween.fullDuration) continue;
                item.tween.Goto(local);
            }

            _lastApplied = eased;
        }

        /// <summary>
        /// Takes back, latest first, the tweens and callbacks that lie after the new time: a tween
        /// that starts after it goes back to its start value, one under way to its value then.
        /// </summary>
        private void ApplyBackward(float eased)
        {
            for (var i = _items.Count - 1; i >= 0; i--)
            {
                var item = _items[i];
                if (item.callback != null)
                {
                    if (eased < item.time) item.fired = false;
                    continue;
                }

                var tween = item.tween;
                if (!tween.startupDone) continue;

                var local = eased - item.time - tween.delay;
                if (local <= 0) tween.RewindNested();
                else if (local < tween.fullDuration) tween.Goto(local);
            }

            _lastApplied = eased;
        }

        internal override void OnKill()
        {
            foreach (var item in _items)
                item.tween?.OnKill();
        }

        private class Item
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// A tween of one value of type T1, reached through a getter and a setter; T2 is the form in
    /// which the plugin keeps the start, end and change values.
    /// </summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue;
        public T2 endValue;
        public T2 changeValue;
        public TPlugOptions plugOptions;

        internal readonly DOGetter<T1> getter;
        internal readonly DOSetter<T1> setter;
        internal readonly ABSTweenPlugin<T1, T2, TPlugOptions> plugin;

        internal TweenerCore(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter,
            T2 endValue, float duration)
        {
            this.plugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        internal override void Startup()
        {
            startValue = plugin.ConvertToStartValue(this, getter());
            plugin.SetChangeValue(this);
        }

        internal override void Apply(float time)
        {
            plugin.EvaluateAndApply(plugOptions, this, false, getter, setter, time, startValue, changeValue, duration,
                false, UpdateNotice.None);
        }

        internal override void ApplyStart()
        {
            plugin.EvaluateAndApply(plugOptions, this, false, getter, setter, 0, startValue, changeValue, 1,
                false, UpdateNotice.None);
        }

        internal override void OnKill()
        {
            plugin.Reset(this);
        }
    }
}

namespace DG.Tweening.Core.Enums
{
    public enum UpdateNotice
    {
        None
    }
}
