/*
 * Converts lend chart data between the storage-side UserLendChart and Business.UserLendChart, and
 * reads or writes it through the Melsatra.Data connection. GetAll loads the whole table and hands
 * back business copies. Create and Save go the other way: each builds a fresh storage object from
 * a business one and passes it to the storage layer. Unlike the other DAO classes beside it, this
 * one keeps no cache of loaded storage objects, so every write works on a newly built object, and
 * it offers no Remove.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;

namespace IXNETEC.Models
{
    public static class UserLendChartDao
    {
        /// <summary>
        /// Copies all 25 properties one by one into a new business object: the id, WorldMapId, nine
        /// ChartIndex slots, ChartIndexCurrent, ten NextChartIndex slots, and the refresh and
        /// pattern values. A property added to either type must be added here and in the reverse
        /// overload, or it is silently dropped on load or on save.
        /// </summary>
        private static Business.UserLendChart Map(UserLendChart userLendChart)
        {
            return new Business.UserLendChart
            {
                UserLendChartId = userLendChart.UserLendChartId,
                WorldMapId = userLendChart.WorldMapId,
                ChartIndex1 = userLendChart.ChartIndex1,
                ChartIndex2 = userLendChart.ChartIndex2,
                ChartIndex3 = userLendChart.ChartIndex3,
                ChartIndex4 = userLendChart.ChartIndex4,
                ChartIndex5 = userLendChart.ChartIndex5,
                ChartIndex6 = userLendChart.ChartIndex6,
                ChartIndex7 = userLendChart.ChartIndex7,
                ChartIndex8 = userLendChart.ChartIndex8,
                ChartIndex9 = userLendChart.ChartIndex9,
                ChartIndexCurrent = userLendChart.ChartIndexCurrent,
                NextChartIndex1 = userLendChart.NextChartIndex1,
                NextChartIndex2 = userLendChart.NextChartIndex2,
                NextChartIndex3 = userLendChart.NextChartIndex3,
                NextChartIndex4 = userLendChart.NextChartIndex4,
                NextChartIndex5 = userLendChart.NextChartIndex5,
                NextChartIndex6 = userLendChart.NextChartIndex6,
                NextChartIndex7 = userLendChart.NextChartIndex7,
                NextChartIndex8 = userLendChart.NextChartIndex8,
                NextChartIndex9 = userLendChart.NextChartIndex9,
                NextChartIndex10 = userLendChart.NextChartIndex10,
                RemainRefreshTime = userLendChart.RemainRefreshTime,
                CurrentPattern = userLendChart.CurrentPattern,
                RemainPatternCount = userLendChart.RemainPatternCount,
            };
        }

        /// <summary>
        /// Reverse of the overload above, chosen by parameter type. It always allocates a new
        /// storage object, so the values copied here, UserLendChartId included, are the only link
        /// between the business object and what is stored.
        /// </summary>
        private static UserLendChart Map(Business.UserLendChart userLendChart)
        {
            return new UserLendChart
            {
                UserLendChartId = userLendChart.UserLendChartId,
                WorldMapId = userLendChart.WorldMapId,
                ChartIndex1 = userLendChart.ChartIndex1,
                ChartIndex2 = userLendChart.ChartIndex2,
                ChartIndex3 = userLendChart.ChartIndex3,
                ChartIndex4 = userLendChart.ChartIndex4,
                ChartIndex5 = userLendChart.ChartIndex5,
                ChartIndex6 = userLendChart.ChartIndex6,
                ChartIndex7 = userLendChart.ChartIndex7,
                ChartIndex8 = userLendChart.ChartIndex8,
                ChartIndex9 = userLendChart.ChartIndex9,
                ChartIndexCurrent = userLendChart.ChartIndexCurrent,
                NextChartIndex1 = userLendChart.NextChartIndex1,
                NextChartIndex2 = userLendChart.NextChartIndex2,
                NextChartIndex3 = userLendChart.NextChartIndex3,
                NextChartIndex4 = userLendChart.NextChartIndex4,
                NextChartIndex5 = userLendChart.NextChartIndex5,
                NextChartIndex6 = userLendChart.NextChartIndex6,
                NextChartIndex7 = userLendChart.NextChartIndex7,
                NextChartIndex8 = userLendChart.NextChartIndex8,
                NextChartIndex9 = userLendChart.NextChartIndex9,
                NextChartIndex10 = userLendChart.NextChartIndex10,
                RemainRefreshTime = userLendChart.RemainRefreshTime,
                CurrentPattern = userLendChart.CurrentPattern,
                RemainPatternCount = userLendChart.RemainPatternCount,
            };
        }

        public static System.Collections.Generic.IEnumerable<Business.UserLendChart> GetAll()
        {
            // ToList runs the query once, so the sequence returned below does not reach the
            // connection again when it is enumerated.
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserLendChart>().ToList();

            // Select is lazy: each enumeration of the result maps the list again and yields new
            // business objects, so edits made to one enumeration's items are not seen by the next.
            return list.Select(Map);
        }

        /// <summary>
        /// Both writes are expression bodies over a freshly mapped object, and nothing is copied
        /// back to the business object after Create.
        /// </summary>
        public static void Create(this Business.UserLendChart userLendChart) => Map(userLendChart).Create();
        public static void Save(this Business.UserLendChart userLendChart) => Map(userLendChart).Save();
    }
}
