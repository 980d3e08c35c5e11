using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーのストア商品
    [Table("user_store_product")]
    public class UserStoreProduct : IDataAccessObject
    {
        // ユーザーのストア商品ID
        [AutoIncrement, PrimaryKey, Column("user_store_product_id")]
        public int UserStoreProductId { get; set; }
        // ストア商品ID
        [Column("store_product_id")]
        public int StoreProductId { get; set; }
        // クールタイムの残り
        [Column("remain_cooldown_time")]
        public int RemainCooldownTime { get; set; }
    }
}
