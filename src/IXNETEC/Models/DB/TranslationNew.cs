/*
 * Maps a translation_new row: an auto-assigned id, a lookup key string and one text column for
 * each language code.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("translation_new")]
    public class TranslationNew : IDataAccessObject
    {
        /// <summary>
        /// Unlike translation, this table is keyed on an auto-assigned int, so Key has no
        /// uniqueness constraint and duplicate keys are not rejected.
        /// </summary>
        [AutoIncrement, Column("translation_id"), PrimaryKey]
        public int TranslationId { get; set; }

        [Column("key")]
        public string Key { get; set; }

        [Column("eng")]
        public string Eng { get; set; }

        [Column("cn")]
        public string Cn { get; set; }

        [Column("zh")]
        public string Zh { get; set; }

        [Column("jp")]
        public string Jp { get; set; }

        [Column("fr")]
        public string Fr { get; set; }

        [Column("ptbr")]
        public string Ptbr { get; set; }

        [Column("kr")]
        public string Kr { get; set; }
    }
}
