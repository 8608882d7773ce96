/*
 * Opens the level goals window when a Playing or PassiveBoosters intent appears, but only while
 * the game is still Ready and the level parameters do not ask to skip goals. The window task is
 * stored on the intent entity as LevelGoalsWindowOpened. A state animation bound to the game state
 * entity waits for the window's "Ready" event. When the task reports its result, the callback
 * removes the LevelGoalsWindowOpened component again.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.View.Animation;
using Zalrelor.UnityCoreLib.Task;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Game;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState {
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    /// <summary>
    /// Система отвечающая за выполнение анимаций при запуске игры.
    /// </summary>
    public class ShowLevelGoalsWindowSystem : ReactiveSystem<StateEntity>, IShowLevelGoalsWindowSystem {
        private readonly IGameViewController _gameViewController;
        [NotNull]
        private readonly AnimationContext _animationContext;
        private readonly StateContext _stateContext;
        [NotNull]
        private readonly IGameplayAnimationFactory _animationFactory;
        private readonly IGameParams _gameParams;
        /// <summary>
        /// skipGoals in these parameters turns the goals window off for the level.
        /// </summary>
        private PlayLevelParams _playLevelParams;

        public ShowLevelGoalsWindowSystem(
            [NotNull] IGameViewController gameViewController,
            [NotNull] IGameplayAnimationFactory animationFactory,
            [NotNull] StateContext stateContext,
            [NotNull] AnimationContext animationContext,
            IGameParams gameParams,
            PlayLevelParams playLevelParams
        ) : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext))) {
            if (gameViewController == null) {
                throw new ArgumentNullException(nameof(gameViewController));
            }

            _stateContext = stateContext;
            _animationContext = animationContext ?? throw new ArgumentNullException(nameof(animationContext));
            _gameViewController = gameViewController;
            _animationFactory = animationFactory ?? throw new ArgumentNullException(nameof(animationFactory));
            _gameParams = gameParams;
            _playLevelParams = playLevelParams;
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) {
            return context.CreateCollector(StateMatcher.AnyOf(StateMatcher.PlayingGameStateIntent, StateMatcher.PassiveBoostersGameStateIntent));
        }

        protected override bool Filter(StateEntity entity) {
            return entity.isPlayingGameStateIntent || entity.isPassiveBoostersGameStateIntent;
        }

        protected override void Execute(List<StateEntity> entities) {
            // Once the state has left Ready, further intents open no window.
            if (_stateContext.hasGameState
                && _stateContext.gameState.current == GameState.Ready
                && !_playLevelParams.skipGoals) {
                // Show goals window
                var entity = entities[0];
                var gameStateEntity = _stateContext.gameStateEntity;

                // The window is built from the level goals in the game parameters.
                var task = _gameViewController.CreateShowLevelGoalsWindow(_gameParams.goals);
                // Only the first collected intent gets the component, so at most one window opens
                // per execution.
                entity.AddLevelGoalsWindowOpened(task);

                // ждем события запуска игры в окне целей уровня
                IAnimation animation = _animationFactory.CreateWaitForEvent(task, "Ready");

                // The animation is keyed by WaitForGoalsWindowReady and bound to the game state
                // entity's id, not to the intent entity.
                _animationContext.CreateStateAnimation(AnimationId.WaitForGoalsWindowReady, animation, gameStateEntity.GetId());

                // Starts the task and passes OnShow to receive its result.
                task.Execute(OnShow);
            }
        }

        private void OnShow(ITaskResult<ITask<object>, object> result) {
            // Removes the component from whichever entity holds it. The check skips removal if the
            // component is already gone, for instance because its entity was destroyed in the
            // meantime.
            if (_stateContext.hasLevelGoalsWindowOpened) {
                _stateContext.levelGoalsWindowOpenedEntity.RemoveLevelGoalsWindowOpened();
            }
        }
    }
}
