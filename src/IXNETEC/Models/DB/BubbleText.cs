/*
 * Describes one row of the SQLite table bubble_text, binding each property to its column through
 * SQLite4Unity3d attributes, and holds data only.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    [Table("bubble_text")]
    public class BubbleText : IDataAccessObject
    {
        /// <summary>
        /// SQLite generates this key on insert; BubbleTextKey is a separate string column and not
        /// part of the key.
        /// </summary>
        [Column("bubble_text_id"), PrimaryKey, AutoIncrement]
        public int BubbleTextId { get; set; }

        [Column("bubble_text_key")]
        public string BubbleTextKey { get; set; }

        [Column("bubble_text_type")]
        public string BubbleTextType { get; set; }

        [Column("bubble_character_type")]
        public string BubbleCharacterType { get; set; }

        [Column("trader_id")]
        public int TraderId { get; set; }

        [Column("text")]
        public string Text { get; set; }
    }
}
