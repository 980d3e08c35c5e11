using System.Collections.Generic;


namespace Melsatra.AdsService
{
  public class ClientIronSourceConfig
  {
    public string UserId { get; set; }
    public string AppVersion { get; set; }
    public string IronSourceAppKey { get; set; }

    /// <summary>
    /// Zone name to the zone id used as the ad placement.
    /// </summary>
    public Dictionary<string, string> ZoneIdDictionary { get; private set; }

    public ClientIronSourceConfig()
    {
      ZoneIdDictionary = new Dictionary<string, string>();
    }
  }
}
