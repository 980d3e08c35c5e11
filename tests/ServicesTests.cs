/*
 * Checks the user service directly, with no panel clicks. It covers a fresh game's starting coins
 * and gems, the first unlocked map, and the first trader, which is present but not owned. It also
 * checks the spend test at and just past the balance, and a real-money purchase that reaches the
 * fail callbacks but not the success ones. Each test starts its own game through
 * PlayerHost.StartGame and reads the service that call returns.
 */
using System.Collections.Generic;
using Assets.External.InAppPurchase;
using IXNETEC.Services;
using Melsatra;
using Xunit;

namespace Game.Tests
{
    public class ServicesTests
    {
        [Fact]
        public void FirstLaunchGivesANewPlayerTheStartingCurrenciesTheFirstMapAndTheFirstTrader()
        {
            var userService = PlayerHost.StartGame();

            Assert.Equal(userService.InitialConfig.InitialCoin, userService.GetCurrentCoin());
            Assert.Equal(userService.InitialConfig.InitialGem, userService.UserData.UserGem);
            Assert.True(userService.IsUnlockedWorldMap(1));
            Assert.Equal(1, userService.GetCurrentWorldMapId());
            // The first trader waits for the new player's first (free) draw.
            var firstTrader = userService.GetUserTraderByTraderId(userService.InitialConfig.FirstGetchaTraderId);
            Assert.NotNull(firstTrader);
            Assert.False(firstTrader.IsOwned);
        }

        [Fact]
        public void SpendingMoreThanThePlayerHasIsRefused()
        {
            var userService = PlayerHost.StartGame();

            // The balance plus one is the smallest amount that is refused, and the third assert
            // allows the exact balance, so the rule is "at most the balance" for both currencies.
            Assert.False(userService.CanSpendCurrency("Coin", userService.GetCurrentCoin() + 1));
            Assert.False(userService.CanSpendCurrency("Gem", userService.UserData.UserGem + 1));
            Assert.True(userService.CanSpendCurrency("Coin", userService.GetCurrentCoin()));
        }

        [Fact]
        public void PurchaseWithRealMoneyIsRefusedByTheStore()
        {
            var userService = PlayerHost.StartGame();
            var iap = SC.Resolve<IAPService>();
            var succeeded = new List<string>();
            var failed = new List<string>();
            iap.AddPurchaseSuccessAction(succeeded.Add);
            // Only the product id is recorded; the reason and retry arguments are ignored, so the
            // assert compares ids alone.
            iap.AddPurchaseFailAction((productId, reason, retry) => failed.Add(productId));
            // Takes the first consumable real-money product; List.Find returns null when none
            // matches, and the Sku read would then throw before any purchase is made.
            var sku = userService.StoreProductList.Find(x => x.PurchaseType == "IAP" && !x.IsNonConsumable()).Sku;

            iap.Purchase(sku);

            // Exactly one failure for this sku and no success is what a refused store answer looks
            // like through the two callback lists.
            Assert.Empty(succeeded);
            Assert.Equal(new[] { sku }, failed);
        }
    }
}
