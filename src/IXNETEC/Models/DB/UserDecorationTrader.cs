/*
 * Maps a user_decoration_trader row holding an action type string, an int remaining time and a
 * float discount.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_decoration_trader")]
    public class UserDecorationTrader : IDataAccessObject
    {
        /// <summary>
        /// The key comes from the object rather than being generated, and DecorationId is an
        /// ordinary column, so several rows may point at one decoration.
        /// </summary>
        [PrimaryKey]
        [Column("user_decoration_trader_id")]
        public int UserDecorationTraderId { get; set; }

        [Column("decoration_id")]
        public int DecorationId { get; set; }
        
        [Column("action_type")]
        public string ActionType { get; set; }
        
        [Column("action_remain_time")]
        public int ActionRemainTime { get; set; }

        [Column("discount")]
        public float Discount { get; set; }
    }
}
