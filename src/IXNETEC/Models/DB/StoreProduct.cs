/*
 * Maps rows of store_product to objects through SQLite4Unity3d, one per product, with an id that
 * SQLite assigns on insert.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("store_product")]
    public class StoreProduct : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("store_product_id")]
        public int StoreProductId { set; get; }
        [Column("name")]
        public string Name { set; get; }
        /// <summary>
        /// Indexed makes table creation build an index on product_type, so queries that filter by
        /// type can use it.
        /// </summary>
        [Indexed, Column("product_type")]
        public string ProductType { set; get; }
        [Column("duration")]
        public int Duration { set; get; }
        [Column("amount")]
        public long Amount { set; get; }
        [Column("bonus")]
        public string Bonus { set; get; }
        [Column("description")]
        public string Description { set; get; }
        /// <summary>
        /// Sku and BonusSku are plain strings, and no uniqueness is declared on either.
        /// </summary>
        [Column("sku")]
        public string Sku { set; get; }
        [Column("purchase_type")]
        public string PurchaseType { set; get; }
        /// <summary>
        /// PurchaseCost is a float read back from REAL, so it keeps only single precision.
        /// </summary>
        [Column("purchase_cost")]
        public float PurchaseCost { set; get; }
        [Column("icon")]
        public string Icon { set; get; }
        [Column("bundle_duration")]
        public int BundleDuration { set; get; }
        [Column("bundle_value")]
        public string BundleValue { set; get; }
        [Column("sequence")]
        public int Sequence { set; get; }
        /// <summary>
        /// The bool columns is_enabled and remove_ads are stored as integers 0 and 1.
        /// </summary>
        [Column("is_enabled")]
        public bool IsEnabled { set; get; }
        [Column("purchase_cooldown")]
        public int PurchaseCooldown { set; get; }
        [Column("tab")]
        public int Tab { set; get; }
        [Column("remove_ads")]
        public bool RemoveAds { set; get; }
        [Column("bonus_percentage")]
        public float BonusPercentage { set; get; }
        [Column("bonus_sku")]
        public string BonusSku { set; get; }
    }
}
