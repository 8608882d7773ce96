/*
 * Mirrors a game element's lock state onto its linked view entity. Its group is game elements that
 * have both DestroyLocked and ViewElement. SetLocked, the override the LockSystem base uses,
 * copies the value it receives into the view's RemoveViewLocked flag.
 */
using System;
using Entitas;
using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.View
{
    public class RemoveViewLockSystem : LockSystem<GameEntity>, IRemoveViewLockSystem
    {
        private ViewContext _viewContext;

        public RemoveViewLockSystem([NotNull] GameContext gameContext, [NotNull] ViewContext viewContext) : base(gameContext ?? throw new ArgumentNullException())
        {
            if (viewContext == null)
                throw new ArgumentNullException(nameof(viewContext));

            _viewContext = viewContext;
        }

        protected override IGroup<GameEntity> GetGroup(IContext<GameEntity> context)
        {
            return context.GetGroup(GameMatcher.AllOf(GameMatcher.DestroyLocked, GameMatcher.ViewElement));
        }

        protected override void SetLocked(GameEntity element, IComponent component, bool value)
        {
            var viewContext = _viewContext;

            // Nothing is written for an element that is not enabled. An enabled element whose view
            // cannot be found only logs a warning.
            if (element.isEnabled)
            {
                var view = viewContext.GetEntityWithId(element.viewElement.viewElementId);
                if (view != null)
                {
                    // A view that is no longer enabled is left as it is.
                    if (view.isEnabled)
                        view.isRemoveViewLocked = value;
                    else return;
                }
                else
                    LogWarn($"View for entity {element} not found.");
            }
        }
    }
}
