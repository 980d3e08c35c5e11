// Stands in for the Facebook SDK for Unity (Facebook.Unity): the calls Melsatra's FacebookService
// makes. Init starts a session signed out; login succeeds at once as one local player (named after
// the machine's user); the local player has no friends and no app requests waiting. Shares, app
// requests (by a signed-in player) and purchases are logged and succeed; an app request goes to no one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
        string RequestID { get; }
        IEnumerable<string> To { get; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; internal set; }
    }

    internal class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
        public AccessToken AccessToken { get; set; }
        public string RequestID { get; set; }
        public IEnumerable<string> To { get; set; } = new string[0];
    }

    public static class FB
    {
        /// <summary>The local player's Facebook user id.</summary>
        public const string LocalUserId = "100000000000001";

        private static int _requestCount;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            AccessToken.CurrentAccessToken = null;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = LocalUserId };
            Debug.Log("Facebook: signed in as the local player " + LocalUserId);
            callback?.Invoke(new Result { AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Debug.Log("Facebook: signed out");
        }

        /// <summary>
        /// The Graph API of the signed-in player: /me gives its id and name; /me/friends (friends who
        /// play the game) and /me/apprequests give empty lists; any other path is an error.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            var result = new Result();
            var path = query.Split('?')[0];
            if (!IsLoggedIn)
            {
                result.Error = "not signed in";
            }
            else if (method == HttpMethod.GET && path == "/me")
            {
                result.ResultDictionary["id"] = LocalUserId;
                result.ResultDictionary["name"] = Environment.UserName;
            }
            else if (method == HttpMethod.GET && (path == "/me/friends" || path == "/me/apprequests"))
            {
                result.ResultDictionary["data"] = new List<object>();
            }
            else
            {
                result.Error = "unknown path " + method + " " + path;
            }
            callback?.Invoke(result);
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("Facebook: shared " + contentURL);
            callback?.Invoke(new Result());
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            var result = new Result();
            if (!IsLoggedIn)
            {
                result.Error = "not signed in";
            }
            else
            {
                result.RequestID = (++_requestCount).ToString();
                Debug.Log("Facebook: app request " + result.RequestID + " \"" + title + "\": " + message + " (no friends to send it to)");
            }
            callback?.Invoke(result);
        }

        public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
        {
            Debug.Log("Facebook: purchase " + logPurchase + " " + currency);
        }
    }
}
