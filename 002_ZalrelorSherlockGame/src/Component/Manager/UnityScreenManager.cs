/*
 * Pass-through to Unity's static Screen values. Every read is live and nothing is cached.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Component.Manager {
    /// <summary>
    /// Size and sleep timeout of the engine's screen.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class UnityScreenManager : IScreenManager {
        public int width => Screen.width;

        public int height => Screen.height;

        public int sleepTimeoutSeconds {
            get => Screen.sleepTimeout;
            set => Screen.sleepTimeout = value;
        }

        public void ResetSleepTimeoutToSystemSettings() {
            // SleepTimeout.SystemSetting returns control of screen dimming to the device settings,
            // replacing any value set through sleepTimeoutSeconds.
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
