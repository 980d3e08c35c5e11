/*
 * Loads the trader skill table and maps each row into a business object carrying the same five
 * values; nothing is cached or written back.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class TraderSkillDao
  {
    private static Business.TraderSkill Map(DB.TraderSkill traderSkill)
    {
      var dailyBonus = new Business.TraderSkill
      {
        TraderSkillId = traderSkill.TraderSkillId,
        TraderId = traderSkill.TraderId,
        SkillId = traderSkill.SkillId,
        SkillUnlockLevel = traderSkill.SkillUnlockLevel,
        Amount = traderSkill.Amount,
      };

      return dailyBonus;
    }

    public static IEnumerable<Business.TraderSkill> GetAll()
    {
      // The whole table is read into memory before mapping, so the connection work is finished by
      // the time this returns.
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.TraderSkill>().ToList();

      return list.Select(Map);
    }
  }
}
