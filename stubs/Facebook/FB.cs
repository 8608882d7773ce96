// Stand-in for the Facebook SDK for Unity (a sign-in service, not rebuilt): it initialises, is
// never logged in, answers a login as cancelled and every other request with an error.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public class AccessToken
    {
        /// <summary>Always null: nobody is ever logged in.</summary>
        public static AccessToken CurrentAccessToken => null;

        public string UserId { get; }

        public IEnumerable<string> Permissions { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn => false;

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null,
            string authResponse = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// The body is empty here; the real SDK logs an app activation event with Facebook.
        /// </summary>
        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null,
            FacebookDelegate<ILoginResult> callback = null)
        {
            callback?.Invoke(new Result(null, true));
        }

        public static void LogOut()
        {
        }

        /// <summary>
        /// The real SDK sends this Graph API request to Facebook. Here nothing is sent, and the
        /// callback runs at once.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            callback?.Invoke(new Result("Not logged in", false));
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                callback?.Invoke(new Result("No access token to refresh", false));
            }
        }

        private class Result : ILoginResult, IAccessTokenRefreshResult, IGraphResult
        {
            public Result(string error, bool cancelled)
            {
                Error = error;
                Cancelled = cancelled;
                RawResult = cancelled ? "{\"cancelled\":true}" : "{\"error\":\"" + error + "\"}";
            }

            public string Error { get; }

            public bool Cancelled { get; }

            public string RawResult { get; }

            public AccessToken AccessToken => null;

            public override string ToString() => RawResult;
        }
    }
}
