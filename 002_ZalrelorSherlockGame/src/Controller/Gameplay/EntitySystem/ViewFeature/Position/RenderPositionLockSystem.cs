/*
 * Flags game entities that have a fall animation as render-position locked, by giving the
 * LockSystem base the group and the flag setter it works with.
 */
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.ViewFeature.Position {
    public class RenderPositionLockSystem : LockSystem<GameEntity>, IRenderPositionLockSystem {
        public RenderPositionLockSystem(
            [NotNull] IContext<GameEntity> context) : base(context) {
        }
        
        #region LockSystem

        protected override IGroup<GameEntity> GetGroup (IContext<GameEntity> context) {
            return context.GetGroup (GameMatcher.FallAnimation);
        }

        protected override void SetLocked (GameEntity element, IComponent component, bool value) {
            // Disabled entities are skipped and keep whatever flag value they already had.
            if (element.isEnabled) element.isRenderPositionLocked = value;
        }

        #endregion
    }
}
