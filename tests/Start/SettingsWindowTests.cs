using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using Sherlock.Example.Host;
using Xunit;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// The settings window as the player opens it: the location's settings button, once the investigation runs.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class SettingsWindowTests
    {
        private const int MaxFrames = 20000;

        [Fact]
        public void MusicTurnedOffInTheSettingsWindowIsOffAfterTheNextLaunch()
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-settings-" + Guid.NewGuid().ToString("N"));
            var data = DataFolder();
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA", "SHERLOCK_ASSETS_BASE_URL" };
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            bool[] first = null, second = null;
            try
            {
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_ROOT", root);
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", data);
                Environment.SetEnvironmentVariable("SHERLOCK_ASSETS_BASE_URL", new Uri(data).AbsoluteUri + "/");
                var main = new Thread(() =>
                {
                    first = OpenSettings(tapMusic: true);
                    second = OpenSettings(tapMusic: false);
                });
                main.Start();
                main.Join();

                Assert.Equal(new[] { true, false }, first);
                Assert.Equal(new[] { false }, second);
            }
            finally
            {
                ULog.SetLogger(logger);
                for (var i = 0; i < variables.Length; i++) Environment.SetEnvironmentVariable(variables[i], saved[i]);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Launches the game, taps the location's settings button and reads the music toggle once the window is
        /// open (and again after tapping it), then destroys the scene's objects.
        /// </summary>
        private static bool[] OpenSettings(bool tapMusic)
        {
            var start = AnalyticsEvent.sent.Count;
            // The first launch starts the investigation; the next one restores it.
            var ready = tapMusic ? "InvestigationStartComplete" : "RunInvestigation";
            var references = Program.CreateScene();
            UISettingsWindow window = null;
            for (var frame = 0; frame < MaxFrames && window?.state != WindowState.Opened; frame++)
            {
                EngineLoop.RunFrames(1);
                if (Sent(start, "ShowMainLaunchScreen") && !Sent(start, "RunInvestigation"))
                    Tap(references.userInterfaceView.mainLaunchScreenView.launchTrigger);
                if (window == null && Sent(start, ready))
                {
                    Tap(references.userInterfaceView.locationScreen.uiView.settingsButton);
                    window = UnityEngine.Object.FindObjectOfType<UISettingsWindow>();
                }
            }

            var music = window?.settingsTabDisplay.musicButtonDisplay;
            var read = music == null ? new bool[0] : new[] { music.isOn };
            if (music != null && tapMusic)
            {
                Tap(music);
                read = read.Append(music.isOn).ToArray();
            }

            foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                UnityEngine.Object.Destroy(transform.gameObject);
            EngineLoop.RunFrames(1);
            return read;
        }

        private static void Tap(object button) => (button as UnityEngine.UI.Button)?.OnPointerClick(new PointerEventData(null));

        private static bool Sent(int start, string value) =>
            AnalyticsEvent.sent.Skip(start).Any(e => e.Key == value || (e.Value != null && e.Value.Values.Contains(value)));

        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
