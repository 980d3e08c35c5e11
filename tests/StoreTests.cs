/*
 * Walks the store, bundle and gem-store panels through their handlers and checks the gems, coins,
 * tokens and flags in the user service after each buy. A real-money buy ends in "The purchase
 * failed." unless the test first calls IAPManager.TestMarkNextPurchasePaid with that sku, which
 * lets the next purchase of it pay out. Special items are picked by their index appended to the
 * Special prefix. Each test starts its own game past the tutorial.
 */
using Assets.External.InAppPurchase;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreTests
    {
        /// <summary>
        /// Path prefix of the special items; a test appends the element index, as in Special + "2".
        /// </summary>
        private const string Special = "ViewManager/StorePanelView/BuySpecialContent/StoreElementViewPrefab(Clone)#";

        [Fact]
        public void StoreSellsGemItemsRealMoneyAnswersUnpaidVideoGiftsPayAndBundlesCountDown()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnStoreButtonClick");
            Assert.Contains("NameText  text=\"Gem Pack\"", Program.Show("ViewManager/StorePanelView/BuyGemContent"));
            Program.Call("ViewManager/StorePanelView", "OnBtnBuySpecialClick");
            // Opening the special tab removes the gem content, so only one list is shown at a
            // time.
            Assert.Null(GameObject.Find("ViewManager/StorePanelView/BuyGemContent"));

            // Make It Rain: 10 gems for 10K coins.
            Program.Call(Special + "2", "OnBuyButtonClick");
            // From 100 gems and 1000 coins: 10 gems are paid and 10000 coins received, leaving 90
            // and 11000.
            Assert.Equal(90, userService.UserData.UserGem);
            Assert.Equal(11000, userService.GetCurrentCoin());

            // Free tokens: the video plays, then the billing stand-in answers unpaid.
            Program.Call(Special + "1", "OnBuyButtonClick");
            Assert.Contains("The purchase failed.", Program.Show("ViewManager/AlertPanelView"));
            // A failed purchase gives no tokens.
            Assert.Equal(0, userService.UserData.UserToken);
            Program.Call("ViewManager/AlertPanelView", "OnConfirmButtonClick");

            // Free gem offers: a video for 20 gems.
            Program.Call(Special + "7", "OnTapjoyButtonClicked");
            // The video offer adds 20 gems: 90 + 20 = 110.
            Assert.Equal(110, userService.UserData.UserGem);
            Program.Call("ViewManager/StorePanelView", "OnCloseButtonClick");

            // The starter bundle offer counts down on the HUD and in both bundle panels.
            var bundle = userService.GetUserStoreProductBundle(20);
            // RemainTime is read before and after 3 engine units to show that the countdown is
            // running.
            var remain = bundle.RemainTime;
            Engine.Run(3);
            Assert.True(bundle.RemainTime < remain);
            Assert.Contains("TextBundleRemainTime  text=\"23h 59m\"", Program.Show("ViewManager/HUDView/NewBundleButton"));
            Program.Call("ViewManager/HUDView/NewBundleButton", "OnBtnClick");
            var offer = Program.Show("ViewManager/NewStoreProductBundleView");
            Assert.Contains("RemainTimeText  text=\"Ends in 23h 59m\"", offer);
            // The offer panel's value text and the bundle panel's buy price are two different
            // texts, checked separately.
            Assert.Contains("ValueText  text=\"$19.99 USD\"", offer);
            Program.Call("ViewManager/NewStoreProductBundleView", "OnCloseButtonClick");
            Program.Call("ViewManager/HUDView", "OnBundleButtonClick");
            Assert.Contains("BuyButtonText  text=\"$4.99 USD\"", Program.Show("ViewManager/StoreProductBundlePanelView"));
            Program.Call("ViewManager/StoreProductBundlePanelView", "OnBuyButtonClick");
            Assert.Contains("The purchase failed.", Program.Show("ViewManager/AlertPanelView"));
            // A failed bundle buy leaves Purchased false and the gems at 110.
            Assert.False(bundle.Purchased);
            Assert.Equal(110, userService.UserData.UserGem);
            Program.Call("ViewManager/AlertPanelView", "OnConfirmButtonClick");
            Program.Call("ViewManager/StoreProductBundlePanelView", "OnCloseButtonClick");

            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            // The restore from settings reports "Restore success" here even though no purchase was
            // paid.
            Program.Call("ViewManager/SettingPanelView", "OnRestoreButtonClick");
            Assert.Contains("Restore success", Program.Show("ViewManager/AlertPanelView"));
        }

        [Fact]
        public void AVideoGiftMarkedPaidByTheTestGivesItsBundle()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnStoreButtonClick");
            // Only the next purchase of this sku is marked paid, so this call must come before the
            // buy click.
            IAPManager.TestMarkNextPurchasePaid("ixnetec_gem_pack_1");

            Program.Call("ViewManager/StorePanelView/BuyGemContent/StorePackageElementViewPrefab(Clone)", "OnBuyButtonClick");

            // The gem pack takes gems from 100 to 200 and gives 5 tokens, and the earn panel shows
            // +100.
            Assert.Equal(200, userService.UserData.UserGem);
            Assert.Equal(5, userService.UserData.UserToken);
            Assert.Contains("BundleGemAmountText  text=\"+100\"", Program.Show("ViewManager/EarnCurrencyPanelView"));
        }

        [Fact]
        public void AStarterPackMarkedPaidByTheTestGivesItsBundleAndARestoreDoesNotPayAgain()
        {
            var userService = PlayerHost.StartPastTutorial();
            // Marked paid before the bundle panel opens; Engine.Run(8) after the buy lets the
            // reward land.
            IAPManager.TestMarkNextPurchasePaid("ixnetec_starter_1");
            Program.Call("ViewManager/HUDView", "OnBundleButtonClick");

            Program.Call("ViewManager/StoreProductBundlePanelView", "OnBuyButtonClick");
            Engine.Run(8);

            // 300 gems, trader 105 owned and bundle 20 purchased, and the HUD's new-bundle button
            // is gone.
            Assert.Equal(300, userService.UserData.UserGem);
            Assert.True(userService.GetUserTraderByTraderId(105).IsOwned);
            Assert.True(userService.GetUserStoreProductBundle(20).Purchased);
            Assert.Null(GameObject.Find("ViewManager/HUDView/NewBundleButton"));
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnRestoreButtonClick");
            // A restore after a paid starter pack leaves gems at 300, so the bundle is not paid
            // twice.
            Engine.Run(2);
            Assert.Equal(300, userService.UserData.UserGem);
        }

        [Fact]
        public void AGemItemWithoutGemsOpensTheGemStoreInstead()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            // Resetting the currency first leaves 0 gems, so special item 4 cannot be paid.
            Program.Call("ViewManager/SettingPanelView", "OnResetCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            Program.Call("ViewManager/MenuButtonView", "OnStoreButtonClick");
            Program.Call("ViewManager/StorePanelView", "OnBtnBuySpecialClick");

            Program.Call(Special + "4", "OnBuyButtonClick");

            Assert.Equal(0, userService.UserData.UserGem);
            // No Overpowered buff is added when the gem payment is refused.
            Assert.DoesNotContain(userService.UserBuffList, x => x.BuffType == "Overpowered");
            var gemStore = Program.Show("ViewManager/CurrencyStorePanelView");
            // The currency store opens instead, titled in the other language's text and offering a
            // $0.99 pack of 30 gems; buying it fails too, and gems stay at 0.
            Assert.Contains("TitleText  text=\"钻石不足！\"", gemStore);
            Assert.Contains("CostText  text=\"$0.99 USD\"", gemStore);
            Assert.Contains("NameText  text=\"30 gems to spend as you like.\"", gemStore);
            Program.Call("ViewManager/CurrencyStorePanelView/StoreElementGrid/StoreElementPrefab(Clone)", "OnBuyButtonClick");
            Assert.Contains("The purchase failed.", Program.Show("ViewManager/AlertPanelView"));
            Assert.Equal(0, userService.UserData.UserGem);
        }
    }
}
