using System;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Services;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class IndexTradingTests
    {
        private const string Rows = "ViewManager/IndexChartPanelView/IndexTradePanel/ScrollRect/IndexChartGrid/IndexChartElementViewPrefab(Clone)";

        [Fact]
        public void ATesterUnlocksTradesBothWaysClaimsRecoversAndRefreshesInSpookyHollow()
        {
            var userService = TradingHost.StartOnMap(TradingHost.SpookyHollow, true);
            // Two index trades won before, so the next win fills the reward bar.
            userService.UserData.IndexTradingSuccessCount = 2;
            Program.Call("ViewManager/MenuButtonView", "OnPlayerInvestmentButtonClick");
            Program.Call("ViewManager/IndexChartMenuPanelView", "OnBuyIndexChartInvestmentClick");
            TradingHost.Run(1);
            Assert.Contains("CompanyNameText  text=\"Phantom Partners\"", Program.Show(Rows + "#3"));

            // The licence tab upgrades the index skills: Bonus Hunter first, which raises the bonuses by a tenth.
            Program.Call("ViewManager/IndexChartPanelView", "OnLicensesTabClick");
            Assert.Null(GameObject.Find("ViewManager/IndexChartPanelView/IndexTradePanel"));
            const string skills = "ViewManager/IndexChartPanelView/LicensePanel/IndexPlayerSkillGrid";
            Func<int, string> skillRow = id => skills + "/IndexPlayerSkillElementViewPrefab(Clone)#" + (GameObject.Find(skills).GetComponentsInChildren<IXNETEC.Views.PlayerSkillElementView>().ToList().FindIndex(x => x.UserSkill.SkillId == id) + 1);
            Program.Call(skillRow(116), "OnUpgradeButtonClick");
            Program.Call("ViewManager/IndexChartPanelView", "OnIndexTradeTabClick");

            var gems = userService.UserData.UserGem;
            Program.Call(Rows + "#3", "OnUnlockButtonClick");
            Assert.Equal(gems - 20, userService.UserData.UserGem);

            // The first trade in Spooky Hollow goes the way of the first company holding lots: its last
            // refresh lands on the winning side of its target. The other company is bought the other way
            // round, so that it loses.
            var coins = userService.GetCurrentCoin();
            var fund = userService.GetUserIndexCompany(1);
            var partners = userService.GetUserIndexCompany(3);
            var high = partners.CurrentIndexRecommendation.TargetIndexPrice <= fund.CurrentIndexRecommendation.TargetIndexPrice;
            Program.Call(Rows + "#1", high ? "OnBuyHighButtonClick" : "OnBuyLowButtonClick");
            Program.Call(Rows + "#3", high ? "OnBuyLowButtonClick" : "OnBuyHighButtonClick");
            var fundCost = userService.GetInvestedAmount(fund);
            var partnersCost = userService.GetInvestedAmount(partners);
            Assert.Equal(coins - fundCost - partnersCost, userService.GetCurrentCoin());
            Assert.Contains("IndexChartElementViewPrefab(Clone)", Program.Show("ViewManager/IndexChartMenuPanelView/Grid"));

            TradingHost.Run(120, () => Program.Find(Rows + "#3/ResultButton") != null);
            coins = userService.GetCurrentCoin();
            var won = userService.GetTotalClaimCoin(fund);
            var bonus = high ? fund.CurrentIndexRecommendation.HighBonus : fund.CurrentIndexRecommendation.LowBonus;
            bonus += bonus * 0.1f;
            Assert.Equal((long)(fundCost * bonus), userService.GetCoinBonusAmount(fund));
            Program.Call(Rows + "#1", "OnResultButtonClick");
            var result = Program.Show("ViewManager/IndexForcastPanelView");
            Assert.Contains("ResultTitleMessageText  text=\"Profit", result);
            Assert.Contains($"({(int)(bonus * 100f)}%)", result);
            Assert.DoesNotContain("RecoverButton", result);
            Assert.Equal(coins + won, userService.GetCurrentCoin());
            Program.Call("ViewManager/IndexForcastPanelView", "OnCloseButtonClick");

            Program.Call(Rows + "#3", "OnResultButtonClick");
            result = Program.Show("ViewManager/IndexForcastPanelView");
            Assert.Contains("ResultTitleMessageText  text=\"You lost", result);
            Assert.Contains("RecoverButton", result);
            gems = userService.UserData.UserGem;
            Program.Call("ViewManager/IndexForcastPanelView", "OnRecoverButtonClick");
            Assert.Equal(gems - 15, userService.UserData.UserGem);
            Assert.Equal(coins + won + partnersCost, userService.GetCurrentCoin());

            // Three wins: the menu's reward bar pays its tokens.
            Program.Call("ViewManager/IndexChartPanelView", "OnCloseButtonClick");
            Assert.NotNull(GameObject.Find("ViewManager/IndexChartMenuPanelView/IndexTradewinBar/ClaimButton"));
            var tokens = userService.UserData.UserToken;
            Program.Call("ViewManager/IndexChartMenuPanelView", "OnIndexRewardClaimButtonClicked");
            Assert.Equal(tokens + 5, userService.UserData.UserToken);
            Assert.Equal(0, userService.UserData.IndexTradingSuccessCount);

            // A company cooling down is refreshed with learning and offers again; a preview selects it.
            Program.Call("ViewManager/IndexChartMenuPanelView", "OnBuyIndexChartInvestmentClick");
            Assert.Equal("Cooldown", fund.State);
            var learning = userService.GetCurrentLearning();
            var refreshCost = userService.GetIndexChartRefreshLearningCost(fund.CooldownRemainTime);
            Assert.NotNull(Program.Find(Rows + "#1/RefreshCooldownButton"));
            Program.Call(Rows + "#1", "OnRefreshCooldownButtonClick");
            Assert.Equal(learning - refreshCost, userService.GetCurrentLearning());
            Assert.Equal("Idle", fund.State);
            Assert.NotNull(Program.Find(Rows + "#1/BuyLowButton"));
            Program.Call(Rows + "#1", "OnPreviewButtonClicked");
            Assert.NotNull(Program.Find(Rows + "#1/SelectedImage"));

            // And Quick Recovery.
            Program.Call("ViewManager/IndexChartPanelView", "OnLicensesTabClick");
            Program.Call(skillRow(118), "OnUpgradeButtonClick");
            Assert.Equal(1, userService.GetUserSkill(118, 3).Level);
        }

        [Fact]
        public void WithTooFewCoinsBuyingAndUnlockingAreRefusedAndALockedCompanyOffersNothing()
        {
            var userService = TradingHost.StartOnMap(TradingHost.SpookyHollow, false);
            Program.Call("ViewManager/MenuButtonView", "OnPlayerInvestmentButtonClick");
            // The first visit tops the coins up to one lot of the first company.
            Program.Call("ViewManager/IndexChartMenuPanelView", "OnBuyIndexChartInvestmentClick");
            var fund = userService.GetUserIndexCompany(1);
            var lot = (long)(fund.CurrentIndexRecommendation.IndexTradingPrice * fund.IndexCompany.PriceMultiplier);
            Program.Call(Rows + "#1", "OnBuyLowButtonClick");
            Assert.Equal(1, fund.OwnedLots);
            var coins = userService.GetCurrentCoin();
            Assert.True(coins < lot);
            Program.Call(Rows + "#1", "OnBuyLowButtonClick");
            Assert.Equal(1, fund.OwnedLots);
            Assert.Equal(coins, userService.GetCurrentCoin());

            // Haunted Holdings unlocks for 50K coins: refused, and while locked it has nothing to buy.
            var holdings = userService.GetUserIndexCompany(2);
            Assert.NotNull(Program.Find(Rows + "#2/UnlockButtonBlocker"));
            Program.Call(Rows + "#2", "OnUnlockButtonClick");
            Program.Call(Rows + "#2", "OnBuyHighButtonClick");
            Assert.False(holdings.IsUnlocked);
            Assert.Equal(0, holdings.OwnedLots);

            // Phantom Partners unlocks for gems, but its lot costs more coins than are left.
            Program.Call(Rows + "#3", "OnUnlockButtonClick");
            Assert.NotNull(Program.Find(Rows + "#3/BuyHighButtonBlocker"));
            Program.Call(Rows + "#3", "OnBuyHighButtonClick");
            Assert.Equal(0, userService.GetUserIndexCompany(3).OwnedLots);
            Assert.Equal(coins, userService.GetCurrentCoin());
        }

        [Fact]
        public void AnOfferResolvesAtTheChartPointOfItsLastRefreshAndWinsOnItsSideOfTheTarget()
        {
            var userService = PlayerHost.StartPastTutorial();
            var chart = new UserIndexChart();
            long[] points = { 10000, 15000, 20000, 25000, 30000, 15000, 25000, 10000, 20000, 30000 };
            for (int i = 0; i < points.Length; i++)
            {
                chart.SetIndexPointValue(i, points[i]);
            }
            // One lot bought High at 20000, target 20000, with one of its three refreshes left.
            var fund = userService.GetUserIndexCompany(1);
            fund.CurrentIndexRecommendationId = 3;
            fund.CurrentIndexRecommendation = userService.GetIndexRecommendationConfig(3);
            fund.State = "Bought";
            fund.OwnedLots = 1;
            fund.OwnedLotType = "High";
            fund.RemainRefreshCount = 1;
            fund.ResultIndexPrice = 0;

            // Three refreshes at once (time away): two past its last, so the price two points back counts.
            userService.UpdateUserIndexRecommendations(3, chart);
            Assert.Equal("CanClaim", fund.State);
            Assert.Equal(10000, fund.ResultIndexPrice);
            Assert.Equal(new long[] { 15000, 25000 }, new[] { fund.GetRecordedIndexPrice(0), fund.GetRecordedIndexPrice(1) });
            Assert.False(fund.IsWin);
            fund.OwnedLotType = "Low";
            Assert.True(fund.IsWin);
            Assert.Equal(2000 + 1000 + 600, userService.GetTotalClaimCoin(fund));

            // At the target itself High wins and Low loses.
            fund.ResultIndexPrice = 20000;
            Assert.False(fund.IsWin);
            fund.OwnedLotType = "High";
            Assert.True(fund.IsWin);
        }

        [Fact]
        public void TheSimulateButtonRunsTheChartUntilEveryOfferHadItsSessionsAndWritesTheTable()
        {
            var userService = PlayerHost.StartGame();
            Engine.Run(3);
            System.IO.File.Delete("IndexChartSimulationResult.txt");
            var logged = new System.Collections.Generic.List<string>();
            Action<string, string, LogType> log = (text, trace, type) => logged.Add(text);
            Application.logMessageReceived += log;
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnSimulateChartButtonClick");
            PlayerHost.RunUntil(() => logged.Contains("Simulation Finished"));
            Application.logMessageReceived -= log;

            var rows = System.IO.File.ReadAllLines("IndexChartSimulationResult.txt");
            System.IO.File.Delete("IndexChartSimulationResult.txt");
            Assert.Equal("CheckId;Total;Highs;Lows", rows[0]);
            Assert.Equal(userService.IndexRecommendationConfigDict.Keys.OrderBy(x => x), rows.Skip(1).Select(x => int.Parse(x.Split(';')[0])).OrderBy(x => x));
            Assert.All(rows.Skip(1).Select(x => x.Split(';').Select(int.Parse).ToArray()), row => Assert.True(row[1] >= 100 && row[2] + row[3] <= row[1]));
            Assert.Contains(logged, x => x.StartsWith("CheckId;Total;Highs;Lows"));
        }
    }

    /// <summary>The way a tester goes to the trading cities of the world map, and the clock there.</summary>
    internal static class TradingHost
    {
        /// <summary>The cities' rows in the world map, in the order of their sequence.</summary>
        public const int SpookyHollow = 2;
        public const int England = 3;

        /// <summary>
        /// Starts a cheat-enabled build past the tutorial and travels as a tester would: the settings'
        /// unlock-all and earn-currency buttons give the cities and the world map's button, the map's
        /// intro is read and the plane taken. Rich presses earn-currency again in the city, whose coins
        /// are its own, and collects the key that brings.
        /// </summary>
        public static UserService StartOnMap(int row, bool rich)
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnUnlockAllButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            ReadWorldMapIntro(userService);
            Program.Call("ViewManager/HUDView", "OnBtnWorldMapClick");
            Program.Call("ViewManager/WorldMapView/Grid/WorldElementPrefab(Clone)#" + row, "BtnTravelClick");
            Run(1);
            if (rich)
            {
                Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
                Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
                Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
                Run(30, () => GameObject.Find("ViewManager/EarnKeyPanelView") != null);
                Program.Call("ViewManager/EarnKeyPanelView", "OnConfirmButtonClick");
            }
            return userService;
        }

        /// <summary>The world map's intro, which comes once the player can travel, read to its end.</summary>
        public static void ReadWorldMapIntro(UserService userService)
        {
            Run(30, () => GameObject.Find("ViewManager/TutorialListView/WorldMapDialog(Clone)") != null);
            Run(30, () =>
            {
                Program.Call("ViewManager/TutorialListView/WorldMapDialog(Clone)", "OnContinueButtonClick");
                return userService.IsTutorialFinished("WorldMapDialog");
            });
        }

        /// <summary>
        /// Runs frames for the game time given, or until the condition holds (failing after the time);
        /// an investor's visit stops the clock until Start Now is tapped, which it is.
        /// </summary>
        public static void Run(float seconds, Func<bool> until = null)
        {
            if (until != null)
            {
                PlayerHost.RunPlaying(until, seconds);
                return;
            }
            var end = Time.unscaledTime + seconds;
            PlayerHost.RunPlaying(() => Time.unscaledTime >= end, seconds + 1);
        }
    }
}
