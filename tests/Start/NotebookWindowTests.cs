/*
 * Drives the launched game to the location, opens the notebook and records the mission numbers its
 * active entries render, then taps mission 1's action button and waits for the not-enough-stars
 * window. It then hands that same entry a hand-built mission of two actions and reads back its
 * progress label and step markers. Everything read is kept in locals set on the engine thread
 * inside Launch.Run and asserted only after Run returns and the scene has been quit.
 */
using System.Linq;
using UnityEngine.Analytics;
using Xunit;
using Sherlock.Tests.Gameplay;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Controller.Time;
using Zalrelor.Sherlock.Game.Model.Investigation;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// On the location the player taps the notebook button, then the first mission's Go button.
    /// The entry then shows a mission of two actions.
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
            string progress = null;
            Launch.Run(() =>
            {
                var references = Launch.Until("InvestigationStartComplete", AnalyticsEvent.sent.Count);
                UnityEngine.EngineLoop.RunFrames(10);
                Launch.Tap(references.userInterfaceView.locationScreen.uiView.notebookButton);
                var window = Launch.WaitFor(UnityEngine.Object.FindObjectOfType<UINotebookWindow>, w => w.state == WindowState.Opened);
                state = window?.state ?? WindowState.None;
                // Only active renderers count; with no window the list is empty, so the later
                // steps run on nothing.
                var entries = window == null ? new MissionNotebookDataRenderer[0] : window.gameObject.GetComponentsInChildren<MissionNotebookDataRenderer>(false);
                // Renderers holding no mission are left out, so only rendered entries give
                // numbers.
                missions = entries.Where(r => r.GetData() != null).Select(r => r.GetData().num).ToArray();

                // A new player has no stars, so the mission's Go button opens the not-enough-stars window.
                var entry = entries.FirstOrDefault(r => r.GetData()?.num == 1);
                // With no entry for mission 1 the tap does nothing, the wait below runs out its
                // 600 frames and returns null, and starsState stays None.
                Launch.Tap(entry?.actionButtonDisplay);
                var stars = Launch.WaitFor(UnityEngine.Object.FindObjectOfType<UINotEnoughStarsWindow>, w => w.state == WindowState.Opened);
                starsState = stars?.state ?? WindowState.None;

                // Over a mission of two actions with the first done, the entry shows "1/2" and lights one of its two step markers.
                if (entry != null)
                {
                    // The two-slot array only sets the count; each slot becomes a fresh
                    // MissionAction with its own TimeManager.
                    var actions = new IMissionAction[2].Select(a => (IMissionAction)new MissionAction(
                        new TimeManager(new Zalrelor.Sherlock.Game.Component.Manager.Time.TimeProvider()), Stand<ITimerFactory>.New(), MissionActionType.Simple)).ToArray();
                    var mission = new Mission(1, "two actions", null, actions, 1);
                    mission.Update(new ActiveMissionData { currentAction = 1 }, false);
                    entry.SetData(mission);
                    var markers = entry.gameObject.GetComponentsInChildren<MissionActionProgressRenderer>(false).Where(m => m.GetData() != null);
                    // Builds the label, a space, then each data-bound marker's complete-image
                    // state in child order.
                    progress = entry.progressBarDisplay?.label + " " + string.Join(",", markers.Select(m => ((UnityEngine.Component)m.completeImage).gameObject.activeSelf));
                }
                Launch.Quit();
            });

            Assert.Equal(WindowState.Opened, state);
            Assert.Contains((ushort)1, missions);
            Assert.Equal(WindowState.Opened, starsState);
            // Two actions give two markers; with one done the label is "1/2" and only the first
            // marker's image shows.
            Assert.Equal("1/2 True,False", progress);
        }
    }
}
