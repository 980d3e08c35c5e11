/*
 * Row type for the TableName.StartBundleSeq table, keyed by a store product id, holding two pairs
 * of int fields: an id and a type named for bought, and an id and a type named for not bought.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    /// <summary>
    /// Class to hold StartBundleSeq data.
    /// </summary>
    [Table(TableName.StartBundleSeq)]
    public class StartBundleSeq
    {
        public int StoreProductId { get; set; }
        public int NextBuyId { get; set; }
        public int NextNotBuyId { get; set; }
        public int BoughtType { get; set; }
        public int NotBoughtType { get; set; }
    }
}
