/*
 * Materializes the whole trader getcha table, then projects it row by row into business objects;
 * nothing is kept between calls.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class TraderGetchaDao
  {
    private static Business.TraderGetcha Map(DB.TraderGetcha traderGetcha)
    {
      var getchaDrop = new Business.TraderGetcha
      {
        TraderGetchaId = traderGetcha.TraderGetchaId,
        CurrencyType = traderGetcha.CurrencyType,
        TraderRank = traderGetcha.TraderRank,
        Chance = traderGetcha.Chance,
      };

      return getchaDrop;
    }

    public static IEnumerable<Business.TraderGetcha> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.TraderGetcha>().ToList();

      // Select(Map) is deferred, so Map runs each time the caller enumerates and yields new
      // objects each time.
      return list.Select(Map);
    }
  }
}
