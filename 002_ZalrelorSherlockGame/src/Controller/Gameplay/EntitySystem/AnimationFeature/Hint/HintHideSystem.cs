/*
 * Cancels a running hint or hint delay when the field stops being idle or the game leaves the
 * Playing state. On each Execute, if the available player action entity carries an AnimationLink
 * under those conditions, the linked animation is interrupted if it is executing, and otherwise
 * its entity is marked destroyed; the link is removed in either case. If the action had a link
 * while the field is idle outside Playing, the intent flag is raised again so a fresh delay can
 * start later.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.AnimationFeature.Hint
{
    public class HintHideSystem : SystemBase, IHintHideSystem
    {
        private StateContext _stateContext;
        private GameContext _gameContext;
        private AnimationContext _animationContext;

        public HintHideSystem([NotNull] StateContext stateContext,
                              [NotNull] GameContext gameContext,
                              [NotNull] AnimationContext animationContext)
        {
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

            _stateContext = stateContext;
            _gameContext = gameContext;
            _animationContext = animationContext;
        }

        public void Execute()
        {
            var availablePlayerAction = _stateContext.availablePlayerActionEntity;
            if (availablePlayerAction != null && availablePlayerAction.hasAnimationLink)
            {
                bool isNotPlayingState = !_stateContext.IsGameStateOneOf(GameState.Playing);
                if (!_gameContext.isFieldIdle || isNotPlayingState)
                {
                    var animationEntity = _animationContext.GetEntityWithId(availablePlayerAction.animationLink.animationEntityId);
                    if (animationEntity != null && animationEntity.hasAnimation && animationEntity.animation.value != null)
                    {
                        if (animationEntity.animation.value.isExecuting)
                        {
                            animationEntity.animation.value.Interrupt();
                        }
                        else
                        {
                            animationEntity.isDestroyed = true;
                        }
                    }
                    else
                    {
                        LogWarn($"One of the following is not found: animation entity, animation component or animation task. Entity: {animationEntity}");
                    }

                    // Removed even when the animation entity was not found, so the next hint does
                    // not start with a stale link.
                    availablePlayerAction.RemoveAnimationLink();
                }

                // Reached only when the action had a link at the start of this Execute, so an
                // action without any hint or delay does not get its intent raised here.
                if (_gameContext.isFieldIdle && isNotPlayingState)
                {
                    availablePlayerAction.isHintAnimationIntent = true;
                }
            }
        }
    }
}
