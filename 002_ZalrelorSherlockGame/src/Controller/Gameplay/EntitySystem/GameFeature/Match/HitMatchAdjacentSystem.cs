/*
 * Reacts to entities that are both matched and top-down hit, and hits nearby elements that respond
 * to a match next to them. Execute first groups each collected entity's position by its match id,
 * keeping the ids in first-seen order. It then walks the four side neighbours of every position in
 * each match. A neighbour inside the same match is skipped, and each outside neighbour is looked
 * up on the main layer once per match and hit if it carries the adjacency flag. The buffers are
 * fields reused across runs and are emptied before Execute returns.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match {
    public class HitMatchAdjacentSystem : ReactiveSystemBase<GameEntity>, IHitMatchAdjacentSystem
    {
        private GameContext _gameContext;
        /// <summary>
        /// Maps each match id to the set of positions in that match for the current run; a set, so
        /// two entities on one cell count once.
        /// </summary>
        private IDictionary<uint, ISet<Position>> _gridsByMatchIdBuffer;
        private IList<uint> _matchIdsBuffer;
        /// <summary>
        /// Holds the neighbours already looked at for the current match; it is cleared per match,
        /// so an element next to two different matches is hit once for each.
        /// </summary>
        private ISet<Position> _checkedPositionsBuffer;
        private IList<Position> _adjacentBuffer;
        
        public HitMatchAdjacentSystem([NotNull] GameContext gameContext) : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
            _gridsByMatchIdBuffer = new Dictionary<uint, ISet<Position>>();
            _matchIdsBuffer = new List<uint>();
            _checkedPositionsBuffer = new HashSet<Position>();
            _adjacentBuffer = new List<Position>();
        }
        
        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
            context.CreateCollector(GameMatcher.AllOf(GameMatcher.Matched, GameMatcher.TopDownHit,
                    GameMatcher.Position)
                .NoneOf(GameMatcher.Destroyed, GameMatcher.Collected));
        
        /// <summary>
        /// Rechecks the trigger at run time, because a collected entity may have lost Matched or
        /// TopDownHit, or been destroyed or collected, after it was collected.
        /// </summary>
        protected override bool Filter(GameEntity entity) =>
            entity.hasMatched && entity.hasTopDownHit && !entity.isDestroyed && !entity.isCollected;

        protected override void Execute(List<GameEntity> entities)
        {
            var gridsByMatchId = _gridsByMatchIdBuffer;
            var ids = _matchIdsBuffer;

            // Копируем позиции по матчам в буфер.
            for (int i = 0, len = entities.Count; i < len; i++)
            {
                var entity = entities[i];
                var matchId = entity.matched.matchId;
                var pos = entity.position.value;
                if (gridsByMatchId.TryGetValue(matchId, out var grids))
                {
                    grids.Add(pos);
                }
                else
                {
                    gridsByMatchId[matchId] = new HashSet<Position> {pos};
                    // ids records each match once, in the order its first entity appears, and
                    // drives the second loop.
                    ids.Add(matchId);
                }
            }


            // Обрабатываем буфер.
            for (int i = 0, len = ids.Count; i < len; i++)
            {
                var gridsForMatch = gridsByMatchId[ids[i]];
                var checkPosBuffer = _checkedPositionsBuffer;
                
                // Проверяем все позиции
                foreach (var pos in gridsForMatch)
                {
                    var adjacent = GetAdjacentPositions(pos, _adjacentBuffer);
                    for (int j = 0, jLen = adjacent.Count; j < jLen; j++)
                    {
                        var aPos = adjacent[j];
                        // Если позиция не в списке и она была ещё не проверена, проверяем её.
                        if (!gridsForMatch.Contains(aPos) && checkPosBuffer.Add(aPos))
                        {
                            var elem = _gameContext.GetMainLayerElementAtPos(aPos);
                            // Если на позиции находится элемент, реагирующий на соседний матч, помечаем его как hit.
                            if (elem is var e && e != null && e.isHitByMatchAdjacency)
                            {
                                e.TopDownHit();
                            }
                        }
                    }

                    // GetAdjacentPositions appends to the shared list, so it must be emptied after
                    // each position or the next position would also see stale neighbours and the
                    // list would keep growing.
                    adjacent.Clear();
                }

                checkPosBuffer.Clear();
            }

            // Удаляем временные данные.
            gridsByMatchId.Clear();
            ids.Clear();
        }

        /// <summary>
        /// Appends the four side neighbours (x-1, x+1, y-1, y+1) with no bounds check and returns
        /// the same list it was given.
        /// </summary>
        private IList<Position> GetAdjacentPositions(Position pos, IList<Position> buffer)
        {
            buffer.Add(new Position(pos.x - 1, pos.y));
            buffer.Add(new Position(pos.x + 1, pos.y));
            buffer.Add(new Position(pos.x, pos.y - 1));
            buffer.Add(new Position(pos.x, pos.y + 1));
            return buffer;
        }
    }
}
