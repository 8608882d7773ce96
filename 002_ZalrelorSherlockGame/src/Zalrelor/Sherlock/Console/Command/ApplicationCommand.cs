/*
 * Console commands that change app-wide runtime settings: Unity's time scale, a forced refresh of
 * remote settings, and the screen sleep timeout that is handed to the screen manager resolved from
 * the dependency container.
 */
using SickDev.CommandSystem;
using UnityEngine;

namespace Zalrelor.Sherlock.Console.Command
{
    public class ApplicationCommand : ConsoleCommand
    {
        [Command]
        public static void SetTimeScale(float scale)
        {
            try
            {
                Time.timeScale = scale;
            }
            catch (System.Exception ex)
            {
                LogException(ex);
            }
        }

        [Command]
        public static void ReloadRemoteSettings()
        {
            // Require throws InvalidOperationException when the manager isn't registered, and
            // nothing in this command catches it.
            Require<Game.Component.Manager.IRemoteSettingsManager>().ForceUpdate();
        }
        
        /// <summary>
        /// Overide global Screen.sleepTimeout.
        /// If seconds = 0 then update Screen.sleepTimeout to default value.
        /// </summary>
        [Command]
        public static void SleepTimeout(int seconds = 0)
        {
            // Any negative value, e.g. -5, becomes NeverSleep, while a positive value such as 30
            // passes through unchanged.
            if (seconds < 0)
            {
                seconds = UnityEngine.SleepTimeout.NeverSleep;
            }
            else if (seconds == 0)
            {
                seconds = UnityEngine.SleepTimeout.SystemSetting;
            }

            LogInfo($"Set sleep timeout: {seconds} s");
            Require<Game.Component.Manager.IScreenManager>().sleepTimeoutSeconds = seconds;
        }
    }
}
