using System.Collections.Generic;
using Facebook.Unity;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    /// <summary>
    /// Facebook API.
    /// </summary>
    public interface IFacebookApi
    {
        /// <summary>
        /// Инициализирован?
        /// </summary>
        bool isInitialized { get; }

        /// <summary>
        /// Пользователь вошел в аккаунт?
        /// </summary>
        bool isLoggedIn { get; }

        /// <summary>
        /// Токен доступа.
        /// </summary>
        [CanBeNull]
        AccessToken currentAccessToken { get; }

        /// <summary>
        /// Разрешения.
        /// </summary>
        [CanBeNull]
        IList<string> currentPermissions { get; }

        /// <summary>
        /// Инициализация.
        /// </summary>
        /// <param name="onInitCompleteCallback">Обработчик окончания.</param>
        /// <param name="onHideUnityCallback">Обработчик.</param>
        /// <param name="authResponse">Ответ.</param>
        void Init(
            InitDelegate onInitCompleteCallback = null,
            HideUnityDelegate onHideUnityCallback = null,
            string authResponse = null);

        /// <summary>
        /// Активация приложения.
        /// </summary>
        void ActivateApp();

        /// <summary>
        /// Осуществление входа пользователя.
        /// </summary>
        /// <param name="permissions">Разрешения.</param>
        /// <param name="onLogInCompleteCallback">Обработчик регистрации.</param>
        void LogInWithReadPermissions(
            IEnumerable<string> permissions = null,
            FacebookDelegate<ILoginResult> onLogInCompleteCallback = null);

        /// <summary>
        /// Выход пользователя.
        /// </summary>
        void LogOut();

        /// <summary>
        /// Обновление текущего токена доступа.
        /// </summary>
        /// <param name="onRefreshTokenCompleteCallback">Обработчик токена.</param>
        void RefreshCurrentAccessToken(
            FacebookDelegate<IAccessTokenRefreshResult> onRefreshTokenCompleteCallback = null);
    }
}
