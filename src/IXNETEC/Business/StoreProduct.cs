/*
 * Row type for the TableName.StoreProduct table describing one purchasable product, with price,
 * bundle, cooldown, tab and ad-removal fields. Name and Description are read-only and are derived
 * from StoreProductId rather than stored. IsNonConsumable classifies the product by its
 * ProductType string.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.StoreProduct)]
    public class StoreProduct
    {
        public int StoreProductId { get; set; }

        private string _name;
        public string Name
        {
            get
            {
                // Built once on first read and then cached: StoreProductId 12 gives
                // StoreProduct12, and later changes to StoreProductId do not change the cached
                // value.
                if (_name == null)
                {
                    _name = string.Format("StoreProduct{0}", StoreProductId);
                }
                return _name;
            }
        }

        public string ProductType { get; set; }
        public int Duration { get; set; }
        public long Amount { get; set; }
        public string Bonus { get; set; }

        private string _description;
        public string Description
        {
            get
            {
                // Same lazy caching as Name, with the StoreDescription prefix.
                if (_description == null)
                {
                    _description = string.Format("StoreDescription{0}", StoreProductId);
                }
                return _description;
            }
        }

        public string Sku { get; set; }
        public string PurchaseType { get; set; }
        public float PurchaseCost { get; set; }
        public string Icon { get; set; }
        public int BundleDuration { get; set; }
        public string BundleValue { get; set; }
        public int Sequence { get; set; }
        public bool IsEnabled { get; set; }
        public int PurchaseCooldown { get; set; }
        public int Tab { get; set; }
        public bool RemoveAds { get; set; }
        public float BonusPercentage { get; set; }
        public string BonusSku { get; set; }

        /// <summary>
        /// True only for the exact strings Bundle, StarterBundle and EventBundle; the == comparison
        /// is case-sensitive, and a null ProductType gives false.
        /// </summary>
        public bool IsNonConsumable()
        {
            return ProductType == "Bundle" ||
                ProductType == "StarterBundle" ||
                ProductType == "EventBundle";
        }       
    }
}
