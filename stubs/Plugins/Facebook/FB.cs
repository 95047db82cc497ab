// Stands in for the Facebook Unity SDK beyond the files in src/Facebook/Unity: FB (init, app
// activation, login), AccessToken, IResult, ILoginResult, InitDelegate. Login answers at once with
// what the caller gave: a token for the permissions it asked for.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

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

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }

        public AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = permissions;
        }
    }

    internal class LoginResult : ILoginResult
    {
        public AccessToken AccessToken { get; set; }
        public string Error { get { return null; } }
        public bool Cancelled { get { return false; } }
        public string RawResult { get; set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// Sets the flag and calls back at once, ignoring onHideUnity and authResponse; the SDK
        /// calls back only after its initialization completes.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Empty here; in the SDK this logs an app-activation event.
        /// </summary>
        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            List<string> perms = new List<string>(permissions ?? new string[0]);
            AccessToken token = new AccessToken("local:" + string.Join(",", perms), "local", perms);
            AccessToken.CurrentAccessToken = token;
            if (callback != null)
            {
                callback(new LoginResult { AccessToken = token, RawResult = "{\"user_id\":\"local\"}" });
            }
        }
    }
}
