/*
 * Converts the player statistics record between business and database forms, and persists it.
 * Unlike a keyed cache, it keeps a single static database instance. GetAll sets that instance to
 * the table's first row, or to null when the table is empty. Create replaces it with the inserted
 * instance. The business-to-database Map always writes into that one instance, creating it only
 * when none exists, whatever UserStatsId the business object carries. Save and Remove therefore
 * always operate on that single shared instance. The Japan-prefixed counters are separate columns
 * copied alongside their unprefixed counterparts; neither set is computed from the other here.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Models.DB;
using Bussiness = IXNETEC.Business;

namespace IXNETEC.Models
{
    public static class UserStatsDao
    {
        /// <summary>
        /// The only database instance this class reuses. It is null until GetAll finds a row,
        /// Create runs, or Map creates it.
        /// </summary>
        private static UserStats _dbObject;

        /// <summary>
        /// No lookup by id takes place. Whatever instance is cached receives every field of the
        /// argument, including its UserStatsId.
        /// </summary>
        static UserStats Map(Bussiness.UserStats userStats)
        {
            // Null when GetAll found an empty table or was never called. A new instance is created
            // and stored, so the next Map reuses it.
            if (_dbObject == null )
            {
                _dbObject = new UserStats();
            }
            // The id is overwritten too. For example, if GetAll cached row 1 and a business object
            // with id 2 is mapped, the cached instance becomes id 2 with that object's values.
            _dbObject.UserStatsId = userStats.UserStatsId;
            _dbObject.Tutorial = userStats.Tutorial;
            _dbObject.Retained = userStats.Retained;
            _dbObject.Paid = userStats.Paid;
            _dbObject.GemsBought = userStats.GemsBought;
            _dbObject.MailWithVideoGems = userStats.MailWithVideoGems;
            _dbObject.MailWithoutVideoGems = userStats.MailWithoutVideoGems;
            _dbObject.InvestorGems = userStats.InvestorGems;
            _dbObject.AchievementGems = userStats.AchievementGems;
            _dbObject.MakeItRainGemSpent = userStats.MakeItRainGemSpent;
            _dbObject.PowerOfHoldingGemSpent = userStats.PowerOfHoldingGemSpent;
            _dbObject.SkillRefreshGemSpent = userStats.SkillRefreshGemSpent;
            _dbObject.DecorationCoinSpent = userStats.DecorationCoinSpent;
            _dbObject.DecorationGemSpent = userStats.DecorationGemSpent;
            _dbObject.TraderCoinProfit = userStats.TraderCoinProfit;
            _dbObject.TraderCoinLoss = userStats.TraderCoinLoss;
            _dbObject.TraderGemProfit = userStats.TraderGemProfit;
            _dbObject.TraderGemLoss = userStats.TraderGemLoss;
            _dbObject.TraderUpgradeCoinsSpent = userStats.TraderUpgradeCoinsSpent;
            _dbObject.InvestorSuccessCount = userStats.InvestorSuccessCount;
            _dbObject.InvestorFailCount = userStats.InvestorFailCount;
            _dbObject.BondSellCount = userStats.BondSellCount;
            _dbObject.ArtifactSellCount = userStats.ArtifactSellCount;
            _dbObject.StockSellCount = userStats.StockSellCount;
            _dbObject.TraderCoinGetchaCount = userStats.TraderCoinGetchaCount;
            _dbObject.TraderGemGetchaCount = userStats.TraderGemGetchaCount;
            _dbObject.TraderCoinDuplicateCount = userStats.TraderCoinDuplicateCount;
            _dbObject.TraderGemDuplicateCount = userStats.TraderGemDuplicateCount;
            _dbObject.VideoViews = userStats.VideoViews;
            _dbObject.NoPayLeaveCount = userStats.NoPayLeaveCount;
            _dbObject.RecoverGemCount = userStats.RecoverGemCount;
            _dbObject.RecommendTraderGemCount = userStats.RecommendTraderGemCount;
            // The Japan counters go into their own columns, independent of the general trader and
            // investor counters above.
            _dbObject.JapanTraderCoinProfit = userStats.JapanTraderCoinProfit;
            _dbObject.JapanTraderCoinLoss = userStats.JapanTraderCoinLoss;
            _dbObject.JapanTraderGemProfit = userStats.JapanTraderGemProfit;
            _dbObject.JapanTraderGemLoss = userStats.JapanTraderGemLoss;
            _dbObject.JapanTraderUpgradeCoinsSpent = userStats.JapanTraderUpgradeCoinsSpent;
            _dbObject.JapanInvestorSuccessCount = userStats.JapanInvestorSuccessCount;
            _dbObject.JapanInvestorFailCount = userStats.JapanInvestorFailCount;
            _dbObject.JapanBondSellCount = userStats.JapanBondSellCount;
            _dbObject.JapanArtifactSellCount = userStats.JapanArtifactSellCount;
            _dbObject.JapanStockSellCount = userStats.JapanStockSellCount;
            _dbObject.JapanDecorationCoinSpent = userStats.JapanDecorationCoinSpent;
            _dbObject.JapanDecorationGemSpent = userStats.JapanDecorationGemSpent;
            _dbObject.JapanInvestorGems = userStats.JapanInvestorGems;
            _dbObject.JapanMarginalTradeProfit = userStats.JapanMarginalTradeProfit;
            _dbObject.JapanMarginalTradeLoss = userStats.JapanMarginalTradeLoss;
            _dbObject.TokenCount = userStats.TokenCount;
            _dbObject.TokenBought = userStats.TokenBought;
            _dbObject.StarterPack = userStats.StarterPack;
            _dbObject.ShowRateUsPopup = userStats.ShowRateUsPopup;
            _dbObject.FBFollowGem = userStats.FBFollowGem;
            _dbObject.SuccessTrade = userStats.SuccessTrade;
            // Returns the shared instance itself, so Save, Remove or Create all act on the object
            // held in _dbObject.
            return _dbObject;
        }

        /// <summary>
        /// Builds a new business object per call. Changing it does not alter _dbObject until it is
        /// mapped back.
        /// </summary>
        static Bussiness.UserStats Map(UserStats userStats)
        {
            // Every column is copied one to one with no conversion, in the same set as the reverse
            // Map.
            return new Bussiness.UserStats
            {
                UserStatsId = userStats.UserStatsId,
                Tutorial = userStats.Tutorial,
                Retained = userStats.Retained,
                Paid = userStats.Paid,
                GemsBought = userStats.GemsBought,
                MailWithVideoGems = userStats.MailWithVideoGems,
                MailWithoutVideoGems = userStats.MailWithoutVideoGems,
                InvestorGems = userStats.InvestorGems,
                AchievementGems = userStats.AchievementGems,
                MakeItRainGemSpent = userStats.MakeItRainGemSpent,
                PowerOfHoldingGemSpent = userStats.PowerOfHoldingGemSpent,
                SkillRefreshGemSpent = userStats.SkillRefreshGemSpent,
                DecorationCoinSpent = userStats.DecorationCoinSpent,
                DecorationGemSpent = userStats.DecorationGemSpent,
                TraderCoinProfit = userStats.TraderCoinProfit,
                TraderCoinLoss = userStats.TraderCoinLoss,
                TraderGemProfit = userStats.TraderGemProfit,
                TraderGemLoss = userStats.TraderGemLoss,
                TraderUpgradeCoinsSpent = userStats.TraderUpgradeCoinsSpent,
                InvestorSuccessCount = userStats.InvestorSuccessCount,
                InvestorFailCount = userStats.InvestorFailCount,
                BondSellCount = userStats.BondSellCount,
                ArtifactSellCount = userStats.ArtifactSellCount,
                StockSellCount = userStats.StockSellCount,
                TraderCoinGetchaCount = userStats.TraderCoinGetchaCount,
                TraderGemGetchaCount = userStats.TraderGemGetchaCount,
                TraderCoinDuplicateCount = userStats.TraderCoinDuplicateCount,
                TraderGemDuplicateCount = userStats.TraderGemDuplicateCount,
                VideoViews = userStats.VideoViews,
                NoPayLeaveCount = userStats.NoPayLeaveCount,
                RecoverGemCount = userStats.RecoverGemCount,
                RecommendTraderGemCount = userStats.RecommendTraderGemCount,
                JapanTraderCoinProfit = userStats.JapanTraderCoinProfit,
                JapanTraderCoinLoss = userStats.JapanTraderCoinLoss,
                JapanTraderGemProfit = userStats.JapanTraderGemProfit,
                JapanTraderGemLoss = userStats.JapanTraderGemLoss,
                JapanTraderUpgradeCoinsSpent = userStats.JapanTraderUpgradeCoinsSpent,
                JapanInvestorSuccessCount = userStats.JapanInvestorSuccessCount,
                JapanInvestorFailCount = userStats.JapanInvestorFailCount,
                JapanBondSellCount = userStats.JapanBondSellCount,
                JapanArtifactSellCount = userStats.JapanArtifactSellCount,
                JapanStockSellCount = userStats.JapanStockSellCount,
                JapanDecorationCoinSpent = userStats.JapanDecorationCoinSpent,
                JapanDecorationGemSpent = userStats.JapanDecorationGemSpent,
                JapanInvestorGems = userStats.JapanInvestorGems,
                JapanMarginalTradeProfit = userStats.JapanMarginalTradeProfit,
                JapanMarginalTradeLoss = userStats.JapanMarginalTradeLoss,
                TokenCount = userStats.TokenCount,
                TokenBought = userStats.TokenBought,
                StarterPack = userStats.StarterPack,
                ShowRateUsPopup = userStats.ShowRateUsPopup,
                FBFollowGem = userStats.FBFollowGem,
                SuccessTrade = userStats.SuccessTrade,
            };
        }

        public static IEnumerable<Bussiness.UserStats> GetAll()
        {
            // Loads all rows, even though only the first is cached.
            var list = IDataAccessObjectExtensionMethods.Connection.Table<UserStats>().ToList();
            // FirstOrDefault gives null on an empty table. With several rows, only the first
            // becomes the shared instance.
            _dbObject = list.FirstOrDefault();
            // Every row is still returned, mapped lazily, so each enumeration yields new business
            // objects.
            return list.Select(Map);
        }


        public static void Create(this Bussiness.UserStats userData)
        {
            // Map writes into the existing shared instance if there is one, otherwise into a newly
            // created one.
            var dbObject = Map(userData);

            dbObject.Create();

            // Map already returned _dbObject, so this assignment keeps the same instance cached.
            _dbObject = dbObject;
            // Copies the id held after Create back to the caller's object.
            userData.UserStatsId = dbObject.UserStatsId;
        }

        public static void Save(this Bussiness.UserStats userData)
        {
            // Overwrites the shared instance with this object's values and saves it, regardless of
            // which row it was loaded from.
            var dbObject = Map(userData);
            dbObject.Save();
        }

        public static void Remove(this Bussiness.UserStats userData)
        {
            // Remove receives the shared instance after all fields have been copied onto it.
            var dbObject = Map(userData);
            dbObject.Remove();
        }
    }
}
