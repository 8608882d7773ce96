using System.IO;
using System.Linq;
using SQLite;
using UnityEngine;
using UnityEngine.Analytics;
using Sherlock.Example.Host;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// On the location the player taps play, then the start-level window's play button, and makes matching swaps
    /// until level 1 is won.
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
                EngineLoop.RunFrames(10);
                Launch.Tap(references.userInterfaceView.locationScreen.uiView.playButton);
                var contexts = Contexts.sharedInstance;
                var field = references.gameView.fieldView;
                for (var frame = 0; frame < Launch.MaxFrames && !Launch.Sent(first, "level_complete"); frame++)
                {
                    EngineLoop.RunFrames(1);
                    var start = Object.FindObjectOfType<UIStartLevelWindow>();
                    if (start != null && start.state == WindowState.Opened)
                        Launch.Tap(start.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>(false).First(b => b.name == "PlayButton"));

                    var playing = contexts.state.hasGameState && contexts.state.gameState.current == GameState.Playing;
                    // The field's refills are random, so on the last move the developer console adds moves; the swaps
                    // themselves complete the level's goal.
                    var moves = playing ? contexts.state.movesState : null;
                    if (moves != null && contexts.game.isFieldIdle && contexts.game.turnCounter.turnCount >= moves.count + moves.addedCount - 1)
                        Object.FindObjectOfType<SickDev.DevConsole.DevConsole>().Execute("AddBonusMoves");
                    var swap = playing && contexts.game.isFieldIdle ? Program.NextMove(contexts) : null;
                    if (swap != null && field.downHandler != null)
                    {
                        field.downHandler.OnPointerDown(new Vector2(swap[0].x, swap[0].y));
                        EngineLoop.RunFrames(1);
                        field.downHandler.OnPointerDown(new Vector2(swap[1].x, swap[1].y));
                    }
                }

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
    }
}
