/*
 * Wraps the Facebook Unity SDK for init, login, link sharing, purchase logging and friend invites,
 * and passes save data to a remote function server through FbFunctionApi. Login is a chain:
 * LogInWithReadPermissions stores the user id, GetUserInfoFromFB reads the name and email, then
 * HandleInvitedRequest checks invites and deletes pending app requests before the login callback
 * gets true. Invite ids live in two HashSets that load lazily from comma-joined PlayerPrefs
 * strings, and each change to them is written back. Init must run before the save calls, because
 * it sets the game code they send.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using FbFunctionServer;
using Melsatra.MailService.MiniJSON;
using UnityEngine;

namespace Melsatra.SocialPlatformService
{
	/// <summary>
	/// Facebook helper: sign-in through the Facebook SDK, sharing, invites (the invite ids are kept
	/// in PlayerPrefs), and the progress saved on the studio's Facebook-function server.
	/// </summary>
	public class FacebookService : MonoBehaviour, IFacebookService
	{


        /// <summary>
        /// When IsDev is true, Develop replaces Version as the suffix of all four server paths.
        /// </summary>
        const string Develop = "dev";

        /// <summary>
        /// Version becomes the path suffix. For example, "1_0_0" gives FBApiLink + "/fbSave_1_0_0"
        /// when IsDev is false.
        /// </summary>
        public string Version = "1_0_0";//changeable in Editor

        public bool IsDev = true; //changeable in Editor
        private string _platform = string.Empty;
        
        private string _fbId = string.Empty;
        private string _profileUrl = "https://scontent.xx.fbcdn.net/v/t1.0-1/c15.0.50.50/p50x50/10354686_10150004552801856_220367501106153455_n.jpg?oh=3f6c91428fc256182541f697d6bb84d3&oe=5B3B0A2F";

        private string _fbSavePath;
        /// <summary>
        /// The path is built on first read and cached. Changing IsDev or Version after the first
        /// save call no longer changes the path; the other three paths work the same way.
        /// </summary>
        private string FbSavePath
        {
            get
            {
                if (_fbSavePath == null)
                {
                    if (IsDev)
                        _fbSavePath = string.Format("{0}/fbSave_{1}", FBApiLink, Develop);
                    else
                        _fbSavePath = string.Format("{0}/fbSave_{1}", FBApiLink, Version);
                }
                return _fbSavePath;
            }
        }
        private string _fbGetSavePath;
        private string FbGetSavePath
        {
            get
            {
                if (_fbGetSavePath == null)
                {
                    if (IsDev)
                        _fbGetSavePath = string.Format("{0}/fbGetSave_{1}", FBApiLink, Develop);
                    else
                        _fbGetSavePath = string.Format("{0}/fbGetSave_{1}", FBApiLink, Version);
                }
                return _fbGetSavePath;
            }
        }
        private string _fbSubmitScorePath;
        private string FbSubmitScorePath
        {
            get
            {
                if (_fbSubmitScorePath == null) _fbSubmitScorePath = string.Format("{0}/fbSubmitScore_{1}", FBApiLink, IsDev ? Develop : Version);
                return _fbSubmitScorePath;
            }
        }
        private string _fbGetRankPath;
        private string FbGetRankPath
        {
            get
            { 
                if (_fbGetRankPath == null) _fbGetRankPath = string.Format("{0}/fbGetRank_{1}", FBApiLink, IsDev ? Develop : Version);
                return _fbGetRankPath;
            }
        }

        const string FBApiLink = "https://api.gamestudio.example/fbFunction";
        private string _gameCode;
        private Action<bool> _initCB;

        public const string AcceptedKey = "fbAcceptedKey";
        public const string RequestKey = "fbRequestKey";
        /// <summary>
        /// _requestIdSet holds friends this player sent app requests to. _acceptInviteIdSet holds
        /// the subset of those later found in the friends list.
        /// </summary>
        private HashSet<string> _acceptInviteIdSet;
        private HashSet<string> _requestIdSet;

        /// <summary>
        /// On first read the set fills from PlayerPrefs. PlayerPrefs.GetString returns an empty
        /// string for a missing key, so the set then starts empty, and repeated ids in the stored
        /// text collapse into one entry.
        /// </summary>
        HashSet<string> AcceptInviteIdSet
        {
            get
            {
                if (_acceptInviteIdSet == null)
                {
                    _acceptInviteIdSet = new HashSet<string>();
                    var strStoredIds = PlayerPrefs.GetString(AcceptedKey);
                    if (!string.IsNullOrEmpty(strStoredIds))
                    {
                        var items = strStoredIds.Split(',');
                        foreach (var item in items)
                            _acceptInviteIdSet.Add(item);
                    }
                }
                return _acceptInviteIdSet;
            }
        }

        HashSet<string> RequestIdSet
        {
            get
            {
                if (_requestIdSet == null)
                {
                    _requestIdSet = new HashSet<string>();
                    var strStoredIds = PlayerPrefs.GetString(RequestKey);
                    if (!string.IsNullOrEmpty(strStoredIds))
                    {
                        var items = strStoredIds.Split(',');
                        foreach (var item in items)
                            _requestIdSet.Add(item);
                    }
                }
                return _requestIdSet;
            }
        }

        /// <summary>
        /// Reading this count triggers the lazy load, so it reflects the ids stored by earlier
        /// sessions.
        /// </summary>
        public int AcceptedInviteCount { get { return AcceptInviteIdSet.Count; } }

        private string FbId { get { return _fbId; } }
        private string Email { get{ return _email; } }
        private string _email;
        private string Name { get { return _name; } }
        private string _name;
        private string ProfileUrl { get { return _profileUrl; } }

        public bool IsLoggedIn { get { return FB.IsLoggedIn; } }

        Action<bool> _loginCB;


        /// <summary>
        /// Reports FB.IsInitialized, so the init callback learns whether the SDK actually
        /// initialized. Nothing happens when Init got a null cb.
        /// </summary>
        void InitCallback()
        {
            if (_initCB != null)
                _initCB(FB.IsInitialized);
        }

        private void OnHideUnity(bool isGameShown)
        {
            Debug.Log("fuck you 8");
        }

        public class FBRankInfo
        {
            public string Name;
            public long Score;
            public int Rank;
            public string ProfileUrl;
        }

        public SocialPlatform SocialPlatform
        {
            get { return SocialPlatform.Facebook; }
        }

        public void Init(string gameCode, Action<bool> cb)
        {
            // _gameCode is sent with every FBSave and FBGetSave call.
            _gameCode = gameCode;
            _initCB = cb;
            FB.Init(InitCallback, OnHideUnity);
        }

        /// <summary>
        /// The first id is taken as is and each later one is appended after a comma. For example,
        /// {a, b, c} gives "a,b,c". An empty set gives an empty string, which the loaders read back
        /// as no ids.
        /// </summary>
        string GetIdsString(HashSet<string> set)
        {
            string text = string.Empty;
            var index = 0;
            foreach (var item in set)
            {
                text = index == 0 ? item : string.Join(",", text, item);
                index++;
            }
            Debug.Log("GetIdsString:" + text);
            return text;
        }


        void SaveAcceptIds()
        {
            var text = GetIdsString(AcceptInviteIdSet);
            PlayerPrefs.SetString(AcceptedKey, text);
        }

        void SaveRequestIds()
        {
            var text = GetIdsString(RequestIdSet);
            PlayerPrefs.SetString(RequestKey, text);
        }

        /// <summary>
        /// The friends the request went to are kept as requested; cb gets whether it was sent.
        /// </summary>
        public void InviteFriend(string title, string message, Action<bool> cb = null)
        {
            FB.AppRequest(message, title: title, callback: result =>
            {
                // The request counts as sent only when there is no error and the user did not
                // cancel the dialog.
                var success = string.IsNullOrEmpty(result.Error) && !result.Cancelled;
                // result.To can be null even on success, so ids are added and saved only when it
                // is present.
                if (success && result.To != null)
                {
                    foreach (var id in result.To)
                        RequestIdSet.Add(id);
                    SaveRequestIds();
                }
                if (cb != null)
                    cb(success);
            });
        }

        /// <summary>
        /// Clears both sets and writes empty strings to PlayerPrefs, so AcceptedInviteCount drops
        /// to 0 now and on later loads.
        /// </summary>
        public void ResetInviteData()
        {
            RequestIdSet.Clear();
            AcceptInviteIdSet.Clear();
            SaveRequestIds();
            SaveAcceptIds();
        }

        /// <summary>
        /// Requests from friends that brought this player in are taken: they are deleted.
        /// </summary>
        void AcceptInviteByOther()
        {
            FB.API("/me/apprequests", HttpMethod.GET, result =>
            {
                if (!string.IsNullOrEmpty(result.Error))
                    return;
                // Each request's id goes into a DELETE call whose result is ignored. The cast
                // expects "data" to be a list of dictionaries.
                foreach (Dictionary<string, object> request in (List<object>)result.ResultDictionary["data"])
                    FB.API("/" + request["id"], HttpMethod.DELETE, deleted => { });
            });
        }

        /// <summary>
        /// A requested friend who now plays the game (is among the friends the Graph API lists)
        /// counts as an accepted invite.
        /// </summary>
        public void CheckInviteSuccess(Action cb = null)
        {
            // The callback runs even when the Graph call fails. In that case nothing is added or
            // saved.
            FB.API("/me/friends", HttpMethod.GET, result =>
            {
                if (string.IsNullOrEmpty(result.Error))
                {
                    foreach (Dictionary<string, object> friend in (List<object>)result.ResultDictionary["data"])
                    {
                        var id = (string)friend["id"];
                        // Only friends who were sent a request count. Because the target is a set,
                        // a friend already counted is not counted twice.
                        if (RequestIdSet.Contains(id))
                            AcceptInviteIdSet.Add(id);
                    }
                    SaveAcceptIds();
                }
                if (cb != null)
                    cb();
            });
        }


        /// <summary>
        /// Both calls start Graph requests right away and do not wait for each other.
        /// </summary>
        void HandleInvitedRequest()
        {
            CheckInviteSuccess();
            AcceptInviteByOther();
        }

        public void Login(Action<bool> cb)
        {
            // The callback is kept in a field so GetUserInfoFromFB can report later. A second
            // Login before the first finishes replaces it.
            _loginCB = cb;
            FB.LogInWithReadPermissions(new List<string> { "public_profile", "email", "user_friends" }, result =>
            {
                if (FB.IsLoggedIn)
                {
                    // FbId, used by FBSave and FBGetSave, comes from the current access token.
                    _fbId = AccessToken.CurrentAccessToken.UserId;
                    GetUserInfoFromFB();
                }
                else if (_loginCB != null)
                    _loginCB(false);
            });
        }

        /// <summary>
        /// Login ends here: the user's name and email are read, invites are handled, then the login
        /// callback gets true.
        /// </summary>
        void GetUserInfoFromFB()
        {
            FB.API("/me?fields=id,name,email", HttpMethod.GET, result =>
            {
                object value;
                // If this call fails, name and email keep their earlier values, yet invites are
                // still handled and login still reports true.
                if (string.IsNullOrEmpty(result.Error))
                {
                    if (result.ResultDictionary.TryGetValue("name", out value))
                        _name = (string)value;
                    if (result.ResultDictionary.TryGetValue("email", out value))
                        _email = (string)value;
                }
                HandleInvitedRequest();
                if (_loginCB != null)
                    _loginCB(true);
            });
        }

        public void SharePost(string link, Action<bool> cb)
        {
            FB.ShareLink(new Uri(link), callback: result =>
            {
                if (cb != null)
                    cb(string.IsNullOrEmpty(result.Error) && !result.Cancelled);
            });
        }

        public void Logout(Action<bool> cb)
        {
            FB.LogOut();
            // Only the id is cleared; name and email stay. The callback always gets true.
            _fbId = string.Empty;
            if (cb != null)
                cb(true);
        }

        public void LogPurchase(float amount, Dictionary<string, object> param)
        {
            // The currency is fixed to "USD", whatever amount is passed.
            FB.LogPurchase(amount, "USD", param);
        }

        public void FBSave(string dataString, Action<bool, long> cb)
        {
            // FbFunctionApi.Save returns an update time, and a value above zero counts as success.
            // The call finishes before cb runs.
            var updatedTime = FbFunctionApi.Save(FbSavePath, _gameCode, FbId, dataString);
            if (cb != null)
                cb(updatedTime > 0, updatedTime);
        }

        /// <summary>
        /// cb gets the saved fields as FBSave was given them, null when the player has no save.
        /// </summary>
        public void FBGetSave(Action<bool, long, Dictionary<string, object>> cb)
        {
            string data;
            long updatedTime;
            // GetSave fills data and updatedTime through out parameters. The success flag goes to
            // cb as returned.
            var success = FbFunctionApi.GetSave(FbGetSavePath, _gameCode, FbId, out data, out updatedTime);
            if (cb != null)
                cb(success, updatedTime, Json.Deserialize(data) as Dictionary<string, object>);
        }

        public void SubmitScore(long score, int leaderboardId, Action<bool> cb)
        {
        }

        public void GetRank(int leaderboardId, int startRank, int endRank, int userCount,
            Action<bool, List<FBRankInfo>, List<FBRankInfo>, int> cb)
        {
        }
    }
}
