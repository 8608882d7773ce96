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
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// The launch fills the stand-in's engine and its settings, so it runs alone.
    /// </summary>
    [CollectionDefinition(nameof(LaunchTests), DisableParallelization = true)]
    public class LaunchCollection
    {
    }

    /// <summary>
    /// The game started as Unity starts it: the scene's InitReferenceProvider and AppInitComponent, then the
    /// frame loop, over the data that ships with the game and a fresh writable folder.
    /// </summary>
    [Collection(nameof(LaunchTests))]
    public class LaunchTests
    {
        private const int MaxFrames = 20000;

        [Fact]
        public void LaunchPassesEveryStartStageAndTheMainQueueRunsTheInvestigation()
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-launch-" + Guid.NewGuid().ToString("N"));
            var data = DataFolder();
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA", "SHERLOCK_ASSETS_BASE_URL" };
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            var first = AnalyticsEvent.sent.Count;
            try
            {
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_ROOT", root);
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", data);
                Environment.SetEnvironmentVariable("SHERLOCK_ASSETS_BASE_URL", new Uri(data).AbsoluteUri + "/");
                // The engine's main thread: awaited tasks come back to it, not to the test runner's thread.
                var main = new Thread(() => Launch(first));
                main.Start();
                main.Join();

                var events = AnalyticsEvent.sent.Skip(first).ToList();
                var stages = events.Where(e => e.Key == "StartStagePass").Select(e => (string)e.Value["stage"]).ToArray();
                var expected = Enum.GetNames(typeof(ApplicationStartStage)).Skip(1).ToArray();
                Assert.Equal(expected, stages);
                Assert.Contains(events, e => e.Key == "InvestigationStartComplete");
            }
            finally
            {
                ULog.SetLogger(logger);
                for (var i = 0; i < variables.Length; i++) Environment.SetEnvironmentVariable(variables[i], saved[i]);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Runs frames until the investigation has started (the player taps the launch button once the
        /// main launch screen shows), then destroys the scene's objects.
        /// </summary>
        private static void Launch(int first)
        {
            var references = Program.CreateScene();

            for (var frame = 0; frame < MaxFrames && !Sent(first, "InvestigationStartComplete"); frame++)
            {
                EngineLoop.RunFrames(1);
                if (Sent(first, nameof(ApplicationStartStage.ShowMainLaunchScreen)) && !Sent(first, nameof(ApplicationStartStage.RunInvestigation)))
                    (references.userInterfaceView.mainLaunchScreenView.launchTrigger as UnityEngine.UI.Button)?.OnPointerClick(new PointerEventData(null));
            }

            foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                UnityEngine.Object.Destroy(transform.gameObject);
            EngineLoop.RunFrames(1);
        }

        private static bool Sent(int first, string value) =>
            AnalyticsEvent.sent.Skip(first).Any(e => e.Key == value || (e.Value != null && e.Value.Values.Contains(value)));

        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
