/*
 * Reads the trader getcha config table in full and returns it as business objects, one per row,
 * through the private Map copy.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class TraderGetchaConfigDao
  {
    /// <summary>
    /// Copies the four columns as they are; an empty table yields an empty sequence rather than
    /// null.
    /// </summary>
    private static Business.TraderGetchaConfig Map(DB.TraderGetchaConfig TraderGetchaConfig)
    {
      var getchaDrop = new Business.TraderGetchaConfig
      {
        TraderGetchaConfigId = TraderGetchaConfig.TraderGetchaConfigId,
        CoinGetchaCount = TraderGetchaConfig.CoinGetchaCount,
        TraderGetchaCoin = TraderGetchaConfig.TraderGetchaCoin,
        WorldMapId = TraderGetchaConfig.WorldMapId,
      };

      return getchaDrop;
    }

    public static IEnumerable<Business.TraderGetchaConfig> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.TraderGetchaConfig>().ToList();

      return list.Select(Map);
    }
  }
}
