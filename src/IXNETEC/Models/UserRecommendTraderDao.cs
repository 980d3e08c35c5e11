/*
 * Converts recommend-trader records between business and database forms, and persists them through
 * extension methods. A static dictionary keyed by UserRecommendTraderId caches database instances:
 * GetAll rebuilds it from the table and Create adds the inserted instance. The
 * business-to-database Map updates the cached instance for a known id, so saving a loaded record
 * goes through the object GetAll produced.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;
using Bussiness = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class UserRecommendTraderDao
    {
        /// <summary>
        /// Static and therefore shared by every call. GetAll replaces it outright.
        /// </summary>
        private static Dictionary<int,UserRecommendTrader> _dbObjectDictionary = new Dictionary<int, UserRecommendTrader>();
        static UserRecommendTrader Map(Bussiness.UserRecommendTrader userRecommendTrader)
        {
            // For a cached id the existing instance is updated in place and returned. An unknown
            // id gets a new instance that is not cached.
            var dbObject = _dbObjectDictionary.ContainsKey(userRecommendTrader.UserRecommendTraderId) ? _dbObjectDictionary[userRecommendTrader.UserRecommendTraderId] : new UserRecommendTrader();
            dbObject.UserRecommendTraderId = userRecommendTrader.UserRecommendTraderId;
            dbObject.TraderId = userRecommendTrader.TraderId;
            dbObject.ActionType = userRecommendTrader.ActionType;
            dbObject.ActionRemainTime = userRecommendTrader.ActionRemainTime;

            return dbObject;
        }

        static Bussiness.UserRecommendTrader Map(UserRecommendTrader userRecommendTrader)
        {
            // Each call returns a new business object, independent of the cached row.
            return new Bussiness.UserRecommendTrader
            {
                UserRecommendTraderId = userRecommendTrader.UserRecommendTraderId,
                TraderId = userRecommendTrader.TraderId,
                ActionType = userRecommendTrader.ActionType,
                ActionRemainTime = userRecommendTrader.ActionRemainTime
            };
        }

        public static IEnumerable<Bussiness.UserRecommendTrader> GetAll()
        {
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserRecommendTrader>().ToList();
            // Throws if two rows carry the same id. Replacing the dictionary drops any entries
            // Create added earlier.
            _dbObjectDictionary = list.ToDictionary(x => x.UserRecommendTraderId);
            // Lazily mapped, so every enumeration yields new business objects.
            return list.Select(Map);
        }


        public static void Create(this Bussiness.UserRecommendTrader userRecommendTrader)
        {
            var dbObject = Map(userRecommendTrader);

            dbObject.Create();

            // Add throws if the id already exists in the cache.
            _dbObjectDictionary.Add(dbObject.UserRecommendTraderId, dbObject);
            // Copies the id back so later Map calls on this object find its cached instance.
            userRecommendTrader.UserRecommendTraderId = dbObject.UserRecommendTraderId;
        }

        public static void Save(this Bussiness.UserRecommendTrader userRecommendTrader)
        {
            var dbObject = Map(userRecommendTrader);
            // Saves whichever instance Map returned, cached or new.
            dbObject.Save();
        }

        public static void Remove(this Bussiness.UserRecommendTrader userRecommendTrader)
        {
            var dbObject = Map(userRecommendTrader);
            dbObject.Remove();
        }
    }
}
