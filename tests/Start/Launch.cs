using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using Sherlock.Example.Host;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.View.UI.Window;
using Zalrelor.Sherlock.Game.View.UI.Window.Level;
using Zalrelor.UnityCoreLib.Core.Logger;

namespace Sherlock.Tests.Start
{
    /// <summary>
    /// The game started as Unity starts it: the example's scene (Program.CreateScene), then the frame loop, over the
    /// data that ships with the game and a fresh writable folder.
    /// </summary>
    internal static class Launch
    {
        public const int MaxFrames = 20000;

        /// <summary>
        /// Runs the body on a thread of its own, the engine's main thread (awaited tasks come back to it, not to
        /// the test runner's thread), with the stand-in's folders pointed at the shipped data and a fresh root. What the
        /// body throws fails the test on the runner's thread.
        /// </summary>
        public static void Run(Action body)
        {
            var root = Path.Combine(Path.GetTempPath(), "sherlock-launch-" + Guid.NewGuid().ToString("N"));
            var data = DataFolder();
            var variables = new[] { "SHERLOCK_UNITY_ROOT", "SHERLOCK_UNITY_DATA", "SHERLOCK_ASSETS_BASE_URL" };
            var saved = variables.Select(Environment.GetEnvironmentVariable).ToArray();
            var logger = ULog.GetLogger();
            try
            {
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_ROOT", root);
                Environment.SetEnvironmentVariable("SHERLOCK_UNITY_DATA", data);
                Environment.SetEnvironmentVariable("SHERLOCK_ASSETS_BASE_URL", new Uri(data).AbsoluteUri + "/");
                Exception thrown = null;
                var main = new Thread(() => { try { body(); } catch (Exception e) { thrown = e; } });
                main.Start();
                main.Join();
                if (thrown != null) ExceptionDispatchInfo.Capture(thrown).Throw();
            }
            finally
            {
                ULog.SetLogger(logger);
                for (var i = 0; i < variables.Length; i++) Environment.SetEnvironmentVariable(variables[i], saved[i]);
                if (Directory.Exists(root)) Directory.Delete(root, true);
            }
        }

        /// <summary>
        /// Starts the game and runs frames until the value is sent (the player taps the launch button while the
        /// main launch screen shows it); returns the scene's references.
        /// </summary>
        public static InitReferenceProvider Until(string value, int first)
        {
            var references = Program.CreateScene();
            for (var frame = 0; frame < MaxFrames && !Sent(first, value); frame++)
            {
                EngineLoop.RunFrames(1);
                if (Sent(first, nameof(ApplicationStartStage.ShowMainLaunchScreen)) && !Sent(first, nameof(ApplicationStartStage.RunInvestigation)))
                    Tap(references.userInterfaceView.mainLaunchScreenView.launchTrigger);
            }
            return references;
        }

        /// <summary>
        /// On the location the player taps play, then the start-level window's play button, and makes matching swaps
        /// until the level is won.
        /// </summary>
        public static void WinLevel(InitReferenceProvider references, int first)
        {
            StartLevel(references);
            var contexts = Contexts.sharedInstance;
            var field = references.gameView.fieldView;
            for (var frame = 0; frame < MaxFrames && !Sent(first, "level_complete"); frame++)
            {
                EngineLoop.RunFrames(1);
                var playing = contexts.state.hasGameState && contexts.state.gameState.current == GameState.Playing;
                // The field's refills are random, so on the last move the developer console adds moves; the swaps
                // themselves complete the level's goal.
                var moves = playing ? contexts.state.movesState : null;
                if (moves != null && contexts.game.isFieldIdle && contexts.game.turnCounter.turnCount >= moves.count + moves.addedCount - 1)
                    UnityEngine.Object.FindObjectOfType<SickDev.DevConsole.DevConsole>().Execute("AddBonusMoves");
                var swap = playing && contexts.game.isFieldIdle ? Program.NextMove(contexts) : null;
                if (swap != null && field.downHandler != null) Swap(references, swap[0], swap[1]);
            }
        }

        /// <summary>
        /// Once the location shows its play button the player taps it, then the start-level window's play button; runs
        /// frames until the level's field waits for a move.
        /// </summary>
        public static void StartLevel(InitReferenceProvider references)
        {
            var play = (UnityEngine.Component)references.userInterfaceView.locationScreen.uiView.playButton;
            Tap(WaitFor(() => play, p => p.gameObject.activeInHierarchy, MaxFrames));
            var start = Opened<UIStartLevelWindow>();
            Tap(start.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>(false).First(b => b.name == "PlayButton"));
            var contexts = Contexts.sharedInstance;
            WaitFor(() => contexts.state, s => s.hasGameState && s.gameState.current == GameState.Playing && contexts.game.isFieldIdle, MaxFrames);
        }

        /// <summary>The player taps one cell of the field, then the other.</summary>
        public static void Swap(InitReferenceProvider references, Position from, Position to)
        {
            references.gameView.fieldView.downHandler.OnPointerDown(new Vector2(from.x, from.y));
            EngineLoop.RunFrames(1);
            references.gameView.fieldView.downHandler.OnPointerDown(new Vector2(to.x, to.y));
        }

        /// <summary>Runs frames until the object is found and ready, and returns it (null if never found).</summary>
        public static T WaitFor<T>(Func<T> find, Func<T, bool> ready, int frames = 600) where T : class
        {
            T found = null;
            for (var frame = 0; frame < frames && (found == null || !ready(found)); frame++)
            {
                EngineLoop.RunFrames(1);
                found = find();
            }
            return found;
        }

        /// <summary>Runs frames until a window of the type is opened, and returns it (a showing may make a window of its own).</summary>
        public static T Opened<T>() where T : UnityEngine.Object, IUIWindow =>
            WaitFor(() => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(w => w.state == WindowState.Opened), w => true);

        /// <summary>Destroys the scene's objects, as quitting the game does, and empties the shared contexts.</summary>
        public static void Quit()
        {
            foreach (var transform in UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.parent == null))
                UnityEngine.Object.Destroy(transform.gameObject);
            EngineLoop.RunFrames(1);
            Contexts.sharedInstance.Reset();
        }

        public static void Tap(object target) => (target as IPointerClickHandler)?.OnPointerClick(new PointerEventData(null));

        public static bool Sent(int first, string value) =>
            AnalyticsEvent.sent.Skip(first).Any(e => e.Key == value || (e.Value != null && e.Value.Values.Contains(value)));

        private static string DataFolder([CallerFilePath] string testFile = "") =>
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", "..", "002_ZalrelorSherlockGame", "Data"));
    }
}
