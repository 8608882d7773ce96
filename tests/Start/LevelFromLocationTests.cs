using System.IO;
using System.Linq;
using SQLite;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.Sherlock.Game.View.UI.Window.Tutorial;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// On the location the player taps play, then the start-level window's play button, and makes matching swaps
    /// until level 1 is won; then taps the end-level popup's skip button.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class LevelFromLocationTests
    {
        [Fact]
        public void PlayFromTheLocationWinsLevelOneAndSavesThePlayersLevelStarsAndGoals()
        {
            string level = null, stars = null;
            int? goals = null;
            Launch.Run(() =>
            {
                var first = AnalyticsEvent.sent.Count;
                var references = Launch.Until("InvestigationStartComplete", first);
                Launch.WinLevel(references, first);

                EngineLoop.RunFrames(60);
                Launch.Quit();
                using var db = new SQLiteConnection(Path.Combine(Application.persistentDataPath, "sherlock.sqlite"));
                level = db.Find<PlayerParamEntryData>("level")?.value;
                stars = db.Find<PlayerParamEntryData>("stars")?.value;
                goals = db.Table<PlayerGameData>().Where(g => g.level == 1).ToList().LastOrDefault()?.goals;
            });

            Assert.Equal("1", level);
            Assert.Equal("1", stars);
            // Level 1 has one goal: the finish sends its bit, 1 << 0.
            Assert.Equal(1, goals);
        }

        [Fact]
        public void SkipTappedWhileTheFinishScreenPlaysClosesThePopupBackToTheLocationWithTheTutorialShown()
        {
            WindowState popup = WindowState.None, tutorial = WindowState.None;
            var gameShown = true;
            Launch.Run(() =>
            {
                var first = AnalyticsEvent.sent.Count;
                var references = Launch.Until("InvestigationStartComplete", first);
                // With level 1 won the match-3 tutorial is due as the level ends.
                Launch.WinLevel(references, first);
                var window = Launch.WaitFor(Object.FindObjectOfType<UIEndLevelPopupWindow>, w => ((UnityEngine.Component)w.skipTrigger).gameObject.activeInHierarchy);
                // The skip shows as the finish screen starts to play; the player taps it while the finish screen still plays.
                EngineLoop.RunFrames(10);
                Launch.Tap(window.skipTrigger);
                var gameView = ((UnityEngine.Component)references.gameView).gameObject;
                // The location replaces the game view a second of the wall clock after the popup closes (ChangeScreenTask's
                // delay, ticked every half second), which frames run unpaced pass in more frames the faster they run.
                var shown = Launch.WaitFor(Object.FindObjectOfType<UITutorialWindow>,
                    t => t.state == WindowState.Opened && window.state == WindowState.Closed && !gameView.activeSelf, Launch.MaxFrames);
                popup = window.state;
                tutorial = shown?.state ?? WindowState.None;
                gameShown = gameView.activeSelf;
                Launch.Quit();
            });

            Assert.Equal(WindowState.Closed, popup);
            Assert.False(gameShown);
            Assert.Equal(WindowState.Opened, tutorial);
        }
    }
}
