/*
 * Entry points for starting and cancelling an active booster. Neither method changes the game
 * state itself: each records the request on a new state entity carrying a state intent. When the
 * request is not allowed, it logs a warning naming the current state instead.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Booster
{
    using System;
    using Diagnostic.Logging;
    using Entitas;
    using JetBrains.Annotations;
    using Model.Booster;
    using Support.Extension;

    public class ActivateActiveBoosterSystem: SystemBase, IActivateActiveBoosterSystem, IActivateBooster
    {
        private StateContext _stateContext;

        public ActivateActiveBoosterSystem([NotNull] StateContext stateContext)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }
            
            _stateContext = stateContext;
        }

        public bool ActivateBooster(BoosterType type)
        {
            // Only active booster types are accepted; any other type throws rather than returning
            // false.
            if (!type.IsActive())
            {
                throw new ArgumentOutOfRangeException(nameof(type));
            }
            
            var stateContext = _stateContext;
            // Activation is accepted while playing or while a booster is already activating, in
            // which case another ActiveBooster entity is created.
            if (stateContext.IsPlayingState() || stateContext.IsBoosterActivatingState())
            {
                var se = stateContext.CreateEntity();

                se.AddActiveBooster(type, false);
                se.isBoosterActivatingGameStateIntent = true;

                return true;
            }

            LogWarn(LogUtil.CreateMessage(
                    $"Attempt to activate booster in an invalid state ({stateContext.gameState.current})",
                    nameof(ActivateActiveBoosterSystem),
                    nameof(ActivateBooster)),
                nameof(ActivateBooster));

            return false;
        }

        public void CancelBooster()
        {
            var stateContext = _stateContext;
            // Cancelling is only accepted during booster activation and requests the playing
            // state.
            if (stateContext.IsBoosterActivatingState())
            {
                _stateContext.CreateEntity().isPlayingGameStateIntent = true;
                return;
            }

            LogWarn(LogUtil.CreateMessage(
                    $"Attempt to cancel booster in an invalid state ({stateContext.gameState.current})",
                    nameof(ActivateActiveBoosterSystem),
                    nameof(CancelBooster)),
                nameof(CancelBooster));
        }
    }
}
