/*
 * Brings the Facebook SDK into a usable state. Setup stores the api wrapper, the shared info
 * model, the required permissions and the hide callback. DoExecute either starts SDK
 * initialization or, if the SDK is already initialized, activates the app and succeeds at once.
 * After an asynchronous Init, OnInitCompleted checks the current token. A missing token or missing
 * permissions clears the stored user id and logs out; otherwise the token's user id is copied into
 * the info. The task then activates the app and succeeds, or fails with INITIALIZE_FAILED if the
 * SDK is still uninitialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Exception;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public class FacebookInitializeTask : FacebookTask
    {
        private IList<string> _listPermissions;
        private IFacebookInfo _info;
        private HideUnityDelegate _onHideUnity;

        /// <summary>
        /// Every argument is checked before any field is assigned. An empty permission list is
        /// rejected just like a null one.
        /// </summary>
        public void Setup([NotNull] IFacebookApi facebookApi,
            [NotNull] IFacebookInfo facebookInfo,
            [NotNull] [NotEmpty] IList<string> permissions,
            [NotNull] HideUnityDelegate onHideUnityCallback) {
            if (facebookApi == null) {
                throw new ArgumentNullException("facebookApi");
            }
            if (facebookInfo == null) {
                throw new ArgumentNullException("facebookInfo");
            }
            if (permissions == null || permissions.Count == 0) {
                throw new ArgumentNullOrEmptyException("permissions", permissions);
            }
            if (onHideUnityCallback == null) {
                throw new ArgumentNullException("onHideUnityCallback");
            }

            _fbApi = facebookApi;
            _info = facebookInfo;
            _listPermissions = permissions;
            _onHideUnity = onHideUnityCallback;
            
            SetupComplete();
        }

        #region FacebookTask abstracts
        
        protected override void DoExecute() {
            if (!CheckIsSetupCompletedOrFail()) {
                return;
            }
            
            // если Facebook уже инициализирован, то просто сразу его активируем
            if (!_fbApi.isInitialized) {
                // The result arrives later through OnInitCompleted. Until then the task neither
                // succeeds nor fails.
                _fbApi.Init(OnInitCompleted, _onHideUnity);
            } else {
                ActivateAndComplete();
            }
        }
        
        protected override void DoInterrupt() {}
        
        protected override void DoManagedDispose() {
            _listPermissions = null;
            _fbApi = null;
            _info = null;
            _onHideUnity = null;
        }

        #endregion

        private void ActivateAndComplete()
        {
            _fbApi.ActivateApp();
            Succeed();
        }

        private void OnInitCompleted()
        {
            // A late SDK callback, for example one arriving after an interrupt, is ignored outside
            // the working phase, so it cannot complete the task.
            if (!isWorkingPhase)
            {
                return;
            }
            if (_fbApi.isInitialized)
            {
                // The token check runs before ActivateApp. By the time the task succeeds, the info
                // therefore holds either the token's user id or null.
                CheckAccessTokenAndResetNotActual();
                ActivateAndComplete();
            }
            else
            {
                FailWith(
                    FacebookErrorCode.INITIALIZE_FAILED,
                    "Can't inialize Facebook",
                    Lang.facebookErrorInitializeFailedMsg);
            }
        }

        private void CheckAccessTokenAndResetNotActual()
        {
            var accessToken = _fbApi.currentAccessToken;
            if (accessToken == null || 
                !CheckRequiredPermissions(_listPermissions, accessToken.Permissions.ToList()))
            {
                // AccessToken игрока нужно сбросить если его не существует или не хватает нужных разрешений
                _info.userUid = null;
                _fbApi.LogOut();
            }
            else
            {
                // докинем UID игрока если он есть
                _info.userUid = accessToken.UserId;
            }
        }
    }
}
