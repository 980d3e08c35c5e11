/*
 * Maps user trader investment data, the largest set of fields in this folder, between the business
 * object and its database row. The fields include the spot, lot count, config id, buy, target and
 * sell prices with their percentages, action type, remaining time, world map id, investment type
 * and debit. GetAll reads every row and rebuilds a static cache keyed by UserTraderInvestmentId.
 * The business-to-row Map fills a cached row for a known id. Create adds new rows to the cache,
 * while Save and Remove leave it unchanged.
 */
using IXNETEC.Models.DB;
using Melsatra.Data;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Models
{
    public static class UserTraderInvestmentDao
    {
        private static UserTraderInvestment Map(IXNETEC.Business.UserTraderInvestment userTraderInvestment)
        {
            // With a cached id, every mapped field on the shared row is overwritten. A caller that
            // edits a business object and then calls Save overwrites whatever the row held before.
            UserTraderInvestment dbUserTraderInvestment = _dbObjectDictionary.ContainsKey(userTraderInvestment.UserTraderInvestmentId) ? _dbObjectDictionary[userTraderInvestment.UserTraderInvestmentId] : new UserTraderInvestment();
            dbUserTraderInvestment.UserTraderInvestmentId = userTraderInvestment.UserTraderInvestmentId;
            dbUserTraderInvestment.TraderInvestmentId = userTraderInvestment.TraderInvestmentId;
            dbUserTraderInvestment.Spot = userTraderInvestment.Spot;
            dbUserTraderInvestment.LotCount = userTraderInvestment.LotCount;
            dbUserTraderInvestment.TraderInvestmentConfigId = userTraderInvestment.TraderInvestmentConfigId;
            dbUserTraderInvestment.BuyPrice = userTraderInvestment.BuyPrice;
            dbUserTraderInvestment.TargetPrice = userTraderInvestment.TargetPrice;
            dbUserTraderInvestment.TargetPercentage = userTraderInvestment.TargetPercentage;
            dbUserTraderInvestment.SellPrice = userTraderInvestment.SellPrice;
            dbUserTraderInvestment.SellPercentage = userTraderInvestment.SellPercentage;
            dbUserTraderInvestment.ActionType = userTraderInvestment.ActionType;
            dbUserTraderInvestment.RemainTime = userTraderInvestment.RemainTime;
            dbUserTraderInvestment.WorldMapId = userTraderInvestment.WorldMapId;
            dbUserTraderInvestment.InvestmentType = userTraderInvestment.InvestmentType;
            dbUserTraderInvestment.Debit = userTraderInvestment.Debit;
            return dbUserTraderInvestment;
        }
        private static IXNETEC.Business.UserTraderInvestment Map(UserTraderInvestment userTraderInvestment)
        {
            // Each call returns a new business object, so two enumerations of GetAll's result give
            // separate objects backed by the same rows.
            return new IXNETEC.Business.UserTraderInvestment
            {
                UserTraderInvestmentId = userTraderInvestment.UserTraderInvestmentId,
                TraderInvestmentId = userTraderInvestment.TraderInvestmentId,
                Spot = userTraderInvestment.Spot,
                LotCount = userTraderInvestment.LotCount,
                TraderInvestmentConfigId = userTraderInvestment.TraderInvestmentConfigId,
                BuyPrice = userTraderInvestment.BuyPrice,
                TargetPrice = userTraderInvestment.TargetPrice,
                TargetPercentage = userTraderInvestment.TargetPercentage,
                SellPrice = userTraderInvestment.SellPrice,
                SellPercentage = userTraderInvestment.SellPercentage,
                ActionType = userTraderInvestment.ActionType,
                RemainTime = userTraderInvestment.RemainTime,
                WorldMapId = userTraderInvestment.WorldMapId,
                InvestmentType = userTraderInvestment.InvestmentType,
                Debit = userTraderInvestment.Debit,
            };
        }

        public static IEnumerable<IXNETEC.Business.UserTraderInvestment> GetAll ()
        {
            List<UserTraderInvestment> dbList = IDataAccessObjectExtensionMethods.Connection.Table<UserTraderInvestment>().ToList();
            // The key selector reads UserTraderInvestmentId. Two rows with the same id make
            // ToDictionary throw before the cache is replaced.
            _dbObjectDictionary = dbList.ToDictionary(x => x.UserTraderInvestmentId);
            // Mapping is deferred until enumeration, so GetAll's result reflects later edits to
            // the cached rows.
            return dbList.Select (Map);
        }

        public static void Create(this IXNETEC.Business.UserTraderInvestment userTraderInvestment) {
            var dbUserTraderInvestment = Map(userTraderInvestment);
            dbUserTraderInvestment.Create();
            // Placed after the row's Create so that the id used as key is the one present once
            // that call has finished.
            _dbObjectDictionary.Add(dbUserTraderInvestment.UserTraderInvestmentId, dbUserTraderInvestment);
            // The write-back keeps the business object and its row under the same id, which later
            // Save and Remove calls need to find this row in the cache.
            userTraderInvestment.UserTraderInvestmentId = dbUserTraderInvestment.UserTraderInvestmentId;
        }
        public static void Save(this IXNETEC.Business.UserTraderInvestment userTraderInvestment) {
            var dbUserTraderInvestment = Map(userTraderInvestment);
            dbUserTraderInvestment.Save();
        }
        public static void Remove (this IXNETEC.Business.UserTraderInvestment userTraderInvestment) {
            var dbUserTraderInvestment = Map(userTraderInvestment);
            // The entry remains cached after Remove, and a later Create with the same id would
            // make Add throw.
            dbUserTraderInvestment.Remove();
        }

        /// <summary>
        /// Static and shared by every method here. GetAll replaces it, and Create adds to it.
        /// </summary>
        private static Dictionary<int, UserTraderInvestment> _dbObjectDictionary = new Dictionary<int, UserTraderInvestment>();
    }
}
