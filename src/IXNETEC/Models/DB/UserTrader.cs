/*
 * Maps rows of the user_trader table through SQLite4Unity3d, with each property bound to the
 * column named in its Column attribute.
 */
using Melsatra.Data;
using SQLite4Unity3d;
using UnityEngine;

namespace IXNETEC.Models.DB
{
    [Table("user_trader")]
    public class UserTrader : IDataAccessObject
    {
        /// <summary>
        /// The database assigns this key on insert, and it is separate from TraderId, so nothing in
        /// this mapping keeps TraderId unique across rows.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("user_trader_id")]
        public int UserTraderId { get; set; }
        
        [Column("trader_id")]
        public int TraderId { get; set; }
        
        [Column("level")]
        public int Level { get; set; }
        
        [Column("earn_coin_remain_time")]
        public int EarnCoinRemainTime { get; set; }
        
        [Column("earn_learning_remain_time")]
        public int EarnLearningRemainTime { get; set; }
        
        [Column("action_remain_time")]
        public int ActionRemainTime { get; set; }
        
        [Column("action_type")]
        public string ActionType { get; set; }
        
        [Column("is_owned")]
        public bool IsOwned { get; set; }

        [Column("is_new")]
        public bool IsNew { get; set; }
    }
}
