using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Business;

namespace IXNETEC.Models
{

  #region Static Method

  public static class DefaultPeriodCountDao
  {

    #region CSV Method

    /// <summary>
    /// Copies fields one to one. DefaultPeriodContainer groups the rows by TotalPaymentCount and
    /// weights its pick by Chance.
    /// </summary>
    private static DefaultPeriodCount Map(DB.DefaultPeriodCount defaultPeriodCount)
    {
      return new DefaultPeriodCount()
      {
        DefaultPeriodCountId = defaultPeriodCount.DefaultPeriodCountId,
        TotalPaymentCount = defaultPeriodCount.TotalPaymentCount,
        PaymentCount = defaultPeriodCount.PaymentCount,
        Chance = defaultPeriodCount.Chance
      };
    }

    /// <summary>
    /// Reads the whole table eagerly; mapping runs on each enumeration of the result.
    /// </summary>
    public static IEnumerable<DefaultPeriodCount> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.DefaultPeriodCount>().ToList();

      return list.Select(Map);
    }

    #endregion
  }

  #endregion
}
