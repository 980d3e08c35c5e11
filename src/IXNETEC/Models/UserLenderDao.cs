/*
 * Maps lender counters between the storage-side UserLender and Business.UserLender. Loaded and
 * created storage objects are cached in a static dictionary keyed by LenderId, so Save and Remove
 * reuse the object from GetAll or Create when the key matches.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;

namespace IXNETEC.Models
{
    public static class UserLenderDao
    {
        private static Dictionary<int, UserLender> _dbObjectDictionary = new Dictionary<int, UserLender>();
        
        private static UserLender Map(Business.UserLender userLender)
        {
            // For a known LenderId this reuses the cached object and overwrites its two counters;
            // an unknown id gets a new object that does not enter the cache.
            var userLenderDB = !_dbObjectDictionary.ContainsKey(userLender.LenderId) ? new UserLender() : _dbObjectDictionary[userLender.LenderId];
            userLenderDB.LenderId = userLender.LenderId;
            userLenderDB.SuccessReturnCount = userLender.SuccessReturnCount;
            userLenderDB.FailReturnCount = userLender.FailReturnCount;

            return userLenderDB;
        }
        private static Business.UserLender Map(UserLender userLender)
        {
            return new Business.UserLender
            {
                LenderId = userLender.LenderId,
                SuccessReturnCount = userLender.SuccessReturnCount,
                FailReturnCount = userLender.FailReturnCount
            };
        }

        public static System.Collections.Generic.IEnumerable<Business.UserLender> GetAll()
        {
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserLender>().ToList();

            // Replaces the whole cache; a duplicate LenderId in the table makes ToDictionary
            // throw.
            _dbObjectDictionary = list.ToDictionary(x => x.LenderId);

            return list.Select(Map);
        }

        public static void Create(this Business.UserLender userLender)
        {
            var userLenderDB = Map(userLender);
            userLenderDB.Create();
            // The id is not copied back to the business object, and Add throws if this LenderId is
            // already cached.
            _dbObjectDictionary.Add(userLenderDB.LenderId, userLenderDB);
        }
        public static void Save(this Business.UserLender userLender) => Map(userLender).Save();
        public static void Remove(this Business.UserLender userLender) => Map(userLender).Remove();
    }
}
