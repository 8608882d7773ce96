/*
 * Reacts to changes of the game state entity's GameState component. When the current state is
 * Ready, it creates one intent entity: a PassiveBoosters intent if any state entity carries a
 * passive booster component, otherwise a Playing intent. The switch system accepts both
 * transitions from Ready.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Booster;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using JetBrains.Annotations;
using System;
using System.Collections.Generic;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.GameState {
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    /// <summary>
    /// Наблюдает за состоянием готовности к игре и создает интент для перехода в игровое состояние, если состояние готово.
    /// </summary>
    public class RequestPlayingGameStateSystem : ReactiveSystem<StateEntity>, IRequestPlayingGameStateSystem {
        private StateContext _stateContext;
        private IGroup<StateEntity> _boosters;

        public RequestPlayingGameStateSystem([NotNull] StateContext stateContext) : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext))) {
            _stateContext = stateContext;
            // Group of state entities with any component implementing IPassiveBoosterComponent.
            // Only its count is used, to choose the intent.
            _boosters = _stateContext.GetGroup(InterfaceMatcher.AnyImplOf<IPassiveBoosterComponent>(_stateContext));
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) {
            return context.CreateCollector(StateMatcher.GameState);
        }

        protected override bool Filter(StateEntity entity) {
            return entity.hasGameState && entity.gameState.current == GameState.Ready;
        }

        protected override void Execute(List<StateEntity> entities) {
            // One intent per execution, however many entities were collected.
            var intentEntity = _stateContext.CreateEntity();
            
            if (_boosters.count > 0) {
                intentEntity.isPassiveBoostersGameStateIntent = true;
            }
            else {
                intentEntity.isPlayingGameStateIntent = true;
            }
        }
    }
}
