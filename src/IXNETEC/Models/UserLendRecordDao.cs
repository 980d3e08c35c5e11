/*
 * Moves lend records between the storage-side UserLendRecord and Business.UserLendRecord, keeping
 * each storage object it has loaded or created in a static dictionary keyed by LenderClassType.
 * GetAll fills that dictionary from the table. Later Save or Remove calls look the key up there,
 * so they act on the object that was loaded rather than on a new one. Writes therefore reuse
 * loaded objects only after GetAll has run; before that, or for an unknown key, Map builds a new
 * storage object.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;

namespace IXNETEC.Models
{
    public static class UserLendRecordDao
    {
        /// <summary>
        /// Shared by all callers for the life of the process. GetAll replaces it wholesale, Create
        /// adds to it, and Remove never takes entries out of it.
        /// </summary>
        private static Dictionary<int, UserLendRecord> _dbObjectDictionary = new Dictionary<int, UserLendRecord>();
        
        private static UserLendRecord Map(Business.UserLendRecord userLendRecord)
        {
            // On a key hit the cached object is overwritten in place below, so its fields already
            // hold the new values before Save or Remove runs, and they keep them whatever that
            // call does.
            var userLendRecordDB = !_dbObjectDictionary.ContainsKey(userLendRecord.LenderClassType) ? new UserLendRecord() : _dbObjectDictionary[userLendRecord.LenderClassType];
            userLendRecordDB.LenderClassType = userLendRecord.LenderClassType;
            // The enum is stored as its integer value and cast back in the reverse Map, so
            // renumbering LendRecordState members changes what already stored records mean.
            userLendRecordDB.State = (int)userLendRecord.State;
            userLendRecordDB.CoolDown = userLendRecord.CoolDown;
            userLendRecordDB.CollectAmount = userLendRecord.CollectAmount;
            userLendRecordDB.CollectedAmount = userLendRecord.CollectedAmount;
            userLendRecordDB.NextCollectTime = userLendRecord.NextCollectTime;
            userLendRecordDB.LenderId = userLendRecord.LenderId;
            userLendRecordDB.TargetInterest = userLendRecord.TargetInterest;
            userLendRecordDB.LastUpdate = userLendRecord.LastUpdate;
            userLendRecordDB.LendAmount = userLendRecord.LendAmount;
            userLendRecordDB.LendCurrency = userLendRecord.LendCurrency;
            userLendRecordDB.PeriodCount = userLendRecord.PeriodCount;
            userLendRecordDB.InterestReturnPeriod = userLendRecord.InterestReturnPeriod;
            userLendRecordDB.DefaultRate = userLendRecord.DefaultRate;
            userLendRecordDB.ResultFail = userLendRecord.ResultFail;
            userLendRecordDB.ReturnPeriodReduceRate = userLendRecord.ReturnPeriodReduceRate;
            userLendRecordDB.ExtraInterestRate = userLendRecord.ExtraInterestRate;

            return userLendRecordDB;
        }
        private static Business.UserLendRecord Map(UserLendRecord userLendRecord)
        {
            return new Business.UserLendRecord
            {
                LenderClassType = userLendRecord.LenderClassType,
                State = (Business.UserLendRecord.LendRecordState)userLendRecord.State,
                CoolDown = userLendRecord.CoolDown,
                CollectAmount = userLendRecord.CollectAmount,
                CollectedAmount = userLendRecord.CollectedAmount,
                NextCollectTime = userLendRecord.NextCollectTime,
                LenderId = userLendRecord.LenderId,
                TargetInterest = userLendRecord.TargetInterest,
                LastUpdate = userLendRecord.LastUpdate,
                LendAmount = userLendRecord.LendAmount,
                LendCurrency = userLendRecord.LendCurrency,
                PeriodCount = userLendRecord.PeriodCount,
                InterestReturnPeriod = userLendRecord.InterestReturnPeriod,
                DefaultRate = userLendRecord.DefaultRate,
                ResultFail = userLendRecord.ResultFail,
                ReturnPeriodReduceRate = userLendRecord.ReturnPeriodReduceRate,
                ExtraInterestRate = userLendRecord.ExtraInterestRate
            };
        }

        public static System.Collections.Generic.IEnumerable<Business.UserLendRecord> GetAll()
        {
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserLendRecord>().ToList();

            // ToDictionary throws ArgumentException if two loaded records share a LenderClassType.
            // Entries added by earlier Create calls are dropped here.
            _dbObjectDictionary = list.ToDictionary(x => x.LenderClassType);

            return list.Select(Map);
        }

        public static void Create(this Business.UserLendRecord userLendRecord)
        {
            var userLendRecordDB = Map(userLendRecord);
            userLendRecordDB.Create();
            // Dictionary.Add throws if the key is already cached, for example when Create is
            // called for a LenderClassType that GetAll already loaded; the storage Create has
            // already run by then. LenderClassType is not copied back to the business object.
            _dbObjectDictionary.Add(userLendRecordDB.LenderClassType, userLendRecordDB);
        }
        public static void Save(this Business.UserLendRecord userLendRecord) => Map(userLendRecord).Save();
        public static void Remove(this Business.UserLendRecord userLendRecord) => Map(userLendRecord).Remove();
    }
}
