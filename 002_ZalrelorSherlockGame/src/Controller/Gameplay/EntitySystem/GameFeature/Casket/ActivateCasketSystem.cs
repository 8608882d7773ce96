/*
 * On each call, if the field is idle and the game state is Playing, BoosterActivating or
 * OutOfMoves, scans every casket that has health and a color and is not destroyed. A casket whose
 * health is zero or less is reset to 3 health. It then creates one crystal-generation action for
 * each crystal it holds. Each action is a state entity tagged with the casket's id, default target
 * selection, the casket's color and the replace and field-idle flags.
 * CancelCasketSelectTargetSystem later discards actions of this type that carry a source but no
 * target.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Build;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Casket
{
    using GameState = Zalrelor.Sherlock.Game.Controller.Gameplay.GameState;

    /// <summary>
    /// Система активации ящика с кристаллами.
    /// </summary>
    /// <remarks>
    /// Обработка каждого ящика, при обнаружении ящика у которого нулевое количество жизней,
    /// то ящик восстанавливает кол-во жизней до 3х, и генерацию количества кристаллов указанного в ящике.
    /// </remarks>
    public class ActivateCasketSystem : SystemBase, IActivateCasketSystem
    {
#region BasicComponents
        private GameContext _gameContext;
        private StateContext _stateContext;
#endregion

#region Additional
        /// <summary>
        /// A reused list that the casket group is copied into on each call, so no new list is
        /// allocated.
        /// </summary>
        private List<GameEntity> _buffer;
        private Entitas.IGroup<GameEntity> _casketGroup;
#endregion

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public ActivateCasketSystem([JetBrains.Annotations.NotNull] GameContext gameContext,
            [JetBrains.Annotations.NotNull] StateContext stateContext)
        {
            _gameContext = gameContext ?? throw new ArgumentNullException(nameof(gameContext));
            _stateContext = stateContext ?? throw new ArgumentNullException(nameof(stateContext));

            _buffer = new List<GameEntity>();

            _casketGroup = gameContext.GetGroup(
                GameMatcher
                    .AllOf(GameMatcher.Casket,
                        GameMatcher.Health,
                        GameMatcher.Color)
                    .NoneOf(
                        GameMatcher.Destroyed));
        }

        /// <inheritdoc />
        public void Execute()
        {
            GameContext gameContext = _gameContext;
            StateContext stateContext = _stateContext;

            // Nothing happens while the field is busy or the state is not one of _validStates.
            if (!gameContext.isFieldIdle || !stateContext.IsGameStateOneOf(_validStates))
            {
                return;
            }

            var casketEntities = _casketGroup.GetEntities(_buffer);
            for (int i = 0, c = casketEntities.Count; i < c; i++)
            {
                GameEntity casket = casketEntities[i];
                // Caskets with positive health are skipped. Zero and negative values both count as
                // emptied.
                if (casket.health.value > 0)
                {
                    continue;
                }

                // The id, color and crystal count are read before the health reset.
                var casketId = casket.GetId();
                ElementColor casketColor = casket.color.value;
                int casketNumCrystals = casket.casket.numCrystals;
                // Resetting to 3 keeps the casket from passing the check again on the next call.
                // Example: a casket with numCrystals 2 and health 0 gets health 3 and two action
                // entities.
                casket.ReplaceHealth(3);

                // A casket with a crystal count of zero or less has its health reset but creates
                // no actions.
                for (var creatingNum = 0; creatingNum < casketNumCrystals; creatingNum++)
                {
                    // Запускаем процесс создания нового кристалла для поля
                    StateEntity action = stateContext.CreateEntity();
                    // The casket id ties each action to the casket that spawned it.
                    action.AddAction(ActionType.CasketCrystalGenerate, casketId);
                    action.AddSelectTarget(Component.GameFeature.Replace.SelectTargetType.Default);
                    action.AddBuildCrystal(casketColor);
                    action.isReplaceElement = true;
                    action.isFieldIdleAffect = true;
                }
            }
        }

#region static
        /// <summary>
        /// The states in which caskets may spawn crystals; it is read by IsGameStateOneOf above.
        /// </summary>
        private static readonly GameState[] _validStates =
        {
            GameState.Playing,
            GameState.BoosterActivating,
            GameState.OutOfMoves
        };
#endregion
    }
}
