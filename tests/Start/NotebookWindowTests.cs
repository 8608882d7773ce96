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
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Notebook;
using Zalrelor.Sherlock.Game.View.UI.Window.Stars;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// The game started as Unity starts it (as in LaunchTests); on the location the player taps the notebook button,
    /// then the first mission's Go button.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class NotebookWindowTests
    {
        private const int MaxFrames = 20000;

        [Fact]
        public void TapOnTheNotebookButtonOpensTheNotebookWithTheFirstMissionListedAndItsGoButtonAsksForStars()
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-notebook-" + Guid.NewGuid().ToString("N"));
            var data = DataFolder();
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA", "SHERLOCK_ASSETS_BASE_URL" };
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            var state = WindowState.None;
            var starsState = WindowState.None;
            ushort[] missions = null;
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
                    (references.userInterfaceView.locationScreen.uiView.notebookButton as UnityEngine.UI.Button)?.OnPointerClick(new PointerEventData(null));
                    UINotebookWindow window = null;
                    for (var frame = 0; frame < 600 && window?.state != WindowState.Opened; frame++)
                    {
                        EngineLoop.RunFrames(1);
                        window = UnityEngine.Object.FindObjectOfType<UINotebookWindow>();
                    }

                    state = window?.state ?? WindowState.None;
                    missions = window == null ? new ushort[0] : window.gameObject.GetComponentsInChildren<MissionNotebookDataRenderer>(false)
                        .Where(r => r.GetData() != null).Select(r => r.GetData().num).ToArray();

                    // A new player has no stars, so the mission's Go button opens the not-enough-stars window.
                    var go = window?.gameObject.GetComponentsInChildren<MissionNotebookDataRenderer>(false).FirstOrDefault(r => r.GetData()?.num == 1)?.actionButtonDisplay;
                    (go as IPointerClickHandler)?.OnPointerClick(new PointerEventData(null));
                    UINotEnoughStarsWindow stars = null;
                    for (var frame = 0; frame < 600 && stars?.state != WindowState.Opened; frame++)
                    {
                        EngineLoop.RunFrames(1);
                        stars = UnityEngine.Object.FindObjectOfType<UINotEnoughStarsWindow>();
                    }
                    starsState = stars?.state ?? WindowState.None;

                    foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                        UnityEngine.Object.Destroy(transform.gameObject);
                    EngineLoop.RunFrames(1);
                });
                main.Start();
                main.Join();

                Assert.Equal(WindowState.Opened, state);
                Assert.Contains((ushort)1, missions);
                Assert.Equal(WindowState.Opened, starsState);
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
