/*
 * Reads the whole StoreProduct table over the shared static connection and returns
 * Business.StoreProduct objects, built by a private Map that copies eighteen fields as stored.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class StoreProductDao
	{
		public static IEnumerable<Business.StoreProduct> GetAll()
		{
			// Rows are neither filtered on IsEnabled nor sorted by Sequence here, so any such
			// handling has to happen after GetAll returns.
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.StoreProduct>().ToList();
			// The mapping runs lazily, each time the result is enumerated.
			return table.Select(storeProduct => Map(storeProduct));
		}

		private static Business.StoreProduct Map(DB.StoreProduct storeProduct)
		{
			return new Business.StoreProduct()
			{
				StoreProductId = storeProduct.StoreProductId,
				ProductType = storeProduct.ProductType,
				Duration = storeProduct.Duration,
				Amount = storeProduct.Amount,
				Bonus = storeProduct.Bonus,
				Sku = storeProduct.Sku,
				PurchaseType = storeProduct.PurchaseType,
				PurchaseCost = storeProduct.PurchaseCost,
				Icon = storeProduct.Icon,
				BundleDuration = storeProduct.BundleDuration,
				BundleValue = storeProduct.BundleValue,
				Sequence = storeProduct.Sequence,
				IsEnabled = storeProduct.IsEnabled,
				PurchaseCooldown = storeProduct.PurchaseCooldown,
				Tab = storeProduct.Tab,
				RemoveAds = storeProduct.RemoveAds,
				BonusPercentage = storeProduct.BonusPercentage,
				BonusSku = storeProduct.BonusSku
			};
		}
	}
}
