using Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.Common.Destroy;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Gameplay.EntitySystem.InputFeature.Destroy
{
    /// <summary>
    /// Очистка сущностей <see cref="InputEntity"/>, помеченных как <see cref="InputEntity.isDestroyed"/>.
    /// </summary>
    public class InputEntityCleanupSystem : EntityCleanupSystem<InputEntity>
    {
        /// <summary>
        /// Конструктор объекта.
        /// </summary>
        /// <param name="context">Контекст <see cref="InputEntity"/>.</param>
        public InputEntityCleanupSystem([NotNull] Entitas.IContext<InputEntity> context) : base(context)
        {
        }

        /// <see cref="EntityCleanupSystem{TEntity}.GetDestroyGroup"/>
        protected override Entitas.IGroup<InputEntity> GetDestroyGroup(Entitas.IContext<InputEntity> context)
        {
            // Every input entity marked Destroyed is cleaned up here, whichever system marked it.
            return context.GetGroup(InputMatcher.AllOf(InputMatcher.Destroyed));
        }
    }
}
