/*
 * Wraps the static FB entry points of the Facebook Unity SDK behind an IFacebookApi instance, so
 * the Facebook tasks can hold one reference to query SDK state and start SDK operations. Every
 * member forwards straight to FB, FB.Mobile or AccessToken.CurrentAccessToken. The wrapper keeps
 * no state of its own.
 */
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using JetBrains.Annotations;

namespace Zalrelor.Sherlock.Game.Controller.Facebook
{
    public class FacebookApi : IFacebookApi
    {
        public bool isInitialized => FB.IsInitialized;
        public bool isLoggedIn => FB.IsLoggedIn;
        public AccessToken currentAccessToken => AccessToken.CurrentAccessToken;
        
        /// <summary>
        /// Null when there is no current token or when its permission list is null. Otherwise it is
        /// a new list built by ToList, so callers can change it without touching the token.
        /// </summary>
        public IList<string> currentPermissions
        {
            [CanBeNull]
            get
            {
                var token = currentAccessToken;
                return token?.Permissions?.ToList();
            }
        }
        
        public void Init(
            [CanBeNull] InitDelegate onInitCompleteCallback = null,
            [CanBeNull] HideUnityDelegate onHideUnityCallback = null,
            [CanBeNull] string authResponse = null)
        {
            FB.Init(onInitCompleteCallback, onHideUnityCallback, authResponse);
        }
        
        public void ActivateApp()
        {
            FB.ActivateApp();
        }
        
        public void LogInWithReadPermissions(IEnumerable<string> permissions = null,
            [CanBeNull] FacebookDelegate<ILoginResult> onLogInCompleteCallback = null)
        {
            // ReSharper disable once AccessToStaticMemberViaDerivedType
            FB.LogInWithReadPermissions(permissions, onLogInCompleteCallback);
        }
        
        public void LogOut()
        {
            FB.LogOut();
        }
        
        public void RefreshCurrentAccessToken(
            [CanBeNull] FacebookDelegate<IAccessTokenRefreshResult> onRefreshTokenCompleteCallback = null)
        {
            FB.Mobile.RefreshCurrentAccessToken(onRefreshTokenCompleteCallback);
        }
    }
}
