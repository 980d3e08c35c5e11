/*
 * Describes one row of the SQLite table event_store_product, which holds an event id and a store
 * product id under its own generated key.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    [Table("event_store_product")]
    public class EventStoreProduct : IDataAccessObject
    {
        [Column("event_store_product_id"), PrimaryKey, AutoIncrement]
        public int EventStoreProductId { get; set; }

        [Column("event_id")]
        public int EventId { get; set; }

        [Column("store_product_id")]
        public int StoreProductId { get; set; }

        [Column("type")]
        public int Type { get; set; }
    }
}
