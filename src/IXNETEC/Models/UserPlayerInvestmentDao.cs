/*
 * Converts player investment records between the business layer and the database layer, and stores
 * them through the Create, Save and Remove extension methods. A static dictionary keyed by
 * UserPlayerInvestmentId keeps the database instances that GetAll loaded or Create inserted. When
 * the business-to-database Map sees an id it already knows, it writes into that cached instance,
 * so a row loaded by GetAll is later saved as the same object. Rows are reused this way only after
 * GetAll or Create has run. The two Map overloads share a name and are told apart by the parameter
 * type, using the Bussiness alias.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;
using Bussiness = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class UserPlayerInvestmentDao
    {
        /// <summary>
        /// Cache of database instances keyed by id. GetAll replaces it as a whole and Create adds
        /// to it. Because it is static, every caller of this class shares it.
        /// </summary>
        private static Dictionary<int,UserPlayerInvestment> _dbObjectDictionary = new Dictionary<int, UserPlayerInvestment>();

        static UserPlayerInvestment Map(Bussiness.UserPlayerInvestment userPlayerInvestment)
        {
            // The lookup is by id. For a cached id such as 7, row object 7 is overwritten field by
            // field and returned. Otherwise a new row object is filled and returned without being
            // added to the cache.
            var dbObject = _dbObjectDictionary.ContainsKey(userPlayerInvestment.UserPlayerInvestmentId) ? _dbObjectDictionary[userPlayerInvestment.UserPlayerInvestmentId] : new UserPlayerInvestment();
            dbObject.UserPlayerInvestmentId = userPlayerInvestment.UserPlayerInvestmentId;
            dbObject.InvestmentId = userPlayerInvestment.InvestmentId;
            dbObject.LotCount = userPlayerInvestment.LotCount;
            dbObject.BuyPrice = userPlayerInvestment.BuyPrice;
            dbObject.CurrentPrice = userPlayerInvestment.CurrentPrice;
            dbObject.ChartPrice1 = userPlayerInvestment.ChartPrice1;
            dbObject.ChartPrice2 = userPlayerInvestment.ChartPrice2;
            dbObject.ChartPrice3 = userPlayerInvestment.ChartPrice3;
            dbObject.ChartPrice4 = userPlayerInvestment.ChartPrice4;
            dbObject.RemainRefreshTime = userPlayerInvestment.RemainRefreshTime;
            dbObject.CurrentPattern = userPlayerInvestment.CurrentPattern;
            dbObject.RemainPatternCount = userPlayerInvestment.RemainPatternCount;
            dbObject.Unlocked = userPlayerInvestment.Unlocked;
            dbObject.NewsId = userPlayerInvestment.NewsId;

            return dbObject;
        }

        static Bussiness.UserPlayerInvestment Map(UserPlayerInvestment userPlayerInvestment)
        {
            // Each call builds a new business object. Edits to it reach the database instance only
            // when Create, Save or Remove maps it back.
            return new Bussiness.UserPlayerInvestment
            {
                UserPlayerInvestmentId = userPlayerInvestment.UserPlayerInvestmentId,
                InvestmentId = userPlayerInvestment.InvestmentId,
                LotCount = userPlayerInvestment.LotCount,
                BuyPrice = userPlayerInvestment.BuyPrice,
                CurrentPrice = userPlayerInvestment.CurrentPrice,
                ChartPrice1 = userPlayerInvestment.ChartPrice1,
                ChartPrice2 = userPlayerInvestment.ChartPrice2,
                ChartPrice3 = userPlayerInvestment.ChartPrice3,
                ChartPrice4 = userPlayerInvestment.ChartPrice4,
                RemainRefreshTime = userPlayerInvestment.RemainRefreshTime,
                CurrentPattern = userPlayerInvestment.CurrentPattern,
                RemainPatternCount = userPlayerInvestment.RemainPatternCount,
                Unlocked = userPlayerInvestment.Unlocked,
                NewsId = userPlayerInvestment.NewsId
            };
        }

        public static IEnumerable<Bussiness.UserPlayerInvestment> GetAll()
        {
            // Reads the whole table into memory in one call.
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserPlayerInvestment>().ToList();
            // ToDictionary throws if two rows share an id. The new dictionary replaces the old
            // one, so instances cached earlier by Create are dropped.
            _dbObjectDictionary = list.ToDictionary(x => x.UserPlayerInvestmentId);
            // Select is deferred. The loaded list is captured, and each enumeration maps its rows
            // into new business objects again.
            return list.Select(Map);
        }


        public static void Create(this Bussiness.UserPlayerInvestment userPlayerInvestment)
        {
            var dbObject = Map(userPlayerInvestment);

            dbObject.Create();

            // Dictionary.Add throws if this id is already a key.
            _dbObjectDictionary.Add(dbObject.UserPlayerInvestmentId, dbObject);
            // Copies back the id that the database instance holds after Create. Later Map calls on
            // this business object then resolve to the cached instance.
            userPlayerInvestment.UserPlayerInvestmentId = dbObject.UserPlayerInvestmentId;
        }

        public static void Save(this Bussiness.UserPlayerInvestment userPlayerInvestment)
        {
            // Map pushes the business object's current values onto the cached or new row before
            // Save runs.
            var dbObject = Map(userPlayerInvestment);
            dbObject.Save();
        }

        public static void Remove(this Bussiness.UserPlayerInvestment userPlayerInvestment)
        {
            // Map syncs every field first, so Remove receives the cached instance for this id when
            // one exists.
            var dbObject = Map(userPlayerInvestment);
            dbObject.Remove();
        }
    }
}
