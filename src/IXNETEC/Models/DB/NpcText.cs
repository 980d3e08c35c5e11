/*
 * Maps rows of npc_text to objects.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("npc_text")]
    public class NpcText : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("npc_text_id")]
        public int NpcTextId { set; get; }
        /// <summary>
        /// TraderId and NpcTextType are marked Indexed, so creating the table through the library
        /// also builds an index on each, which speeds lookups filtered by those columns.
        /// </summary>
        [Indexed, Column("trader_id")]
        public int TraderId { set; get; }
        [Indexed, Column("npc_text_type")]
        public string NpcTextType { set; get; }
        [Column("text")]
        public string Text { set; get; }
    }
}
