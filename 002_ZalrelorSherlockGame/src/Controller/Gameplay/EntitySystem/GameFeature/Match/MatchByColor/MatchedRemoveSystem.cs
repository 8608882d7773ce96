/*
 * Strips the Matched component from every entity that has it, which is the same step
 * MatchByColorSystem performs in its Cleanup.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor {
    public class MatchedRemoveSystem : IMatchedRemoveSystem
    {
        private List<GameEntity> _buffer;
        private IGroup<GameEntity> _matchGroup;

        public MatchedRemoveSystem([NotNull] GameContext gameContext)
        {
            if (gameContext == null)
                throw new ArgumentNullException(nameof(gameContext));

            _buffer = new List<GameEntity>();
            _matchGroup = gameContext.GetGroup(GameMatcher.Matched);
        }

        public void Execute()
        {
            // Удаляем компоненты matched.
            var entities = _matchGroup.GetEntities(_buffer);
            // The group is copied into the buffer first, because each RemoveMatched takes an
            // entity out of the group being read; the buffer is emptied afterwards for reuse.
            for (int i = 0, len = entities.Count; i < len; i++)
            {
                entities[i].RemoveMatched();
            }
            _buffer.Clear();
        }
    }
}
