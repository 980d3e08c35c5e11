using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    /// <summary>
    /// Per-rank tuning for one investment type and currency on one world map.
    /// </summary>
    [Table("trader_investment_config")]
    public class TraderInvestmentConfig : IDataAccessObject
    {
        [AutoIncrement, Column("trader_investment_config_id"), PrimaryKey]
        public int TraderInvestmentConfigId { get; set; }

        [Column("investment_type")]
        public string InvestmentType { get; set; }


        [Column("currency_type")]
        public string CurrencyType { get; set; }


        [Column("trader_rank")]
        public int TraderRank { get; set; }

        [Column("buy_accuracy")]
        public float BuyAccuracy { get; set; }

        [Column("sell_accuracy")]
        public float SellAccuracy { get; set; }

        /// <summary>
        /// These unit multipliers are ints while the accuracy and coin portion values are floats.
        /// </summary>
        [Column("buy_change_price_unit_multiplier")]
        public int BuyChangePriceUnitMultiplier { get; set; }

        [Column("sell_change_price_unit_multiplier")]
        public int SellChangePriceUnitMultiplier { get; set; }

        [Column("coin_portion_buy_multiplier")]
        public float CoinPortionBuyMultiplier { get; set; }
        
        [Column("coin_portion_sell_multiplier")]
        public float CoinPortionSellMultiplier { get; set; }

        /// <summary>
        /// How long will take for a trade to complete.
        /// </summary>
        [Column("investment_duration")]
        public int InvestmentDuration { get; set; }

        /// <summary>
        /// Mininum porition when investor performe investment
        /// </summary>
        [Column("min_portion")]
        public float MinPortion { get; set; }

        /// <summary>
        /// Maximum porition when investor performe investment
        /// </summary>
        [Column("max_portion")]
        public float MaxPortion { get; set; }

        /// <summary>
        /// Mininum porition if trade is marginal and player choose to trade
        /// </summary>
        [Column("min_marginal_portion")]
        public float MinMarginalPortion { get; set; }

        /// <summary>
        /// Maximum porition if trade is marginal and player choose to trade
        /// </summary>
        [Column("max_marginal_portion")]
        public float MaxMarginalPortion { get; set; }

        /// <summary>
        /// Int gem amount; gems are whole units elsewhere as well.
        /// </summary>
        [Column("recover_gem")]
        public int RecoverGem { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }
    }
}
