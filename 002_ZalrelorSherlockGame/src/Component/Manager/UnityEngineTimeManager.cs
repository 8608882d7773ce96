using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Game-time frame delta, so it follows Time.timeScale.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityEngineTimeManager : IEngineTimeManager {
        /// <summary>
        /// Прошедшая с прошлого кадра игрового времени.
        /// </summary>
        public float deltaTimeSeconds => UnityEngine.Time.deltaTime;
    }
}
