/*
 * Describes one row of the SQLite table event_gacha, binding each property to its column through
 * SQLite4Unity3d attributes, and holds data only.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    [Table("event_gacha")]
    public class EventGacha : IDataAccessObject
    {
        [Column("event_gacha_id"), PrimaryKey, AutoIncrement]
        public int EventGachaId { get; set; }

        [Column("item_name")]
        public string ItemName { get; set; }

        [Column("item_rare_type")]
        public string ItemRareType { get; set; }

        [Column("item_type")]
        public string ItemType { get; set; }

        [Column("item_id")]
        public int ItemId { get; set; }

        /// <summary>
        /// The row names its event both by the string EventCode and by the int EventId, as two
        /// independent columns.
        /// </summary>
        [Column("event_code")]
        public string EventCode { get; set; }

        [Column("event_id")]
        public int EventId { get; set; }

        [Column("chance")]
        public float Chance { get; set; }
    }
}
