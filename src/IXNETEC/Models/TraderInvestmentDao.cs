/*
 * Turns every stored trader investment row into a business object; GetAll reads the table and Map
 * copies its price, lot and timing fields one to one.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class TraderInvestmentDao
  {
    /// <summary>
    /// MinPrice, MaxPrice, ChangePriceUnit and the total-price fields are copied as stored, with no
    /// rounding or range check, so callers see the row's values as they are.
    /// </summary>
    private static Business.TraderInvestment Map(DB.TraderInvestment traderInvestment)
    {
      var investment = new Business.TraderInvestment
      {
        TraderInvestmentId = traderInvestment.TraderInvestmentId,
        Icon = traderInvestment.Icon,
        InvestmentType = traderInvestment.InvestmentType,
        CurrencyType = traderInvestment.CurrencyType,
        MaxPrice = traderInvestment.MaxPrice,
        MinPrice = traderInvestment.MinPrice,
        ChangePriceUnit = traderInvestment.ChangePriceUnit,
        Lot = traderInvestment.Lot,
        MaxTotalPrice = traderInvestment.MaxTotalPrice,
        MaxTotalPriceReducePortion = traderInvestment.MaxTotalPriceReducePortion,
        InvestmentRecommendTime = traderInvestment.InvestmentRecommendTime,
        WorldMapId = traderInvestment.WorldMapId,
        Tid = traderInvestment.Tid,
      };

      return investment;
    }

    public static IEnumerable<Business.TraderInvestment> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.TraderInvestment>().ToList();

      return list.Select(Map);
    }
  }
}
