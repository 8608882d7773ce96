/*
 * Finds runs of three or more same-coloured field elements, starting from cells that requested a
 * match check, and tags every element of each match with a shared id. Execute copies matchable
 * elements into a position map, then for each demand clears its request and scans horizontally and
 * vertically from the demand's cell. Each element newly added to a run is also scanned on the
 * other axis, so crossing and L-shaped runs merge into one match. Matched elements are removed
 * from the map, so later demands in the same run cannot reuse them. Initialize creates the match
 * id counter that Execute reads. Cleanup strips Matched again, so anything that reads Matched must
 * run between Execute and Cleanup.
 */
using System;
using System.Collections.Generic;
using Entitas;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Match.MatchByColor {
    public class MatchByColorSystem : SystemBase, IMatchByColorSystem
    {
        /// <summary>
        /// Flags that record which axes have been scanned through a cell for one demand; Horizontal
        /// | Vertical (3) means both.
        /// </summary>
        [Flags]
        protected enum Direction : byte
        {
            None = 0,
            Horizontal = 1,
            Vertical = 2
        }
        
        private GameContext _gameContext;

        /// <summary>
        /// When true, demands must also carry AuxMatchDemand and are treated as resolved; when
        /// false, demands that still carry that flag are logged and skipped.
        /// </summary>
        private bool _auxillary;
        
        /// <summary>
        /// Demand cells are matchable, coloured, positioned field elements that ask for a check;
        /// match-locked, collected or destroyed ones are excluded.
        /// </summary>
        private IGroup<GameEntity> _matchDemands;
        /// <summary>
        /// Candidates that may join a run; unlike demands, collected elements are not excluded
        /// here.
        /// </summary>
        private IGroup<GameEntity> _elements;
        private IGroup<GameEntity> _matches;

        /// <summary>
        /// Shared by Execute and Cleanup for group snapshots; each of them empties it before
        /// returning.
        /// </summary>
        private List<GameEntity> _elementsBuffer;

        /// <summary>
        /// Элементы игрового поля в форме отображения позиция -> entity.
        /// </summary>
        private IDictionary<Position, GameEntity> _elementsMap;

        public MatchByColorSystem([NotNull] GameContext context, bool auxillary)
        {
            _gameContext = context ?? throw new ArgumentNullException(nameof(context));
            _auxillary = auxillary;
            var markers = new List<IMatcher<GameEntity>>
            {
                GameMatcher.Matchable,
                GameMatcher.Color,
                GameMatcher.FieldElement,
                GameMatcher.Position,
                GameMatcher.MatchDemand
            };
            
            
            if (auxillary)
                markers.Add(GameMatcher.AuxMatchDemand);

            _matchDemands = context
                .GetGroup(GameMatcher.AllOf(markers.ToArray())
                    .NoneOf(GameMatcher.MatchLocked, GameMatcher.Collected, GameMatcher.Destroyed));

            _elements = context
                .GetGroup(GameMatcher
                    .AllOf(GameMatcher.Matchable, GameMatcher.Color, GameMatcher.FieldElement, GameMatcher.Position)
                    .NoneOf(GameMatcher.Destroyed, GameMatcher.MatchLocked));

            _matches = context.GetGroup(GameMatcher.Matched);

            _elementsBuffer = new List<GameEntity>();
        }

        /// <summary>
        /// Creates the counter at 0 only when it is absent, so an existing count carries on.
        /// </summary>
        public void Initialize()
        {
            if (!_gameContext.gameDataEntity.hasMatchId)
                _gameContext.gameDataEntity.AddMatchId(0);
        }

        public void Cleanup()
        {
            // Удаляем компоненты matched.
            var entities = _matches.GetEntities(_elementsBuffer);
            // The group was copied into the buffer first, because each RemoveMatched takes an
            // entity out of the group being read.
            for (int i = 0, len = entities.Count; i < len; i++)
            {
                entities[i].RemoveMatched();
            }
            _elementsBuffer.Clear();
        }

        public void Execute()

        {
            // Demands are snapshotted because clearing isMatchDemand below drops each entity from
            // _matchDemands while the loop is still running.
            var demands = _matchDemands.GetEntities(_elementsBuffer);
            
            if (_elementsMap == null)
                _elementsMap = new Dictionary<Position, GameEntity>();
            else
                _elementsMap.Clear();

            // Копируем элементы из группы в словарь.
            foreach (var s in _elements)
            {
                // If two elements share a position, the later one in group order wins.
                _elementsMap[s.position.value] = s;
            }

            for (int i = 0, dLen = demands.Count; i < dLen; i++)
            {
                var demand = demands[i];

                // The request is cleared before any check, so a demand is handled once even when
                // it yields no match.
                demand.isMatchDemand = false;
                if (demand.isAuxMatchDemand) // Если запрос был сгенерирован системой RollbackSwapSystem, тогда запрос можно считать выполненым.
                {
                    demand.isAuxMatchDemand = false;
                    if (!_auxillary)
                    {
                        // In the non-auxiliary instance such a demand is dropped without a scan,
                        // and both of its flags have already been cleared.
                        LogWarn("Some auxillary match demands were not resolved. Element: " + demand, nameof(Execute));
                        continue;
                    }
                }

                
                var center = demand.position.value;
                // Конкретные элементы, которые должны быть уничтожены матчем.
                var concreteMatched = new HashSet<GameEntity>();
                // Координаты, которые уже были проверены для этого запроса.
                var used = new Dictionary<Position, Direction>();

                // used is created per demand, so a cell scanned for one demand can be scanned
                // again for the next.
                CheckLine(_elementsMap, center, true, concreteMatched, used);
                CheckLine(_elementsMap, center, false, concreteMatched, used);

                // Example: if the counter holds 7, every element of this match gets id 7 and the
                // counter becomes 8; a demand that finds no run uses no id.
                if (concreteMatched.Count > 0)
                {
                    var id = _gameContext.gameDataEntity.matchId.value;
                    foreach (var e in concreteMatched)
                        e.AddMatched(id);
                    _gameContext.gameDataEntity.matchId.value = id + 1;
                }
            }

            _elementsBuffer.Clear();
            _elementsMap.Clear();
        }

        /// <summary>
        /// Проверяет линию блоков на совпадения.
        /// </summary>
        /// <param name="elements">Список элементов</param>
        /// <param name="position">Точка начала проверки</param>
        /// <param name="isHorizontal">Направление проверки</param>
        /// <param name="matched">Уничтожаемые элементы</param>
        /// <param name="used">Координаты, которые уже были проверены</param>
        protected void CheckLine(IDictionary<Position, GameEntity> elements, Position position, bool isHorizontal, HashSet<GameEntity> matched, IDictionary<Position, Direction> used)
        {
            var dir = isHorizontal ? Direction.Horizontal : Direction.Vertical;
            // Exits early when the cell has no element left in the map, or when this axis was
            // already scanned through it for the current demand.
            var applyCheck = !used.ContainsKey(position) || (used[position] & dir) == 0;
            if (!elements.ContainsKey(position) || !applyCheck)
                return;

            var matches = 0;
            var l = true;
            var r = true;
            var li = position;
            var ri = position;

            // The run's colour comes from the start cell, and the start cell is always the run's
            // first member.
            var color = elements[position].color.value;
            var currentMatched = new List<GameEntity>();
            currentMatched.Add(elements[position]);

            var step = isHorizontal ? Position.left : Position.down;

            // Each pass steps one cell further on both sides along the axis. A side stops at its
            // first cell that is empty, a different colour or already scanned on this axis, and
            // the loop ends when both sides have stopped. Example: red at x = 0..3 in one row,
            // start at x = 1: the left side finds x = 0 and stops at x = -1, the right side finds
            // x = 2 and 3 and stops at x = 4, giving 4 members.
            while (l || r)
            {
                matches++;

                li = new Position(li.x - step.x, li.y - step.y);
                ri = new Position(ri.x + step.x, ri.y + step.y);

                if (l)
                    if (l = CheckMatch(elements, color, li, dir, used))
                        currentMatched.Add(elements[li]);

                if (r)
                    if (r = CheckMatch(elements, color, ri, dir, used))
                        currentMatched.Add(elements[ri]);
            }

            var currentMatchedCount = currentMatched.Count;
            // Runs shorter than three add nothing, though the cells they touched stay marked in
            // used.
            if (currentMatchedCount >= 3)
            {
                for (int i = 0, len = currentMatchedCount; i < len; i++)
                {
                    var e = currentMatched[i];
                    // Add returns false for an element that is already in the match, which keeps
                    // the recursion from revisiting it.
                    if (matched.Add(e))
                    {
                        var pos = e.position.value;
                        // Если добавлен новый элемент, тогда проверяем на совпадения этот же элемент, но в перпендикулярном направлении.
                        CheckLine(elements, pos, !isHorizontal, matched, used);
                        // Removal comes after the perpendicular scan of this cell, so that scan
                        // can still start from it; later scans in this demand then treat the cell
                        // as empty.
                        _elementsMap.Remove(pos);
                    }
                }
            }
        }

        /// <summary>
        /// Проверяет имеет ли элемент такой же цвет.
        /// </summary>
        /// <param name="elements">Весь список элементов в виде словаря позиция -> ячейка</param>
        /// <param name="color">Целевой цвет</param>
        /// <param name="position">Позиция</param>
        /// <param name="dir">Задействованные направления</param>
        /// <param name="usedPositions">Использованные координаты</param>
        private bool CheckMatch(IDictionary<Position, GameEntity> elements, ElementColor color, Position position, Direction dir, IDictionary<Position, Direction> usedPositions)
        {
            var match = false;
            // A cell is marked for the axis whether it matches or not, so a failed cell is not
            // compared again on that axis, and an already-scanned cell returns false even if its
            // colour matches. Example: used = Horizontal, dir = Vertical: 1 & 2 is 0, so the
            // colour is compared and Horizontal | Vertical is stored.
            var used = usedPositions.ContainsKey(position) ? usedPositions[position] : Direction.None;

            if ((used & dir) == 0)
            {
                match = elements.ContainsKey(position) && color == elements[position].color.value;
            }

            usedPositions[position] = used | dir;
            return match;
        }
    }
}
