/*
 * Plays trader buy and sell offers through the HUD's recommend buttons and the investment panels.
 * It checks the money moved, the offer's ActionType, the news feed, the rating prompt, rejection
 * and recovery, and margin buys. An offer goes from BuyRecommend to Holding on a buy, then to
 * SellRecommend, and back to None after a sale, a reject or a recover. PlayerHost.RunPlaying steps
 * the game until its condition holds, with an optional time limit. TraderOffers gives every test a
 * game with the first trader hired, and reads the balance that matches an offer's currency.
 */
using System;
using IXNETEC.Business;
using IXNETEC.Services;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TraderInvestmentTests
    {
        private const string Hud = "ViewManager/HUDView";
        private const string Panel = "ViewManager/TraderInvestmentPanelView";
        /// <summary>
        /// Margin offers, with InvestmentType 1, open this panel instead of Panel.
        /// </summary>
        private const string MarginalPanel = "ViewManager/TraderInvestmentMarginalPanelView";

        [Fact]
        public void TraderOffersABuyThenASellAndThePanelMovesTheMoneyAndTheRow()
        {
            var userService = TraderOffers.StartWithTrader();

            PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderBuyButton") != null);
            // The test keeps this offer reference and reads its prices and ActionType after each
            // later step.
            var offer = userService.UserData.BuyRecommendInvestment;
            Program.Call(Hud, "OnTraderBuyRecommendButtonClick");
            // On map 1 the prices are per share: the offer is LotCount lots of Lot shares.
            Assert.Equal((long)(offer.BuyPrice * offer.LotCount * offer.TraderInvestment.Lot), offer.TotalBuyPrice);
            var shown = Program.Show(Panel);
            Assert.Contains("BuyButtonText  text=\"" + Converters.ShortenNumberText(offer.TotalBuyPrice) + "\"", shown);
            // The share count shown is LotCount times Lot.
            Assert.Contains("ShareOfferText  text=\"" + offer.LotCount * offer.TraderInvestment.Lot + "\"", shown);

            var currency = offer.TraderInvestment.CurrencyType;
            var before = TraderOffers.Balance(userService, currency);
            Program.Call(Panel, "OnBuyButtonClick");
            // The buy takes TotalBuyPrice from the matching balance and closes the panel, and the
            // holding time starts at the config's InvestmentDuration.
            Assert.Equal(before - offer.TotalBuyPrice, TraderOffers.Balance(userService, currency));
            Assert.Equal("Holding", offer.ActionType);
            Assert.Equal(offer.TraderInvestmentConfig.InvestmentDuration, offer.RemainTime);
            Assert.Null(Program.Find(Panel));

            PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderSellButton") != null);
            Program.Call(Hud, "OnTraderSellRecommendButtonClick");
            // The first sales are profitable (initial_config.initial_trader_investment_profit_count).
            Assert.Contains("SellCurrencyText  text=\"<color=green>" + Converters.ShortenNumberText(offer.TotalSellPrice) + "</color>\"", Program.Show(Panel));
            // Read while the panel shows it, since the green text above is this figure.
            var sellPrice = offer.TotalSellPrice;
            before = TraderOffers.Balance(userService, currency);
            Program.Call(Panel, "OnSellButtonClick");
            var earned = TraderOffers.Balance(userService, currency) - before;
            // A gem sale may also bring the trader's success reward of one gem.
            Assert.True(earned == sellPrice || currency == CurrencyType.Gem && earned == sellPrice + 1, "earned " + earned + " of " + sellPrice);
            Assert.Equal("None", offer.ActionType);

            // The sale makes the news.
            Program.Call(Hud, "OnNewsButtonClick");
            // The first news element holds the sale sentence with the unshortened sell price.
            Assert.Contains(" sells an investment for " + sellPrice + ".", Program.Show("ViewManager/NewsMenuPanelView/NewsElementGrid/NewsElementPrefab(Clone)#1"));
        }

        [Fact]
        public void AProfitableSaleAfterTheThirdSuccessAsksOnceForARatingAndThanksAFiveStar()
        {
            var userService = TraderOffers.StartWithTrader();
            Program.Call(Hud, "OnSettingButtonClick");
            // Resetting the rating prompt lets it appear again in this run.
            Program.Call("ViewManager/SettingPanelView", "OnResetRateUs");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            // One full cycle: wait for a buy offer, buy it, wait for the sell offer, then sell and
            // step the engine.
            Action buyAndSell = () =>
            {
                PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderBuyButton") != null);
                Program.Call(Hud, "OnTraderBuyRecommendButtonClick");
                Program.Call(Panel, "OnBuyButtonClick");
                PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderSellButton") != null);
                Program.Call(Hud, "OnTraderSellRecommendButtonClick");
                // The first sales are profitable.
                Program.Call(Panel, "OnSellButtonClick");
                Engine.Run(1);
            };

            buyAndSell();
            // One profitable sale brings SuccessTrade to 3, and the rating panel is then open for
            // the 5-star click.
            Assert.Equal(3, userService.UserStats.SuccessTrade);
            // The 5-star click is logged as an OpenURL to the store page; the rating panel then
            // closes and a thank-you panel waits for OK.
            var logged = PlayerHost.Logged(() => Program.Call("ViewManager/RateUsPanelView", "OnBtn5Star"));
            Assert.Contains("OpenURL market://details?id=com.melsatra.google.ixnetec", logged);
            Engine.Run(1);
            Assert.Null(Program.Find("ViewManager/RateUsPanelView"));
            Program.Call("ViewManager/ThankForRatingPanelView", "OnBtnOKClick");
            Engine.Run(1);
            Assert.Null(Program.Find("ViewManager/ThankForRatingPanelView"));

            // A fourth profitable sale opens no rating panel, so the prompt comes only once.
            buyAndSell();
            Assert.Equal(4, userService.UserStats.SuccessTrade);
            Assert.Null(Program.Find("ViewManager/RateUsPanelView"));
        }

        [Fact]
        public void AnOfferThePlayerCannotPayIsNotBoughtAndCanBeRejected()
        {
            var userService = TraderOffers.StartWithTrader();
            PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderBuyButton") != null);
            var offer = userService.UserData.BuyRecommendInvestment;
            Program.Call(Hud, "OnTraderBuyRecommendButtonClick");

            // The money went elsewhere while the trader stood waiting.
            var currency = offer.TraderInvestment.CurrencyType;
            // Spends enough to leave exactly TotalBuyPrice - 1. From a balance of 5000 and a price
            // of 1200 it spends 3801, leaving 1199.
            userService.SpendCurrency(currency, TraderOffers.Balance(userService, currency) - offer.TotalBuyPrice + 1);
            var left = TraderOffers.Balance(userService, currency);
            Program.Call(Panel, "OnBuyButtonClick");
            // The refused buy moves no money and leaves the offer as BuyRecommend.
            Assert.Equal(left, TraderOffers.Balance(userService, currency));
            Assert.Equal("BuyRecommend", offer.ActionType);
            // A coin offer greys its buy button; a gem offer sends the player to the gem store.
            if (currency == CurrencyType.Coin)
            {
                // Half a time unit lets the buy text turn grey.
                Engine.Run(0.5f);
                Assert.Contains("BuyText  text=\"<color=#666666>", Program.Show(Panel));
            }
            else
            {
                Assert.NotNull(Program.Find("ViewManager/CurrencyStorePanelView"));
            }

            // Rejecting ends the offer, keeps the balance and sets BuyRecommendRemainTime to the
            // trader config's NextBuyRecommendTime; the HUD button is gone after 0.1.
            Program.Call(Panel, "OnRejectButtonClick");
            Assert.Equal("None", offer.ActionType);
            Assert.Equal(left, TraderOffers.Balance(userService, currency));
            Assert.Equal(userService.GetCurrentTraderConfig().NextBuyRecommendTime, userService.UserData.BuyRecommendRemainTime);
            Engine.Run(0.1f);
            Assert.Null(Program.Find(Hud + "/TraderBuyButton"));
        }

        [Fact]
        public void ALosingSaleIsRecoveredWithGemsForTheMoneyPaid()
        {
            var userService = TraderOffers.StartWithTrader();
            // Recover is offered for coin investments only: gem offers are turned down.
            UserTraderInvestment offer = null;
            // The condition also acts: each gem offer it finds is opened and rejected, and the
            // wait ends on the first coin offer, within 120.
            PlayerHost.RunPlaying(() =>
            {
                if (Program.Find(Hud + "/TraderBuyButton") == null) return false;
                offer = userService.UserData.BuyRecommendInvestment;
                if (offer.TraderInvestment.CurrencyType == CurrencyType.Coin) return true;
                Program.Call(Hud, "OnTraderBuyRecommendButtonClick");
                Program.Call(Panel, "OnRejectButtonClick");
                return false;
            }, 120f);
            Program.Call(Hud, "OnTraderBuyRecommendButtonClick");
            Program.Call(Panel, "OnBuyButtonClick");
            // Waits until the bought coin offer turns SellRecommend before its sell price is
            // overwritten.
            PlayerHost.RunPlaying(() => offer.ActionType == "SellRecommend");
            // The trader's roll missed: the price RecommendSellTraderInvestment's losing branch gives on map 1.
            offer.SellPrice = offer.BuyPrice - offer.TraderInvestmentConfig.SellChangePriceUnitMultiplier * offer.TraderInvestment.ChangePriceUnit;
            PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderSellButton") != null);

            Program.Call(Hud, "OnTraderSellRecommendButtonClick");
            // The panel titles the sale as a loss, in red.
            Assert.Contains("SellTitleText  text=\"Lost<color=red>", Program.Show(Panel));
            var coins = userService.GetCurrentCoin();
            var gems = userService.UserData.UserGem;
            var paid = offer.TotalBuyPrice;
            var recoverGem = offer.TraderInvestmentConfig.RecoverGem;
            // Recovering returns TotalBuyPrice in coins and costs RecoverGem gems. The offer is
            // cleared, and the trader at the offer's spot becomes SellReturnFail.
            Program.Call(Panel, "OnRecoverButtonClick");
            Assert.Equal(coins + paid, userService.GetCurrentCoin());
            Assert.Equal(gems - recoverGem, userService.UserData.UserGem);
            Assert.Equal("None", offer.ActionType);
            Assert.Equal("SellReturnFail", userService.GetUserTraderBySpot(offer.Spot).ActionType);
        }

        [Fact]
        public void AMarginTraderBorrowsPartOfTheBuyAndTheSaleRepaysIt()
        {
            var userService = TraderOffers.StartWithTrader();
            Program.Call(Hud, "OnSettingButtonClick");
            // Unlock-all comes first, so map 3 and trader 104 can be used.
            Program.Call("ViewManager/SettingPanelView", "OnUnlockAllButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            // What the world map's travel button does (WorldMapView), then trader 104 (skill 228) is
            // switched into the first desk there (SwitchTraderElementView).
            userService.TravelToNewMap(userService.GetUserWorldMap(3), true);
            Melsatra.SC.Resolve<IXNETEC.Managers.ViewManager>().ChangeWorldMap();
            // Trader 104 goes into spot 1 of the new map.
            userService.AssignUserTrader(userService.GetUserTraderByTraderId(104), userService.GetUserTraderSpot(1));
            Program.Call(Hud, "OnSettingButtonClick");
            // The earn cheat gives the coins the margin buy needs.
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");

            PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderBuyButton") != null);
            var offer = userService.UserData.BuyRecommendInvestment;
            // InvestmentType 1 is the margin offer, which opens MarginalPanel.
            Assert.Equal(1, offer.InvestmentType);
            Program.Call(Hud, "OnTraderBuyRecommendButtonClick");
            var buy = Program.Show(MarginalPanel);
            // The borrowed amount is the offer's Debit, cast to long and shortened.
            Assert.Contains("BorrowDebitCurrencyText  text=\"" + Converters.ShortenNumberText((long)offer.Debit) + "\"", buy);
            // The profit at the target is what is left once the debit is repaid, less the own part.
            Assert.Contains("TargetProfitText  text=\"" + Converters.ShortenNumberText(offer.TotalTargetPrice - (long)offer.Debit - offer.TotalBuyPrice) + " (+20%)\"", buy);

            var coins = userService.GetCurrentCoin();
            // The first click only opens PanelAlert and takes nothing; the alert's OK makes the
            // buy.
            Program.Call(MarginalPanel, "OnMarginalBuyClick");
            Assert.NotNull(Program.Find(MarginalPanel + "/PanelAlert"));
            Assert.Equal(coins, userService.GetCurrentCoin());
            Program.Call(MarginalPanel, "OnAlertOkClick");
            // On the other maps the prices are totals: the player pays the own part, the debit is borrowed.
            Assert.Equal(coins - (long)offer.BuyPrice, userService.GetCurrentCoin());
            Assert.Equal("Holding", offer.ActionType);

            PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderSellButton") != null);
            Program.Call(Hud, "OnTraderSellRecommendButtonClick");
            // The sell panel lists the debit as a red minus.
            Assert.Contains("SellDebitCurrencyText  text=\"<color=red>-" + Converters.ShortenNumberText((long)offer.Debit) + "</color>\"", Program.Show(MarginalPanel));
            // The player receives the sale total less the debit; a TotalSellPrice of 1300 with a
            // Debit of 500 adds 800 coins.
            var repaid = offer.TotalSellPrice - (long)offer.Debit;
            coins = userService.GetCurrentCoin();
            Program.Call(MarginalPanel, "OnSellButtonClick");
            Assert.Equal(coins + repaid, userService.GetCurrentCoin());
        }
    }

    /// <summary>Steps the trader offer and police tests share.</summary>
    internal static class TraderOffers
    {
        /// <summary>
        /// Past the tutorial on a cheat build, with the first (free) coin draw made as the getcha panel
        /// makes it: trader 101 sits at the first desk.
        /// </summary>
        public static UserService StartWithTrader()
        {
            var userService = PlayerHost.StartPastTutorial();
            // HireTrader fills these through ref; the callers ignore them.
            int duplicateLearning = 0, duplicateToken = 0;
            // Hires with coins at the current getcha config's TraderGetchaCoin price.
            userService.HireTrader(CurrencyType.Coin, userService.GetCurrentTraderGetchaConfig().TraderGetchaCoin, ref duplicateLearning, ref duplicateToken);
            return userService;
        }

        public static long Balance(UserService userService, string currency)
        {
            // Any currency other than CurrencyType.Coin reads the gem balance.
            return currency == CurrencyType.Coin ? userService.GetCurrentCoin() : userService.UserData.UserGem;
        }
    }
}
