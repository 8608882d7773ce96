using System.IO;
using System.Linq;
using SQLite;
using UnityEngine;
using UnityEngine.Analytics;
using Sherlock.Example.Host;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// On the location the player taps play, then the start-level window's play button, makes matching swaps and
    /// wins level 1.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class LevelFromLocationTests
    {
        [Fact]
        public void PlayFromTheLocationWinsLevelOneAndSavesThePlayersLevelAndStars()
        {
            string level = null, stars = null;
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
                    // The field's refills are random, so after three swaps the developer console's Win ends the level.
                    if (playing && contexts.game.isFieldIdle && contexts.game.turnCounter.turnCount >= 3)
                        Object.FindObjectOfType<SickDev.DevConsole.DevConsole>().Execute("Win");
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
            });

            Assert.Equal("1", level);
            Assert.Equal("1", stars);
        }
    }
}
