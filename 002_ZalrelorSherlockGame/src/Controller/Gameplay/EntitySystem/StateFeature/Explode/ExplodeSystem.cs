/*
 * Turns explode actions into hit intents. For each state entity whose Action is Explode and that
 * has an Explode component, it finds the super combo and the combo's source element on the field,
 * collects the main-layer elements the blast covers, and creates one HitIntent state entity per
 * element with the combo as source. A blast either covers the whole field, or covers a radial area
 * plus straight lines along the chosen axes, and a line is cut short at a wave-blocking element
 * outside the radius. One hash set and two lists gather the hits for one action at a time and are
 * emptied around each action.
 */
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Entitas;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Support.Extension;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Action;
using System;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Action;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component.StateFeature.Explode;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.StateFeature.Explode {
    public class ExplodeSystem : ReactiveSystemBase<StateEntity>, IExplodeSystem {
        private GameContext _gameContext;
        private StateContext _stateContext;
        /// <summary>
        /// Every element hit by the current action. The radial scan and the line scans share this
        /// set, so no element gets two hit intents.
        /// </summary>
        private HashSet<GameEntity> _elementSet;
        /// <summary>
        /// Scratch list that PositionUtil.GetRadialPositions fills with the cells of the radial
        /// area.
        /// </summary>
        private List<Position> _positionBuffer;
        /// <summary>
        /// Hits that came from the radial scan. Membership here sets the RadialExplosionWave flag
        /// on the hit intent.
        /// </summary>
        private List<GameEntity> _radialBuffer;
        /// <summary>
        /// Wave-blocking elements that ended a line scan. Membership here sets the
        /// ExplosiveWaveBlock flag on the hit intent.
        /// </summary>
        private List<GameEntity> _explosionWaveBlockBuffer;

        public ExplodeSystem([NotNull] StateContext stateContext, [NotNull] GameContext gameContext) : base(stateContext ?? throw new ArgumentNullException(nameof(stateContext))) {
            if (gameContext == null) {
                throw new ArgumentNullException(nameof(gameContext));
            }

            _gameContext = gameContext;
            _stateContext = stateContext;
            _elementSet = new HashSet<GameEntity>();
            _positionBuffer = new List<Position>();
            _radialBuffer = new List<GameEntity>();
            _explosionWaveBlockBuffer = new List<GameEntity>();
        }

        protected override ICollector<StateEntity> GetTrigger(IContext<StateEntity> context) {
            return context.CreateCollector(
                new ActionTypeMatcher(ActionType.Explode, StateMatcher.AllOf(StateMatcher.Action))
            );
        }

        protected override bool Filter(StateEntity entity) {
            // Re-checks the collected entity at execution time, because it may have changed since
            // collection. It also requires the Explode component that carries radius, thickness
            // and axis.
            return entity.hasAction && entity.action.type == ActionType.Explode && entity.hasExplode;
        }

        protected override void Execute(List<StateEntity> entities) {
            var context = _gameContext;
            var stateContext = _stateContext;

            var fieldElement = context.hasField ? context.field : null;
            // Returns before touching any action, because field bounds are needed for every scan.
            if (fieldElement == null) {
                this.LogWarn("Field entity not found", nameof(Execute));
                return;
            }

            int fw = fieldElement.width;
            int fh = fieldElement.height;

            var elementSet = _elementSet;
            int count = entities.Count;
            elementSet.Clear();

            var radialBuffer = _radialBuffer;
            var explosionWaveBlockBuffer = _explosionWaveBlockBuffer;

            for (int j = 0; j < count; j++) {
                var actionEntity = entities[j];
                // The action refers to a game entity holding SuperCombo. That entity's sourceId
                // gives the element the blast is centred on.
                var comboEntity = context.GetEntityWithId(actionEntity.action.entityId);

                if (comboEntity == null || !comboEntity.hasSuperCombo) {
                    this.LogWarn("Super combo for explode not found.", nameof(Execute));
                    continue;
                }

                var sourceElement = context.GetEntityWithId(comboEntity.superCombo.sourceId);
                if (sourceElement == null || !sourceElement.hasPosition) {
                    this.LogWarn("Explode action source elements not found or hasn't position. Source: " + sourceElement, nameof(Execute));
                    // Destroyed so that an action without a usable source is not processed again.
                    actionEntity.isDestroyed = true;
                    continue;
                }

                var anyReceived = false;
                var comp = actionEntity.explode;
                int r = comp.radius;
                int t = comp.thickness;
                var pos = sourceElement.position.value;
                int comboEntityId = comboEntity.GetId();

                bool wholeField = comp.wholeField;

                radialBuffer.Clear();
                explosionWaveBlockBuffer.Clear();

                // Узнаем коллизии взрыва для всех попавших элементов и их ид через сущности "необходимости обработать попадание взрыва"
                if (wholeField) {
                    anyReceived = true;
                    // Creates intents directly for every occupied cell and adds nothing to the
                    // set, so the final loop does nothing for this action. Radius and thickness
                    // are ignored.
                    ExplodeFieldElements(context, stateContext, fw, fh, comboEntityId);
                }
                if (r > 0 && !wholeField) {
                    anyReceived = true;
                    // Radial hits are added both to the set and to radialBuffer.
                    GetRadialElements(context, elementSet, radialBuffer, pos, r, fw, fh);
                }
                if (t > 0 && !wholeField) {
                    // Lines are centred on the source row or column. An even thickness is logged
                    // but still used: t = 2 gives start = -1 and therefore three lines, the same
                    // as t = 3, and t = 4 gives five lines.
                    if (t % 2 == 0) {
                        this.LogWarn($"Invalid explode line thickness: {t}", nameof(Execute));
                    }

                    anyReceived = true;

                    // вдоль оси X
                    var axis = comp.axis;
                    if (axis == Support.Axis2D.Horizontal || axis == Support.Axis2D.Both) {
                        // elementSet is passed both as the output set and as the exclusion set.
                        // Cells already hit, radial ones included, are skipped but do not stop the
                        // line. Each axis is scanned outward in both directions.
                        GetLineElements(context, elementSet, elementSet, explosionWaveBlockBuffer, pos, r, +1, 0, fw, fh, t);
                        GetLineElements(context, elementSet, elementSet, explosionWaveBlockBuffer, pos, r, -1, 0, fw, fh, t);
                    }

                    // Также и вдоль оси Y
                    if (axis == Support.Axis2D.Both || axis == Support.Axis2D.Vertical) {
                        GetLineElements(context, elementSet, elementSet, explosionWaveBlockBuffer, pos, r, 0, +1, fw, fh, t);
                        GetLineElements(context, elementSet, elementSet, explosionWaveBlockBuffer, pos, r, 0, -1, fw, fh, t);
                    }
                }

                // anyReceived stays false only when the field isn't exploded whole and both radius
                // and thickness are zero or less.
                if (anyReceived) {
                    foreach (var element in elementSet) {
                        // Flags come from membership in the two buffers. An element hit by both a
                        // radial scan and a line scan carries only the radial flag, because the
                        // line scan skips it.
                        CreateHitIntent(stateContext, element, comboEntityId, radialBuffer.Contains(element), explosionWaveBlockBuffer.Contains(element));
                    }
                }
                else {
                    this.LogWarn("Invalid explode entity: " + comp, nameof(Execute));
                }

                elementSet.Clear();
                radialBuffer.Clear();
                explosionWaveBlockBuffer.Clear();

                // The action is destroyed whether or not it produced any hits.
                actionEntity.isDestroyed = true;
            }
        }

        /// <summary>
        /// Creates a state entity with the target cell and the combo id. Each flag is written only
        /// when true, so a false argument leaves the flag at its default.
        /// </summary>
        private void CreateHitIntent([NotNull] StateContext stateContext, GameEntity element, int comboEntityId, bool isRadialExplosionWave = false, bool isExplosiveWaveBlock = false) {
            var entity = stateContext.CreateEntity();
            entity.AddHitIntent(element.position.value);
            entity.AddSource(comboEntityId);

            if (isRadialExplosionWave) {
                entity.isRadialExplosionWave = isRadialExplosionWave;
            }
            if (isExplosiveWaveBlock) {
                entity.isExplosiveWaveBlock = isExplosiveWaveBlock;
            }
        }

        /// <summary>
        /// Looks up the main-layer element at each cell of the radial area. Each distinct,
        /// non-empty element is recorded in both the set and the list.
        /// </summary>
        private void GetRadialElements([NotNull] GameContext gameContext, [NotNull] HashSet<GameEntity> elementSet, List<GameEntity> list, Position center, int r, int fw, int fh) {
            var coords = _positionBuffer;
            PositionUtil.GetRadialPositions(coords, center, r, fw, fh);
            var count = coords.Count;
            for (int i = 0; i < count; i++) {
                var point = coords[i];
                var explElement = gameContext.GetMainLayerElementAtPos(point);
                if (explElement != null && !elementSet.Contains(explElement)) {
                    list.Add(explElement);
                    elementSet.Add(explElement);
                }
            }
        }

        private void GetLineElements([NotNull] GameContext gameContext, [NotNull] HashSet<GameEntity> elementSet, [NotNull] HashSet<GameEntity> excludeSet,
            List<GameEntity> explosionWaveBlockBuffer, Position position, int radius, int dx, int dy, int fw, int fh, int thickness) {

            // Example: a scan to the right (dx = 1, dy = 0) from (4,5) with thickness 3 gives
            // start = -1. The single loop pass has ddx = -1 and ddy = 0, so the side lines start
            // at (4,4) and (4,6), and the centre line starts at (5,5), one cell past the source.
            // The leftward call starts its side lines at the same two cells, and the set drops the
            // repeats.
            int start = -thickness / 2;
            int px = position.x;
            int py = position.y;
            for (int i = start; i < 0; i++) {
                var ddy = dy * i;
                var ddx = dx * i;
                // The offsets are swapped on purpose: the horizontal step shifts y, and the
                // vertical step shifts x, so the extra lines run parallel to the centre line.
                GetLineElements(gameContext, elementSet, excludeSet, explosionWaveBlockBuffer, position, radius, px + ddy, py + ddx, dx, dy, fw, fh);
                GetLineElements(gameContext, elementSet, excludeSet, explosionWaveBlockBuffer, position, radius, px + ddy * -1, py + ddx * -1, dx, dy, fw, fh);
            }
            GetLineElements(gameContext, elementSet, excludeSet, explosionWaveBlockBuffer, position, radius, px + dx, py + dy, dx, dy, fw, fh);
        }

        private void GetLineElements([NotNull] GameContext gameContext, [NotNull] HashSet<GameEntity> elementSet, [NotNull] HashSet<GameEntity> excludeSet,
            [NotNull] List<GameEntity> explosionWaveBlockBuffer, Position position,
            int radius, int px, int py,
            int dx, int dy, int fw, int fh) {
            // Walks from (px, py) in steps of (dx, dy) and adds each main-layer element that is
            // not yet in either set. The walk ends when it leaves the field, or right after it
            // adds a wave-blocking element lying outside the radius circle. That blocker is itself
            // hit and listed.
            bool stopRadialScan = false;
            do {
                var point = new Position(px, py);
                var bombedElement = gameContext.GetMainLayerElementAtPos(point);

                if (bombedElement != null && !elementSet.Contains(bombedElement) && !excludeSet.Contains(bombedElement)) {
                    elementSet.Add(bombedElement);

                    // The stop flag is recomputed only when a new element is added. Empty cells,
                    // already-hit cells and blockers inside the radius let the walk continue.
                    stopRadialScan = bombedElement.isExplosiveWaveBlock && !IsInsideCircle(position, px, py, radius);
                    if (stopRadialScan) {
                        explosionWaveBlockBuffer.Add(bombedElement);
                    }
                }

                px += dx;
                py += dy;
            } while ((px >= 0) && (px < fw) && (py >= 0) && (py < fh) && !stopRadialScan);
        }

        /// <summary>
        /// Находится ли точка внутри круга.
        /// </summary>
        private bool IsInsideCircle(Position position, int px, int py, int radius) {
            // Measures the point against the blast source as the centre, using the Position
            // extension.
            return new Position(px, py).IsInsideCircle(position, radius);
        }

        /// <summary>
        /// Creates a hit intent for each non-empty main-layer cell in row-major order. It bypasses
        /// the set, so these intents never get the radial or block flag.
        /// </summary>
        private void ExplodeFieldElements([NotNull] GameContext gameContext, StateContext stateContext, int fw, int fh, int comboEntityId) {
            for (int y = 0; y < fh; y++) {
                for (int x = 0; x < fw; x++) {
                    var explElement = gameContext.GetMainLayerElementAtPos(new Position(x, y));
                    if (explElement != null) {
                        CreateHitIntent(stateContext, explElement, comboEntityId);
                    }
                }
            }
        }
    }
}
