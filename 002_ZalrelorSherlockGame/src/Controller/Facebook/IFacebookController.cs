using System;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    /// <summary>
    /// Контролллер Facebook.
    /// </summary>
    public interface IFacebookController : IController, IDisposable
    {
        /// <summary>
        /// Информация о Facebook.
        /// </summary>
        [CanBeNull]
        IFacebookInfo info { get; }

        /// <summary>
        /// Установка.
        /// </summary>
        /// <param name="modelFactory">Модель.</param>
        /// <param name="taskFactory">Фабрика.</param>
        void Setup([NotNull] IFacebookModelFactory modelFactory, [NotNull] IFacebookTaskFactory taskFactory);
        
        /// <summary>
        /// Создает задачу инициализации Facebook.
        /// </summary>
        [NotNull]
        ITask<object> CreateInit();

        /// <summary>
        /// Создает задачу входа в Facebook.
        /// </summary>
        [NotNull]
        ITask<object> CreateLogIn();
        
        /// <summary>
        /// Создает задачу выхода из Facebook.
        /// </summary>
        [NotNull]
        ITask<object> CreateLogOut();

        /// <summary>
        /// Создает задачу обновления токена доступа.
        /// </summary>
        [NotNull]
        ITask<object> CreateRefreshAccessToken();
    }
}
