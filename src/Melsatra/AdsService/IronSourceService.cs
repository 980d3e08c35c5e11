using System;
using IronSourceSDK;
using UnityEngine;


namespace Melsatra.AdsService
{
  /// <summary>
  /// Rewarded videos through IronSource. A zone is named either by its name in the config or by its
  /// zone id; the zone id is the placement asked for. One video plays at a time.
  /// </summary>
  public class IronSourceService : MonoBehaviour, IAdsService
  {
    private ClientIronSourceConfig _config;
    private bool _inited;
    private Action<bool> _playCB;
    private bool _rewarded;

    public void Init(ClientIronSourceConfig config, bool testMode)
    {
      _config = config;
      if (!_inited)
      {
        IronSourceAgent.RewardedVideoRewarded += OnRewardedVideoRewarded;
        IronSourceAgent.RewardedVideoClosed += OnRewardedVideoClosed;
      }

      IronSourceAgent.Init(config.IronSourceAppKey, config.UserId);
      _inited = true;
      Debug.Log("IronSourceService: app version " + config.AppVersion + (testMode ? ", test mode" : string.Empty));
    }

    public void RequestAds()
    {
      if (_inited)
      {
        IronSourceAgent.LoadRewardedVideo();
      }
    }

    public bool HasAds(string zone)
    {
      return _inited && IronSourceAgent.IsRewardedVideoAvailable(GetPlacement(zone));
    }

    public void PlayAd(string zone, Action<bool> cb)
    {
      if (_playCB != null || !HasAds(zone))
      {
        if (cb != null)
        {
          cb(false);
        }
        return;
      }

      _playCB = cb ?? (played => { });
      _rewarded = false;
      IronSourceAgent.ShowRewardedVideo(GetPlacement(zone));
    }

    private string GetPlacement(string zone)
    {
      string zoneId;
      if (zone != null && _config != null && _config.ZoneIdDictionary.TryGetValue(zone, out zoneId))
      {
        return zoneId;
      }
      return zone;
    }

    private void OnRewardedVideoRewarded(string placement)
    {
      _rewarded = true;
    }

    /// <summary>
    /// The result is reported when the video screen closes, after any reward.
    /// </summary>
    private void OnRewardedVideoClosed(string placement)
    {
      var cb = _playCB;
      _playCB = null;
      if (cb != null)
      {
        cb(_rewarded);
      }
    }

    private void OnDestroy()
    {
      if (_inited)
      {
        IronSourceAgent.RewardedVideoRewarded -= OnRewardedVideoRewarded;
        IronSourceAgent.RewardedVideoClosed -= OnRewardedVideoClosed;
      }
    }
  }
}
