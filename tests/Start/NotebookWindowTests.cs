using System.Linq;
using UnityEngine.Analytics;
using Xunit;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// On the location the player taps the notebook button, then the first mission's Go button.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class NotebookWindowTests
    {
        [Fact]
        public void TapOnTheNotebookButtonOpensTheNotebookWithTheFirstMissionListedAndItsGoButtonAsksForStars()
        {
            var state = WindowState.None;
            var starsState = WindowState.None;
            ushort[] missions = null;
            Launch.Run(() =>
            {
                var references = Launch.Until("InvestigationStartComplete", AnalyticsEvent.sent.Count);
                UnityEngine.EngineLoop.RunFrames(10);
                Launch.Tap(references.userInterfaceView.locationScreen.uiView.notebookButton);
                var window = Launch.WaitFor(UnityEngine.Object.FindObjectOfType<UINotebookWindow>, w => w.state == WindowState.Opened);
                state = window?.state ?? WindowState.None;
                var entries = window == null ? new MissionNotebookDataRenderer[0] : window.gameObject.GetComponentsInChildren<MissionNotebookDataRenderer>(false);
                missions = entries.Where(r => r.GetData() != null).Select(r => r.GetData().num).ToArray();

                // A new player has no stars, so the mission's Go button opens the not-enough-stars window.
                Launch.Tap(entries.FirstOrDefault(r => r.GetData()?.num == 1)?.actionButtonDisplay);
                var stars = Launch.WaitFor(UnityEngine.Object.FindObjectOfType<UINotEnoughStarsWindow>, w => w.state == WindowState.Opened);
                starsState = stars?.state ?? WindowState.None;
                Launch.Quit();
            });

            Assert.Equal(WindowState.Opened, state);
            Assert.Contains((ushort)1, missions);
            Assert.Equal(WindowState.Opened, starsState);
        }
    }
}
