/*
 * Tests the visiting trader offered on the HUD. WaitForTheOffer cuts the visitor's remaining
 * cooldown to 1, waits up to 90 seconds for the HUD button, checks that the offer is Active and
 * opens the panel. One test first makes the free hire the tutorial skip leaves out, then buys the
 * offered trader for gems. The other rejects the offer and checks that the visitor leaves without
 * a hire or a charge.
 */
using IXNETEC.Business;
using IXNETEC.Services;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RecommendTraderTests
    {
        private const string Button = "ViewManager/HUDView/RecommendTraderButton";
        private const string Panel = "ViewManager/RecommendTraderPanelView";

        /// <summary>Past the tutorial, with the visitor's cooldown ending now: waits until he has walked in and is on offer.</summary>
        private static UserRecommendTrader WaitForTheOffer(UserService userService)
        {
            var offer = userService.GetUserRecommendTrader();
            // A remaining time of 1 ends the cooldown almost at once, and the visitor's walk-in is
            // allowed 90 seconds of game time.
            offer.ActionRemainTime = 1;
            PlayerHost.RunUntil(() => GameObject.Find(Button) != null, 90f);
            Assert.Equal("Active", offer.ActionType);
            Program.Call("ViewManager/HUDView", "OnRecommendTraderButtonClick");
            Engine.Run(1);
            return offer;
        }

        [Fact]
        public void TheRecommendedTraderIsHiredAtTheOffersPrice()
        {
            var userService = PlayerHost.StartPastTutorial();
            // The tutorial's free draw, which the skip leaves out: a player's first hire is always trader 101.
            Program.Call("ViewManager/MenuButtonView", "OnTraderButtonClick");
            Program.Call("ViewManager/TraderMenuPanelView", "OnHireTraderButtonClick");
            Program.Call("ViewManager/TraderCollectionPanelView", "OnGetchaCoinButtonClick");
            // Each run gives the next overlay or panel time to appear before its handler is
            // called.
            Engine.Run(4);
            Program.Call("ViewManager/EarnTraderOverlayView", "OnDoorTap");
            Engine.Run(6);
            Program.Call("ViewManager/EarnTraderPanelView", "OnConfirmButtonClick");
            Engine.Run(1);
            Program.Call("ViewManager/TraderDetailPanelView", "OnCloseButtonClick");
            Program.Call("ViewManager/TraderCollectionPanelView", "OnCloseButtonClick");
            Program.Call("ViewManager/TraderMenuPanelView", "OnCloseButtonClick");
            // The offer's Trader gives the id, name and gem price that the panel and the purchase
            // are checked against.
            var trader = WaitForTheOffer(userService).Trader;
            var name = userService.GetTranslatedNewMessage(trader.Name);
            // An empty translation would make the Contains check pass trivially, so a non-empty
            // name is required first.
            Assert.NotEmpty(name);
            Assert.Contains("TraderNameText  text=\"" + name + "\"", Program.Show(Panel));
            Assert.Contains("BuyCurrencyText  text=\"" + trader.RecommendGem + "\"", Program.Show(Panel));

            Program.Call(Panel, "OnBuyButtonClick");
            Engine.Run(1);

            Assert.True(userService.GetUserTraderByTraderId(trader.TraderId).IsOwned);
            // Gems start at 100 and fall by the offer's RecommendGem.
            Assert.Equal(100 - trader.RecommendGem, userService.UserData.UserGem);
            Assert.Contains("TraderNameText  text=\"" + name + "\"", Program.Show("ViewManager/EarnTraderPanelView"));
            Assert.Null(GameObject.Find(Button));
        }

        [Fact]
        public void ARejectedOfferEndsAndTheVisitorLeaves()
        {
            var userService = PlayerHost.StartPastTutorial();
            var offer = WaitForTheOffer(userService);
            var traderId = offer.TraderId;

            Program.Call(Panel, "OnRejectButtonClick");
            Engine.Run(1);

            Assert.Null(GameObject.Find(Button));
            Assert.Null(GameObject.Find(Panel));
            // After rejection the offer returns to Cooldown within 90 seconds. The trader stays
            // unowned and the 100 gems stay unspent.
            PlayerHost.RunUntil(() => offer.ActionType == "Cooldown", 90f);
            Assert.False(userService.GetUserTraderByTraderId(traderId).IsOwned);
            Assert.Equal(100, userService.UserData.UserGem);
        }
    }
}
