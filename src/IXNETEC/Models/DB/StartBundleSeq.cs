/*
 * Maps rows of start_bundle_seq to objects; each row holds two next ids and two type numbers for
 * one store product.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("start_bundle_seq")]
    public class StartBundleSeq : Melsatra.Data.IDataAccessObject
    {
        /// <summary>
        /// This is a primary key without AutoIncrement, so there is at most one row per product id,
        /// and the id comes from the data rather than from SQLite.
        /// </summary>
        [PrimaryKey, Column("store_product_id")]
        public int StoreProductId { set; get; }
        [Column("next_buy_id")]
        public int NextBuyId { set; get; }
        [Column("next_not_buy_id")]
        public int NextNotBuyId { set; get; }
        [Column("bought_type")]
        public int BoughtType { set; get; }
        [Column("not_bought_type")]
        public int NotBoughtType { set; get; }
    }
}
