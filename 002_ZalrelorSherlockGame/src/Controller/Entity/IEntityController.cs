using System;
using Zalrelor.Sherlock.Game.Component.Manager;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Entity
{
    /// <summary>
    /// Контроллер сущностей.
    /// </summary>
    public interface IEntityController : IController, IDisposable
    {
        /// <summary>
        /// Object manager that the entity controller uses. It must be set up before
        /// DontDestroyOnLoad is used.
        /// </summary>
        void Setup([NotNull] IObjectManager objectManager);

        /// <summary>
        /// Помечает сущность, чтобы она не удалялась при выходе с текущей сцены.
        /// </summary>
        /// <param name="entity">Сущность (Component или GameObject).</param>
        void DontDestroyOnLoad([NotNull] object entity);
    }
}
