/*
 * Moves user trader spot data (the owning UserTraderId, spot, show flag and world map id) between
 * the business object and its database row. GetAll loads all rows and rebuilds a static cache
 * keyed by UserTraderSpotId. Map fills the cached row when the id is known. Create adds its row to
 * that cache, so a later Save writes through the same instance.
 */
using IXNETEC.Models.DB;
using Melsatra.Data;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Models
{
    public static class UserTraderSpotDao
    {
        private static UserTraderSpot Map(IXNETEC.Business.UserTraderSpot userTraderSpot)
        {
            // Reuses the cached row when UserTraderSpotId matches, otherwise builds a new row that
            // stays uncached.
            UserTraderSpot dbUserTraderSpot = _dbObjectDictionary.ContainsKey(userTraderSpot.UserTraderSpotId) ? _dbObjectDictionary[userTraderSpot.UserTraderSpotId] : new UserTraderSpot();
            dbUserTraderSpot.UserTraderSpotId = userTraderSpot.UserTraderSpotId;
            dbUserTraderSpot.UserTraderId = userTraderSpot.UserTraderId;
            dbUserTraderSpot.Spot = userTraderSpot.Spot;
            dbUserTraderSpot.Show = userTraderSpot.Show;
            dbUserTraderSpot.WorldMapId = userTraderSpot.WorldMapId;
            return dbUserTraderSpot;
        }
        private static IXNETEC.Business.UserTraderSpot Map(UserTraderSpot userTraderSpot)
        {
            return new IXNETEC.Business.UserTraderSpot
            {
                UserTraderSpotId = userTraderSpot.UserTraderSpotId,
                UserTraderId = userTraderSpot.UserTraderId,
                Spot = userTraderSpot.Spot,
                Show = userTraderSpot.Show,
                WorldMapId = userTraderSpot.WorldMapId,
            };
        }

        public static IEnumerable<IXNETEC.Business.UserTraderSpot> GetAll ()
        {
            List<UserTraderSpot> dbList = IDataAccessObjectExtensionMethods.Connection.Table<UserTraderSpot>().ToList();
            // A later GetAll replaces this cache, discarding any rows added by Create since the
            // last load.
            _dbObjectDictionary = dbList.ToDictionary(x => x.UserTraderSpotId);
            return dbList.Select (Map);
        }

        public static void Create(this IXNETEC.Business.UserTraderSpot userTraderSpot) {
            var dbUserTraderSpot = Map(userTraderSpot);
            dbUserTraderSpot.Create();
            // Add fails if the id is already cached, after the row's Create has already run.
            _dbObjectDictionary.Add(dbUserTraderSpot.UserTraderSpotId, dbUserTraderSpot);
            userTraderSpot.UserTraderSpotId = dbUserTraderSpot.UserTraderSpotId;
        }
        public static void Save(this IXNETEC.Business.UserTraderSpot userTraderSpot) {
            var dbUserTraderSpot = Map(userTraderSpot);
            dbUserTraderSpot.Save();
        }
        public static void Remove (this IXNETEC.Business.UserTraderSpot userTraderSpot) {
            var dbUserTraderSpot = Map(userTraderSpot);
            // The cache keeps this row after removal.
            dbUserTraderSpot.Remove();
        }

        /// <summary>
        /// Starts empty. Until GetAll or Create runs, every Map call builds a new row.
        /// </summary>
        private static Dictionary<int, UserTraderSpot> _dbObjectDictionary = new Dictionary<int, UserTraderSpot>();
    }
}
