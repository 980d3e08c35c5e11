/*
 * Gathers the string keys for stat actions, every value spelled exactly like its constant's
 * identifier. Renaming only an identifier leaves the key unchanged, while editing a value changes
 * the key itself. The class holds only constants and has no methods.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    public class StatsAction
    {
        /// <summary>
        /// Trade, social and popup keys, then purchase keys for packs, tokens and gems; KeysBought
        /// sits apart at the end of the class.
        /// </summary>
        public const string SuccessTrade = "SuccessTrade";
        public const string FBFollowGem = "FBFollowGem";
        public const string ShowRateUsPopup = "ShowRateUsPopup";
        public const string StarterPack = "StarterPack";
        public const string TokenBought = "TokenBought";
        public const string GemsBought = "GemsBought";
        /// <summary>
        /// Gem and token grant keys split by source: mail with or without video, investor and
        /// achievement.
        /// </summary>
        public const string MailWithVideoGems = "MailWithVideoGems";
        public const string MailWithoutVideoGems = "MailWithoutVideoGems";
        public const string InvestorGems = "InvestorGems";
        public const string InvestorTokens = "InvestorTokens";
        public const string AchievementGems = "AchievementGems";
        /// <summary>
        /// Spend keys: gem spends for named features, then coin and gem spends on decoration.
        /// </summary>
        public const string MakeItRainGemSpent = "MakeItRainGemSpent";
        public const string PowerOfHoldingGemSpent = "PowerOfHoldingGemSpent";
        public const string SkillRefreshGemSpent = "SkillRefreshGemSpent";
        public const string DecorationCoinSpent = "DecorationCoinSpent";
        public const string DecorationGemSpent = "DecorationGemSpent";
        /// <summary>
        /// Trader results split by currency, coin or gem, and by profit or loss, followed by the
        /// coin spent on trader upgrades.
        /// </summary>
        public const string TraderCoinProfit = "TraderCoinProfit";
        public const string TraderCoinLoss = "TraderCoinLoss";
        public const string TraderGemProfit = "TraderGemProfit";
        public const string TraderGemLoss = "TraderGemLoss";
        public const string TraderUpgradeCoinSpent = "TraderUpgradeCoinSpent";
        /// <summary>
        /// Success and fail counts for investors, then sell counts per asset kind: bond, artifact
        /// and stock.
        /// </summary>
        public const string InvestorSuccessCount = "InvestorSuccessCount";
        public const string InvestorFailCount = "InvestorFailCount";
        public const string BondSellCount = "BondSellCount";
        public const string ArtifactSellCount = "ArtifactSellCount";
        public const string StockSellCount = "StockSellCount";
        /// <summary>
        /// Getcha counts by currency, then duplicate counts by currency.
        /// </summary>
        public const string TraderCoinGetchaCount = "TraderCoinGetchaCount";
        public const string TraderGemGetchaCount = "TraderGemGetchaCount";
        public const string TraderCoinDuplicateCount = "TraderCoinDuplicateCount";
        public const string TraderGemDuplicateCount = "TraderGemDuplicateCount";
        public const string VideoViews = "VideoViews";
        public const string NoPayLeaveCount = "NoPayLeaveCount";
        public const string RecoverGemCount = "RecoverGemCount";
        public const string RecommendTraderGemCount = "RecommendTraderGemCount";
        /// <summary>
        /// Player investment keys per asset kind, matching the bond, artifact and stock split of
        /// the sell counts above.
        /// </summary>
        public const string PlayerBondInvested = "PlayerBondInvested";
        public const string PlayerArtifactInvested = "PlayerArtifactInvested";
        public const string PlayerStockInvested = "PlayerStockInvested";
        /// <summary>
        /// Marginal-trade profit and loss keys carry the Japan prefix; TokenCount and KeysBought
        /// close the list.
        /// </summary>
        public const string JapanMarginalTradeProfit = "JapanMarginalTradeProfit";
        public const string JapanMarginalTradeLoss = "JapanMarginalTradeLoss";
        public const string TokenCount = "TokenCount";
        public const string KeysBought = "KeysBought";
    }
}
