/*
 * Moves user store product data (product id and remaining cooldown) between the business object
 * and its database row, and wraps load, create, save and remove. GetAll fills a static id-to-row
 * cache. Map then fills in that cached row instead of allocating a new one, so later saves and
 * removes reach the loaded instance.
 */
using IXNETEC.Models.DB;
using Melsatra.Data;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Models
{
    public static class UserStoreProductDao
    {
        private static UserStoreProduct Map(IXNETEC.Business.UserStoreProduct userStoreProduct)
        {
            // Matches on UserStoreProductId. An id that GetAll or Create has not cached gets a
            // new, uncached row.
            UserStoreProduct dbUserStoreProduct = _dbObjectDictionary.ContainsKey(userStoreProduct.UserStoreProductId) ? _dbObjectDictionary[userStoreProduct.UserStoreProductId] : new UserStoreProduct();
            dbUserStoreProduct.UserStoreProductId = userStoreProduct.UserStoreProductId;
            dbUserStoreProduct.StoreProductId = userStoreProduct.StoreProductId;
            dbUserStoreProduct.RemainCooldownTime = userStoreProduct.RemainCooldownTime;
            return dbUserStoreProduct;
        }
        private static IXNETEC.Business.UserStoreProduct Map(UserStoreProduct userStoreProduct)
        {
            return new IXNETEC.Business.UserStoreProduct
            {
                UserStoreProductId = userStoreProduct.UserStoreProductId,
                StoreProductId = userStoreProduct.StoreProductId,
                RemainCooldownTime = userStoreProduct.RemainCooldownTime,
            };
        }

        public static IEnumerable<IXNETEC.Business.UserStoreProduct> GetAll ()
        {
            List<UserStoreProduct> dbList = IDataAccessObjectExtensionMethods.Connection.Table<UserStoreProduct>().ToList();
            // Assigned before returning, so the cache is refreshed even if the caller never
            // enumerates the result.
            _dbObjectDictionary = dbList.ToDictionary(x => x.UserStoreProductId);
            return dbList.Select (Map);
        }

        public static void Create(this IXNETEC.Business.UserStoreProduct userStoreProduct) {
            var dbUserStoreProduct = Map(userStoreProduct);
            dbUserStoreProduct.Create();
            // The row is cached only after its Create call returns, so an exception there leaves
            // the cache unchanged.
            _dbObjectDictionary.Add(dbUserStoreProduct.UserStoreProductId, dbUserStoreProduct);
            userStoreProduct.UserStoreProductId = dbUserStoreProduct.UserStoreProductId;
        }
        public static void Save(this IXNETEC.Business.UserStoreProduct userStoreProduct) {
            var dbUserStoreProduct = Map(userStoreProduct);
            dbUserStoreProduct.Save();
        }
        public static void Remove (this IXNETEC.Business.UserStoreProduct userStoreProduct) {
            var dbUserStoreProduct = Map(userStoreProduct);
            // Remove does not touch the cache, so a later Map with the same id still finds and
            // reuses this row.
            dbUserStoreProduct.Remove();
        }

        private static Dictionary<int, UserStoreProduct> _dbObjectDictionary = new Dictionary<int, UserStoreProduct>();
    }
}
