/*
 * Wraps the Melsatra ISocialService in an instance created on first use. An Inited flag lets a
 * repeat Init answer true at once, and the init callback runs only once. Achievement, leaderboard,
 * share and sign-in calls go straight to the wrapped service. Achievement reporting logs any
 * exception instead of throwing, and score submission only logs whether it succeeded. SignOut
 * clears Inited, so the next Init goes to the wrapped service again.
 */
using System;
using System.Collections.Generic;
using Melsatra.SocialService;
using UnityEngine;

namespace IXNETEC.Services
{
    public class SocialService
    {
        public bool Inited;

        Action<bool> _initCB;
        
        private ISocialService _socialService;
        /// <summary>
        /// Creates the wrapped service on first access, so every public method works without an
        /// explicit Init.
        /// </summary>
        private ISocialService _SocialService
        {
            get
            {
                if(_socialService == null)
                {
                    _socialService = new Melsatra.SocialService.SocialService();
                }
                return _socialService;
            }
        }
        
        public void Init(Dictionary<string, float> achievementProgress, Action<bool> cb = null)
        {
            if(Inited)
            {
                if(cb != null) {
                    cb(true);
                }

                return;
            }
              
            // A second Init made before the first completes replaces the stored callback, so only
            // the latest caller is told.
            _initCB = cb;
            _SocialService.Init(achievementProgress, (success) =>
            {
                // Inited follows the reported result, so a failed init can be tried again.
                Inited = success;
                if(_initCB != null)
                {
                    // The field is cleared before the callback runs, so a repeated completion
                    // report does not call it twice.
                    var tmp = _initCB;
                    _initCB = null;
                    tmp(success);
                }
            });
        }

        public void ShowAchievements()
        {
            _SocialService.ShowAchievement();
        }

        public void ReportAchievementProgress(string achievementId, float value)
        {
            try {
                _SocialService.SubmitAchievement(achievementId, value);
            }
            catch (Exception e)
            {
                Debug.Log("exception: " + e.Message);
            }
        }

        public void ShowLeaderBoard(string leaderboardId)
        {
            _SocialService.ShowLeaderboard(leaderboardId);
        }

        public void ReportLeaderBoardScore(string leaderboardId, long score)
        {
            _SocialService.SubmitScore(leaderboardId, score, (success, rank) =>
            {
                Debug.Log("Leaderboard SubmitScore: suceess = " + success);
            });
        }

        /// <summary>
        /// Call to sign out from currently signed in social account.
        /// </summary>
        public void SignOut()
        {
            Inited = false;
            _SocialService.SignOut();
        }

        public void SignIn(Action<bool> cb)
        {
            _SocialService.SignIn(cb);
        }

        public bool CanInitAtBegin() { return _SocialService.CanInitAtBegin(); }

        public void ShowNativeShare(string message) { _SocialService.ShareMedia(message, null); }
    }
}
