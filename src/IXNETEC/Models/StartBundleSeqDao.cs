/*
 * Reads the StartBundleSeq table and maps each row to the business type, copying the product id,
 * the two next ids and the two type values.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class StartBundleSeqDao
	{
		public static IEnumerable<Business.StartBundleSeq> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.StartBundleSeq>().ToList();
			// The @ prefix lets record serve as an ordinary identifier.
			return table.Select(@record => Map(@record));
		}

		private static Business.StartBundleSeq Map(DB.StartBundleSeq @record)
		{
			return new Business.StartBundleSeq()
			{
				StoreProductId = @record.StoreProductId,
				NextBuyId = @record.NextBuyId,
				NextNotBuyId = @record.NextNotBuyId,
				BoughtType = @record.BoughtType,
				NotBoughtType = @record.NotBoughtType,
			};
		}
	}
}
