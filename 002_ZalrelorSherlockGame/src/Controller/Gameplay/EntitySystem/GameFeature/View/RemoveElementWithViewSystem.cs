/*
 * Destroys the view entity linked to each destroyed game element. A collector gathers game
 * elements that are destroyed and have a ViewElement but no DestroyLocked. Execute looks up the
 * view by viewElementId in the view context and flags it destroyed, ignoring any view that cannot
 * be found.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.GameFeature.View
{
    /// <summary>
    /// Система, удаляющая View для элемента.
    /// </summary>
    public class RemoveElementWithViewSystem : Entitas.ReactiveSystem<GameEntity>, IRemoveElementWithViewSystem
    {
        private ViewContext _viewContext;

        public RemoveElementWithViewSystem([NotNull] GameContext gameContext, [NotNull] ViewContext viewContext) : base(gameContext)
        {
            if (viewContext == null)
                throw new ArgumentNullException(nameof(viewContext));

            _viewContext = viewContext;
        }

        protected override Entitas.ICollector<GameEntity> GetTrigger(Entitas.IContext<GameEntity> context)
        {
            // When DestroyLocked is later removed from a destroyed element, the element newly
            // matches and is collected then, so the lock only delays the view removal.
            return context.CreateCollector(GameMatcher.AllOf(GameMatcher.ViewElement, GameMatcher.Destroyed)
                                                      .NoneOf(GameMatcher.DestroyLocked));
        }

        protected override bool Filter(GameEntity entity)
        {
            // Rechecked because an entity can gain DestroyLocked or lose its view link between
            // being collected and being executed.
            return entity.isDestroyed && entity.hasViewElement && !entity.isDestroyLocked;
        }

        protected override void Execute(List<GameEntity> entities)
        {
            var viewContext = _viewContext;
            for (int i = entities.Count, j = 0; j < i; j++)
            {
                var element = entities[j];
                var view = viewContext.GetEntityWithId(element.viewElement.viewElementId);
                if (view != null)
                    view.isDestroyed = true;
            }
        }
    }
}
