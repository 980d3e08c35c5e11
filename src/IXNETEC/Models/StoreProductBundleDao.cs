/*
 * Loads every StoreProductBundle row and returns Business.StoreProductBundle objects, each built
 * by a private six-field copy.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class StoreProductBundleDao
	{
		public static IEnumerable<Business.StoreProductBundle> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.StoreProductBundle>().ToList();
			// The mapping is lazy and runs again on every enumeration of the result.
			return table.Select(storeProductBundle => Map(storeProductBundle));
		}

		private static Business.StoreProductBundle Map(DB.StoreProductBundle storeProductBundle)
		{
			// StoreProductId, TraderId and DecorationId are copied as stored keys, and Map
			// resolves none of them.
			return new Business.StoreProductBundle()
			{
				StoreProductBundleId = storeProductBundle.StoreProductBundleId,
				StoreProductId = storeProductBundle.StoreProductId,
				CurrencyType = storeProductBundle.CurrencyType,
				Amount = storeProductBundle.Amount,
				TraderId = storeProductBundle.TraderId,
				DecorationId = storeProductBundle.DecorationId
			};
		}
	}
}
