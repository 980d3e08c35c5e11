// Stands in for the IronSource ads SDK. After Init a rewarded video is always ready; showing one
// plays it at once, reports it watched (rewarded) and then closed. Nothing is shown and no network
// is used.
using System;
using UnityEngine;

namespace IronSourceSDK
{
    public static class IronSourceAgent
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>Raised with the placement when a video has been watched to its end.</summary>
        public static event Action<string> RewardedVideoRewarded;

        /// <summary>Raised with the placement when the video screen closes.</summary>
        public static event Action<string> RewardedVideoClosed;

        public static void Init(string appKey, string userId)
        {
            IsInitialized = true;
            Debug.Log("IronSource: init app key " + appKey + ", user " + userId);
        }

        public static void LoadRewardedVideo()
        {
            Debug.Log("IronSource: rewarded video loaded");
        }

        public static bool IsRewardedVideoAvailable(string placement)
        {
            return IsInitialized;
        }

        public static void ShowRewardedVideo(string placement)
        {
            if (!IsInitialized)
            {
                Debug.LogWarning("IronSource: not initialized, no video");
                return;
            }
            Debug.Log("IronSource: rewarded video played at " + placement);
            var rewarded = RewardedVideoRewarded;
            if (rewarded != null) rewarded(placement);
            var closed = RewardedVideoClosed;
            if (closed != null) closed(placement);
        }
    }
}
