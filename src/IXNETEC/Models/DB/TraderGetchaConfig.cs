/*
 * Maps a trader_getcha_config row: a coin getcha count and a coin amount for a world map id.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("trader_getcha_config")]
    public class TraderGetchaConfig : IDataAccessObject
    {
        [AutoIncrement, Column("trader_getcha_config_id"), PrimaryKey]
        public int TraderGetchaConfigId { get; set; }

        [Column("coin_getcha_count")]
        public int CoinGetchaCount { get; set; }

        /// <summary>
        /// This value is a long, unlike the int count, so coin values beyond the int range still
        /// fit.
        /// </summary>
        [Column("trader_getcha_coin")]
        public long TraderGetchaCoin { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }
    }
}
