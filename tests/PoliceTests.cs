/*
 * Covers the police visit after a profitable sale. PoliceArrive uses the cheat settings to leave
 * the police one sale short of accusing, buys and sells with trader 101 through the HUD's
 * recommend buttons, then waits for the police button and opens the panel. One test forces a
 * failed bribe by seeding Unity's random generator, then watches the ad and follows the trader to
 * jail. The other makes the bribe unaffordable and then rejects. Waits use RunPlaying so that
 * investor visits, which stop game time, do not stall them.
 */
using IXNETEC.Business;
using IXNETEC.Services;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PoliceTests
    {
        private const string Hud = "ViewManager/HUDView";
        private const string Panel = "ViewManager/PolicePanelView";

        /// <summary>
        /// Trader 101 sells at a profit with the police one sale short of accusing (the cheat
        /// build's police button), and the police walk in: the panel is open.
        /// </summary>
        private static UserPolice PoliceArrive(UserService userService)
        {
            Program.Call(Hud, "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCheatPoliceButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            // Waiting with RunPlaying starts any investor visit that would otherwise freeze time
            // before the button appears.
            PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderBuyButton") != null);
            Program.Call(Hud, "OnTraderBuyRecommendButtonClick");
            Program.Call("ViewManager/TraderInvestmentPanelView", "OnBuyButtonClick");
            PlayerHost.RunPlaying(() => Program.Find(Hud + "/TraderSellButton") != null);
            Program.Call(Hud, "OnTraderSellRecommendButtonClick");
            Program.Call("ViewManager/TraderInvestmentPanelView", "OnSellButtonClick");

            PlayerHost.RunPlaying(() => Program.Find(Hud + "/PoliceButton") != null);
            var police = userService.GetUserPolice();
            // The police target the trader who has just sold at a profit.
            Assert.Equal(101, police.TraderId);
            Program.Call(Hud, "OnPoliceButtonClick");
            var shown = Program.Show(Panel);
            Assert.Contains("TitleText  text=\"Rookie Rick has been caught!\"", shown);
            // The expected cost goes through the game's own ShortenNumberText, so the check does
            // not depend on the bribe's exact amount.
            Assert.Contains("BribeCostText  text=\"" + Converters.ShortenNumberText(police.BribeCoin) + "\"", shown);
            return police;
        }

        [Fact]
        public void PoliceComeForAProfitableTraderAndAFailedBribeLeavesTheAdToHalveTheJail()
        {
            var userService = TraderOffers.StartWithTrader();
            var police = PoliceArrive(userService);

            // The bribe's roll misses: the next Random.value is above its chance.
            var seed = 0;
            // Seeds are tried from 1 upward until the first Random.value after seeding is above
            // Accuracy, which makes the roll a miss.
            do Random.InitState(++seed); while (Random.value <= police.Accuracy);
            // Reseeding replays that same first value, provided the bribe's roll is the next value
            // the game draws.
            Random.InitState(seed);
            var coins = userService.GetCurrentCoin();
            Program.Call(Panel, "OnBribeButtonClick");
            // A failed bribe is still charged.
            Assert.Equal(coins - police.BribeCoin, userService.GetCurrentCoin());
            Assert.Equal("BribeFail", police.ActionType);
            Assert.NotNull(Program.Find("ViewManager/PoliceOverlayView"));
            Assert.NotNull(Program.Find(Panel + "/FailContainer"));

            Program.Call(Panel, "OnAdsButtonClick");
            Assert.True(police.AdsWatched);
            Assert.NotNull(Program.Find(Panel + "/AdsWatchedContainer"));
            Program.Call(Panel, "OnCloseButtonClick");

            // The police lead the trader away; with the ad watched the jail is not doubled.
            var trader = userService.GetUserTraderByTraderId(101);
            // The trader is allowed 30 seconds of game time to be led into Jail.
            PlayerHost.RunPlaying(() => trader.ActionType == "Jail", 30f);
            // The 2-second slack covers game time that passed between entering Jail and this
            // check.
            Assert.InRange(trader.ActionRemainTime, police.AccusePeriod - 2, police.AccusePeriod);
            Assert.Equal("Cooldown", police.ActionType);
        }

        [Fact]
        public void ABribeThePlayerCannotPayIsRefusedAndRejectingGivesTheTraderUp()
        {
            var userService = TraderOffers.StartWithTrader();
            var police = PoliceArrive(userService);

            // Spending current − bribe + 1 leaves exactly bribe − 1. For example, 5000 coins with
            // a 3000 bribe spends 2001 and keeps 2999.
            userService.SpendCoin(userService.GetCurrentCoin() - police.BribeCoin + 1);
            var coins = userService.GetCurrentCoin();
            Program.Call(Panel, "OnBribeButtonClick");
            Assert.Equal(coins, userService.GetCurrentCoin());
            Assert.Equal("Active", police.ActionType);
            // Half a second lets the panel refresh, after which the bribe text is drawn in grey
            // (#666666).
            Engine.Run(0.5f);
            Assert.Contains("BribeButtonText  text=\"<color=#666666>", Program.Show(Panel));

            // Rejecting costs nothing. It marks AdsWatched, sends the police into LeaveTransition
            // and the trader into JailTransition, and closes the panel.
            Program.Call(Panel, "OnRejectButtonClick");
            Assert.Equal(coins, userService.GetCurrentCoin());
            Assert.True(police.AdsWatched);
            Assert.Equal("LeaveTransition", police.ActionType);
            Assert.Equal("JailTransition", userService.GetUserTraderByTraderId(101).ActionType);
            Assert.Null(Program.Find(Panel));
        }
    }
}
