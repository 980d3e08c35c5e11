/*
 * Reads the full daily bonus table and returns its rows as business DailyBonus objects, copying
 * each field through Map.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Business;

namespace IXNETEC.Models
{
  #region Static Method

  public static class DailyBonusDao
  {
    #region CSV Method

    private static DailyBonus Map(DB.DailyBonus dailyBonus)
    {
      return new DailyBonus()
      {
        DailyBonusId = dailyBonus.DailyBonusId,
        GroupId = dailyBonus.GroupId,
        Day = dailyBonus.Day,
        RewardType = dailyBonus.RewardType,
        RewardId = dailyBonus.RewardId,
        RewardIdFemale = dailyBonus.RewardIdFemale,
        RewardAmount = dailyBonus.RewardAmount
      };
    }

    public static IEnumerable<DailyBonus> GetAll()
    {
      // ToList runs the query at once, so the rows are fixed at call time even though mapping
      // happens later, during enumeration.
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.DailyBonus>().ToList();

      return list.Select(Map);
    }

    #endregion
  }

  #endregion
}
