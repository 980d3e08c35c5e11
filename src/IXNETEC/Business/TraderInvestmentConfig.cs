/*
 * Row type for TableName.TraderInvestmentConfig tuning how a trader invests, carrying
 * InvestmentType, CurrencyType, TraderRank and WorldMapId alongside its id.
 */
using OutdatedSQLite;

namespace IXNETEC.Business
{
    [Table(TableName.TraderInvestmentConfig)]
    public class TraderInvestmentConfig
    {
        public int TraderInvestmentConfigId { get; set; }
        public string InvestmentType { get; set; }
        public string CurrencyType { get; set; }
        public int TraderRank { get; set; }
        /// <summary>
        /// Buy and sell each pair a float accuracy with an int multiplier of the change price unit.
        /// </summary>
        public float BuyAccuracy { get; set; }
        public int BuyChangePriceUnitMultiplier { get; set; }
        public float SellAccuracy { get; set; }
        public int SellChangePriceUnitMultiplier { get; set; }
        public int InvestmentDuration { get; set; }
        /// <summary>
        /// Min and max float portion bounds, with a separate pair for marginal trades.
        /// </summary>
        public float MinPortion { get; set; }
        public float MaxPortion { get; set; }
        public float MinMarginalPortion { get; set; }
        public float MaxMarginalPortion { get; set; }
        public int RecoverGem { get; set; }
        public int WorldMapId { get; set; }
        public float CoinPortionBuyMultiplier { get; set; }
        public float CoinPortionSellMultiplier { get; set; }
    }
}
