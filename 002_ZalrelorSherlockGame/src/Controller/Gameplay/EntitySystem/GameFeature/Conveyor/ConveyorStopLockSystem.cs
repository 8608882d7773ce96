/*
 * Holds the running conveyor's start lock while any conveyor plate is animation locked. SetLocked
 * ignores the element and value it receives and recounts the ConveyorPlate plus AnimationLocked
 * group, so the lock reflects all plates at once. The flag it sets is what StopConveyorSystem's
 * trigger excludes before it clears the active conveyor.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Conveyor
{
    public class ConveyorStopLockSystem : LockSystem<GameEntity>, IConveyorStopLockSystem
    {
        private StateContext _stateContext;
        private GameContext _gameContext;

        public ConveyorStopLockSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (stateContext == null)
            {
                throw new ArgumentNullException(nameof(stateContext));
            }

            _stateContext = stateContext;
            _gameContext = gameContext;
        }

        protected override IGroup<GameEntity> GetGroup(IContext<GameEntity> context)
        {
            return context.GetGroup(GameMatcher.AllOf(GameMatcher.ConveyorPlate, GameMatcher.AnimationLocked));
        }

        protected override void SetLocked(GameEntity element, IComponent component, bool value)
        {
            var state = _stateContext;

            // Nothing changes unless a conveyor is active and its entity is enabled.
            if (state.isConveyorActive)
            {
                var conveyor = state.conveyorActiveEntity;

                if (conveyor.isEnabled)
                {
                    var animationLockedCount = _gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.ConveyorPlate, GameMatcher.AnimationLocked)).count;

                    // Example: with two plates locked the count is 2 and the lock stays on; when
                    // the last one unlocks the count is 0 and the lock clears.
                    conveyor.isConveyorStartLocked = animationLockedCount > 0;
                }
            }
        }
    }
}
