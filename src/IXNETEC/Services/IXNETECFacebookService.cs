/*
 * Wraps an injected Facebook service so callers get a boolean or null callback instead of a
 * missing service, and adds app-side behaviour around it. A PlayerPrefs flag remembers a
 * successful login, so Init can log in again silently on the next launch. Successful logins and
 * invites are reported to AppsFlyer unless cheats are enabled. SaveData uploads a snapshot of user
 * progress and the game data file, and GetData reads a snapshot back. Init must run first, because
 * it is the only place _facebookService is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using Melsatra.Data;
using Melsatra.MailService;
using Melsatra.SocialPlatformService;
using IXNETEC.Business;
using DG.Tweening;
using UnityEngine;

namespace IXNETEC.Services
{
    public class IXNETECFacebookService
    {
        /// <summary>
        /// Stays null until Init assigns it.
        /// </summary>
        IFacebookService _facebookService;
        const string FBHadLoginedKey = "FBHadLogined";
        const string FBFoundSaveKey = "FBFindSave";

        /// <summary>
        /// Stored as 1 or 0, and any positive stored value reads as true. The value persists across
        /// app launches, which is what lets Init log in again automatically.
        /// </summary>
        bool IsFBHadLogined {
            get { return PlayerPrefs.GetInt (FBHadLoginedKey, 0) > 0; }
            set { PlayerPrefs.SetInt (FBHadLoginedKey, value ? 1 : 0); }
        }

        /// <summary>
        /// While this is true, SaveData skips the upload and calls back false.
        /// </summary>
        public bool IsFoundSave
        {
            get { return PlayerPrefs.GetInt (FBFoundSaveKey, 0) > 0; }
            set { PlayerPrefs.SetInt (FBFoundSaveKey, value ? 1 : 0); }
        }

        AppsFlyerService _appsFlyerService;

        /// <summary>
        /// While the field is null, each access calls TryResolve again.
        /// </summary>
        AppsFlyerService AppsFlyerService {
            get {
                if (_appsFlyerService == null)
                    SC.TryResolve (out _appsFlyerService);

                return _appsFlyerService;
            }
        }

        public bool IsLoggedIn {
            get { return _facebookService != null && _facebookService.IsLoggedIn; }
        }

        UserService _userService;

        public UserService UserService {
            get {
                if (_userService == null)
                    SC.TryResolve (out _userService);

                return _userService;
            }
        }

        /// <summary>
        /// With cheats enabled, the extra count is added, so 3 accepted invites and 2 cheat
        /// increments report 5. Needs Init to have run first.
        /// </summary>
        public int AcceptedInviteCount {
            get {
                if (ApplicationDetails.CurrentDetails.EnableCheat)
                    return _facebookService.AcceptedInviteCount + _cheatInviteExtraCount;

                return _facebookService.AcceptedInviteCount;
            }
        }

        public void Init(IFacebookService facebookService, Action<bool> cb)
        {
            _facebookService = facebookService;

            _facebookService.Init ("ixnetec", successInit => {
                // The callback gets the init result, not the login result, so a successful init
                // followed by a failed login still reports true.
                if (successInit && IsFBHadLogined) {
                    Login (loginSuccess => {
                        if (cb != null) {
                            cb(successInit);
                        }
                    });
                }
                else {
                    if (cb != null) {
                        cb(successInit);
                    }
                }
            });
        }

        /// <summary>
        /// Writes the same key as the IsFBHadLogined setter.
        /// </summary>
        void SetHadLogined (bool login)
        {
            PlayerPrefs.SetInt (FBHadLoginedKey, login ? 1 : 0);
        }

        public void Login (Action<bool> cb)
        {
            if (_facebookService != null)
                _facebookService.Login (success => {
                    // Tracking is skipped in cheat builds so those logins are not reported.
                    if (success && AppsFlyerService != null && !ApplicationDetails.CurrentDetails.EnableCheat)
                    // Log to appsflyers
                        AppsFlyerService.TrackEvent ("facebook_login", new Dictionary<string, string> ());

                    // A failed login clears the flag, so the next Init will not try to log in
                    // automatically.
                    IsFBHadLogined = success;

                    if (cb != null)
                        cb (success);
                });
            else if (cb != null)
                cb (false);
        }

        public void SharePost (string link, Action<bool> cb)
        {
            if (_facebookService != null)
                _facebookService.SharePost (link, cb);
            else if (cb != null)
                cb (false);
        }

        public void Logout (Action<bool> cb)
        {
            if (_facebookService != null)
                _facebookService.Logout (logouted => {
                    // The flag is cleared whatever the logout result, so automatic login stops
                    // either way.
                    IsFBHadLogined = false;
                    if (cb != null)
                        cb (logouted);
                });
            else if (cb != null)
                cb (false);
        }

        public void LogPurchase (float amount, Dictionary<string, object> param)
        {
            if (_facebookService != null)
                _facebookService.LogPurchase (amount, param);
        }

        public void SaveData(Action<bool> cb)
        {
            if (UserService != null && IsLoggedIn && !IsFoundSave)
            {
                // Pending changes and prefs are written out first, so the file read below holds
                // the current state.
                UserService.CommitUnitOfWork();
                UserService.CommitDatabase();

                PlayerPrefs.Save();

                var fbSaveData = new FBSaveDataInfo();

                // Coins are taken from world 1 only.
                fbSaveData.Coins = UserService.GetUserCoinByWorldId(1);
                fbSaveData.Gems = UserService.UserData.UserGem;
                fbSaveData.OwnedTrader = UserService.UserTraderDictionary.Values.Where(x => x.IsOwned).Count();
                fbSaveData.Version = IXNETECApplicationDetails.CurrentDetails.ApplicationVersion;

                var sqliteDatabase = SC.Resolve<TTBSQLiteDatabaseService>();

                // The database is disconnected while its file is read, then reconnected.
                // MailService is then given the connection from after Connect so it uses the
                // reopened one.
                sqliteDatabase.Disconnect();
                UserService.ResetConnection();
                fbSaveData.Data = CommonCloudFunction.GetiCloudData("user.gamedata", false);
                sqliteDatabase.Connect();
                MailService.Instance.SetSQLiteConnection(sqliteDatabase.Connection);
                // The server's updated time is dropped, and callers only see success.
                _facebookService.FBSave(fbSaveData.GetDataString(), (success, updatedTime) =>
                {
                    if(cb != null)
                        cb(success);
                });
            }else
            {
                if(cb != null)
                    cb(false);
            }
        }

        public void GetData(Action<bool, FBSaveDataInfo> cb)
        {
            if(IsLoggedIn)
            {
                // getInfo is a local function. C# allows it to be used before its declaration.
                _facebookService.FBGetSave(getInfo);

                void getInfo(bool success, long updatedTime, Dictionary<string, object> param)
                {
                    if (success)
                    {
                        FBSaveDataInfo result = null;

                        // A successful fetch with no data calls back (true, null), which differs
                        // from a failure's (false, null).
                        if (param != null)
                        {
                            result = new FBSaveDataInfo();
                            result.ImportData(param);
                            // The server timestamp is kept with the imported data.
                            result.LastServerUpdatedTime = updatedTime;
                        }

                        if (cb != null)
                            cb(success, result);
                    }
                    else if (cb != null)
                        cb(false, null);
                }
            }
            else if(cb != null){
                cb(false, null);
            }
        }

        public void CheckInviteSuccess (Action cb = null)
        {
            if(IsLoggedIn)
            {
                // When not logged in, the callback runs at once so callers are not left waiting.
                _facebookService.CheckInviteSuccess (cb);
            }else if(cb != null){
                cb();
            }
        }

        public void InviteFriend(string title, string message, Action<bool> cb)
        {
            if(_facebookService != null)
            {
                _facebookService.InviteFriend (title, message, inviteSuccess => {
                    if (inviteSuccess && AppsFlyerService != null && !ApplicationDetails.CurrentDetails.EnableCheat)
                    // Log to appsflyers
                        AppsFlyerService.TrackEvent ("facebook_invite", new Dictionary<string, string> ());
                    
                    if(cb != null)
                        cb(inviteSuccess);
                });
            }else if(cb != null){
                cb(false);
            }
        }

        public void ResetInvite ()
        {
            // Needs Init to have run first.
            _facebookService.ResetInviteData ();
        }

        /// <summary>
        /// Kept only in memory and counted only when cheats are enabled.
        /// </summary>
        int _cheatInviteExtraCount;

        public void CheatAddInviteExtraCount ()
        {
            _cheatInviteExtraCount++;
        }
    }
}
