using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーのストア商品バンドル
    [Table("user_store_product_bundle")]
    public class UserStoreProductBundle : IDataAccessObject
    {
        // ユーザーのストア商品バンドルID
        [AutoIncrement, PrimaryKey, Column("user_store_product_bundle_id")]
        public int UserStoreProductBundleId { get; set; }
        // ストア商品ID
        [Column("store_product_id")]
        public int StoreProductId { get; set; }
        // 残り時間
        [Column("remain_time")]
        public int RemainTime { get; set; }
        // 購入の状態
        [Column("purchased")]
        public bool Purchased { get; set; }
    }
}
