using System;
using System.Collections.Generic;
using Facebook.Unity;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Task;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    /// <summary>
    /// Фабрика задач для работы с Facebook.
    /// </summary>
    public interface IFacebookTaskFactory : IFactory, IDisposable
    {
        /// <summary>
        /// Создает задачу инициализации Facebook.
        /// </summary>
        /// <param name="facebookApi">API Facebook.</param>
        /// <param name="facebookInfo">Информация.</param>
        /// <param name="permissions">Доступы.</param>
        /// <param name="onHideUnityCallback">Обработчик преключения на Unity.</param>
        [NotNull]
        ITask<object> CreateFacebookInitTask(
            [NotNull] IFacebookApi facebookApi,
            [NotNull] IFacebookInfo facebookInfo,
            [NotNull, NotEmpty] IList<string> permissions,
            [NotNull] HideUnityDelegate onHideUnityCallback);

        /// <summary>
        /// Создает задачу входа в Facebook.
        /// </summary>
        /// <param name="facebookApi">API Facebook.</param>
        /// <param name="facebookInfo">Информация.</param>
        /// <param name="permissions">Доступы.</param>
        [NotNull]
        ITask<object> CreateFacebookLoginTask(
            [NotNull] IFacebookApi facebookApi,
            [NotNull] IFacebookInfo facebookInfo,
            [NotNull, NotEmpty] IList<string> permissions);

        /// <summary>
        /// Создает задачу выхода из Facebook.
        /// </summary>
        /// <param name="facebookApi">API Facebook.</param>
        /// <param name="facebookInfo">Информация.</param>
        [NotNull]
        ITask<object> CreateFacebookLogoutTask(
            [NotNull] IFacebookApi facebookApi,
            [NotNull] IFacebookInfo facebookInfo);

        /// <summary>
        /// Создает задачу обновления токена доступа.
        /// </summary>
        /// <param name="facebookApi">API Facebook.</param>
        [NotNull]
        ITask<object> CreateFacebookRefreshAccessTokenTask([NotNull] IFacebookApi facebookApi);
    }
}
