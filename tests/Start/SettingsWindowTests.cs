using System.Linq;
using UnityEngine.Analytics;
using Xunit;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Settings;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// The settings window as the player opens it: the location's settings button, once the investigation runs.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class SettingsWindowTests
    {
        [Fact]
        public void MusicTurnedOffInTheSettingsWindowIsOffAfterTheNextLaunch()
        {
            bool[] first = null, second = null;
            Launch.Run(() =>
            {
                // The first launch starts the investigation; the next one, on the same folder, restores it.
                first = OpenSettings("InvestigationStartComplete", tapMusic: true);
                second = OpenSettings("RunInvestigation", tapMusic: false);
            });

            Assert.Equal(new[] { true, false }, first);
            Assert.Equal(new[] { false }, second);
        }

        /// <summary>
        /// Launches the game, taps the location's settings button and reads the music toggle once the window is
        /// open (and again after tapping it), then quits.
        /// </summary>
        private static bool[] OpenSettings(string ready, bool tapMusic)
        {
            var references = Launch.Until(ready, AnalyticsEvent.sent.Count);
            Launch.Tap(references.userInterfaceView.locationScreen.uiView.settingsButton);
            var window = Launch.WaitFor(UnityEngine.Object.FindObjectOfType<UISettingsWindow>, w => w.state == WindowState.Opened);
            var music = window?.settingsTabDisplay.musicButtonDisplay;
            var read = music == null ? new bool[0] : new[] { music.isOn };
            if (music != null && tapMusic)
            {
                Launch.Tap(music);
                read = read.Append(music.isOn).ToArray();
            }

            Launch.Quit();
            return read;
        }
    }
}
