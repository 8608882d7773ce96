/*
 * Runs a Facebook login that asks for a fixed set of read permissions and, on success, writes the
 * user id into the caller's Facebook info model. Setup stores the API, the info model and the
 * permission list, then marks the task ready. DoExecute checks setup and SDK initialization before
 * it starts the login, and the SDK answers through OnLogInCompleted. That callback ends the task
 * in one of three ways: Succeed, a user-cancel failure, or a login failure that carries the SDK
 * response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Analytics;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;
using Zalrelor.Sherlock.Game.Model.Facebook;
using Zalrelor.Sherlock.Game.Model.Social;
using Zalrelor.Sherlock.Support.Attribute;
using Zalrelor.UnityCoreLib.Core.Error;
using Exception = Zalrelor.UnityCoreLib.Core.Exception.ArgumentNullOrEmptyException;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public class FacebookLoginTask : FacebookTask
    {
        //==================================================
        //  Data
        //==================================================
        #region Data

        private IList<string> _listPermissions;
        /// <summary>
        /// Info model passed in by the caller; this task only writes its userUid, and only on
        /// success.
        /// </summary>
        private IFacebookInfo _info;

        #endregion

        //==================================================
        //  Setup controller
        //==================================================
        #region Setup controller

        public void Setup
        (
            [NotNull] IFacebookApi facebookApi,
            [NotNull] IFacebookInfo facebookInfo,
            [NotNull] [NotEmpty] IList<string> permissions
        )
        {
            if (facebookApi == null)
            {
                throw new ArgumentNullException(nameof(facebookApi));
            }
            if (permissions == null || permissions.Count == 0)
            {
                // Exception is the alias for ArgumentNullOrEmptyException, so a null list and an
                // empty list raise the same exception type.
                throw new Exception(nameof(permissions), permissions);
            }
            if (facebookInfo == null)
            {
                throw new ArgumentNullException(nameof(facebookInfo));
            }

            _listPermissions = permissions;
            _info = facebookInfo;
            _fbApi = facebookApi;

            SetupComplete();
        }

        #endregion

        //==================================================
        //  Execute
        //==================================================
        #region Execute

        protected override void DoExecute()
        {
            // CheckIsInitializedOrFail fails the task itself with INITIALIZATION_IS_REQUIRED; the
            // && makes it run only after setup has been confirmed.
            if (CheckIsSetupCompletedOrFail() && CheckIsInitializedOrFail())
            {
                _fbApi.LogInWithReadPermissions(_listPermissions, OnLogInCompleted);
            }
        }

        protected override void DoInterrupt()
        {

        }

        #endregion

        //==================================================
        //  Dispose
        //==================================================
        #region Dispose

        protected override void DoManagedDispose()
        {
            _listPermissions = null;
            _fbApi = null;
            _info = null;
        }

        #endregion

        //==================================================
        //  Private methods
        //==================================================
        #region Private methods

        private void OnLogInCompleted(ILoginResult loginResult)
        {
            // Results that arrive when the task is no longer in its working phase are dropped
            // without changing any state.
            if (!isWorkingPhase)
            {
                return;
            }
            // Success is judged by the SDK's logged-in flag rather than by the result object, so
            // cancellation and errors are looked at only when that flag is false.
            if (_fbApi.isLoggedIn)
            {
                // When the SDK reports logged in but there is no token, there is no user id to
                // record, so the task fails with MISSING_ACCESS_TOKEN instead of succeeding.
                if (loginResult.AccessToken == null)
                {
                    FailWith(
                        FacebookErrorCode.MISSING_ACCESS_TOKEN,
                        "Access token is missing while IsLoggedIn = True",
                        Lang.facebookErrorMissignAccessTokenMsg
                    );
                    return;
                }
                CheckRequiredPermissions(_listPermissions, loginResult.AccessToken.Permissions.ToArray());
                // Если всё хорошо, значит сработала форма входа
                SAnalytics.engagement.SocialLogin(SocialNetwork.Facebook);
                // The token's user id is copied into the shared info model before Succeed is
                // called.
                _info.userUid = loginResult.AccessToken.UserId;

                Succeed();
                return;
            }
            // A result that is not logged in and is marked cancelled is reported as a user
            // cancellation rather than as a login error.
            if (loginResult.Cancelled)
            {
                FailByUserCancel("Login canceled", null, null);
                return;
            }

            // Any other outcome becomes LOGIN_FAILED; the description comes from the response's
            // error text or, if there is none, from its raw result.
            var errorDescription = GetResponseErrorDescription(loginResult);

            FailWithFacebookResponse(
                FacebookErrorCode.LOGIN_FAILED,
                $"Can't login to Facebook: {errorDescription}",
                Lang.facebookErrorLoginFailedMsg,
                loginResult
            );
        }

        #endregion
    }
}
