using Zalrelor.Sherlock.Game.Component.Manager.Time;
using UnityEngine;

namespace Zalrelor.Sherlock.Editor.Match3.Component.Manager.Time
{
    /// <summary>
    /// Реализация провайдера времени анимации, который возвращает фиксированное значение deltaTimeSeconds
    /// </summary>
    public class Match3FixedAnimationTimeProvider : IAnimationTimeProvider
    {
        /// <summary>
        /// Each tick advances a fixed 1/60 s scaled by timeScale, whatever the real frame time. At
        /// timeScale 2 that is about 0.033 s, and at 0 animations stop.
        /// </summary>
        public float deltaTimeSeconds => (1f / 60f) * UnityEngine.Time.timeScale;
        /// <summary>
        /// Unlike the delta, this is real elapsed time and is not fixed.
        /// </summary>
        public float realtimeSinceStartupSeconds => UnityEngine.Time.realtimeSinceStartup;
    }
}
