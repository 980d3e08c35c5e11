/*
 * Exercises the investment screens through handler calls on the buy, detail and menu views, then
 * compares coins, gems, learning, lot counts and menu text with the user service. OpenBuyPanel
 * starts past the tutorial, checks that the menu's total is 0 and opens the buy panel. The first
 * test follows one artifact and one stock from unlock through purchase, listing and sale. The
 * second checks that an unlock and a licence level the player cannot afford leave everything
 * unchanged.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerInvestmentTests
    {
        private const string Menu = "ViewManager/PlayerInvestmentMenuPanelView";
        private const string Buy = "ViewManager/BuyPlayerInvestmentPanelView";
        private const string Detail = "ViewManager/PlayerInvestmentPanelView";
        private const string FirstRow = "ViewManager/PlayerInvestmentMenuPanelView/Grid/PlayerInvestmentElementPrefab(Clone)#1";

        private static IXNETEC.Services.UserService OpenBuyPanel()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnPlayerInvestmentButtonClick");
            Assert.Contains("TotalValueText  text=\"0\"", Program.Show(Menu));
            Program.Call(Menu, "OnBuyPlayerInvestmentButtonClick");
            return userService;
        }

        [Fact]
        public void InvestmentsAreUnlockedBoughtListedWithTheirValueAndSold()
        {
            var userService = OpenBuyPanel();
            // The investment objects are kept for the whole test, and later assertions read their
            // updated Unlocked, LotCount, CurrentPrice and TotalSellPrice.
            var artifact = userService.GetUserPlayerInvestment(203);
            var stock = userService.GetUserPlayerInvestment(201);

            // The vase is unlocked for 10 gems; a lot of each is bought from its detail panel.
            Program.Call(Buy, "OnArtifactButtonClick");
            Program.Call(Buy + "/ArtifactScroll/ArtifactInvestmentElementGrid/BuyPlayerInvestmentElementPrefab(Clone)", "OnUnlockButtonClick");
            Assert.True(artifact.Unlocked);
            // Gems fall from the starting 100 to 90 after the 10-gem unlock.
            Assert.Equal(90, userService.UserData.UserGem);
            Program.Call(Buy + "/ArtifactScroll/ArtifactInvestmentElementGrid/BuyPlayerInvestmentElementPrefab(Clone)", "OnInvestmentButtonClick");
            Program.Call(Detail, "OnBuyButtonClick");
            Program.Call(Detail, "OnCloseButtonClick");
            Program.Call(Buy, "OnStockButtonClick");
            // Stock licence skill 102 is raised to level 1 before any stock is bought.
            Program.Call(Buy, "OnUpgradeButtonClick");
            Assert.Equal(1, userService.GetUserSkill(102).Level);
            Program.Call(Buy + "/StockScroll/StockInvestmentElementGrid/BuyPlayerInvestmentElementPrefab(Clone)", "OnInvestmentButtonClick");
            Program.Call(Detail, "OnBuyButtonClick");
            Program.Call(Detail, "OnCloseButtonClick");
            Program.Call(Buy, "OnCloseButtonClick");
            // The expected spend is one artifact lot plus ten stock lots, each truncated to long
            // separately. For example, prices 12.7 and 3.4 give 12 + 34 = 46.
            var cost = (long)(artifact.CurrentPrice * 1) + (long)(stock.CurrentPrice * 10);
            // The player starts with 1000 coins.
            Assert.Equal(1000 - cost, userService.GetCurrentCoin());

            // The menu lists both holdings and their total; a row opens the sell side, which walks the holdings.
            var menu = Program.Show(Menu);
            // The listed total equals the spend, so the holdings are valued at their purchase cost
            // right after buying.
            Assert.Contains("TotalValueText  text=\"" + cost + "\"", menu);
            Assert.Contains("Ancient Vase", menu);
            Assert.Contains("Acme Corp", menu);
            // FirstRow is the vase. Next moves the detail view to Acme Corp and Prev returns to
            // the vase, so the sale that follows sells the vase's lots.
            Program.Call(FirstRow, "OnInvestmentButtonClick");
            Program.Call(Detail, "OnNextButtonClick");
            Assert.Contains("NameText  text=\"Acme Corp\"", Program.Show(Detail));
            Program.Call(Detail, "OnPrevButtonClick");
            Program.Call(Detail, "OnSellButtonClick");
            Program.Call(Detail, "OnCloseButtonClick");
            Assert.Equal(0, artifact.LotCount);
            Assert.DoesNotContain("Ancient Vase", Program.Show(Menu));

            // The row sells every lot.
            var coin = userService.GetCurrentCoin();
            // TotalSellPrice is read before the sale, while the lots it values still exist.
            var value = stock.TotalSellPrice;
            Program.Call(FirstRow, "OnSellButtonClick");
            Engine.Run(1);
            Assert.Equal(coin + value, userService.GetCurrentCoin());
            Assert.Contains("TotalValueText  text=\"0\"", Program.Show(Menu));
            // With the vase gone the stock had become FirstRow. Once it is sold the grid is empty,
            // so no first row remains.
            Assert.Null(Program.Find(FirstRow));
        }

        [Fact]
        public void AnUnlockAndALicenceCostingMoreThanThePlayerHasAreRefused()
        {
            var userService = OpenBuyPanel();

            // The bond costs 2K coins to unlock; the player has 1K.
            Program.Call(Buy, "OnBondButtonClick");
            Program.Call(Buy + "/BondScroll/BondInvestmentElementGrid/BuyPlayerInvestmentElementPrefab(Clone)", "OnUnlockButtonClick");
            Assert.False(userService.GetUserPlayerInvestment(202).Unlocked);
            // A balance still at 1000 shows nothing was charged, and the remaining UnlockButton
            // shows the row kept its locked layout.
            Assert.Equal(1000, userService.GetCurrentCoin());
            Assert.Contains("UnlockButton  button", Program.Show(Buy + "/BondScroll"));

            // The stock licence's first level costs 10 of the 20 learning, the second 30.
            Program.Call(Buy, "OnStockButtonClick");
            Program.Call(Buy, "OnUpgradeButtonClick");
            // After the first level, 20 - 10 leaves 10 learning, below the second level's 30, so
            // this call is refused.
            Program.Call(Buy, "OnUpgradeButtonClick");
            Assert.Equal(1, userService.GetUserSkill(102).Level);
            Assert.Equal(10, userService.GetCurrentLearning());
        }
    }
}
