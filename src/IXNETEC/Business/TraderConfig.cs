/*
 * Row type for TableName.TraderConfig holding trader settings: active trader count, int recommend
 * and sleep times, frenzy chances split by Premium and Normal, an int tap-event add and a float
 * marginal-trade cooldown.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TraderConfig)]
    public class TraderConfig
    {
        public int TraderConfigId { get; set; }
        public int ActiveTraderCount { get; set; }
        public int NextBuyRecommendTime { get; set; }
        public int NextSellRecommendTime { get; set; }
        public int TraderSleepCooldownTime { get; set; }
        public float PremiumFrenzyChance { get; set; }
        public float NormalFrenzyChance { get; set; }
        public int InvestorTapEventAdd { get; set; }
        public float MarginalTradeCoolDownTime { get; set; }
    }
}
