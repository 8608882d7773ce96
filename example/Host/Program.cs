// The start example: does Unity's part for the game. It makes the scene's root objects as the game's
// scene holds them, runs the UnityEngine stand-in's frame loop until the launch is done, and prints
// the log (the game's own log lines, and the analytics events that Unity would send on).
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;

namespace Sherlock.Example.Host
{
    public static class Program
    {
        /// <summary>Frames run after the investigation stage, for the rest of the main queue.</summary>
        private const int FramesAfterLaunch = 300;
        private const int MaxFrames = 3600;

        public static int Main(string[] args)
        {
            // The data that ships with the game is read from the repo (remote assets from its Remote
            // folder); the writable folders stay under SHERLOCK_UNITY_ROOT (by default in the user's
            // local application data).
            var data = DataFolder();
            SetDefault("SHERLOCK_UNITY_DATA", data);
            SetDefault("SHERLOCK_ASSETS_BASE_URL", new Uri(data).AbsoluteUri + "/");

            var references = CreateScene();
            var printed = 0;
            var framesLeft = MaxFrames;
            var launchScreenShown = false;
            for (var frame = 0; frame < framesLeft; frame++)
            {
                EngineLoop.RunFrames(1);
                for (; printed < AnalyticsEvent.sent.Count; printed++)
                {
                    var sent = AnalyticsEvent.sent[printed];
                    var values = sent.Value == null ? "" : string.Join(", ", sent.Value);
                    Console.WriteLine($"[Analytics] {sent.Key} {values}");
                    if (values.Contains(nameof(ApplicationStartStage.ShowMainLaunchScreen)))
                        launchScreenShown = true;
                    if (values.Contains(nameof(ApplicationStartStage.RunInvestigation)))
                    {
                        launchScreenShown = false;
                        framesLeft = Math.Min(framesLeft, frame + FramesAfterLaunch);
                    }
                }

                // The player taps the launch button while the main launch screen shows it.
                if (launchScreenShown)
                    (references.userInterfaceView.mainLaunchScreenView.launchTrigger as UnityEngine.UI.Button)?.OnPointerClick(new PointerEventData(null));
            }

            return 0;
        }

        /// <summary>
        /// The scene's root objects: one with InitReferenceProvider (its references filled by the stand-in
        /// as serialized references), and one with AppInitComponent whose reference provider field points
        /// at it. The second is activated last, so its Awake starts the game.
        /// </summary>
        public static InitReferenceProvider CreateScene()
        {
            var references = new GameObject("InitReferenceProvider").AddComponent<InitReferenceProvider>();

            var app = new GameObject("App");
            app.SetActive(false);
            var appInit = app.AddComponent<AppInitComponent>();
            var field = (InitReferenceProviderField)typeof(AppInitComponent)
                .GetField("_referenceProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(appInit);
            field.target = references;
            app.SetActive(true);

            return references;
        }

        private static void SetDefault(string variable, string value)
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(variable)))
                Environment.SetEnvironmentVariable(variable, value);
        }

        private static string DataFolder([CallerFilePath] string programFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(programFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
