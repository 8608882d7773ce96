/*
 * Logs the user out of Facebook and clears the stored user id in the info model. Setup stores the
 * API and the info model and marks the task ready. DoExecute then does all its work synchronously
 * and succeeds without waiting for a callback. Unlike the login and refresh tasks, it checks only
 * that setup is complete, not whether the SDK is initialized.
 */
using System;
using JetBrains.Annotations;
using Zalrelor.Sherlock.Game.Model.Facebook;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public class FacebookLogoutTask : FacebookTask
    {
        //==================================================
        //  Data
        //==================================================
        #region Data

        private IFacebookInfo _info;

        #endregion

        //==================================================
        //  Setup controller
        //==================================================
        #region Setup controller

        public void Setup(
            [NotNull] IFacebookApi facebookApi,
            [NotNull] IFacebookInfo facebookInfo
        )
        {
            if (facebookApi == null)
            {
                throw new ArgumentNullException(nameof(facebookApi));
            }
            if (facebookInfo == null)
            {
                throw new ArgumentNullException(nameof(facebookInfo));
            }

            _fbApi = facebookApi;
            _info = facebookInfo;

            SetupComplete();
        }

        #endregion

        //==================================================
        //  Execute
        //==================================================
        #region Execute

        protected override void DoExecute()
        {
            if (CheckIsSetupCompletedOrFail())
            {
                _fbApi.LogOut();
                // Clearing userUid keeps the info model consistent with the logged-out state; the
                // login task is what fills this value in.
                _info.userUid = null;

                Succeed();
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
            // Only the references are dropped; the info model itself comes from the caller and is
            // not reset.
            _fbApi = null;
            _info = null;
        }

        #endregion
    }
}
