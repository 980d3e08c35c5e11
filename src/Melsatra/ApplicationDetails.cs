/*
 * Holds per-skin build settings in a static registry keyed by any skin object, and CurrentSkin
 * picks which entry CurrentDetails returns. Callers Add a preset for a skin, set CurrentSkin, and
 * then read CurrentDetails. The name, bundle and folder properties forward to PlatformInfo, so
 * AndroidInfo must be non-null before they are read. Version strings are turned into integer lists
 * with at least three parts.
 */
using System.Collections.Generic;


namespace Melsatra
{
  [System.Serializable] public class AmazonPlatformInfo : PlatformInfo { }
  [System.Serializable] public class AndroidPlatformInfo : PlatformInfo { }
  [System.Serializable] public class IosPlatformInfo : PlatformInfo { }
  [System.Serializable]
  public class ApplicationDetails
  {
    /// <summary>
    /// Shared by every instance. Add throws on a skin that is already present, and Get throws
    /// KeyNotFoundException for a skin that was never added.
    /// </summary>
    private static Dictionary<object, ApplicationDetails> Presets = new Dictionary<object, ApplicationDetails>();

    public string SkinName = string.Empty;
    public string ApplicationVersion = string.Empty;
    public int BundleVersionCode = 1;
    public string CompanyName = string.Empty;
    public bool EnableCheat;
    public IosPlatformInfo IosInfo;
    public AndroidPlatformInfo AndroidInfo;
    public AmazonPlatformInfo AmazonInfo;
    public LeaderboardInfo IosLeaderboardInfo;
    public LeaderboardInfo AndroidLeaderboardInfo;
    public LeaderboardInfo AmazonLeaderboardInfo;

    /// <summary>
    /// Both this and PlatformInfo resolve to the Android entries, whatever the iOS and Amazon
    /// fields hold.
    /// </summary>
    public LeaderboardInfo LeaderboardInfo
    {
      get { return AndroidLeaderboardInfo; }
    }

    public PlatformInfo PlatformInfo
    {
      get { return AndroidInfo; }
    }

    // *===========API===========* //

    public string ProductName
    {
      get { return PlatformInfo.ProductName; }
    }

    public string ApplicationName
    {
      get { return PlatformInfo.ApplicationName; }
    }

    public string ApplicationFullName
    {
      // For ApplicationName "Game" and version "1.2.0" this gives "Game-1.2.0".
      get { return ApplicationName + "-" + ApplicationVersion; }
    }

    public string BundleIdentifier
    {
      get { return PlatformInfo.BundleIdentifier; }
    }

    public string FolderName
    {
      get { return PlatformInfo.FolderName; }
    }

    public IList<int> GetApplicationVersion()
    {
      return GetApplicationVersion(ApplicationVersion);
    }

    public static object CurrentSkin { get; set; }

    public static ApplicationDetails CurrentDetails
    {
      get { return Get(CurrentSkin); }
    }

    public static bool Has(object skin)
    {
      return Presets.ContainsKey(skin);
    }

    public static void Add(object skin, ApplicationDetails details)
    {
      Presets.Add(skin, details);
    }

    public static ApplicationDetails Get(object skin)
    {
      return Presets[skin];
    }

    public static IList<int> GetApplicationVersion(string version)
    {
      // Ensure the version is never null, but just to be save.
      // The check for the correct usage should be Check for Validity of the App Version.
      if (string.IsNullOrEmpty(version))
      {
        version = "0.0.0";
      }
  
      // Split the version into components by the dot character.
      var components = new List<int>();
      // Each dot-separated token must be an integer: int.Parse throws FormatException for a token
      // like "a", or for the empty token in "1..2".
      foreach (var token in version.Split('.'))
      {
        components.Add(int.Parse(token));
      }

      // Ensure a version has 3 points of data.
      for (var i = components.Count; i < 3; ++i)
      {
        components.Add(0);
      }

      return components;
    }
  }
}
