using System;
using System.Linq;
using UnityEngine.Analytics;
using Xunit;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.View.UI.ProgressBar;
using Zalrelor.Sherlock.Game.View.UI.Slider;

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
        [Fact]
        public void LaunchPassesEveryStartStageAndTheMainQueueRunsTheInvestigation()
        {
            var first = AnalyticsEvent.sent.Count;
            var shown = 0f;
            string answer = null;
            Launch.Run(() =>
            {
                var references = Launch.Until("InvestigationStartComplete", first);
                var bar = ((UnityEngine.Component)references.userInterfaceView.mainPreloader).gameObject.GetComponentInChildren<UIProgressBar>(true);
                shown = bar == null ? 0f : bar.GetComponent<UISlider>().value;
                // On the location, out of a level, the developer console's Win only logs the invalid state.
                var console = UnityEngine.Object.FindObjectOfType<SickDev.DevConsole.DevConsole>();
                console.Execute("Win");
                answer = console.log.Last();
                Launch.Quit();
            });

            var events = AnalyticsEvent.sent.Skip(first).ToList();
            var stages = events.Where(e => e.Key == "StartStagePass").Select(e => (string)e.Value["stage"]).ToArray();
            var expected = Enum.GetNames(typeof(ApplicationStartStage)).Skip(1).ToArray();
            Assert.Equal(expected, stages);
            Assert.Contains(events, e => e.Key == "InvestigationStartComplete");
            // The main preloader's bar reached the startup's progress, 1 (its slider works in percent).
            Assert.Equal(100f, shown);
            Assert.Equal("> Win", answer);
        }
    }
}
