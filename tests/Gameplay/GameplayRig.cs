/*
 * Builds a playable level for tests. It resets the shared entity contexts, fills the game's
 * dependency container with engine managers and stands, then creates and starts the game's
 * Gameplay on a board drawn from letter rows. Time passes only when a test calls Frames, and input
 * goes in as taps on the field view's down handler. Tests read the board through the shared
 * Contexts. They also read logged errors, the finisher's and booster's recorded calls, and the
 * captured level-complete delegate. Dispose resets the contexts again for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.DepencyInjection;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Component.Manager.Time;
using Zalrelor.Sherlock.Game.Component.Tween;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Gameplay;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.History;
using Zalrelor.Sherlock.Game.Controller.Gameplay.UI;
using Zalrelor.Sherlock.Game.Controller.Options;
using Zalrelor.Sherlock.Game.Controller.View.UI;
using Zalrelor.Sherlock.Game.Model;
using Zalrelor.Sherlock.Game.Model.Booster;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Goal;
using Zalrelor.Sherlock.Game.Model.Player.Inventory;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.Sherlock.Game.View.Camera;
using Zalrelor.Sherlock.Game.View.Gameplay;
using Zalrelor.Sherlock.Support.Pool;
using Zalrelor.UnityCoreLib.Core.Logger;
using UnityEngine;

namespace Sherlock.Tests.Gameplay
{
    /// <summary>
    /// A level played by the game's own Gameplay, built from the game's dependency setup as the
    /// application builds it; only the engine side (views, windows, animations) is stood in. Row 0
    /// of the board is the top one, and pieces fall towards the last row.
    /// </summary>
    internal sealed class GameplayRig : IDisposable
    {
        /// <summary>
        /// Time a comet of a leftover move takes to fly to its element.
        /// </summary>
        private const float FLIGHT_SECONDS = 0.2f;

        /// <summary>
        /// Given a stand update manager, so it advances only when Frames calls its Update.
        /// </summary>
        public readonly Zalrelor.Sherlock.Game.Controller.Gameplay.Gameplay gameplay;
        public readonly IGoal[] goals;
        public readonly Stand<IGameFinisher> finisher;
        public readonly Stand<IApplyBooster> booster;
        /// <summary>
        /// The first argument of each Error call the logger receives, so a test can assert this
        /// stays empty.
        /// </summary>
        public readonly List<object> errors = new List<object>();
        /// <summary>
        /// Set when the game asks the UI for the level-completed window; null until then.
        /// </summary>
        public IGameplayLevelCompleteDelegate levelComplete;
        /// <summary>
        /// The animation factory stand bound in the container, kept so tests can read its calls.
        /// </summary>
        public readonly IGameplayAnimationFactory animations;
        /// <summary>
        /// Makes an animation that only waits the given number of seconds on the tween manager.
        /// </summary>
        public readonly Func<float, IAnimation> timed;

        private readonly IGameViewController _gameView;

        public GameplayRig(int moves, IGoal goal, params string[] rows)
        {
            // Contexts.sharedInstance is static and shared by all tests, so it is emptied before
            // building as well as in Dispose.
            Contexts.sharedInstance.Reset();
            var logger = Stand<ILogger>.New();
            Stand<ILogger>.Of(logger).answers["Error"] = args => { errors.Add(args[0]); return null; };
            ULog.SetLogger(logger);

            var di = new DependencyInjectionComponent();
            di.SetupContainers(new DependencyContainer());
            var main = di.main;
            // Engine managers hosted on GameObjects, bound before SetupDependencies runs.
            main.BindTo<IUpdateManager>(new GameObject("UpdateManager").AddComponent<UnityUpdateManager>());
            main.BindTo<ITimeManager>(new GameObject("TimeManager").AddComponent<UnityTimeManager>());
            main.BindTo<IApplicationStateManager>(
                new GameObject("AppStateManager").AddComponent<UnityApplicationStateManager>());
            main.BindTo<ICoroutineRunner>(new GameObject("CoroutineInvoker").AddComponent<CoroutineRunnerComponent>());
            main.BindTo(Stand<IGameCamera>.New());
            main.BindTo(Stand<IGameView>.New());
            di.SetupDependencies();

            // The engine side: frames of 1/60 s, and views, windows and animations that finish at
            // once, but for delays and comets, which take their time.
            var time = Stand<IAnimationTimeProvider>.New();
            // Each animation frame counts as 1/60 s, whatever the wall clock does.
            Stand<IAnimationTimeProvider>.Of(time).answers["get_deltaTimeSeconds"] = args => 1f / 60;
            main.BindTo(time);
            var tweenManager = main.Resolve<ITweenManager>();
            tweenManager.Initialize();
            // An empty DOTween sequence holding one interval, updated manually through the tween
            // manager.
            IAnimation Timed(float seconds) => new TweenAnimation(tweenManager,
                DOTween.Sequence().AppendInterval(seconds), UpdateType.Manual);
            timed = Timed;
            animations = Stand<IGameplayAnimationFactory>.New();
            var animationAnswers = Stand<IGameplayAnimationFactory>.Of(animations).answers;
            // A delay with one argument becomes a real timed wait. With more arguments the stand's
            // default answer is used, typed as a Tween when the second argument is a TweenCallback
            // and as an IAnimation otherwise.
            animationAnswers["CreateDelay"] = args => args.Length == 1
                ? Timed((float) args[0])
                : Stand<IGameplayAnimationFactory>.Answer(args[1] is TweenCallback ? typeof(Tween) : typeof(IAnimation), args);
            // A comet lasts its sixth argument's seconds plus FLIGHT_SECONDS; for example, 0.1
            // becomes a 0.3 s wait.
            animationAnswers["CreateBonusMoveFly"] = args => Timed((float) args[5] + FLIGHT_SECONDS);
            main.BindTo(animations);
            main.BindTo(Stand<IGameplayViewFactory>.New());
            main.BindTo(Stand<IObjectManager>.New());
            var gameUi = Stand<IGameUIController>.New();
            // The window's task stays pending, and the delegate the game passes is kept so a test
            // can act on it.
            Stand<IGameUIController>.Of(gameUi).answers["CreateShowLevelCompletedWindow"] = args =>
            {
                levelComplete = (IGameplayLevelCompleteDelegate) args[0];
                return Stand<IShowLevelCompleteWindowTask>.Pending();
            };
            main.BindTo(gameUi);

            // Options are set up with the container's factory before Gameplay is created.
            var options = main.Resolve<IOptionsController>();
            options.Setup(main.Resolve<IOptionsFactory>());

            goals = new[] { goal };
            // Width is the first row's length and height the row count, so at least one row is
            // needed and rows should be equally long. The letter at column x of row y becomes the
            // element at (x, y). For example, rows "RG" and "-B" put a horizontal line combo at
            // (0, 1).
            var levelData = new LevelData
            {
                level = 1,
                movesCount = moves,
                fieldWidth = rows[0].Length,
                fieldHeight = rows.Length,
                elements = rows.SelectMany((row, y) => row.Select((letter, x) => Element(letter, new Position(x, y))))
                    .ToArray()
            };
            // One empty list is passed for both booster arguments.
            var boosters = new ModelList<IInventoryItem<BoosterType, IBoosterProduct>>();
            var gameParams = new GameParams(goals, levelData, boosters, boosters, null);

            _gameView = Stand<IGameViewController>.New();
            var gameFinisher = Stand<IGameFinisher>.New();
            finisher = Stand<IGameFinisher>.Of(gameFinisher);
            var applyBooster = Stand<IApplyBooster>.New();
            booster = Stand<IApplyBooster>.Of(applyBooster);
            gameplay = new Zalrelor.Sherlock.Game.Controller.Gameplay.Gameplay(_gameView, options,
                Stand<IUIController>.New(), Stand<IAnalyticsController>.New(), main.Resolve<IGameplayHistoryController>(),
                Stand<IUpdateManager>.New(), main.Resolve<IGameplayFactory>(), applyBooster, gameFinisher);
            gameplay.Setup(Stand<IGame>.New(), gameParams, Stand<IGameObjectPool>.New(), null);
            gameplay.Start();
            // Ten frames let the start of the level play out before a test acts.
            Frames(10);
        }

        /// <summary>
        /// A crystal of the colour with that initial, or a line combo: '-' clears a row, '|' a column.
        /// </summary>
        private static ElementData Element(char letter, Position position)
        {
            if (letter == '-' || letter == '|')
            {
                // '-' gives a horizontal effect axis and '|' a vertical one.
                var axis = letter == '-' ? Axis2D.Horizontal : Axis2D.Vertical;
                return new ElementData
                {
                    type = ElementType.Combo, position = position,
                    components = new ElementDataComponent[] { new LineComboComponent { effectAxis = axis } }
                };
            }

            return new ElementData
            {
                type = ElementType.Crystal, position = position,
                components = new ElementDataComponent[] { new ColorComponent { value = Color(letter) } }
            };
        }

        /// <summary>
        /// Picks the first ElementColor whose name starts with the letter. A letter that starts no
        /// name makes First throw, and colours sharing an initial can only reach the one declared
        /// first.
        /// </summary>
        public static ElementColor Color(char letter) =>
            Enum.GetValues(typeof(ElementColor)).Cast<ElementColor>().First(c => c.ToString()[0] == letter);

        public Contexts contexts => Contexts.sharedInstance;

        /// <summary>
        /// The count of moves activated so far, read from the state context.
        /// </summary>
        public int activatedMoves => contexts.state.movesState.activatedCount;

        /// <summary>
        /// The element on the field at a cell, or null.
        /// </summary>
        public GameEntity At(int x, int y) => contexts.game.GetEntitiesWithPosition(new Position(x, y))
            .FirstOrDefault(e => e.isFieldElement && !e.isDestroyed);

        /// <summary>
        /// The creation index of the element at a cell, or -1: entities are reused, so an element
        /// is known by it rather than by the object.
        /// </summary>
        public int Id(int x, int y) => At(x, y)?.creationIndex ?? -1;

        /// <summary>
        /// True while any non-destroyed entity has that creation index, so a cleared element's id
        /// stops existing once its entity is destroyed.
        /// </summary>
        public bool Exists(int id) => contexts.game.GetEntities().Any(e => e.creationIndex == id && !e.isDestroyed);

        /// <summary>
        /// A tap on a cell, as the field view reports it.
        /// </summary>
        public void Tap(int x, int y) => _gameView.view.fieldView.downHandler.OnPointerDown(new Vector2(x, y));

        /// <summary>
        /// One frame passes between the two taps, then 60 frames, a second at the 1/60 s step, let
        /// the swap and its results play out.
        /// </summary>
        public void Swap(int x, int y, int toX, int toY)
        {
            Tap(x, y);
            Frames(1);
            Tap(toX, toY);
            Frames(60);
        }

        /// <summary>
        /// Each frame is one Gameplay.Update.
        /// </summary>
        public void Frames(int count)
        {
            for (var i = 0; i < count; i++)
                gameplay.Update();
        }

        /// <summary>
        /// The reason that the game was handed to the finisher with.
        /// </summary>
        public object finishReason => finisher.calls.Single(c => c.name == nameof(IGameFinisher.FinishGame)).args[5];

        /// <summary>
        /// Disposes the Gameplay and empties the shared contexts so the next test's rig starts
        /// fresh.
        /// </summary>
        public void Dispose()
        {
            gameplay.Dispose();
            Contexts.sharedInstance.Reset();
        }
    }
}
