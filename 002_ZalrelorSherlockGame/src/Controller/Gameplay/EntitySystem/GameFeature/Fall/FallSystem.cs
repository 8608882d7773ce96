/*
 * Simulates gravity for fallable main-layer elements and turns the result into a FallingPath for
 * each element that moves. DoExecute runs passes that widen upward from the row above the bottom.
 * Within a pass, each row is swept first for straight falls and then for diagonal ones, and each
 * row gets a numbered time step. The simulated grid lives in _pathsBuffer: GetPath fills it lazily
 * and ContinuePath updates it on every move, so later checks see earlier moves of the same run.
 * Positions are replaced and paths attached only after the simulation, and then both buffers are
 * cleared.
 */
using System;
using System.Collections.Generic;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.Fall
{
    public class FallSystem : ObservingSystem<GameEntity>, IFallSystem
    {
        /// <summary>
        /// Simulation state of one element. nodes stays null until the first move, and length is
        /// the step at which the element reaches its last node. isFinished settles the element for
        /// the rest of the run, and verticalFallBlocked carries the straight-sweep result into the
        /// diagonal sweep.
        /// </summary>
        private class Path
        {
            public GameEntity element;
            public List<FallingPathNode> nodes;
            public int length;
            public bool isFinished;
            public bool verticalFallBlocked;
        }

        private GameContext _gameContext;
        private IGroup<GameEntity> _fallenGroup;

        /// <summary>
        /// For each column, holds the y of the topmost obstacle, or the field height when the
        /// column has none.
        /// </summary>
        private int[] _ovLimits;

        /// <summary>
        /// Maps a cell to the Path occupying it in the simulation, or to null once the cell is
        /// known to hold nothing that can fall.
        /// </summary>
        private IDictionary<Position, Path> _pathsBuffer;
        private List<GameEntity> _entitiesBuffer;

        public FallSystem([NotNull] GameContext gameContext)
            : base(gameContext ?? throw new ArgumentNullException(nameof(gameContext)))
        {
            _gameContext = gameContext;
            _fallenGroup = gameContext.GetGroup(GameMatcher.Fallen);
            _pathsBuffer = new Dictionary<Position, Path>();
            _entitiesBuffer = new List<GameEntity>();
        }

        protected override Support.IObserver<GameEntity> GetObserver(IContext<GameEntity> context)
        {
            return context.CreateObserver(
                GameMatcher.Position.Added(),
                GameMatcher.FallLocked.Removed(),
                GameMatcher.FieldElement.Removed(),
                GameMatcher.FallableLocked.Removed(),
                GameMatcher.CellFallBlock.Removed()
            );
        }

        protected override void DoExecute()
        {
            var context = _gameContext;

            if (context.isFallLocked || !context.hasField) return;

            var field = context.field;
            var width = field.width;
            var height = field.height;

            SetupOvFallLimits(width, height);

            var maxStep = height - 1;
            var moving = false;
            var upOffset = 0;
            var iteration = 0;

            // Passes continue beyond height - 1 for as long as a row reports movement. With height
            // 5, pass 0 sweeps row 3, pass 1 sweeps rows 2–3, and pass 3 sweeps rows 0–3. From
            // pass 4 on, y stays at 0 and upOffset raises every row's step by one per pass. The
            // bottom row is never swept.
            for (; iteration < maxStep || moving; iteration++)
            {
                moving = false;
                var y = height - 2 - iteration;
                if (y < 0)
                {
                    y = 0;
                    upOffset++;
                }
                for (var row = y; row < maxStep; row++)
                {
                    // Lower rows get later steps within a pass. For example, in pass 2 of a
                    // height-5 field, rows 1, 2 and 3 use steps 1, 2 and 3.
                    var rowIteration = row - y + upOffset + 1;
                    var verticalMoving = IterateOverRow(rowIteration, row, width, height, true);
                    var diagonalMoving = IterateOverRow(rowIteration, row, width, height, false);
                    moving = moving || verticalMoving || diagonalMoving;
                }
            }

            // A moved path stays keyed only by its last cell, because ContinuePath nulls the
            // previous cell on every step. Null entries and paths that never moved are skipped.
            foreach (var pair in _pathsBuffer)
            {
                var path = pair.Value;

                if (path?.nodes == null) continue;

                var elementToMove = path.element;
                var to = pair.Key;

                elementToMove.ReplacePosition(to);
                elementToMove.AddFallingPath(elementToMove.isFallen, path.nodes.ToArray());
            }

            // A Fallen element that made no move still gets a FallingPath: a single node at its
            // current cell, with the flag set to true.
            var elements = _fallenGroup.GetEntities(_entitiesBuffer);
            for (int i = 0, ii = elements.Count; i < ii; i++)
            {
                var element = elements[i];
                if (!element.hasFallingPath)
                {
                    element.AddFallingPath(true, new[]
                    {
                        new FallingPathNode()
                        {
                            pos = element.position.value,
                            delay = 0
                        }
                    });
                }
            }

            _entitiesBuffer.Clear();
            _pathsBuffer.Clear();
        }

        /// <summary>
        /// Sweeps one row for straight or diagonal falls at the given step. It returns true when
        /// some unsettled path in the row has reached that step, whether it moved now or earlier.
        /// DoExecute treats that result as movement and keeps iterating.
        /// </summary>
        private bool IterateOverRow(int iteration, int y, int fieldWidth, int fieldHeight, bool verticalFall)
        {
            var hasFinishedPath = false;
            var yOvOffset = y + 1;

            for (var x = 0; x < fieldWidth; x++)
            {
                var currentPos = new Position(x, y);
                var path = GetPath(currentPos);

                if (path == null || path.isFinished) continue;

                // A path whose length already reaches the step has used this step, for instance in
                // the straight sweep just before, so it is not moved again.
                if (path.length < iteration)
                {
                    var finished = true;
                    var moved = false;

                    if (verticalFall)
                    {
                        var nextPos = new Position(x, yOvOffset);
                        finished = TryFallPosition(path, nextPos, iteration, fieldHeight, true, ref moved);

                        path.verticalFallBlocked = finished;
                    }
                    else
                    {
                        // Left is tried before right, and the loop stops at the first move. The
                        // diagonal counts as finished only when every side that was tried reports
                        // finished.
                        for (var direction = -1; direction < 2; direction += 2)
                        {
                            var nextX = x + direction;

                            // Diagonal targets at or above the target column's topmost obstacle
                            // are skipped, so only cells below it can be filled sideways.
                            if (nextX <= -1 || nextX >= fieldWidth || !CanSupportDiagonalFall(nextX, yOvOffset)) continue;

                            var nextPos = new Position(nextX, yOvOffset);
                            finished &= TryFallPosition(path, nextPos, iteration, fieldHeight, false, ref moved, direction == -1);

                            if (moved)
                            {
                                break;
                            }
                        }

                        // A path settles only when neither the straight nor the diagonal attempt
                        // at this step found a move or an occupant below that might still clear.
                        if (finished && path.verticalFallBlocked)
                        {
                            path.isFinished = true;
                        }
                    }
                }

                if (!hasFinishedPath && path.length >= iteration)
                {
                    hasFinishedPath = true;
                }
            }

            return hasFinishedPath;
        }

        /// <summary>
        /// Tries to move a path into nextPos and returns whether the path counts as finished from
        /// this direction. An occupied target passes on its occupant's isFinished, and a blocked or
        /// unavailable target gives true. A move sets moved and gives false. diagonalLeft is null
        /// for straight falls.
        /// </summary>
        private bool TryFallPosition(Path path, Position nextPos, int iteration, int fieldHeight, bool canFallThroughSpace, ref bool moved, bool? diagonalLeft = null)
        {
            var finished = true;
            var nextPath = GetPath(nextPos);

            if (nextPath == null)
            {
                if (IsPositionAvailable(nextPos))
                {
                    var blocked = false;

                    if (diagonalLeft != null)
                    {
                        // For a diagonal, a horizontal barrier stops the move when it sits on the
                        // source cell (moving left) or on the source's right neighbour (moving
                        // right).
                        var next = diagonalLeft.Value
                            ? new Position(nextPos.x + 1, nextPos.y - 1)
                            : new Position(nextPos.x, nextPos.y - 1);
                        if (_gameContext.HasBarrierAt(next, Axis2D.Horizontal))
                        {
                            blocked = true;
                        }
                    }

                    if (!blocked)
                    {
                        if (_gameContext.IsPassablePosition(nextPos))
                        {
                            // A straight fall onto a passable cell runs on to the first
                            // non-passable cell below it, if that cell is free and available, and
                            // adds one node per cell with consecutive steps. For example, from
                            // (2,1), with (2,2) and (2,3) passable and (2,4) not, nodes (2,2),
                            // (2,3) and (2,4) get steps i, i+1 and i+2. A passable diagonal target
                            // is never taken.
                            if (canFallThroughSpace)
                            {
                                var nextStep = FindSpaceEnd(nextPos.x, nextPos.y, fieldHeight);
                                if (nextStep != null)
                                {
                                    var nextStepPosition = nextStep.Value;
                                    var spaceEnd = GetPath(nextStepPosition);
                                    if (spaceEnd == null)
                                    {
                                        if (IsPositionAvailable(nextStepPosition))
                                        {
                                            finished = false;
                                            moved = true;

                                            for (int i = 0, ii = nextStepPosition.y - nextPos.y + 1; i < ii; i++)
                                            {
                                                var npos = new Position(nextPos.x, nextPos.y + i);
                                                ContinuePath(path, npos, iteration + i);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        finished = spaceEnd.isFinished;
                                    }
                                }
                            }
                        }
                        else
                        {
                            finished = false;
                            moved = true;
                            ContinuePath(path, nextPos, iteration);
                        }
                    }
                }
            }
            else
            {
                finished = nextPath.isFinished;
            }

            return finished;
        }

        private Position? FindSpaceEnd(int x, int y, int fieldHeight)
        {
            while (++y < fieldHeight)
            {
                var pos = new Position(x, y);
                if (!_gameContext.IsPassablePosition(pos))
                {
                    return pos;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the simulated occupant of a cell. On first look, it caches a new Path for a
        /// fallable element that is not fallable-locked and sits on a cell without a fall block,
        /// and caches null otherwise.
        /// </summary>
        private Path GetPath(Position pos)
        {
            if (_pathsBuffer.TryGetValue(pos, out var path))
            {
                return path;
            }

            var element = _gameContext.GetMainLayerElementAtPos(pos);
            if (element != null && element.isFallable && !element.isFallableLocked && !IsCellFallBlocked(pos))
            {
                path = new Path()
                {
                    element = element,
                    nodes = null,
                };

                _pathsBuffer[pos] = path;
                return path;
            }
            else
            {
                _pathsBuffer[pos] = null;
                return null;
            }
        }

        /// <summary>
        /// Appends a node at next for the given step, seeding the list with the element's starting
        /// cell on the first move. delay counts the steps waited before moving: with length 0 and
        /// step 3, delta is 3, delay is 2, and length becomes 3.
        /// </summary>
        private void ContinuePath(Path path, Position next, int step)
        {
            FallingPathNode node;
            if (path.nodes == null)
            {
                node = new FallingPathNode()
                {
                    pos = path.element.position.value,
                    delay = 0
                };
                path.nodes = new List<FallingPathNode>() { node };
            }
            else
            {
                node = path.nodes[path.nodes.Count - 1];
            }

            // Moving the path in the grid frees its old cell for elements above and marks next as
            // taken.
            _pathsBuffer[node.pos] = null;
            _pathsBuffer[next] = path;

            var delta = step - path.length;
            path.nodes.Add(new FallingPathNode()
            {
                pos = next,
                delay = delta - 1
            });
            path.length += delta;
        }

        /// <summary>
        /// The array is reallocated only when the width changes. For example, in a height-6 column
        /// whose first obstacle from the top is at y 2, the limit is 2, so diagonal falls can enter
        /// only at y 3 or more. A column without obstacles gets a limit of 6.
        /// </summary>
        private void SetupOvFallLimits(int fieldWidth, int fieldHeight)
        {
            if (_ovLimits == null || _ovLimits.Length != fieldWidth)
            {
                _ovLimits = new int[fieldWidth];
            }

            for (var i = 0; i < fieldWidth; i++)
            {
                _ovLimits[i] = fieldHeight;

                for (var k = 0; k < fieldHeight; k++)
                {
                    var pos = new Position(i, k);
                    if (IsObstacleInPosition(pos))
                    {
                        _ovLimits[i] = k;
                        break;
                    }
                }
            }
        }

        private bool CanSupportDiagonalFall(int x, int y)
        {
            return y > _ovLimits[x];
        }

        /// <summary>
        /// A cell cannot be entered when one of its entities is a main-layer element that cannot
        /// fall or is locked, destroyed or collected, a vertical barrier, or a fall block.
        /// </summary>
        private bool IsPositionAvailable(Position pos)
        {
            var entities = _gameContext.GetEntitiesWithPosition(pos);

            foreach (var element in entities)
            {
                if (element.isFieldElement && element.isMainLayer)
                {
                    if (!element.isFallable || element.isFallableLocked || element.isDestroyed || element.isCollected)
                    {
                        return false;
                    }
                }

                if (element.hasBarrier && element.barrier.blockAxis == Axis2D.Vertical)
                {
                    return false;
                }

                if (element.isCellFallBlock)
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsObstacleInPosition(Position pos)
        {
            var elements = _gameContext.GetEntitiesWithPosition(pos);

            foreach (var element in elements)
            {
                if (element.isFieldElement && element.isMainLayer && !element.isFallable)
                {
                    return true;
                }

                if (element.hasBarrier && element.barrier.blockAxis == Axis2D.Vertical)
                {
                    return true;
                }

                if (element.isCellFallBlock)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsCellFallBlocked(Position pos)
        {
            var elements = _gameContext.GetEntitiesWithPosition(pos);

            foreach (var element in elements)
            {
                if (element.isCellFallBlock)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
