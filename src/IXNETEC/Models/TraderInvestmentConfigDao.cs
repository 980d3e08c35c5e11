/*
 * Reads the trader investment config table and exposes it as business objects: GetAll pulls all
 * rows into a list, then Map copies each row field for field. No state is kept between calls, so
 * every GetAll goes back to the connection and returns a new set of objects.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class TraderInvestmentConfigDao
  {
    /// <summary>
    /// Values pass through unchanged: multipliers, accuracies and the min/max portion pairs are not
    /// scaled, clamped or checked here, so any range rule has to come from the stored data or from
    /// the callers.
    /// </summary>
    private static Business.TraderInvestmentConfig Map(DB.TraderInvestmentConfig traderInvestmentConfig)
    {
      var config = new Business.TraderInvestmentConfig
      {
        TraderInvestmentConfigId = traderInvestmentConfig.TraderInvestmentConfigId,
        InvestmentType = traderInvestmentConfig.InvestmentType,
        CurrencyType = traderInvestmentConfig.CurrencyType,
        TraderRank = traderInvestmentConfig.TraderRank,
        BuyAccuracy = traderInvestmentConfig.BuyAccuracy,
        BuyChangePriceUnitMultiplier = traderInvestmentConfig.BuyChangePriceUnitMultiplier,
        SellAccuracy = traderInvestmentConfig.SellAccuracy,
        SellChangePriceUnitMultiplier = traderInvestmentConfig.SellChangePriceUnitMultiplier,
        InvestmentDuration = traderInvestmentConfig.InvestmentDuration,
        MinPortion = traderInvestmentConfig.MinPortion,
        MaxPortion = traderInvestmentConfig.MaxPortion,
        MinMarginalPortion = traderInvestmentConfig.MinMarginalPortion,
        MaxMarginalPortion = traderInvestmentConfig.MaxMarginalPortion,
        RecoverGem = traderInvestmentConfig.RecoverGem,
        WorldMapId = traderInvestmentConfig.WorldMapId,
        CoinPortionBuyMultiplier = traderInvestmentConfig.CoinPortionBuyMultiplier,
        CoinPortionSellMultiplier = traderInvestmentConfig.CoinPortionSellMultiplier,
      };

      return config;
    }

    public static IEnumerable<Business.TraderInvestmentConfig> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.TraderInvestmentConfig>().ToList();

      return list.Select(Map);
    }
  }
}
