/*
 * Clears the state context's animation field-fall lock during cleanup once no game entity is
 * animation-locked any longer.
 */
using Entitas;
using JetBrains.Annotations;
using System;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Fall {
    public class AnimationFieldFallLockSystem : IAnimationFieldFallLockSystem {
        private StateContext _stateContext;
        private IGroup<GameEntity> _animationLocked;

        public AnimationFieldFallLockSystem([NotNull] StateContext stateContext, [NotNull] GameContext gameContext) {
            if (stateContext == null) {
                throw new ArgumentNullException(nameof(stateContext));
            }
            if (gameContext == null) {
                throw new ArgumentNullException(nameof(gameContext));
            }

            _stateContext = stateContext;
            // A live group, so its count always reflects the current AnimationLocked game
            // entities.
            _animationLocked = gameContext.GetGroup(GameMatcher.AllOf(
                GameMatcher.AnimationLocked
            ));
        }

        public void Cleanup() {
            // Runs on every cleanup pass. This system only clears the flag, and it leaves the flag
            // set while at least one AnimationLocked entity remains.
            if (_stateContext.isAnimationFieldFallLock && _animationLocked.count == 0) {
                _stateContext.isAnimationFieldFallLock = false;
            }
        }
    }
}
