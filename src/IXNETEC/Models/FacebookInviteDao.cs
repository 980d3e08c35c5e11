/*
 * Reads the whole Facebook invite table and converts each row into a business FacebookInvite
 * through Map.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Business;

namespace IXNETEC.Models
{
  #region Static Method

  public static class FacebookInviteDao
  {
    #region CSV Method

    private static FacebookInvite Map(DB.FacebookInvite record)
    {
      // Only these four fields are copied and no id reaches the result, so entries can be told
      // apart only by their values.
      return new FacebookInvite()
      {
        InviteAmount = record.InviteAmount,
        RewardAmount = record.RewardAmount,
        RewardType = record.RewardType,
        Duration = record.Duration
      };
    }

    public static IEnumerable<FacebookInvite> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.FacebookInvite>().ToList();

      return list.Select(Map);
    }

    #endregion
  }

  #endregion
}
