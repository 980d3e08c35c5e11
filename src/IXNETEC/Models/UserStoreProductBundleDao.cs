/*
 * Converts store product bundle data between the business type and the database row type, and
 * loads, creates, saves and removes it. GetAll reads the whole table and rebuilds a static cache
 * of row objects keyed by UserStoreProductBundleId. The business-to-row Map reuses a cached row
 * when the id matches, so Save and Remove work on the instance GetAll loaded. If GetAll has not
 * run, those calls build a fresh row object each time.
 */
using IXNETEC.Models.DB;
using Melsatra.Data;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Models
{
    public static class UserStoreProductBundleDao
    {
        /// <summary>
        /// Copies every field onto the cached row for this id, or onto a new row when the id is not
        /// cached. A new row made here is not added to the cache.
        /// </summary>
        private static UserStoreProductBundle Map(IXNETEC.Business.UserStoreProductBundle userStoreProductBundle)
        {
            UserStoreProductBundle dbUserStoreProductBundle = _dbObjectDictionary.ContainsKey(userStoreProductBundle.UserStoreProductBundleId) ? _dbObjectDictionary[userStoreProductBundle.UserStoreProductBundleId] : new UserStoreProductBundle();
            dbUserStoreProductBundle.UserStoreProductBundleId = userStoreProductBundle.UserStoreProductBundleId;
            dbUserStoreProductBundle.StoreProductId = userStoreProductBundle.StoreProductId;
            dbUserStoreProductBundle.RemainTime = userStoreProductBundle.RemainTime;
            dbUserStoreProductBundle.Purchased = userStoreProductBundle.Purchased;
            return dbUserStoreProductBundle;
        }
        private static IXNETEC.Business.UserStoreProductBundle Map(UserStoreProductBundle userStoreProductBundle)
        {
            return new IXNETEC.Business.UserStoreProductBundle
            {
                UserStoreProductBundleId = userStoreProductBundle.UserStoreProductBundleId,
                StoreProductId = userStoreProductBundle.StoreProductId,
                RemainTime = userStoreProductBundle.RemainTime,
                Purchased = userStoreProductBundle.Purchased,
            };
        }

        public static IEnumerable<IXNETEC.Business.UserStoreProductBundle> GetAll ()
        {
            List<UserStoreProductBundle> dbList = IDataAccessObjectExtensionMethods.Connection.Table<UserStoreProductBundle>().ToList();
            // Replaces the cache wholesale, dropping rows that earlier Create calls added.
            // ToDictionary throws if two rows share an id.
            _dbObjectDictionary = dbList.ToDictionary(x => x.UserStoreProductBundleId);
            // Select is deferred, so each enumeration builds new business objects from the same
            // cached row instances.
            return dbList.Select (Map);
        }

        public static void Create(this IXNETEC.Business.UserStoreProductBundle userStoreProductBundle) {
            var dbUserStoreProductBundle = Map(userStoreProductBundle);
            dbUserStoreProductBundle.Create();
            // Dictionary.Add throws ArgumentException when the id is already cached, for example
            // for a bundle that GetAll has already loaded.
            _dbObjectDictionary.Add(dbUserStoreProductBundle.UserStoreProductBundleId, dbUserStoreProductBundle);
            // Copies the row's id back, so the caller sees any id the row's Create set.
            userStoreProductBundle.UserStoreProductBundleId = dbUserStoreProductBundle.UserStoreProductBundleId;
        }
        public static void Save(this IXNETEC.Business.UserStoreProductBundle userStoreProductBundle) {
            var dbUserStoreProductBundle = Map(userStoreProductBundle);
            dbUserStoreProductBundle.Save();
        }
        public static void Remove (this IXNETEC.Business.UserStoreProductBundle userStoreProductBundle) {
            var dbUserStoreProductBundle = Map(userStoreProductBundle);
            dbUserStoreProductBundle.Remove();
        }

        private static Dictionary<int, UserStoreProductBundle> _dbObjectDictionary = new Dictionary<int, UserStoreProductBundle>();
    }
}
