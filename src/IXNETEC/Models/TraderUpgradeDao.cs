/*
 * Reads every trader upgrade row, covering rank, level, earnings, accuracy and upgrade cost, and
 * returns the rows as business objects.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class TraderUpgradeDao
  {
    /// <summary>
    /// Copies fields unchanged; rows are not sorted or grouped by rank or level here, so callers
    /// get them in the order the table returns.
    /// </summary>
    private static Business.TraderUpgrade Map(DB.TraderUpgrade traderUpgrade)
    {
      var upgrade = new Business.TraderUpgrade
      {
        TraderUpgradeId = traderUpgrade.TraderUpgradeId,
        TraderRank = traderUpgrade.TraderRank,
        Level = traderUpgrade.Level,
        EarnCoin = traderUpgrade.EarnCoin,
        Accuracy = traderUpgrade.Accuracy,
        UpgradeCurrencyType = traderUpgrade.UpgradeCurrencyType,
        UpgradeCurrencyCost = traderUpgrade.UpgradeCurrencyCost,
        WorldMapId = traderUpgrade.WorldMapId,
      };

      return upgrade;
    }

    public static IEnumerable<Business.TraderUpgrade> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.TraderUpgrade>().ToList();

      return list.Select(Map);
    }
  }
}
