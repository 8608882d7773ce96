/*
 * Asks the Facebook SDK to refresh the current access token and reports the outcome once the SDK
 * calls back. Setup stores only the API. DoExecute requires both completed setup and an
 * initialized SDK before it sends the request. OnRefreshCompleted decides the outcome from the
 * SDK's logged-in flag, not from the refresh result; when that flag is false, it fails with
 * REFRESH_TOKEN_FAILED and attaches the response.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Controller.Localization.Generated;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public class FacebookRefreshAccessTokenTask : FacebookTask
    {
        //==================================================
        //  Setup controller
        //==================================================
        #region Setup controller

        public void Setup([NotNull] IFacebookApi facebookApi)
        {
            if (facebookApi == null)
            {
                throw new ArgumentNullException(nameof(facebookApi));
            }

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
            if (CheckIsSetupCompletedOrFail() && CheckIsInitializedOrFail())
            {
                _fbApi.RefreshCurrentAccessToken(OnRefreshCompleted);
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
            _fbApi = null;
        }

        #endregion

        //==================================================
        //  Private methods
        //==================================================
        #region Private methods

        private void OnRefreshCompleted(global::Facebook.Unity.IAccessTokenRefreshResult refreshResult)
        {
            // A callback that arrives after the task has left its working phase is ignored.
            if (!isWorkingPhase)
            {
                return;
            }
            // If the SDK is logged in after the refresh, the task succeeds; the result object is
            // not inspected on this path.
            if (_fbApi.isLoggedIn)
            {
                Succeed();
                return;
            }

            // On failure the response is summarised as Cancelled, as its error text or as its raw
            // result, in that order of precedence.
            var errorDescription = GetResponseErrorDescription(refreshResult);

            FailWithFacebookResponse(
                FacebookErrorCode.REFRESH_TOKEN_FAILED,
                $"Can't login to Facebook: {errorDescription}",
                Lang.facebookErrorRefreshAccessTokenFailedMsg,
                refreshResult
            );
        }

        #endregion
    }
}
