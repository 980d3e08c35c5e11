using System;


namespace Melsatra.AdsService
{
  public interface IAdsService
  {
    void Init(ClientIronSourceConfig config, bool testMode);

    /// <summary>
    /// Asks the ad network to have a video ready.
    /// </summary>
    void RequestAds();

    /// <summary>
    /// Whether a rewarded video can be played now in the zone.
    /// </summary>
    bool HasAds(string zone);

    /// <summary>
    /// Plays a rewarded video; cb gets true when it was watched to its end, false when it was not
    /// or none could be played.
    /// </summary>
    void PlayAd(string zone, Action<bool> cb);
  }
}
