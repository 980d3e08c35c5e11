/*
 * Maps police records between the business model and the database model, and persists them through
 * extension methods on the business type. Database instances are cached in a static dictionary
 * keyed by UserPoliceId. GetAll fills this cache and Create extends it. The business-to-database
 * Map reuses a cached instance for a known id and builds a new one for an unknown id. Save and
 * Remove both go through that Map, so they act on the instance the cache holds whenever the id was
 * loaded or created earlier.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;
using Bussiness = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class UserPoliceDao
    {
        /// <summary>
        /// Shared by all callers because it is static. GetAll replaces it wholesale.
        /// </summary>
        private static Dictionary<int, UserPolice> _dbObjectDictionary = new Dictionary<int, UserPolice>();
        static UserPolice Map(Bussiness.UserPolice userPolice)
        {
            // A known id returns the cached instance after overwriting all of its fields. An
            // unknown id gives an uncached new instance.
            var dbObject = _dbObjectDictionary.ContainsKey(userPolice.UserPoliceId) ? _dbObjectDictionary[userPolice.UserPoliceId] : new UserPolice();
            dbObject.UserPoliceId = userPolice.UserPoliceId;
            dbObject.EarnCount = userPolice.EarnCount;
            dbObject.RejectCount = userPolice.RejectCount;
            dbObject.RequireActiveCount = userPolice.RequireActiveCount;
            dbObject.RequireLeaveCount = userPolice.RequireLeaveCount;
            dbObject.TraderId = userPolice.TraderId;
            dbObject.PoliceIntroText = userPolice.PoliceIntroText;
            dbObject.TraderAccuseText = userPolice.TraderAccuseText;
            dbObject.AccusePeriod = userPolice.AccusePeriod;
            dbObject.BribeCoin = userPolice.BribeCoin;
            dbObject.Accuracy = userPolice.Accuracy;
            dbObject.ActionType = userPolice.ActionType;
            dbObject.ActionRemainTime = userPolice.ActionRemainTime;
            dbObject.AdsWatched = userPolice.AdsWatched;
            dbObject.TraderInvestmentId = userPolice.TraderInvestmentId;

            return dbObject;
        }

        static Bussiness.UserPolice Map(UserPolice userPolice)
        {
            // Returns a separate business object. Changes to it do not touch the cached database
            // instance until it is mapped back.
            return new Bussiness.UserPolice
            {
                UserPoliceId = userPolice.UserPoliceId,
                EarnCount = userPolice.EarnCount,
                RejectCount = userPolice.RejectCount,
                RequireActiveCount = userPolice.RequireActiveCount,
                RequireLeaveCount = userPolice.RequireLeaveCount,
                TraderId = userPolice.TraderId,
                PoliceIntroText = userPolice.PoliceIntroText,
                TraderAccuseText = userPolice.TraderAccuseText,
                AccusePeriod = userPolice.AccusePeriod,
                BribeCoin = userPolice.BribeCoin,
                Accuracy = userPolice.Accuracy,
                ActionType = userPolice.ActionType,
                ActionRemainTime = userPolice.ActionRemainTime,
                AdsWatched = userPolice.AdsWatched,
                TraderInvestmentId = userPolice.TraderInvestmentId
            };
        }

        public static IEnumerable<Bussiness.UserPolice> GetAll()
        {
            // Loads every row of the table into a list.
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserPolice>().ToList();
            // Throws if ids repeat. Any instances added by Create before this call are no longer
            // cached.
            _dbObjectDictionary = list.ToDictionary(x=>x.UserPoliceId);
            // Deferred projection: each enumeration of the result creates new business objects
            // from the captured list.
            return list.Select(Map);
        }


        public static void Create(this Bussiness.UserPolice userPolice)
        {
            var dbObject = Map(userPolice);

            dbObject.Create();

            // Add throws on an id that is already cached.
            _dbObjectDictionary.Add(dbObject.UserPoliceId, dbObject);
            // Writes the database instance's id back, so that later Save and Remove calls on this
            // object hit the cache.
            userPolice.UserPoliceId = dbObject.UserPoliceId;
        }

        public static void Save(this Bussiness.UserPolice userPolice)
        {
            var dbObject = Map(userPolice);
            // Map must run before Save so the row object carries the current business values.
            dbObject.Save();
        }

        public static void Remove(this Bussiness.UserPolice userPolice)
        {
            var dbObject = Map(userPolice);
            dbObject.Remove();
        }
    }
}
