using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using SQLite;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using Sherlock.Example.Host;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Model.LocalSave;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// The game started as Unity starts it (as in LaunchTests); on the location the player taps play, then the
    /// start-level window's play button, and makes matching swaps until level 1 is won.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class LevelFromLocationTests
    {
        private const int MaxFrames = 20000;

        [Fact]
        public void PlayFromTheLocationWinsLevelOneAndSavesThePlayersLevelAndStars()
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-level-" + Guid.NewGuid().ToString("N"));
            var data = DataFolder();
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA", "SHERLOCK_ASSETS_BASE_URL" };
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            try
            {
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_ROOT", root);
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", data);
                Environment.SetEnvironmentVariable("SHERLOCK_ASSETS_BASE_URL", new Uri(data).AbsoluteUri + "/");
                var main = new Thread(() =>
                {
                    var first = AnalyticsEvent.sent.Count;
                    var references = Program.CreateScene();
                    for (var frame = 0; frame < MaxFrames && !Sent(first, "InvestigationStartComplete"); frame++)
                    {
                        EngineLoop.RunFrames(1);
                        if (Sent(first, nameof(ApplicationStartStage.ShowMainLaunchScreen)) && !Sent(first, nameof(ApplicationStartStage.RunInvestigation)))
                            (references.userInterfaceView.mainLaunchScreenView.launchTrigger as UnityEngine.UI.Button)?.OnPointerClick(new PointerEventData(null));
                    }

                    EngineLoop.RunFrames(10);
                    (references.userInterfaceView.locationScreen.uiView.playButton as IPointerClickHandler)?.OnPointerClick(new PointerEventData(null));
                    var contexts = Contexts.sharedInstance;
                    var field = references.gameView.fieldView;
                    for (var frame = 0; frame < MaxFrames && !Sent(first, "level_complete"); frame++)
                    {
                        EngineLoop.RunFrames(1);
                        var start = UnityEngine.Object.FindObjectOfType<UIStartLevelWindow>();
                        if (start != null && start.state == WindowState.Opened)
                            start.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>(false).First(b => b.name == "PlayButton").OnPointerClick(new PointerEventData(null));

                        var playing = contexts.state.hasGameState && contexts.state.gameState.current == GameState.Playing;
                        var swap = playing && contexts.game.isFieldIdle ? Program.FindSwap(contexts.game) : null;
                        if (swap != null && field.downHandler != null)
                        {
                            field.downHandler.OnPointerDown(new Vector2(swap[0].x, swap[0].y));
                            EngineLoop.RunFrames(1);
                            field.downHandler.OnPointerDown(new Vector2(swap[1].x, swap[1].y));
                        }
                    }

                    EngineLoop.RunFrames(60);
                    foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                        UnityEngine.Object.Destroy(transform.gameObject);
                    EngineLoop.RunFrames(1);
                });
                main.Start();
                main.Join();

                using var db = new SQLiteConnection(Path.Combine(root, "Persistent", "sherlock.sqlite"));
                Assert.Equal("1", db.Find<PlayerParamEntryData>("level")?.value);
                Assert.Equal("1", db.Find<PlayerParamEntryData>("stars")?.value);
            }
            finally
            {
                ULog.SetLogger(logger);
                for (var i = 0; i < variables.Length; i++) Environment.SetEnvironmentVariable(variables[i], saved[i]);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        private static bool Sent(int first, string value) =>
            AnalyticsEvent.sent.Skip(first).Any(e => e.Key == value || (e.Value != null && e.Value.Values.Contains(value)));

        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
