/*
 * Converts index chart records between business objects and database rows for reading, creating
 * and saving. Unlike its sibling classes, it keeps no dictionary of rows: each Map call builds a
 * new object in either direction. Save and Create therefore always receive a freshly built row
 * filled from the business object's current values. The class offers no removal. Both Map
 * overloads copy the same set of fields, so a read followed by a write keeps every column intact.
 */
namespace IXNETEC.Models {
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class UserIndexChartDao {
    /// <summary>
    /// Builds a new business object field by field from a stored row.
    /// </summary>
    private static IXNETEC.Business.UserIndexChart Map (IXNETEC.Models.DB.UserIndexChart userIndexChart) {
      IXNETEC.Business.UserIndexChart userIndexChartBusiness = new IXNETEC.Business.UserIndexChart();
      userIndexChartBusiness.UserIndexChartId = userIndexChart.UserIndexChartId;
      userIndexChartBusiness.WorldMapId = userIndexChart.WorldMapId;
      userIndexChartBusiness.ChartIndex1 = userIndexChart.ChartIndex1;
      userIndexChartBusiness.ChartIndex2 = userIndexChart.ChartIndex2;
      userIndexChartBusiness.ChartIndex3 = userIndexChart.ChartIndex3;
      userIndexChartBusiness.ChartIndex4 = userIndexChart.ChartIndex4;
      userIndexChartBusiness.ChartIndex5 = userIndexChart.ChartIndex5;
      userIndexChartBusiness.ChartIndex6 = userIndexChart.ChartIndex6;
      userIndexChartBusiness.ChartIndex7 = userIndexChart.ChartIndex7;
      userIndexChartBusiness.ChartIndex8 = userIndexChart.ChartIndex8;
      userIndexChartBusiness.ChartIndex9 = userIndexChart.ChartIndex9;
      // ChartIndexCurrent is a separate column from the numbered ChartIndex fields and is copied
      // on its own.
      userIndexChartBusiness.ChartIndexCurrent = userIndexChart.ChartIndexCurrent;
      userIndexChartBusiness.NextChartIndex1 = userIndexChart.NextChartIndex1;
      userIndexChartBusiness.NextChartIndex2 = userIndexChart.NextChartIndex2;
      userIndexChartBusiness.NextChartIndex3 = userIndexChart.NextChartIndex3;
      userIndexChartBusiness.NextChartIndex4 = userIndexChart.NextChartIndex4;
      userIndexChartBusiness.NextChartIndex5 = userIndexChart.NextChartIndex5;
      userIndexChartBusiness.NextChartIndex6 = userIndexChart.NextChartIndex6;
      userIndexChartBusiness.NextChartIndex7 = userIndexChart.NextChartIndex7;
      userIndexChartBusiness.NextChartIndex8 = userIndexChart.NextChartIndex8;
      userIndexChartBusiness.NextChartIndex9 = userIndexChart.NextChartIndex9;
      // The NextChartIndex columns run up to 10, while ChartIndex stops at 9. Any new column has
      // to be added to both Map overloads, or it is lost on a round trip.
      userIndexChartBusiness.NextChartIndex10 = userIndexChart.NextChartIndex10;
      userIndexChartBusiness.RemainRefreshTime = userIndexChart.RemainRefreshTime;
      userIndexChartBusiness.CurrentPattern = userIndexChart.CurrentPattern;
      userIndexChartBusiness.RemainPatternCount = userIndexChart.RemainPatternCount;
      return userIndexChartBusiness;
    }

    /// <summary>
    /// Always creates a new row and never looks up one already read, so whatever the data layer
    /// does with Save is done on this new instance.
    /// </summary>
    private static IXNETEC.Models.DB.UserIndexChart Map (IXNETEC.Business.UserIndexChart userIndexChart) {
      IXNETEC.Models.DB.UserIndexChart userIndexChartDB = new IXNETEC.Models.DB.UserIndexChart();
      userIndexChartDB.UserIndexChartId = userIndexChart.UserIndexChartId;
      userIndexChartDB.WorldMapId = userIndexChart.WorldMapId;
      userIndexChartDB.ChartIndex1 = userIndexChart.ChartIndex1;
      userIndexChartDB.ChartIndex2 = userIndexChart.ChartIndex2;
      userIndexChartDB.ChartIndex3 = userIndexChart.ChartIndex3;
      userIndexChartDB.ChartIndex4 = userIndexChart.ChartIndex4;
      userIndexChartDB.ChartIndex5 = userIndexChart.ChartIndex5;
      userIndexChartDB.ChartIndex6 = userIndexChart.ChartIndex6;
      userIndexChartDB.ChartIndex7 = userIndexChart.ChartIndex7;
      userIndexChartDB.ChartIndex8 = userIndexChart.ChartIndex8;
      userIndexChartDB.ChartIndex9 = userIndexChart.ChartIndex9;
      userIndexChartDB.ChartIndexCurrent = userIndexChart.ChartIndexCurrent;
      userIndexChartDB.NextChartIndex1 = userIndexChart.NextChartIndex1;
      userIndexChartDB.NextChartIndex2 = userIndexChart.NextChartIndex2;
      userIndexChartDB.NextChartIndex3 = userIndexChart.NextChartIndex3;
      userIndexChartDB.NextChartIndex4 = userIndexChart.NextChartIndex4;
      userIndexChartDB.NextChartIndex5 = userIndexChart.NextChartIndex5;
      userIndexChartDB.NextChartIndex6 = userIndexChart.NextChartIndex6;
      userIndexChartDB.NextChartIndex7 = userIndexChart.NextChartIndex7;
      userIndexChartDB.NextChartIndex8 = userIndexChart.NextChartIndex8;
      userIndexChartDB.NextChartIndex9 = userIndexChart.NextChartIndex9;
      userIndexChartDB.NextChartIndex10 = userIndexChart.NextChartIndex10;
      userIndexChartDB.RemainRefreshTime = userIndexChart.RemainRefreshTime;
      userIndexChartDB.CurrentPattern = userIndexChart.CurrentPattern;
      userIndexChartDB.RemainPatternCount = userIndexChart.RemainPatternCount;
      return userIndexChartDB;
    }

    public static System.Collections.Generic.IEnumerable<IXNETEC.Business.UserIndexChart> GetAll () {
      // ToList reads the table once, and Select then maps lazily, creating new business objects on
      // each enumeration.
      return IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.UserIndexChart>().ToList().Select(Map);
    }

    public static void Create (this IXNETEC.Business.UserIndexChart userIndexChart) {
      // No id is copied back to the business object after Create, so it keeps whatever
      // UserIndexChartId it had before the call.
      Map(userIndexChart).Create();
    }

    public static void Save (this IXNETEC.Business.UserIndexChart userIndexChart) {
      // Saves a new row built from the business object's current values.
      Map(userIndexChart).Save();
    }
  }
}
