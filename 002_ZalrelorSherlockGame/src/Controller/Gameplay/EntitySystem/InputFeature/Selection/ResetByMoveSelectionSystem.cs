/*
 * Clears the Selected flag when a selected element leaves the group of positioned, selected,
 * non-destroyed entities. The one exception is a Position change made while position changes are
 * flagged temporary. The constructor subscribes to the group's removal event right away, and
 * TearDown must be called to unsubscribe.
 */
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Selection
{
    /// <summary>
    /// Реализация <see cref="IResetByMoveSelectionSystem"/>.
    /// </summary>
    public class ResetByMoveSelectionSystem : SystemBase, IResetByMoveSelectionSystem
    {
        private StateContext _stateContext;
        private Entitas.IGroup<GameEntity> _group;

        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="gameContext">Контекст <see cref="GameEntity"/>.</param>
        /// <param name="stateContext">Контекст <see cref="StateEntity"/>.</param>
        /// <exception cref="ArgumentNullException">Если входные параметры null.</exception>
        public ResetByMoveSelectionSystem([NotNull] GameContext gameContext, [NotNull] StateContext stateContext)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            if (stateContext == null)
                throw new ArgumentNullException(nameof(stateContext));
            
            _stateContext = stateContext;

            _group = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.Position, GameMatcher.Selected)
                .NoneOf(GameMatcher.Destroyed));
            // The handler runs synchronously inside whatever component change triggers it, not at
            // a fixed step in the frame.
            _group.OnEntityRemoved += GroupOnEntityRemoved;
        }

        private void GroupOnEntityRemoved(Entitas.IGroup<GameEntity> group, GameEntity entity, int index,
            Entitas.IComponent component)
        {
            // When the entity left because Selected itself was removed, isSelected is already
            // false and nothing is done. The remaining cases are a Position change or the
            // Destroyed flag being added.
            if (entity.isSelected)
            {
                // In Entitas, replacing Position also raises this removal event with the Position
                // index. So moving a selected element deselects it, unless
                // isPositionChangesTemporary is set. Gaining Destroyed always deselects.
                if (index != GameComponentsLookup.Position || !_stateContext.isPositionChangesTemporary)
                {
                    entity.isSelected = false;
                }
            }
        }

        /// <see cref="ITearDownSystem.TearDown"/>
        public void TearDown()
        {
            _group.OnEntityRemoved -= GroupOnEntityRemoved;
        }
    }
}
