/*
 * Maps a user_decoration_type row linking a decoration id and a type string to a show flag, an int
 * remaining earn time and a world map id.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_decoration_type")]
    public class UserDecorationType : IDataAccessObject
    {
        /// <summary>
        /// The key is generated, so nothing here stops several rows sharing one DecorationId,
        /// letting one decoration carry more than one type or map entry.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        [Column("user_decoration_type_id")]
        public int UserDecorationTypeId { get; set; }

        [Column("decoration_id")]
        public int DecorationId { get; set; }

        [Column("decoration_type")]
        public string DecorationType { get; set; }

        [Column("show")]
        public bool Show { get; set; }

        [Column("earn_currency_remain_time")]
        public int EarnCurrencyRemainTime { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }
    }
}
