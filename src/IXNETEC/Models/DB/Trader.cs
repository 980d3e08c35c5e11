/*
 * Maps one row of the trader table: identity and display text, rank and level cap, gacha chance
 * and accuracy, coin earning rates, trade success and failure outcomes, movement, and
 * recommendation and unlock settings. Every member is a stored column and the class computes
 * nothing, so any formula built on these values lives in the code that reads them. For example,
 * BaseEarnCoin 10 with EarnCoinPeriod 5 works out to 2 coins per second.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("trader")]
    public class Trader : IDataAccessObject
    {
        /// <summary>
        /// SQLite assigns this key on insert because it is marked AutoIncrement.
        /// </summary>
        [AutoIncrement, Column("trader_id"), PrimaryKey]
        public int TraderId { get; set; }

        [Column("name")]
        public string Name { get; set; }

        [Column("description")]
        public string Description { get; set; }

        /// <summary>
        /// Type, grade, platform and body are stored as free strings, and the columns enforce no
        /// set of allowed values.
        /// </summary>
        [Column("trader_type")]
        public string TraderType { get; set; }

        [Column("trader_grade")]
        public string TraderGrade { get; set; }

        [Column("trader_rank")]
        public int TraderRank { get; set; }

        [Column("platform")]
        public string Platform { get; set; }

        [Column("body")]
        public string Body { get; set; }

        [Column("max_level")]
        public int MaxLevel { get; set; }

        /// <summary>
        /// GetchaChance and BaseAccuracy are plain floats, and this class enforces no range on
        /// them.
        /// </summary>
        [Column("getcha_chance")]
        public float GetchaChance { get; set; }

        [Column("base_accuracy")]
        public float BaseAccuracy { get; set; }

        /// <summary>
        /// Fomular = Earns baseEarnCoin coin in earnCoinPeriod second
        /// </summary>
        [Column("base_earn_coin")]
        public int BaseEarnCoin { get; set; }

        /// <summary>
        /// Coins earned in earnCoinPeriod second
        /// </summary>
        [Column("earn_coin_period")]
        public int EarnCoinPeriod { get; set; }

        /// <summary>
        /// Duration for learning rank up
        /// </summary>
        [Column("earn_learning_period")]
        public int EarnLearningPeriod { get; set; }

        /// <summary>
        /// Coin per second for FrenzyNow
        /// </summary>
        [Column("frenzy_coin_per_second")]
        public int FrenzyCoinPerSecond { get; set; }

        /// <summary>
        /// Together with the currency type and amount below, this chance describes a reward that a
        /// successful trade can pay.
        /// </summary>
        [Column("trade_success_reward_chance")]
        public float TradeSuccessRewardChance { get; set; }

        [Column("trade_success_reward_currency_type")]
        public string TradeSuccessRewardCurrencyType { get; set; }

        [Column("trade_success_reward_currency_amount")]
        public int TradeSuccessRewardCurrencyAmount { get; set; }

        /// <summary>
        /// The learning multipliers come as a pair of floats, one for success and one for failure.
        /// </summary>
        [Column("trade_success_learning_multiplier")]
        public float TradeSuccessLearningMultiplier { get; set; }

        [Column("trade_fail_learning_multiplier")]
        public float TradeFailLearningMultiplier { get; set; }

        /// <summary>
        /// Disable period if faild trading
        /// </summary>
        [Column("trade_fail_disable_period")]
        public int TradeFailDisablePeriod { get; set; }

        /// <summary>
        /// Trader move speed from search to buy/sell and vice versa
        /// </summary>
        [Column("movement_speed")]
        public float MovementSpeed { get; set; }

        /// <summary>
        /// Just teleport trader to destnation
        /// </summary>
        [Column("teleport")]
        public bool Teleport { get; set; }

        /// <summary>
        /// The gem amount and the dialog string are stored separately, so either can change without
        /// the other.
        /// </summary>
        [Column("recommend_gem")]
        public int RecommendGem { get; set; }

        [Column("recommend_dialog")]
        public string RecommendDialog { get; set; }

        /// <summary>
        /// The world map id is stored as a plain int, and no foreign key is declared.
        /// </summary>
        [Column("unlock_world_map_id")]
        public int UnlockWorldMapId { get; set; }
    }
}
