/*
 * Maps rows of the user_trader_investment table through SQLite4Unity3d; each property reads and
 * writes the column named in its Column attribute.
 */
using Melsatra.Data;
using SQLite4Unity3d;
using UnityEngine;

namespace IXNETEC.Models.DB
{
    [Table("user_trader_investment")]
    public class UserTraderInvestment : IDataAccessObject
    {
        /// <summary>
        /// The database assigns this id on insert. Rows are keyed by this id alone, so nothing here
        /// makes TraderInvestmentId, Spot or WorldMapId unique.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("user_trader_investment_id")]
        public int UserTraderInvestmentId { get; set; }        
        
        [Column("trader_investment_id")]
        public int TraderInvestmentId { get; set; }
        
        [Column("spot")]
        public int Spot { get; set; }
        
        [Column("lot_count")]
        public int LotCount { get; set; }           
        
        [Column("trader_investment_config_id")]
        public int TraderInvestmentConfigId { get; set; }
        
        /// <summary>
        /// The price and percentage columns from here on are single-precision float, unlike the
        /// double amounts in UserTask, so stored values keep only about seven significant digits.
        /// </summary>
        [Column("buy_price")]
        public float BuyPrice { get; set; }
        
        [Column("target_price")]
        public float TargetPrice { get; set; }
        
        [Column("target_percentage")]
        public float TargetPercentage { get; set; }
        
        [Column("sell_price")]
        public float SellPrice { get; set; }
        
        [Column("sell_percentage")]
        public float SellPercentage { get; set; }
        
        [Column("action_type")]
        public string ActionType { get; set; }
        
        [Column("remain_time")]
        public int RemainTime { get; set; }
        
        [Column("world_map_id")]
        public int WorldMapId { get; set; }
        
        [Column("investment_type")]
        public int InvestmentType { get; set; }
        
        [Column("debit")]
        public float Debit { get; set; }
    }
}
