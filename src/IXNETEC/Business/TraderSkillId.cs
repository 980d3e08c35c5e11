namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the traders' skills (the skill table's 2xx rows). 206, 212, 237 and 241 are named by
    /// number where the code uses them.
    /// </summary>
    public class TraderSkillId
    {
        public const int NoobIsUs = 201;
        public const int TheWeddingFlower = 202;
        public const int TheKissingBaby = 203;
        public const int MisOfficiallyMrs = 204;
        public const int HoneymoonBeeper = 205;
        public const int GiveAway = 207;
        public const int Emoji1 = 208;
        public const int Emoji2 = 209;
        public const int Emoji3 = 210;
        public const int GreatTuna = 211;
        public const int WaterIsLife = 213;
        public const int HappyTraders = 214;
        public const int LuckyMimi = 215;
        public const int CorporateTax = 216;
        public const int Edit = 217;
        public const int CoconutMilkBath = 218;
        public const int EarnAmountPercent = 219;
        public const int GiftAmountPercent = 220;
        public const int CoinTapAmountPercent = 221;
        public const int GroupEarningIncreasePercent = 222;
        public const int AccuracyPercent = 223;
        public const int GrpAccuracyIncreasePercent = 224;
        public const int PassiveLearningPercent = 225;
        public const int GrpTradingLearningPercent = 226;
        public const int TradingLearningPercent = 227;
        public const int TapEventCooldownReduce = 228;
        public const int TapEventDurationAdd = 229;
        public const int GrpPoliceBribeChanceIncrease = 230;
        public const int TraderQuestChanceIncrease = 231;
        public const int GrpBullBearTradeChanceIncrease = 232;
        public const int GrpTraderJailTimeShorten = 233;
        public const int PlayerSkillTimeReduce = 234;
        public const int GrpMarginalTradeBorrowAdd = 235;
        public const int GrpMarginalTradeCooldownReduce = 236;
        public const int GemTradeChanceIncrease = 238;
        public const int NeverSleep = 239;
        public const int TraderUpgradeReduce = 240;
    }
}
