/*
 * Turns a pending hint intent into a timed delay animation. Each Execute checks that an available
 * player action exists, the field is idle and the game state is Playing. Only then is the intent
 * flag consumed and a delay animation entity created and linked back to the action entity through
 * AnimationLink. If any condition fails the flag stays set, so the delay is attempted again on a
 * later Execute. HintHideSystem uses the link to cancel the delay.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Animation;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Options;
using Zalrelor.Sherlock.Game.View.Animation;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    public class HintDelaySystem : SystemBase, IHintDelaySystem
    {
        private IGameplayAnimationFactory _animationFactory;
        private IGameplayOptions _options;

        private StateContext _stateContext;
        private GameContext _gameContext;
        private AnimationContext _animationContext;

        public HintDelaySystem([NotNull] IGameplayAnimationFactory animationFactory,
                               [NotNull] IGameplayOptions options,
                               [NotNull] StateContext stateContext,
                               [NotNull] GameContext gameContext,
                               [NotNull] AnimationContext animationContext)
        {
            if (animationFactory == null)
            {
                throw new ArgumentNullException(nameof(animationFactory));
            }
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }
            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }
            if (animationContext == null)
            {
                throw new ArgumentNullException(nameof(animationContext));
            }

            _animationFactory = animationFactory;
            _options = options;
            _stateContext = stateContext;
            _gameContext = gameContext;
            _animationContext = animationContext;
        }

        public void Execute()
        {
            if (_stateContext.hasAvailablePlayerAction && _gameContext.isFieldIdle && _stateContext.IsGameStateOneOf(GameState.Playing))
            {
                var availablePlayerAction = _stateContext.availablePlayerActionEntity;
                if (availablePlayerAction.isHintAnimationIntent)
                {
                    // Cleared before scheduling so the delay is created once per intent, rather
                    // than on every Execute while the field stays idle.
                    availablePlayerAction.isHintAnimationIntent = false;
                    // The option is in milliseconds and the delay takes seconds; for example, 2500
                    // ms becomes 2.5f.
                    var delayAnimation = _animationFactory.CreateDelay(_options.hintDelayMilliseconds / 1000f);

                    var animationEntity = _animationContext.CreateEntity();
                    animationEntity.AddAnimation(AnimationId.HintDelay,
                                                 delayAnimation,
                                                 null,
                                                 false,
                                                 new[] { availablePlayerAction.GetId() });

                    // This link lets HintHideSystem find and stop the delay; HintDisplaySystem
                    // later replaces it with the hint animation's id.
                    availablePlayerAction.AddAnimationLink(animationEntity.GetId());
                }
            }
        }
    }
}
