/*
 * Drives the trader screens through their view handlers after a start past the tutorial, and
 * checks the hiring draws, upgrades, desk paging and switching, and rescue from jail. Each test
 * builds its state with the private helpers, which must run in this order: OpenDrawPanel opens the
 * draw panel, every coin or gem draw is followed by OpenTheDoor, and Welcome closes what the draw
 * opened so the next draw can start. The UserService the helpers return is read alongside the
 * rendered view text. Some balances keep moving while the engine runs, so several checks use
 * bounds rather than exact values.
 */
using IXNETEC.Services;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TraderTests
    {
        private const string Menu = "ViewManager/TraderMenuPanelView";
        private const string Collection = "ViewManager/TraderCollectionPanelView";
        /// <summary>
        /// The menu's first trader row, which holds the first trader hired; the upgrade, detail and
        /// switch calls below all go to this row.
        /// </summary>
        private const string FirstRow = Menu + "/TraderElementGrid/TraderElementPrefab(Clone)#1";

        /// <summary>Past the tutorial, on the trader menu's draw panel.</summary>
        private static UserService OpenDrawPanel()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnTraderButtonClick");
            Program.Call(Menu, "OnHireTraderButtonClick");
            // Gives the draw panel time to open before any of its buttons are called.
            Engine.Run(1);
            return userService;
        }

        /// <summary>Taps the door of the draw's overlay and waits for the welcome.</summary>
        private static void OpenTheDoor()
        {
            // The overlay needs time to come in before it takes the tap, and the welcome needs
            // time to follow it.
            Engine.Run(4);
            Program.Call("ViewManager/EarnTraderOverlayView", "OnDoorTap");
            Engine.Run(6);
        }

        /// <summary>Closes the welcome and the new trader's detail that follows, back on the draw panel.</summary>
        private static void Welcome()
        {
            Program.Call("ViewManager/EarnTraderPanelView", "OnConfirmButtonClick");
            Engine.Run(1);
            Program.Call("ViewManager/TraderDetailPanelView", "OnCloseButtonClick");
        }

        [Fact]
        public void FirstCoinDrawIsFreeWelcomesTheFirstTraderAndSeatsHimAtADesk()
        {
            OpenDrawPanel();

            Program.Call(Collection, "OnGetchaCoinButtonClick");
            OpenTheDoor();

            var welcome = Program.Show("ViewManager/EarnTraderPanelView");
            Assert.Contains("TraderNameText  text=\"Rookie Rick\"", welcome);
            // The first coin draw is free, so the balance still reads 1K, and the coin button now
            // shows the 500 that the next draw costs.
            Assert.Contains("CoinText  text=\"1K\"", Program.Show("ViewManager/HUDView"));
            var menu = Program.Show(Menu);
            Assert.Contains("NormalTraderCountText  text=\"1\"", menu);
            Assert.Contains("TraderNameText  text=\"Rookie Rick\"", menu);
            // The collection: a card for each of the nine traders, all but the one owned behind a mask.
            var collection = Program.Show(Collection);
            Assert.Contains("GetchaCoinAmountText  text=\"500\"", collection);
            Assert.Equal(9, System.Text.RegularExpressions.Regex.Matches(collection, "ElementPrefab\\(Clone\\)").Count);
            Assert.Equal(8, System.Text.RegularExpressions.Regex.Matches(collection, "TraderMask").Count);
        }

        [Fact]
        public void GemDrawOfAnOwnedTraderTurnsIntoLearning()
        {
            var userService = OpenDrawPanel();
            Program.Call(Collection, "OnGetchaCoinButtonClick");
            OpenTheDoor();
            Welcome();
            // A roll in rank 1's band: the second trader is the other rank 1 one, not owned yet.
            Random.InitState(1);
            Program.Call(Collection, "OnGetchaCoinButtonClick");
            OpenTheDoor();
            Welcome();
            Assert.True(userService.GetUserTraderByTraderId(102).IsOwned);

            // Both rank 1 traders owned: rank 1's band gives one of them again.
            var learning = userService.GetCurrentLearning();
            // Reseeding with the same value repeats the roll, so the gem draw lands in the same
            // rank 1 band, where both traders are already owned.
            Random.InitState(1);
            Program.Call(Collection, "OnGetchaGemButtonClick");
            OpenTheDoor();

            Assert.Contains("AmountText  text=\"+20\"", Program.Show("ViewManager/EarnCurrencyPanelView"));
            // In this test the gem balance starts at 100, the same 100 that the refusal test below
            // spends down to 40, so a gem draw leaves 50.
            Assert.Contains("GemText  text=\"50\"", Program.Show("ViewManager/HUDView"));
            Assert.Equal(2, userService.OwnedTraderCount);
            // The learning is checked only from below, because traders at their desks can add
            // learning of their own while the engine runs.
            Assert.True(userService.GetCurrentLearning() >= learning + 20);
        }

        [Fact]
        public void DrawsWithTooLittleCurrencyAreRefused()
        {
            var userService = OpenDrawPanel();
            // Two draws, the free one and one at 500, leave the balance under 2000, too little for
            // the third coin draw below.
            for (var i = 0; i < 2; i++)
            {
                Program.Call(Collection, "OnGetchaCoinButtonClick");
                OpenTheDoor();
                Welcome();
            }
            var coins = userService.GetCurrentCoin();
            Assert.True(coins < 2000);

            Program.Call(Collection, "OnGetchaCoinButtonClick");
            Engine.Run(1);

            // A refused coin draw opens no overlay and hires nobody. The coins are only checked
            // not to have dropped, since the desks keep earning.
            Assert.Null(GameObject.Find("ViewManager/EarnTraderOverlayView"));
            Assert.Equal(2, userService.OwnedTraderCount);
            Assert.True(userService.GetCurrentCoin() >= coins);

            // 100 gems less 60 leaves 40, too few for a gem draw. The draw then opens the currency
            // store instead and leaves the balance at 40.
            userService.SpendGem(60);
            Program.Call(Collection, "OnGetchaGemButtonClick");
            Engine.Run(1);

            Assert.NotNull(GameObject.Find("ViewManager/CurrencyStorePanelView"));
            Assert.Equal(40, userService.UserData.UserGem);
            Assert.Equal(2, userService.OwnedTraderCount);
        }

        /// <summary>Draws the given number of traders (the first is free, the next 500 coins) and goes back to the menu.</summary>
        private static UserService HireAndOpenMenu(int traders)
        {
            var userService = OpenDrawPanel();
            for (var i = 0; i < traders; i++)
            {
                Program.Call(Collection, "OnGetchaCoinButtonClick");
                OpenTheDoor();
                Welcome();
            }
            // Leaves the collection and goes back to the menu with its trader rows.
            Program.Call(Collection, "OnCloseButtonClick");
            Engine.Run(1);
            return userService;
        }

        [Fact]
        public void UpgradeSpendsCoinsOrLearningAndIsRefusedWithTooLittle()
        {
            var userService = HireAndOpenMenu(1);
            var trader = userService.GetUserTraderByTraderId(101);

            // Level 2 is bought with coins. From 1000 after the free draw, a 400 cost leaves 600,
            // and the bound allows up to 100 coins earned in between. Without the charge the
            // balance would still be at least 1000.
            Program.Call(FirstRow, "OnUpgradeButtonClick");
            Assert.Equal(2, trader.Level);
            Assert.True(userService.GetCurrentCoin() < 1000 - 400 + 100);
            Assert.Equal("Learning", trader.NextTraderUpgrade.UpgradeCurrencyType);
            var learning = userService.GetCurrentLearning();

            // Level 3 is paid in learning, so only the learning must drop. The row's level text
            // then ends in 3.
            Program.Call(FirstRow, "OnUpgradeButtonClick");
            Engine.Run(1);
            Assert.Equal(3, trader.Level);
            Assert.True(userService.GetCurrentLearning() < learning);
            Assert.Contains("</color> 3\"", Program.Show(FirstRow));

            // Level 4 costs 1600 coins, more than the player has.
            var coins = userService.GetCurrentCoin();
            Program.Call(FirstRow, "OnUpgradeButtonClick");
            Assert.Equal(3, trader.Level);
            Assert.True(userService.GetCurrentCoin() >= coins);
        }

        [Fact]
        public void DetailPagesTheDesksAndADismissedTraderIsSwitchedBackToHisDesk()
        {
            // Two hires fill two desks, so the detail panel has a next page to turn to and a
            // previous page to come back from.
            HireAndOpenMenu(2);
            Program.Call(FirstRow, "OnTraderButtonClick");
            Engine.Run(1);
            const string Name = "ViewManager/TraderDetailPanelView/TraderNameText";
            Assert.Contains("Rookie Rick", Program.Show(Name));
            Program.Call("ViewManager/TraderDetailPanelView", "OnNextButtonClick");
            Assert.DoesNotContain("Rookie Rick", Program.Show(Name));
            Program.Call("ViewManager/TraderDetailPanelView", "OnPrevButtonClick");
            Assert.Contains("Rookie Rick", Program.Show(Name));

            // Dismissing empties the first row's desk and lists the trader in the switch menu,
            // from which switching seats him on that desk again.
            Program.Call("ViewManager/TraderDetailPanelView", "OnDismissButtonClick");
            Engine.Run(1);

            var empty = Program.Show(FirstRow);
            Assert.Contains("EmptyButton", empty);
            Assert.DoesNotContain("Rookie Rick", empty);
            const string Switch = "ViewManager/SwitchTraderMenuPanelView/SwitchTraderElementGrid/SwitchTraderElementPrefab(Clone)";
            Assert.Contains("TraderNameText  text=\"Rookie Rick\"", Program.Show(Switch));
            Program.Call(Switch, "OnSwitchButtonClick");
            Engine.Run(1);
            var row = Program.Show(FirstRow);
            Assert.DoesNotContain("EmptyButton", row);
            Assert.Contains("TraderNameText  text=\"Rookie Rick\"", row);
        }

        [Fact]
        public void AJailedTraderIsRescuedWithGemsAndSeatedAgain()
        {
            var userService = HireAndOpenMenu(1);
            var trader = userService.GetUserTraderByTraderId(101);
            // What the police's arrest does: the trader leaves his desk for jail.
            userService.JailUserTrader(trader, 60);
            userService.DismissUserTrader(trader);
            Engine.Run(1);

            // The empty desk's switch button opens the list of traders who can be seated. The
            // jailed trader shows his jail container and a rescue price in gems.
            Program.Call(FirstRow, "OnSwitchButtonClick");
            Engine.Run(1);
            const string Switch = "ViewManager/SwitchTraderMenuPanelView/SwitchTraderElementGrid/SwitchTraderElementPrefab(Clone)";
            var jailed = Program.Show(Switch);
            Assert.Contains("JailContainer", jailed);
            Assert.Contains("RescueCostText  text=\"6\"", jailed);

            // Rescuing sets him idle, takes the 6 gems (100 down to 94) and turns his card back to
            // normal. Switching after that seats him at spot 1.
            Program.Call(Switch, "OnRescueButtonClick");
            Assert.Equal("Idle", trader.ActionType);
            Assert.Equal(94, userService.UserData.UserGem);
            Assert.Contains("NormalContainer", Program.Show(Switch));
            Program.Call(Switch, "OnSwitchButtonClick");
            Engine.Run(1);

            Assert.Contains("TraderNameText  text=\"Rookie Rick\"", Program.Show(FirstRow));
            Assert.Same(trader, userService.GetUserTraderBySpot(1));
        }
    }
}
