using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    /// <summary>
    /// Global trader settings held as rows; the shown code does not limit the table to a single
    /// row.
    /// </summary>
    [Table("trader_config")]
    public class TraderConfig : IDataAccessObject
    {
        [AutoIncrement, Column("trader_config_id"), PrimaryKey]
        public int TraderConfigId { get; set; }

        /// <summary>
        /// Maximun of active trader
        /// </summary>
        [Column("active_trader_count")]
        public int ActiveTraderCount { get; set; }
        
        /// <summary>
        /// The buy and sell recommendation delays are stored separately so they can differ.
        /// </summary>
        [Column("next_buy_recommend_time")]
        public int NextBuyRecommendTime { get; set; }
        
        [Column("next_sell_recommend_time")]
        public int NextSellRecommendTime { get; set; }
        
        /// <summary>
        /// Duration for force stopping the trader when trade failed
        /// </summary>
        [Column("trader_sleep_cooldown_time")]
        public int TraderSleepCooldownTime { get; set; }

        /// <summary>
        /// Random value 0 - 1
        /// </summary>
        [Column("premium_frenzy_chance")]
        public float PremiumFrenzyChance { get; set; }
        
        /// <summary>
        /// Random value 0 - 1
        /// </summary>
        [Column("normal_frenzy_chance")]
        public float NormalFrenzyChance { get; set; }

        [Column("investor_tap_event_add")]
        public int InvestorTapEventAdd { get; set; }

        /// <summary>
        /// Duration for force stopping the trader when trade is marginal traded
        /// </summary>
        [Column("marginal_trade_cool_down_time")]
        public float MarginalTradeCoolDownTime { get; set; }
    }
}
