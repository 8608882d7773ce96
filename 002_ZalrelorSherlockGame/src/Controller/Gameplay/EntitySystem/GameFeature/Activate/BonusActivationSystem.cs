/*
 * On each call, if the game is in the BonusActivation state and the bonus activation lock is off,
 * picks one random combo that is not yet activating and sets its ComboActivate flag. A combo with
 * ComboActivate leaves the group, so each call starts at most one combo. The next combo is picked
 * only on a later call where the state still matches and the lock is off.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.GameFeature.Match.Combo;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Support.Random;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Activate
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    /// <summary>
    /// Система активации бонусов.
    /// </summary>
    public class BonusActivationSystem : IBonusActivationSystem
    {
#region BasicComponents
        private StateContext _stateContext;
        private IRandomGenerator _randomGenerator;
#endregion

#region ShortlyComponents
        private Entitas.IGroup<GameEntity> _comboGroup;
        private List<GameEntity> _buffer;
#endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public BonusActivationSystem([JetBrains.Annotations.NotNull] GameContext gameContext,
            [JetBrains.Annotations.NotNull] StateContext stateContext,
            [JetBrains.Annotations.NotNull] IRandomGenerator randomGenerator)
        {
            if (gameContext == null)
            {
                throw new ArgumentNullException(nameof(gameContext));
            }

            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));
            _randomGenerator = randomGenerator;

            _buffer = new List<GameEntity>();

            // Matches entities that have any component implementing IComboComponent and leaves out
            // those already flagged ComboActivate.
            _comboGroup = gameContext.GetGroup(gameContext.AnyImplOf<IComboComponent>()
                .NoneOf(GameMatcher.ComboActivate));
        }

        /// <inheritdoc />
        public void Execute()
        {
            StateContext stateContext = _stateContext;
            if (stateContext.hasGameState
                && stateContext.gameState.current == GameState.BonusActivation
                && !stateContext.isBonusActivationLocked)
            {
                // Entitas fills the reused _buffer with the group's current entities, so no new
                // list is allocated on each call.
                var buffer = _comboGroup.GetEntities(_buffer);
                if (buffer.Count > 0)
                {
                    // One combo is picked at random from the buffer. If the group is empty,
                    // nothing happens.
                    _randomGenerator.GetRandom(buffer).isComboActivate = true;
                }
            }
        }
    }
}
