/*
 * Plays the decoration flows through the UI. The tests open a decoration type from the menu, then
 * buy, remove and re-use a decoration from its switch list, checking the HUD gem text, the placed
 * office object and the menu entry. They shorten the decoration seller's cooldown so his offer
 * appears, reject it once, and then buy it at the discounted price. They also check that a
 * purchase the player cannot afford changes nothing and that a gem offer with no gems opens the
 * gem store.
 */
using System.Linq;
using IXNETEC.Managers;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DecorationTests
    {
        /// <summary>
        /// One element per decoration type; "#6" is Fortune Spot and "#7" is Entertainment.
        /// </summary>
        private const string Menu = "ViewManager/DecorationMenuPanelView/DecorationElementGrid/DecorationElementPrefab(Clone)";
        /// <summary>
        /// Without a suffix this addresses the first row of the opened type's switch list.
        /// </summary>
        private const string Row = "ViewManager/SwitchDecorationMenuPanelView/SwitchDecorationElementGrid/SwitchDecorationElementPrefab(Clone)";
        /// <summary>
        /// The decoration type's name is appended to reach the container that holds the placed
        /// decoration object.
        /// </summary>
        private const string Office = "ViewManager/DecorationListView/DecorationContainer/";

        [Fact]
        public void PlayerBuysRemovesAndUsesADecorationAndBuysTheSellersOfferAfterRejectingIt()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnDecorationButtonClick");
            Assert.Contains("DecorationTypeText  text=\"Fortune Spot\"", Program.Show(Menu + "#6"));
            Program.Call(Menu + "#6", "OnSwitchButtonClick");
            Engine.Run(1);
            Assert.Contains("DecorationNameText  text=\"Lucky Cat\"", Program.Show(Row));

            Program.Call(Row, "OnBuyButtonClick");
            Engine.Run(1);
            // After the purchase the HUD shows 70 gems.
            Assert.Contains("GemText  text=\"70\"", Program.Show("ViewManager/HUDView/GemText"));
            // The placed object is named after the decoration id, decoration_11 here, matching the
            // id checked further down.
            Assert.Contains("decoration_11(Clone)", Program.Show(Office + "Fortune Spot"));
            Assert.Contains("DecorationNameText  text=\"Lucky Cat\"", Program.Show(Menu + "#6"));

            // Removing takes the decoration out of the office, and the menu entry shows its empty
            // state.
            Program.Call(Row, "OnRemoveButtonClick");
            Engine.Run(1);
            Assert.DoesNotContain("decoration_11", Program.Show(Office + "Fortune Spot"));
            Assert.Contains("EmptyContainer", Program.Show(Menu + "#6"));
            // Switching back places it again with no second purchase, so the removal kept it
            // owned.
            Program.Call(Row, "OnSwitchButtonClick");
            Engine.Run(1);
            Assert.Contains("decoration_11(Clone)", Program.Show(Office + "Fortune Spot"));
            Assert.Equal(11, userService.GetUserDecorationType("Fortune Spot").DecorationId);
            Program.Call("ViewManager/SwitchDecorationMenuPanelView", "OnCloseButtonClick");
            // The switch list is closed before the menu it was opened from.
            Program.Call("ViewManager/DecorationMenuPanelView", "OnCloseButtonClick");

            // The seller comes when his cooldown ends; it is cut short here to keep the test fast.
            var seller = userService.GetUserDecorationTrader();
            seller.ActionRemainTime = 1;
            // Frames run until the seller's offer button appears on the HUD.
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/HUDView/DecorationOfferButton") != null);
            Program.Call("ViewManager/HUDView", "OnDecorationOfferButtonClick");
            Assert.Contains("DecorationNameText  text=\"Rare Painting\"", Program.Show("ViewManager/BuyDecorationPanelView"));
            Program.Call("ViewManager/BuyDecorationPanelView", "OnRejectButtonClick");
            // After the rejection the seller returns to cooldown and the HUD button goes away.
            PlayerHost.RunUntil(() => seller.ActionType == "Cooldown");
            Assert.Null(GameObject.Find("ViewManager/HUDView/DecorationOfferButton"));

            // A second short cooldown brings the seller back with his offer.
            seller.ActionRemainTime = 1;
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/HUDView/DecorationOfferButton") != null);
            Program.Call("ViewManager/HUDView", "OnDecorationOfferButtonClick");
            // The price is 40 scaled by the seller's discount and truncated; for example, a
            // discount of 0.8 gives 32, and 70 gems drop to 38.
            var price = (long)(40 * seller.Discount);
            Assert.Contains("BuyCurrencyText  text=\"" + price + "\"", Program.Show("ViewManager/BuyDecorationPanelView"));
            Program.Call("ViewManager/BuyDecorationPanelView", "OnBuyButtonClick");
            Engine.Run(1);
            Assert.Contains("GemText  text=\"" + (70 - price) + "\"", Program.Show("ViewManager/HUDView/GemText"));
            Assert.Contains("decoration_12(Clone)", Program.Show(Office + "Wall Piece"));
            // Buying leaves the seller unpaused.
            Assert.False(seller.Paused);
            // GameObject.Find finds only active objects, so null means no active panel remains at
            // that path.
            Assert.Null(GameObject.Find("ViewManager/BuyDecorationPanelView"));

            // The detail panel, as a quest reward opens it, closes on confirm.
            var viewManager = Melsatra.SC.Resolve<ViewManager>();
            // The panel is shown first and then filled with decoration 14; the Executive Desk name
            // is read back from it.
            viewManager.DecorationDetailPanelView.Show(true);
            viewManager.DecorationDetailPanelView.Init(userService.GetDecoration(14), false);
            Assert.Contains("NameText  text=\"Executive Desk\"", Program.Show("ViewManager/DecorationDetailPanelView"));
            Program.Call("ViewManager/DecorationDetailPanelView", "OnConfirmButtonClick");
            Engine.Run(1);
            Assert.Null(GameObject.Find("ViewManager/DecorationDetailPanelView"));
        }

        [Fact]
        public void TooLittleCurrencyBuysNothing()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnDecorationButtonClick");
            Assert.Contains("DecorationTypeText  text=\"Entertainment\"", Program.Show(Menu + "#7"));
            Program.Call(Menu + "#7", "OnSwitchButtonClick");
            Engine.Run(1);

            // The arcade machine costs 5K coins; the player has 1K.
            Assert.Contains("BuyButton  button(disabled)", Program.Show(Row));
            Program.Call(Row, "OnBuyButtonClick");
            Engine.Run(1);
            Assert.Contains("CoinText  text=\"1K\"", Program.Show("ViewManager/HUDView/CoinText"));
            Assert.False(userService.GetUserDecoration(10).Owned);
            // The type's office container has no child objects, so nothing was placed.
            Assert.Empty(GameObject.Find(Office + "Entertainment").transform.Cast<Transform>());
            Program.Call("ViewManager/SwitchDecorationMenuPanelView", "OnCloseButtonClick");
            Program.Call("ViewManager/DecorationMenuPanelView", "OnCloseButtonClick");

            // With no gems left, the seller's gem offer sends the player to the gem store instead.
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            // The reset leaves the gem total at 0, as the final assertion confirms.
            Program.Call("ViewManager/SettingPanelView", "OnResetCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            // The seller's cooldown is shortened so the offer appears within the test.
            userService.GetUserDecorationTrader().ActionRemainTime = 1;
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/HUDView/DecorationOfferButton") != null);
            Program.Call("ViewManager/HUDView", "OnDecorationOfferButtonClick");
            Program.Call("ViewManager/BuyDecorationPanelView", "OnBuyButtonClick");
            Engine.Run(1);
            Assert.NotNull(GameObject.Find("ViewManager/CurrencyStorePanelView"));
            // The gem store opens while the offer panel stays open.
            Assert.NotNull(GameObject.Find("ViewManager/BuyDecorationPanelView"));
            Assert.False(userService.GetUserDecoration(12).Owned);
            Assert.Contains("GemText  text=\"0\"", Program.Show("ViewManager/HUDView/GemText"));
        }
    }
}
