// The start example: does Unity's part for the game. It makes the scene's root objects as the game's
// scene holds them, runs the UnityEngine stand-in's frame loop until the launch is done, and prints
// the log (the game's own log lines, and the analytics events that Unity would send on).
// With "--level-editor <level>" it does the editor's part for the level player (001) instead: it sets
// up the Match3 controller over the same scene objects and plays the level, making the player's moves.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using Zalrelor.Sherlock.Editor.Match3.Controller;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Application.Startup;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.View.UI;
using Zalrelor.Sherlock.Game.View.UI.Sound;

namespace Sherlock.Example.Host
{
    public static class Program
    {
        /// <summary>Frames run after the investigation stage, for the rest of the main queue.</summary>
        private const int FramesAfterLaunch = 300;
        private const int MaxFrames = 6000;
        private static readonly TimeSpan FrameTime = TimeSpan.FromSeconds(1.0 / 60);
        private static readonly Stopwatch Clock = Stopwatch.StartNew();

        public static int Main(string[] args)
        {
            // The data that ships with the game is read from the repo (remote assets from its Remote
            // folder); the writable folders stay under SHERLOCK_UNITY_ROOT (by default in the user's
            // local application data).
            var data = DataFolder();
            SetDefault("SHERLOCK_UNITY_DATA", data);
            SetDefault("SHERLOCK_ASSETS_BASE_URL", new Uri(data).AbsoluteUri + "/");
            if (args.Length >= 2 && args[0] == "--level-editor")
                return PlayLevel(int.Parse(args[1]), args.Length == 4 && args[2] == "--seed" ? int.Parse(args[3]) : null);

            var references = CreateScene();
            var printed = 0;
            var framesLeft = MaxFrames;
            var launchScreenShown = false;
            for (var frame = 0; frame < framesLeft; frame++)
            {
                Frame();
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

            // With "--console" each line of the standard input is typed into the developer console, as
            // its input field hands it on; the console's answer is printed and a second of frames runs before
            // the next line.
            if (args.Length == 1 && args[0] == "--console")
            {
                var devConsole = UnityEngine.Object.FindObjectOfType<SickDev.DevConsole.DevConsole>();
                for (string line; (line = Console.ReadLine()) != null;)
                {
                    // The console logs the typed line first, then the answer; the line is shown before the
                    // command runs, so that what the command logs follows it.
                    var logged = devConsole.log.Count + 1;
                    Console.WriteLine("> " + line);
                    devConsole.Execute(line);
                    foreach (var answer in devConsole.log.Skip(logged))
                        Console.WriteLine(answer);
                    for (var frame = 0; frame < 60; frame++)
                        Frame();
                }
            }

            return 0;
        }

        /// <summary>
        /// Plays the level as the level editor does: the Match3 controller is set up over the editor scene
        /// (Data/Scenes/LevelEditor.unity: InitReferenceProvider and SceneView) and starts the level; the player
        /// makes a matching swap (or the hinted action) whenever the field waits for one, until the level has
        /// ended: the finisher has the result of a lost level, or of a won one after its bonus moves and the
        /// level-complete screen.
        /// A level that can't be played ends with its error. Returns 0 on a win, 1 on a loss or an error.
        /// The board's seed (the editor's setting) is the level's number unless given.
        /// </summary>
        public static int PlayLevel(int level, int? seed = null)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("LevelEditor");
            var references = UnityEngine.Object.FindObjectOfType<InitReferenceProvider>();
            var controller = new Match3Controller();
            controller.Setup(new Match3Settings { seed = seed ?? level, level = level });

            var contexts = Contexts.sharedInstance;
            var field = references.gameView.fieldView;
            for (var frame = 0; frame < MaxFrames; frame++)
            {
                Frame();
                if (controller.playResult?.error != null)
                {
                    Console.WriteLine($"Level {level} not played: {controller.playResult.error}");
                    return 1;
                }

                var sc = contexts.state;
                var state = sc.hasGameState ? sc.gameState.current : GameState.None;
                if (sc.hasFinishGame && (state == GameState.Failed || sc.finishGame.state == GameFinishState.PendingLeave))
                {
                    var result = state == GameState.Finished ? "won" : "lost";
                    var coins = sc.hasCollectedCoins ? sc.collectedCoins.bonus : 0;
                    Console.WriteLine($"Level {level} {result}: {contexts.game.turnCounter.turnCount} of {sc.movesState.count} moves, " +
                        $"{sc.movesState.activatedCount} bonus moves, {coins} bonus coins");
                    return state == GameState.Finished ? 0 : 1;
                }

                var swap = state == GameState.Playing && contexts.game.isFieldIdle ? NextMove(contexts) : null;
                if (swap != null && field.downHandler != null)
                {
                    field.downHandler.OnPointerDown(new Vector2(swap[0].x, swap[0].y));
                    Frame();
                    field.downHandler.OnPointerDown(new Vector2(swap[1].x, swap[1].y));
                }
            }

            Console.WriteLine($"Level {level}: not finished after {MaxFrames} frames");
            return 2;
        }

        /// <summary>
        /// The player's next move: a matching swap, or with no such swap the action that the game's hint shows
        /// (a combo to tap or swap), as the two cells to tap; null when there is none.
        /// </summary>
        public static Position[] NextMove(Contexts contexts)
        {
            var hint = contexts.state.hasAvailablePlayerAction ? contexts.state.availablePlayerAction : null;
            var hinted = hint == null ? null : new[] { hint.primaryTargetId, hint.secondaryTargetId < 0 ? hint.primaryTargetId : hint.secondaryTargetId }
                .Select(id => contexts.game.GetEntityWithId(id)).Where(e => e != null && e.hasPosition).Select(e => e.position.value).ToArray();
            return FindSwap(contexts.game) ?? (hinted?.Length == 2 ? hinted : null);
        }

        /// <summary>
        /// The first swap of two neighbouring matchable crystals (a casket has a colour too) that lines up three of a
        /// colour (of a goal's first), or null. Both crystals must be swappable (not chained) with no barrier between
        /// them, as the game checks a swap.
        /// </summary>
        public static Position[] FindSwap(GameContext game)
        {
            var colors = new Dictionary<Position, ElementColor>();
            foreach (var e in game.GetEntities().Where(e => e.isFieldElement && e.isMatchable && !e.isDestroyed && e.hasPosition && e.hasColor))
                colors[e.position.value] = e.color.value;

            // A swap that lines up the goal's colour first.
            var goalColors = game.GetEntities().Where(e => e.hasGoalElement && e.hasColor).Select(e => e.color.value).ToList();
            foreach (var goalsOnly in new[] { true, false })
            foreach (var from in colors.Keys.ToList())
            {
                foreach (var to in new[] { new Position(from.x + 1, from.y), new Position(from.x, from.y + 1) })
                {
                    if (!colors.ContainsKey(to) || !Swappable(game, from) || !Swappable(game, to)
                        || game.HasBarrierAt(to, to.x != from.x ? Axis2D.Horizontal : Axis2D.Vertical)) continue;
                    var swapped = new Dictionary<Position, ElementColor>(colors) { [from] = colors[to], [to] = colors[from] };
                    bool Lined(Position at) => LinesUp(swapped, at) && (!goalsOnly || goalColors.Contains(swapped[at]));
                    if (Lined(from) || Lined(to)) return new[] { from, to };
                }
            }
            return null;
        }

        private static bool Swappable(GameContext game, Position at) => game.IsSwappableElement(game.GetMainLayerElementAtPos(at));

        private static bool LinesUp(Dictionary<Position, ElementColor> colors, Position at)
        {
            int Run(int dx, int dy)
            {
                var count = 0;
                for (var p = new Position(at.x + dx, at.y + dy);
                     colors.TryGetValue(p, out var c) && c == colors[at];
                     p = new Position(p.x + dx, p.y + dy)) count++;
                return count;
            }
            return Run(1, 0) + Run(-1, 0) >= 2 || Run(0, 1) + Run(0, -1) >= 2;
        }

        /// <summary>
        /// The scene's root objects: the main scene's placeholder (Data/Scenes/Main.unity) with InitReferenceProvider
        /// (its references filled by the stand-in as serialized references and by the placeholder, the UI sounds above
        /// the buttons), and one with AppInitComponent whose reference provider field points at it. The second is
        /// activated last, so its Awake starts the game.
        /// </summary>
        public static InitReferenceProvider CreateScene()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
            var references = UnityEngine.Object.FindObjectOfType<InitReferenceProvider>();
            // The UI sounds sit on the user interface's own object, so that its buttons find them among their parents.
            var userInterface = (UserInterfaceView)references.userInterfaceView;
            var sounds = (UISoundsField)typeof(UserInterfaceView)
                .GetField("_uiSounds", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(userInterface);
            sounds.target = userInterface.gameObject.AddComponent<UISounds>();

            var app = new GameObject("App");
            app.SetActive(false);
            var appInit = app.AddComponent<AppInitComponent>();
            var field = (InitReferenceProviderField)typeof(AppInitComponent)
                .GetField("_referenceProvider", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(appInit);
            // The blank reference provider that the stand-in filled the field with goes, never woken: the scene's takes its place.
            field.target.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(field.target.gameObject);
            field.target = references;
            app.SetActive(true);

            return references;
        }

        /// <summary>
        /// One frame of the stand-in's loop, paced to the wall clock as Unity's player loop is (the game's
        /// timers read the clock).
        /// </summary>
        private static void Frame()
        {
            EngineLoop.RunFrames(1);
            var wait = FrameTime - Clock.Elapsed;
            if (wait > TimeSpan.Zero) Thread.Sleep(wait);
            Clock.Restart();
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
