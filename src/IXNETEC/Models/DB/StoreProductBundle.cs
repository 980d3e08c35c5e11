/*
 * Maps rows of store_product_bundle to objects; each row holds one currency type and amount, with
 * a trader id and a decoration id, for a store product.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("store_product_bundle")]
    public class StoreProductBundle : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("store_product_bundle_id")]
        public int StoreProductBundleId { set; get; }
        /// <summary>
        /// StoreProductId has no index, so finding every row of one product scans the whole table.
        /// </summary>
        [Column("store_product_id")]
        public int StoreProductId { set; get; }
        /// <summary>
        /// Indexed builds an index on currency_type when the library creates the table.
        /// </summary>
        [Indexed, Column("currency_type")]
        public string CurrencyType { set; get; }
        [Column("amount")]
        public long Amount { set; get; }
        [Column("trader_id")]
        public int TraderId { set; get; }
        [Column("decoration_id")]
        public int DecorationId { set; get; }
    }
}
