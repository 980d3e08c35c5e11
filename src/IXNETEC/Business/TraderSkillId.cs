/*
 * Gives names to the trader skill ids that code looks up by name, each equal to a row id in the
 * skill table's 2xx block, from 201 to 251. Nothing here holds state or logic; callers compare
 * these constants with the ids they read from the table.
 */
namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the traders' skills (the skill table's 2xx rows). The code names 206, 211, 212, 215,
    /// 216, 218, 222, 226, 228, 230, 237, 238, 239 and 241 by number where it uses them.
    /// </summary>
    public class TraderSkillId
    {
        /// <summary>
        /// Being const, each value is compiled into the code that reads it, so a changed id reaches
        /// other assemblies only when they are rebuilt.
        /// </summary>
        public const int NoobIsUs = 201;
        public const int TheWeddingFlower = 202;
        public const int TheKissingBaby = 203;
        public const int MisOfficiallyMrs = 204;
        public const int HoneymoonBeeper = 205;
        public const int GiveAway = 207;
        public const int Emoji1 = 208;
        public const int Emoji2 = 209;
        public const int Emoji3 = 210;
        public const int GreatTuna = 213;
        public const int WaterIsLife = 214;
        public const int HappyTraders = 217;
        public const int LuckyMimi = 219;
        public const int CorporateTax = 220;
        public const int Edit = 221;
        public const int CoconutMilkBath = 223;
        public const int EarnAmountPercent = 224;
        public const int GiftAmountPercent = 225;
        public const int CoinTapAmountPercent = 227;
        public const int GroupEarningIncreasePercent = 229;
        public const int AccuracyPercent = 231;
        public const int GrpAccuracyIncreasePercent = 232;
        public const int PassiveLearningPercent = 233;
        public const int GrpTradingLearningPercent = 234;
        public const int TradingLearningPercent = 235;
        public const int TapEventCooldownReduce = 236;
        public const int TapEventDurationAdd = 240;
        public const int GrpPoliceBribeChanceIncrease = 242;
        public const int TraderQuestChanceIncrease = 243;
        public const int GrpBullBearTradeChanceIncrease = 244;
        public const int GrpTraderJailTimeShorten = 245;
        public const int PlayerSkillTimeReduce = 246;
        public const int GrpMarginalTradeBorrowAdd = 247;
        public const int GrpMarginalTradeCooldownReduce = 248;
        public const int GemTradeChanceIncrease = 249;
        public const int NeverSleep = 250;
        /// <summary>
        /// The values are all distinct and all in the 2xx range, which keeps them on the trader
        /// rows of the skill table.
        /// </summary>
        public const int TraderUpgradeReduce = 251;
    }
}
