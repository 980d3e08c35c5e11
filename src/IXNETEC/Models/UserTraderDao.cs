/*
 * Carries user trader data (ownership and new flags, remaining earn and action times, action type)
 * between the business object and the database row. GetAll rebuilds a static cache of rows keyed
 * by UserTraderId. Create, Save and Remove route through Map, which fills in the cached row for a
 * known id, so changes land on the instance that was loaded.
 */
using IXNETEC.Models.DB;
using Melsatra.Data;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Models
{
    public static class UserTraderDao
    {
        private static UserTrader Map(IXNETEC.Business.UserTrader userTrader)
        {
            // The lookup tries the key twice, once with ContainsKey and once with the indexer, and
            // falls back to a new row.
            UserTrader dbUserTrader = _dbObjectDictionary.ContainsKey(userTrader.UserTraderId) ? _dbObjectDictionary[userTrader.UserTraderId] : new UserTrader();
            dbUserTrader.UserTraderId = userTrader.UserTraderId;
            dbUserTrader.TraderId = userTrader.TraderId;
            dbUserTrader.EarnCoinRemainTime = userTrader.EarnCoinRemainTime;
            dbUserTrader.EarnLearningRemainTime = userTrader.EarnLearningRemainTime;
            dbUserTrader.ActionRemainTime = userTrader.ActionRemainTime;
            dbUserTrader.ActionType = userTrader.ActionType;
            dbUserTrader.IsOwned = userTrader.IsOwned;
            dbUserTrader.IsNew = userTrader.IsNew;
            return dbUserTrader;
        }
        private static IXNETEC.Business.UserTrader Map(UserTrader userTrader)
        {
            return new IXNETEC.Business.UserTrader
            {
                UserTraderId = userTrader.UserTraderId,
                TraderId = userTrader.TraderId,
                EarnCoinRemainTime = userTrader.EarnCoinRemainTime,
                EarnLearningRemainTime = userTrader.EarnLearningRemainTime,
                ActionRemainTime = userTrader.ActionRemainTime,
                ActionType = userTrader.ActionType,
                IsOwned = userTrader.IsOwned,
                IsNew = userTrader.IsNew,
            };
        }

        public static IEnumerable<IXNETEC.Business.UserTrader> GetAll ()
        {
            List<UserTrader> dbList = IDataAccessObjectExtensionMethods.Connection.Table<UserTrader>().ToList();
            // The cache is rebuilt on every call, so rows from an earlier load are replaced by the
            // new instances read here.
            _dbObjectDictionary = dbList.ToDictionary(x => x.UserTraderId);
            return dbList.Select (Map);
        }

        public static void Create(this IXNETEC.Business.UserTrader userTrader) {
            var dbUserTrader = Map(userTrader);
            dbUserTrader.Create();
            // Throws if the id is already cached, and the row's own Create has already run by
            // then.
            _dbObjectDictionary.Add(dbUserTrader.UserTraderId, dbUserTrader);
            userTrader.UserTraderId = dbUserTrader.UserTraderId;
        }
        public static void Save(this IXNETEC.Business.UserTrader userTrader) {
            var dbUserTrader = Map(userTrader);
            // Saves whichever row Map returned, either the cached instance or a new one with the
            // copied fields.
            dbUserTrader.Save();
        }
        public static void Remove (this IXNETEC.Business.UserTrader userTrader) {
            var dbUserTrader = Map(userTrader);
            dbUserTrader.Remove();
        }

        private static Dictionary<int, UserTrader> _dbObjectDictionary = new Dictionary<int, UserTrader>();
    }
}
