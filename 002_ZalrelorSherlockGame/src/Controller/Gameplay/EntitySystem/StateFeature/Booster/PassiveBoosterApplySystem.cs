/*
 * Hands out passive boosters one kind per Execute while the game is in the PassiveBoosters state,
 * in fixed order: extra moves, then a rainbow combo, then bombs. Moves become an AddMoves request,
 * and combos become replace requests that BuildElementSystem turns into game entities. Once
 * nothing is left and no moves are still being added, it asks for the playing state.
 */
namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Booster
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;
    using System;
    using Component.GameFeature.Combo;
    using Component.GameFeature.Replace;
    using Component.StateFeature.Action;
    using Component.StateFeature.Booster;
    using JetBrains.Annotations;
    using Support.Extension;
    using EntitySystem.StateFeature.Build;
    using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Moves;
    
    public class PassiveBoosterApplySystem : SystemBase, IPassiveBoosterApplySystem
    {
        private StateContext _stateContext;

        public PassiveBoosterApplySystem([NotNull] StateContext stateContext)
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }
            
            _stateContext = stateContext;
        }

        public void Execute()
        {
            var stateContext = _stateContext;
            if (stateContext.IsGameStateOneOf(GameState.PassiveBoosters))
            {
                if (stateContext.hasPassiveBoosterMoves)
                {
                    var movesCount = stateContext.passiveBoosterMoves.movesCount;
                    // Each booster's component or flag is cleared as it is handled, which moves
                    // the chain to the next kind on the following Execute.
                    stateContext.RemovePassiveBoosterMoves();
                    _stateContext.CreateEntity().AddAddMoves(movesCount, AddMovesSource.PassiveBooster);
                }
                else if (stateContext.isPassiveBoosterRainbow)
                {
                    stateContext.isPassiveBoosterRainbow = false;
                    RequestReplace(ComboType.Rainbow);
                }
                else if (stateContext.hasPassiveBoosterBombs)
                {
                    var count = stateContext.passiveBoosterBombs.comboCount;
                    stateContext.RemovePassiveBoosterBombs();
                    // All bombs are requested in one pass; a comboCount of 3 creates three
                    // entities, and 0 only clears the component.
                    for (var i = 0; i < count; i++)
                    {
                        RequestReplace(ComboType.Bomb);
                    }
                }
                else if (!stateContext.IsMovesAdding())
                {
                     stateContext.CreateEntity().isPlayingGameStateIntent = true;
                }
            }
        }

        /// <summary>
        /// Builds one replace request: a PassiveBoosterApply action, a combo build with lightning,
        /// no appear animation, and default target selection.
        /// </summary>
        private void RequestReplace(ComboType comboType)
        {
            var stateEntity = _stateContext.CreateEntity();
            stateEntity.AddAction(ActionType.PassiveBoosterApply, -1);
            stateEntity.isReplaceElement = true;
            stateEntity.AddBuildCombo(comboType, generateLighting: true);
            stateEntity.isDisableAppearAnimation = true;
            stateEntity.AddSelectTarget(SelectTargetType.Default);            
        }
    }
}
