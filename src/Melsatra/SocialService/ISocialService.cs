using System;
using System.Collections.Generic;
using UnityEngine;


namespace Melsatra.SocialService
{
  /// <summary>
  /// The platform's game service: sign-in, achievements, leaderboards and sharing.
  /// </summary>
  public interface ISocialService
  {
    void Init(Dictionary<string, float> achievementProgress, Action<bool> cb);
    void SignIn(Action<bool> cb);
    void SignOut();
    bool CanInitAtBegin();
    void ShowAchievement();
    void SubmitAchievement(string socialAchievementId, float percent);
    void ShowLeaderboard(string leaderboardId);
    void SubmitScore(string leaderboardId, long hiScore, Action<bool, int> cb);
    void ShareMedia(string text, Texture2D tex);
  }
}
