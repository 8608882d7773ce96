/*
 * Hits every entity of a newly matched group in one pass unless any entity in that group is
 * locked. Execute buckets the collected entities by match id, then calls TopDownHit on each entity
 * of every id still listed. A match id stays listed only when none of its collected entities
 * carries the hit-matched-grid lock flag, which HitMatchedGridLockSystem manages for entities with
 * a swap intent or a fall animation.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor {
    public class HitMatchedSystem : ReactiveSystem<GameEntity>, IHitMatchedSystem
    {
        /// <summary>
        /// Match ids to hit this run, in first-seen order; a locked match is left out here while
        /// its entities are still bucketed in _gridsBuffer.
        /// </summary>
        private IList<uint> _matchIdsBuffer;
        private IDictionary<uint, IList<GameEntity>> _gridsBuffer;
        
        public HitMatchedSystem([NotNull] GameContext gameContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gridsBuffer = new Dictionary<uint, IList<GameEntity>>();
            _matchIdsBuffer = new List<uint>();
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.AllOf(GameMatcher.Matched)
                .NoneOf(GameMatcher.Destroyed, GameMatcher.Collected));

        protected override bool Filter(GameEntity entity) =>
            entity.hasMatched && !entity.isDestroyed && !entity.isCollected;

        protected override void Execute(List<GameEntity> entities)
        {
            var gridsByMatchId = _gridsBuffer;
            var ids = _matchIdsBuffer;

            // Копируем по матчам в буфер.
            for (int i = 0, len = entities.Count; i < len; i++)
            {
                var entity = entities[i];
                var matchId = entity.matched.matchId;
                // Если в буфере есть матч уже в буфере, докидываем элемент в конец списка.
                if (gridsByMatchId.ContainsKey(matchId))
                {
                    gridsByMatchId[matchId].Add(entity);
                    // Удаляем id из списка, так как он должен выполнится с задержкой.
                    if (entity.isHitMatchedGridLocked)
                    {
                        // Remove does nothing if the id was never added or is already gone, so the
                        // id stays out once any entity of the match is locked, whatever the order.
                        // Example: entities A (unlocked) then B (locked) of match 5: A adds 5, B
                        // removes it, and neither is hit.
                        ids.Remove(matchId);
                    }
                }
                else 
                {
                    // A match whose first entity is locked is never added, and no later entity can
                    // add it back, because ids only grow in this branch.
                    gridsByMatchId[matchId] = new List<GameEntity> {entity};
                    // Добавляем id в список, только если он не заблокирован.
                    if (!entity.isHitMatchedGridLocked)
                    {
                        ids.Add(matchId);
                    }
                }
            }


            // Обрабатываем буфер.
            for (int i = 0, len = ids.Count; i < len; i++)
            {
                // Помечаем области матчей как hit.
                var matchId = ids[i];
                var grids = gridsByMatchId[matchId];
                var gridsLen = grids.Count;


                // Only entities collected in this run are hit; a matched entity that is not in the
                // collector is not reached from here.
                for (int j = 0; j < gridsLen; j++)
                {
                    var grid = grids[j];
                    grid.TopDownHit();
                }
            }

            // Удаляем временные данные.
            gridsByMatchId.Clear();
            ids.Clear();
        }
    }
}
