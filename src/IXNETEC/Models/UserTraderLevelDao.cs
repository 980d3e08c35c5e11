/*
 * Maps per-trader level data, ten LevelWm fields, between the business object and its database
 * row, keyed by TraderId rather than a separate row id. GetAll reads the table but does not fill
 * the static cache. Only Create adds rows to the cache, so only levels created in this run reuse
 * their row in Save and Remove. The parameters share the type's name, UserTraderLevel.
 */
using IXNETEC.Models.DB;
using Melsatra.Data;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Models
{
    public static class UserTraderLevelDao
    {
        /// <summary>
        /// Inside this method, UserTraderLevel as a declared type means the row class, and member
        /// access on it reads the business-type parameter.
        /// </summary>
        private static UserTraderLevel Map(IXNETEC.Business.UserTraderLevel UserTraderLevel)
        {
            // Looks up the cache by TraderId, so the cache holds at most one row per trader.
            UserTraderLevel dbUserTraderLevel = _dbObjectDictionary.ContainsKey(UserTraderLevel.TraderId) ? _dbObjectDictionary[UserTraderLevel.TraderId] : new UserTraderLevel();
            // All ten level fields are copied one by one. A level field added to both types must
            // be added here and in the other Map.
            dbUserTraderLevel.TraderId = UserTraderLevel.TraderId;
            dbUserTraderLevel.LevelWm1 = UserTraderLevel.LevelWm1;
            dbUserTraderLevel.LevelWm2 = UserTraderLevel.LevelWm2;
            dbUserTraderLevel.LevelWm3 = UserTraderLevel.LevelWm3;
            dbUserTraderLevel.LevelWm4 = UserTraderLevel.LevelWm4;
            dbUserTraderLevel.LevelWm5 = UserTraderLevel.LevelWm5;
            dbUserTraderLevel.LevelWm6 = UserTraderLevel.LevelWm6;
            dbUserTraderLevel.LevelWm7 = UserTraderLevel.LevelWm7;
            dbUserTraderLevel.LevelWm8 = UserTraderLevel.LevelWm8;
            dbUserTraderLevel.LevelWm9 = UserTraderLevel.LevelWm9;
            dbUserTraderLevel.LevelWm10 = UserTraderLevel.LevelWm10;
            return dbUserTraderLevel;
        }
        private static IXNETEC.Business.UserTraderLevel Map(UserTraderLevel UserTraderLevel)
        {
            return new IXNETEC.Business.UserTraderLevel
            {
                TraderId = UserTraderLevel.TraderId,
                LevelWm1 = UserTraderLevel.LevelWm1,
                LevelWm2 = UserTraderLevel.LevelWm2,
                LevelWm3 = UserTraderLevel.LevelWm3,
                LevelWm4 = UserTraderLevel.LevelWm4,
                LevelWm5 = UserTraderLevel.LevelWm5,
                LevelWm6 = UserTraderLevel.LevelWm6,
                LevelWm7 = UserTraderLevel.LevelWm7,
                LevelWm8 = UserTraderLevel.LevelWm8,
                LevelWm9 = UserTraderLevel.LevelWm9,
                LevelWm10 = UserTraderLevel.LevelWm10,
            };
        }

        public static IEnumerable<IXNETEC.Business.UserTraderLevel> GetAll ()
        {
            List<UserTraderLevel> dbList = IDataAccessObjectExtensionMethods.Connection.Table<UserTraderLevel>().ToList();
            // The cache is left as it is, so rows loaded here are not reused by later Save or
            // Remove calls.
            return dbList.Select (Map);
        }

        public static void Create(this IXNETEC.Business.UserTraderLevel UserTraderLevel) {
            var dbUserTraderLevel = Map(UserTraderLevel);
            dbUserTraderLevel.Create();
            // Throws if a level for this TraderId was already created in this run.
            _dbObjectDictionary.Add(dbUserTraderLevel.TraderId, dbUserTraderLevel);
            // Copies TraderId back from the row in case the row's Create changed it.
            UserTraderLevel.TraderId = dbUserTraderLevel.TraderId;
        }
        public static void Save(this IXNETEC.Business.UserTraderLevel UserTraderLevel) {
            var dbUserTraderLevel = Map(UserTraderLevel);
            dbUserTraderLevel.Save();
        }
        public static void Remove (this IXNETEC.Business.UserTraderLevel UserTraderLevel) {
            var dbUserTraderLevel = Map(UserTraderLevel);
            dbUserTraderLevel.Remove();
        }

        private static Dictionary<int, UserTraderLevel> _dbObjectDictionary = new Dictionary<int, UserTraderLevel>();
    }
}
