/*
 * Loads every decoration row from the shared connection and returns it as a business Decoration
 * object. GetAll reads the table eagerly and maps lazily, so repeated enumeration builds new
 * Decoration instances.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Business;

namespace IXNETEC.Models
{

  #region Static Method

  public static class DecorationDao
  {

    #region CSV Method

    private static Decoration Map(DB.Decoration decoration)
    {
      // Every column is copied unchanged, including prices, discount bounds and earning cooldowns.
      // No defaults are filled in and no ranges are checked here, so callers get the values
      // exactly as stored.
      return new Decoration()
      {
        DecorationId = decoration.DecorationId,
        Sequence = decoration.Sequence,
        DecorationType = decoration.DecorationType,
        Image = decoration.Image,
        Prefab = decoration.Prefab,
        CanRemove = decoration.CanRemove,
        Default = decoration.Default,
        CurrencyType = decoration.CurrencyType,
        CurrencyAmount = decoration.CurrencyAmount,
        MinDiscount = decoration.MinDiscount,
        MaxDiscount = decoration.MaxDiscount,
        EarnCurrencyType = decoration.EarnCurrencyType,
        EarnCurrencyAmount = decoration.EarnCurrencyAmount,
        EarnCooldownTime = decoration.EarnCooldownTime,
        TraderOnly = decoration.TraderOnly,
        DecorationTraderChance = decoration.DecorationTraderChance,
        ThemeId = decoration.ThemeId,
        SkillId = decoration.SkillId,
        SkillAmount = decoration.SkillAmount,
        SkillRank = decoration.SkillRank,
        WorldMapId = decoration.WorldMapId,
        NewPlayerOnly = decoration.NewPlayerOnly
      };
    }

    public static IEnumerable<Decoration> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.Decoration>().ToList();

      return list.Select(Map);
    }

    #endregion
  }

  #endregion
}
