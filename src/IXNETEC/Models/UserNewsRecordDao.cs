/*
 * Maps news records between the storage-side UserNewsRecord and Business.UserNewsRecord, keeping a
 * static dictionary of storage objects keyed by UserNewsRecordId. GetAll loads the table and
 * resets that dictionary. Create stores a new record, caches it and copies its id back to the
 * business object. Save and Remove map onto the cached object when the id is known, so they act on
 * the same instance that GetAll or Create produced.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;

namespace IXNETEC.Models
{
    public static class UserNewsRecordDao
    {
        private static Dictionary<int, UserNewsRecord> _dbObjectDictionary = new Dictionary<int, UserNewsRecord>();
        
        private static UserNewsRecord Map(Business.UserNewsRecord userNewsRecord)
        {
            // A cache hit is overwritten in place with all ten fields. The cached object then
            // mirrors the last business object mapped under that id, even if the Save or Remove
            // that follows never completes.
            var userNewsRecordDB = !_dbObjectDictionary.ContainsKey(userNewsRecord.UserNewsRecordId) ? new UserNewsRecord() : _dbObjectDictionary[userNewsRecord.UserNewsRecordId];
            userNewsRecordDB.UserNewsRecordId = userNewsRecord.UserNewsRecordId;
            userNewsRecordDB.NewsId = userNewsRecord.NewsId;
            userNewsRecordDB.PublishGameTime = userNewsRecord.PublishGameTime;
            userNewsRecordDB.TraderId = userNewsRecord.TraderId;
            userNewsRecordDB.InvestmentId = userNewsRecord.InvestmentId;
            userNewsRecordDB.InvestmentAmount = userNewsRecord.InvestmentAmount;
            userNewsRecordDB.DecorationId = userNewsRecord.DecorationId;
            userNewsRecordDB.IndexPrice = userNewsRecord.IndexPrice;
            userNewsRecordDB.IndexPredictPoint = userNewsRecord.IndexPredictPoint;
            userNewsRecordDB.CurrentIndexPrice = userNewsRecord.CurrentIndexPrice;

            return userNewsRecordDB;
        }
        /// <summary>
        /// Builds a new business object on every call, so edits to it do not reach the cache until
        /// Save, Remove or Create maps it back.
        /// </summary>
        private static Business.UserNewsRecord Map(UserNewsRecord userNewsRecord)
        {
            return new Business.UserNewsRecord
            {
                UserNewsRecordId = userNewsRecord.UserNewsRecordId,
                NewsId = userNewsRecord.NewsId,
                PublishGameTime = userNewsRecord.PublishGameTime,
                TraderId = userNewsRecord.TraderId,
                InvestmentId = userNewsRecord.InvestmentId,
                InvestmentAmount = userNewsRecord.InvestmentAmount,
                DecorationId = userNewsRecord.DecorationId,
                IndexPrice = userNewsRecord.IndexPrice,
                IndexPredictPoint = userNewsRecord.IndexPredictPoint,
                CurrentIndexPrice = userNewsRecord.CurrentIndexPrice
            };
        }

        public static System.Collections.Generic.IEnumerable<Business.UserNewsRecord> GetAll()
        {
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserNewsRecord>().ToList();

            _dbObjectDictionary = list.ToDictionary(x => x.UserNewsRecordId);

            // Select is lazy, so each enumeration yields fresh business objects from the same
            // loaded list.
            return list.Select(Map);
        }

        public static void Create(this Business.UserNewsRecord userNewsRecord)
        {
            var userNewsRecordDB = Map(userNewsRecord);
            userNewsRecordDB.Create();
            _dbObjectDictionary.Add(userNewsRecordDB.UserNewsRecordId, userNewsRecordDB);
            userNewsRecord.UserNewsRecordId = userNewsRecordDB.UserNewsRecordId;
        }
        public static void Save(this Business.UserNewsRecord userNewsRecord) => Map(userNewsRecord).Save();
        public static void Remove(this Business.UserNewsRecord userNewsRecord) => Map(userNewsRecord).Remove();
    }
}
