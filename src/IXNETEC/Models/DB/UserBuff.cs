/*
 * Maps a user_buff row: a buff type with a float amount, a remaining time and a world map id.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_buff")]
    public class UserBuff : IDataAccessObject
    {
        [AutoIncrement, Column("user_buff_id"), PrimaryKey]
        public int UserBuffId { get; set; }

        [Column("amount")]
        public float Amount { get; set; }

        [Column("buff_type")]
        public string BuffType { get; set; }

        /// <summary>
        /// RemainTime is a stored int, and this class never counts it down, so any decrease happens
        /// where rows are updated.
        /// </summary>
        [Column("remain_time")]
        public int RemainTime { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }
    }
}
