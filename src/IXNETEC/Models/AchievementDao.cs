/*
 * Reads every stored achievement row and turns it into a business Achievement object. GetAll loads
 * the whole table into memory at once, then maps it lazily through Map.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Business;

namespace IXNETEC.Models
{
  #region Static Method

  public static class AchievementDao
  {
    #region CSV Method

    private static Achievement Map(DB.Achievement achievement)
    {
      // Fields are copied one to one with no conversion or checks. A column added to the row type
      // keeps its default here until it is copied too.
      return new Achievement()
      {
        AchievementId = achievement.AchievementId,
        SocialAchievementId = achievement.SocialAchievementId,
        Title = achievement.Title,
        Rating = achievement.Rating,
        AchievementType = achievement.AchievementType,
        Icon = achievement.Icon,
        BackgroundIcon = achievement.BackgroundIcon,
        Amount = achievement.Amount,
        RewardType = achievement.RewardType,
        RewardAmount = achievement.RewardAmount,
        NewPlayerOnly = achievement.NewPlayerOnly,
        AchievementTitleId = achievement.AchievementTitleId
      };
    }

    public static IEnumerable<Achievement> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.Achievement>().ToList();

      // Select is deferred, so every enumeration of the result builds new Achievement objects.
      return list.Select(Map);
    }

    #endregion
  }

  #endregion
}
