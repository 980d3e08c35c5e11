using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    /// <summary>
    /// The StoreProductBundle a bunch of rewards that will be given to a player each time they buy a StoreProduct.
    /// </summary>
    [Table(TableName.StoreProductBundle)]
    public class StoreProductBundle
    {
        public int StoreProductBundleId { get; set; }
        /// <summary>
        /// Several rows can share one StoreProductId, and together they make up that product's
        /// rewards.
        /// </summary>
        public int StoreProductId { get; set; }
        public string CurrencyType { get; set; }
        public long Amount { get; set; }
        public int TraderId { get; set; }
        public int DecorationId { get; set; }
    }
}
