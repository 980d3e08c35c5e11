/*
 * Holds one achievement's data as settable auto-properties with no validation or behaviour, so any
 * rules on these values belong to the code that fills or reads it.
 */
namespace IXNETEC.Business {
  #region using

  #endregion

  #region class Achievement

  /// <summary>
  /// Achievement
  /// </summary>
  public class Achievement {
  #region properties
    public int AchievementId {
      get;
      set;
    }

    public string SocialAchievementId {
      get;
      set;
    }

    public string Title {
      get;
      set;
    }

    public int Rating {
      get;
      set;
    }

    public string AchievementType {
      get;
      set;
    }

    public string Icon {
      get;
      set;
    }

    public string BackgroundIcon {
      get;
      set;
    }

    /// <summary>
    /// Amount is a long, unlike the int RewardAmount, so copying it into an int needs a range
    /// check.
    /// </summary>
    public long Amount {
      get;
      set;
    }

    public string RewardType {
      get;
      set;
    }

    public int RewardAmount {
      get;
      set;
    }

    public bool NewPlayerOnly {
      get;
      set;
    }

    public string AchievementTitleId {
      get;
      set;
    }

  #endregion
  }

  #endregion
}
