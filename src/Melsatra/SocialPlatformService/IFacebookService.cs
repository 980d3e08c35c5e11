using System;
using System.Collections.Generic;


namespace Melsatra.SocialPlatformService
{
  /// <summary>
  /// Facebook sign-in, sharing, invites and the progress saved on the studio's Facebook server.
  /// Every call answers through its callback.
  /// </summary>
  public interface IFacebookService
  {
    bool IsLoggedIn { get; }
    int AcceptedInviteCount { get; }
    void Init(string gameCode, Action<bool> cb);
    void Login(Action<bool> cb);
    void Logout(Action<bool> cb);
    void SharePost(string link, Action<bool> cb);
    void LogPurchase(float amount, Dictionary<string, object> param);
    void InviteFriend(string title, string message, Action<bool> cb = null);
    void CheckInviteSuccess(Action cb = null);
    void ResetInviteData();
    /// <summary>
    /// cb gets success and the server's update time.
    /// </summary>
    void FBSave(string dataString, Action<bool, long> cb);
    /// <summary>
    /// cb gets success, the server's update time and the saved fields, null when nothing is saved.
    /// </summary>
    void FBGetSave(Action<bool, long, Dictionary<string, object>> cb);
  }
}
