/*
 * Sets up the animated view of conveyor cells once each cell has a position and a created view
 * element. For every batch it first maps each cell's next position back to the cell that leads
 * into it, so each cell can look up its previous position. It then classifies the cell's shape
 * from its previous and next ends. Where a link repeats or is not adjacent, it substitutes a
 * neighbor from GetFakeNeighbor and adds an edge view toward that end. Finally it names the idle
 * animation and the two move animations for the cell's view.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Component.Manager;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Model.Gameplay;
using Zalrelor.Sherlock.Game.Model.Resources;
using Zalrelor.Sherlock.Game.View.Gameplay.Animation.Conveyor;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Conveyor
{
    using Position = Zalrelor.Sherlock.Game.Controller.Gameplay.Component.Position;
    using GameEntities = List<GameEntity>;

    public class SetupConveyorViewSystem : ReactiveSystemBase<GameEntity>, ISetupConveyorViewSystem
    {
        private GameContext _gameContext;
        private ViewContext _viewContext;

        private IObjectManager _objectManager;
        private IGameplayViewFactory _gameplayViewFactory;

        public SetupConveyorViewSystem([NotNull] IObjectManager objectManager,
            [NotNull] IGameplayViewFactory gameplayViewFactory,
            [NotNull] GameContext gameContext,
            [NotNull] ViewContext viewContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            if (objectManager == null) throw new ArgumentNullException(nameof(objectManager));
            if (gameplayViewFactory == null) throw new ArgumentNullException(nameof(gameplayViewFactory));
            if (viewContext == null) throw new ArgumentNullException(nameof(viewContext));

            _objectManager = objectManager;
            _gameplayViewFactory = gameplayViewFactory;

            _gameContext = gameContext;
            _viewContext = viewContext;
        }

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
        {
            return context.CreateCollector(GameMatcher.AllOf(
                GameMatcher.ConveyorCell,
                GameMatcher.Position,
                GameMatcher.ViewElement));
        }

        protected override bool Filter(GameEntity entity)
        {
            // viewElement.isCreated is checked only here, so cells whose view is not yet created
            // are skipped in this batch.
            return entity.hasConveyorCell && entity.hasPosition && entity.hasViewElement && entity.viewElement.isCreated;
        }

        private static readonly string ANIMATION_IDLE_NAME_PART = "ElementIdle";
        private static readonly string ANIMATION_MOVE_NAME_PART = "ElementMove";

        protected override void Execute(GameEntities entities)
        {
            var totalLength = entities.Count;
            // The map is rebuilt for every batch, so a cell finds its previous neighbor only if
            // that neighbor was collected in the same batch.
            var dictCell = new Dictionary<Position, Position>();

            for (var i = 0; i < totalLength; ++i)
            {
                var entity = entities[i];
                if (!entity.hasConveyorNextPosition)
                    continue;
                var pos = entity.position.value;
                var next = entity.conveyorNextPosition.next;
                // Dictionary.Add throws on a duplicate key, so two cells in one batch pointing to
                // the same next position abort the whole batch. Cells without
                // conveyorNextPosition are skipped here and warned about below.
                dictCell.Add(next, pos);
            }

            for (var i = 0; i < totalLength; ++i)
            {
                var entity = entities[i];
                if (entity.hasConveyorNextPosition)
                {
                    var pos = entity.position.value;
                    var next = entity.conveyorNextPosition.next;
                    // Every cell with a next position needs some cell in this batch pointing at
                    // it; otherwise this indexer throws.
                    var prev = dictCell[pos];
                    // isPrevPos is true when both ends are the same cell, as in a two-cell loop
                    // where A points to B and B points back to A.
                    bool isPrevPos = next == prev;
                    // A cell with two distinct adjacent ends keeps its real links and gets no edge
                    // view.
                    if (pos.IsNeighborTo(next) && pos.IsNeighborTo(prev) && !isPrevPos)
                    {
                        ;
                    }
                    else
                    {
                        Position fake;
                        // When both ends coincide, a conveyor-flagged cell replaces its previous
                        // end and any other cell replaces its next end, so the real link is kept
                        // on one side.
                        if (isPrevPos)
                        {
                            if (entity.hasConveyor)
                            {
                                prev =
                                    pos.GetFakeNeighbor(_gameContext);
                                fake = prev;
                                // A fake end equal to the cell's own position is only logged;
                                // setup continues with that position.
                                if (prev == pos)
                                    LogWarn($"SetupConveyorViewSystem# Wrong conveyor {{{entity.conveyorCell.conveyorId}}}.");
                            }
                            else
                            {
                                next =
                                    pos.GetFakeNeighbor(_gameContext);
                                fake = next;
                                if (next == pos)
                                    LogWarn($"SetupConveyorViewSystem# Wrong conveyor {{{entity.conveyorCell.conveyorId}}}.");
                            }
                        }
                        else if (pos.IsNeighborTo(next))
                        {
                            // Here next is adjacent but prev is not, so only the previous end is
                            // replaced.
                            prev = pos.GetFakeNeighbor(_gameContext);
                            fake = prev;
                            if (prev == pos)
                                LogWarn($"SetupConveyorViewSystem# Wrong conveyor {{{entity.conveyorCell.conveyorId}}}.");
                        }
                        else
                        {
                            // Here next is not adjacent, so next is replaced and prev is kept as
                            // it is.
                            next = pos.GetFakeNeighbor(_gameContext);
                            fake = next;
                            if (next == pos)
                                LogWarn($"SetupConveyorViewSystem# Wrong conveyor {{{entity.conveyorCell.conveyorId}}}.");
                        }

                        SetupEdgeView(entity, fake);
                    }

                    var state = GetStateByNeighborPositions(pos, next, prev);
                    SetupElementAnimation(entity, prev, next, state);
                }
                else
                    LogWarn($"Conveyor's {entity.conveyorCell.conveyorId} contour not setup.");
            }
        }

        /// <summary>
        /// Classifies the cell's shape from its two ends. It returns 1 when all three positions
        /// share y and 2 when all three share x. Values 3 to 6 are corner cases, tested in that
        /// order, and 0 means no rule matched. For example, pos (2,2) with prev (2,1) and next
        /// (3,2) gives offsetPrevSy 1 and offsetSxNext 1, so the result is 3.
        /// </summary>
        private int GetStateByNeighborPositions(Position pos, Position next, Position prev)
        {
            // 0 - ошибка 
            // 1 - ЛП
            // 2 - ВН
            // 3 - ВП
            // 4 - ВЛ
            // 5 - НЛ
            // 6 - НП
            var conv = 0;
            var sx = pos.x;
            var sy = pos.y;
            var px = prev.x;
            var py = prev.y;
            var nx = next.x;
            var ny = next.y;
            var offsetPrevSx = sx - px;
            var offsetPrevSy = sy - py;
            var offsetSxNext = nx - sx;
            var offsetSyNext = ny - sy;
            if (sy == py && sy == ny)
                conv = 1;
            else if (sx == px && sx == nx)
                conv = 2;
            else if (offsetPrevSy == 1 && offsetSxNext == 1 || offsetSyNext == -1 && offsetPrevSx == -1)
                conv = 3;
            else if (offsetPrevSx == -1 && offsetSyNext == 1 || offsetPrevSy == -1 && offsetSxNext == 1)
                conv = 4;
            else if (offsetPrevSx == 1 && offsetSyNext == -1 || offsetPrevSy == 1 && offsetSxNext == -1)
                conv = 5;
            else if (offsetPrevSy == -1 && offsetSxNext == -1 || offsetPrevSx == 1 && offsetSyNext == 1)
                conv = 6;
            return conv;
        }

        /// <summary>
        /// Names the idle clip ElementIdle_&lt;state&gt; and the two moves
        /// ElementMove_&lt;state&gt; and ElementMove_&lt;state&gt;_1. For some state and direction
        /// pairs the two moves are swapped; for example, state 2 with prev.y greater than next.y
        /// makes ElementMove_2_1 the first move.
        /// </summary>
        private void SetupElementAnimation(GameEntity ent, Position prev, Position next, int convIndex)
        {
            var prevSx = prev.x;
            var prevSy = prev.y;
            var nextSx = next.x;
            var nextSy = next.y;

            var menuIdleName = GetName(ANIMATION_IDLE_NAME_PART, convIndex);
            var menuMoveName1 = GetName(ANIMATION_MOVE_NAME_PART, convIndex);
            var menuMoveName2 = GetName(ANIMATION_MOVE_NAME_PART, convIndex, 1);
            // The is-pattern binds before &&, so the first clause reads as state 1, 4 or 5
            // together with next.x greater than prev.x.
            if (convIndex is 1 or 4 or 5 && (nextSx > prevSx) || // 1 ЛП >   ВЛ <   НЛ <
                (convIndex is 3 or 6 && prevSx > nextSx) ||
                (convIndex is 2 && prevSy > nextSy)) // 3 ВП <   НП >   2 ВН >
            {
                menuMoveName1 = GetName(ANIMATION_MOVE_NAME_PART, convIndex, 1);
                menuMoveName2 = GetName(ANIMATION_MOVE_NAME_PART, convIndex);
            }

            // The idle name is also written into the view entity's state; the ?. skips this when
            // no view entity has that id.
            _viewContext.GetEntityWithId(ent.viewElement.viewElementId)
                ?.ReplaceGameElementViewState(menuIdleName);

            // Clip setup runs only if the view exists and carries an IConveyorAnimatedView
            // component.
            var gameElementAnimation = ent.GetView(_viewContext, "SetupElementAnimation")
                ?.GetComponent<IConveyorAnimatedView>();
            if (gameElementAnimation != null)
            {
                gameElementAnimation.Setup(menuIdleName, menuMoveName1, menuMoveName2);
                gameElementAnimation.Idle();
            }
        }

        /// <summary>
        /// Adds a conveyor edge piece as a child of the cell's view, offset 1.12 units toward the
        /// invented end and rotated to face it. Horizontal edges idle on clip 7 and vertical edges
        /// on clip 8.
        /// </summary>
        private void SetupEdgeView(GameEntity ent, Position fake)
        {
            var container = ent.GetView(_viewContext, "SetupEdgeView");
            if (container != null)
            {
                var gameplayElementAsset = Asset.GameplayElement(ElementType.Conveyor);
                var edge = _gameplayViewFactory.GetAnimationView<IConveyorAnimatedView>(gameplayElementAsset, container,
                    Vector3.zero);
                var pos = ent.position.value;
                var posSx = pos.x;
                var endSx = fake.x;
                var posSy = pos.y;
                var endSy = fake.y;
                // A differing x puts the invented end to the side; otherwise it is taken to lie
                // above or below.
                var isHorizontal = posSx != endSx;
                var percOffset = 1.12f;
                if (isHorizontal)
                {
                    var endSxMore = endSx > posSx;
                    // An end at larger x gives local position (1.12, 0) with no rotation, and a
                    // smaller x gives (-1.12, 0) with rotation (0, 180).
                    SetupEdgePosition(edge, new Vector3(endSxMore ? percOffset : -percOffset, 0),
                        endSxMore ? Vector3.zero : new Vector3(0, 180));
                }
                else
                {
                    // The y test is inverted: pos y 3 with end y 2 gives (0, 1.12) and no
                    // rotation, while a larger end y gives (0, -1.12) with rotation (180, 0).
                    var endSyMore = endSy < posSy;
                    SetupEdgePosition(edge, new Vector3(0, endSyMore ? percOffset : -percOffset),
                        endSyMore ? Vector3.zero : new Vector3(180, 0));
                }

                _objectManager.SetSortingGroup(edge, "Gameplay - Structure - Lower - Elements");
                var gameElementAnimation = edge.component;
                var gameElementIdleName = isHorizontal
                    ? GetName(ANIMATION_IDLE_NAME_PART, 7)
                    : GetName(ANIMATION_IDLE_NAME_PART, 8);
                gameElementAnimation.Setup(gameElementIdleName, gameElementIdleName, gameElementIdleName);
                gameElementAnimation.Idle();
            }
        }

        private void SetupEdgePosition(IGameObject edge, Vector3 localPos, Vector3 rotation)
        {
            edge.localPosition = localPos;
            edge.rotation = rotation;
        }

        /// <summary>
        /// Appends each number after an underscore, so GetName("ElementMove", 3, 1) gives
        /// "ElementMove_3_1". With no numbers, the main part is returned unchanged.
        /// </summary>
        private string GetName(string mainPart, params int[] paramList)
        {
            var name = mainPart;
            for (var i = 0; i < paramList.Length; ++i)
            {
                name += $"_{paramList[i]}";
            }

            return name;
        }
    }
}
