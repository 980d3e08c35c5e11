/*
 * A flat set of global tuning values. It computes nothing, so ranges, units and the links between
 * fields are kept by the code that fills and reads it.
 */
namespace IXNETEC.Business {

    public class GeneralConfig {
        public int MaxTraderSpot { get; set; }
        public int GetchaGemAmount { get; set; }
        public int CoinGetchaDuplicateLearning { get; set; }
        public int GemGetchaDuplicateLearning { get; set; }
        /// <summary>
        /// The duration, cooldown, period and interval fields are plain ints, and their time unit
        /// is not set here.
        /// </summary>
        public int TapEventDuration { get; set; }
        public int TapEventRewardGemAmount { get; set; }
        public int TapEventRewardTokenAmount { get; set; }
        public float TapEventLearningMultiplier { get; set; }
        /// <summary>
        /// LearningTapCount, GemTapCount, TokenTapCount, EventGachaUnique and DefaultRate each come
        /// as a Min/Max pair, and nothing here checks that Min is at most Max.
        /// </summary>
        public int LearningTapCountMin { get; set; }
        public int LearningTapCountMax { get; set; }
        public int MailCooldownTime { get; set; }
        public int DecorationTraderPeriod { get; set; }
        public int DecorationTraderCooldownTime { get; set; }
        public int RecommendTraderPeriod { get; set; }
        public int RecommendTraderCooldownTime { get; set; }
        /// <summary>
        /// OfflineVaultCapMultiplier and OfflineVaultCapPercentage are separate fields, and which
        /// one applies is decided outside this class.
        /// </summary>
        public float OfflineVaultCapMultiplier { get; set; }
        public int NewsCooldownTime { get; set; }
        public int AdsGemCooldownTime { get; set; }
        public int PlayerDisablePeriod { get; set; }
        public int DistinctTraderCount { get; set; }
        /// <summary>
        /// Normal and premium values come in matched pairs for bail gem multipliers and police
        /// success gem rewards.
        /// </summary>
        public float BailNormalRequireGemMultiplier { get; set; }
        public float BailPremiumRequireGemMultiplier { get; set; }
        public int PoliceSuccessNormalRewardGem { get; set; }
        public int PoliceSuccessPremiumRewardGem { get; set; }
        public int PoliceSuccessCount { get; set; }
        public int MailCoinMinValue { get; set; }
        public int FacebookGemGain { get; set; }
        public int EventStartGachaRequirement { get; set; }
        public int FiveStarGemGachaDuplicateToken { get; set; }
        public int FourStarGemGachaDuplicateToken { get; set; }
        public int EventGachaUniqueMin { get; set; }
        public int EventGachaUniqueMax { get; set; }
        public int TokenGachaDuplicateGem { get; set; }
        public float OfflineVaultCapPercentage { get; set; }
        /// <summary>
        /// A long, unlike the int MailCoinMinValue, so the cap can go past the int range.
        /// </summary>
        public long MailCoinCap { get; set; }
        public int DailyBonusPlayerCustomDuplicateToken { get; set; }
        public int GemTapCountMin { get; set; }
        public int GemTapCountMax { get; set; }
        public int TokenTapCountMin { get; set; }
        public int TokenTapCountMax { get; set; }
        public float BaseTraderGemTradeChance { get; set; }
        public int IndexChartRefreshInterval { get; set; }
        public int IndexTradingSuccessCount { get; set; }
        public int IndexTradingSuccessTokenReward { get; set; }
        public int IndexTradingRefreshLearningCostPerMinute { get; set; }
        public int LendSuccessCount { get; set; }
        public int LendSuccessTokenReward { get; set; }
        public float MinDefaultRate { get; set; }
        public float MaxDefaultRate { get; set; }
        public int LenderRefreshHeartSpend { get; set; }
        public int LendChartRefreshInterval { get; set; }
        public float DecorationTraderMaxCoinMultiplier { get; set; }
        public int NewEvent { get; set; }
        public float ActualBuffer { get; set; }
        public float MaxTradeChance { get; set; }
        public int QuestRefreshTime { get; set; }
        public int FirstStarterBundle { get; set; }

    }
}
