/*
 * Drives the player customisation panel through the running game by calling view handlers by scene
 * path, then checks coins, owned and worn looks and the panel's rendered text against the user
 * service. OpenLooks starts a fresh cheat-enabled game past the tutorial, optionally adds
 * currency, and opens the panel. The first test buys, wears and claims looks with the extra
 * currency. The second checks refusals on the starting 1000 coins. The third renames the player
 * and reads the name back from the save database after quitting.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerCustomTests
    {
        private const string Panel = "ViewManager/PlayerCustomPanelView";
        /// <summary>
        /// The same path is reused after each tab change, so it means the first look of whichever
        /// tab is showing.
        /// </summary>
        private const string FirstItem = "ViewManager/PlayerCustomPanelView/Grid/PlayerCustomElementPrefab(Clone)#1";

        /// <summary>
        /// With rich set, one tap of the cheat settings button adds currency before the panel
        /// opens. Without it the player keeps the starting 1000 coins, as the refusal test asserts.
        /// </summary>
        private static IXNETEC.Services.UserService OpenLooks(bool rich)
        {
            var userService = PlayerHost.StartPastTutorial();
            if (rich)
            {
                Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
                Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
                Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
                // Two seconds of game time let the game react to the new balance before the menu
                // is opened.
                Engine.Run(2);
            }
            Program.Call("ViewManager/MenuButtonView", "OnPlayerButtonClick");
            Program.Call("ViewManager/PlayerSkillMenuPanelView", "OnPlayerCustomButtonClick");
            // One second lets the panel build its grid before callers click its elements.
            Engine.Run(1);
            return userService;
        }

        [Fact]
        public void ALookIsBoughtAndWornWithItsSkillAndAMaxCoinLookIsClaimed()
        {
            var userService = OpenLooks(true);
            var coin = userService.GetCurrentCoin();
            // The grid's child count is remembered so the reopen at the end can check that no rows
            // were added a second time.
            var rows = Program.Find(Panel + "/Grid").transform.childCount;

            // The accessory tab opens first: the gold watch, 5K coins, +10% coins per tap.
            Program.Call(FirstItem, "OnBtnClick");
            Program.Call(Panel, "OnBtnBuyClick");
            Assert.Equal(coin - 5000, userService.GetCurrentCoin());
            Assert.True(userService.GetUserPlayerCustom(101).IsOwned());
            // Leaving the tab wears the look shown.
            Program.Call(Panel, "OnBtnTapClick", "3");
            Assert.Equal(101, userService.GetWearedPlayerCustomIdByType("Accessory"));
            // The watch's +10% makes the buff 1.1. Precision 3 compares to three decimal places,
            // so float rounding cannot fail it.
            Assert.Equal(1.1f, userService.CoinTapBuff, 3);

            // The fire tab's money aura is claimed once the coins have reached a million.
            Program.Call(FirstItem, "OnBtnClick");
            // The claim button is there only because the rich start reached the million-coin
            // maximum. The refusal test checks it is absent at 1K coins.
            Assert.Contains("BtnClaim  button", Program.Show(Panel));
            Program.Call(Panel, "OnBtnClaimClick");
            Program.Call(Panel, "OnBtnCloseClick");
            // Closing the panel after the claim leaves look 103 worn for the Fire type.
            Assert.Equal(103, userService.GetWearedPlayerCustomIdByType("Fire"));

            // Opened again, the looks keep one row each.
            Program.Call("ViewManager/PlayerSkillMenuPanelView", "OnPlayerCustomButtonClick");
            Assert.Equal(rows, Program.Find(Panel + "/Grid").transform.childCount);
        }

        [Fact]
        public void ALookCostingMoreThanThePlayerHasAndALockedLookAreRefused()
        {
            // Without the currency cheat the balance stays at 1000, which reaches neither the 5K
            // watch nor the million-coin aura.
            var userService = OpenLooks(false);

            // 1K coins for a 5K look: the lock with the price in place of the buy button.
            Program.Call(FirstItem, "OnBtnClick");
            var panel = Program.Show(Panel);
            Assert.DoesNotContain("BtnBuy", panel);
            Assert.Contains("TextLockAmount  text=\"5K\"", panel);
            // The buy handler is called directly even though its button is hidden, so the
            // handler's own refusal is checked as well as the view.
            Program.Call(Panel, "OnBtnBuyClick");
            Assert.False(userService.GetUserPlayerCustom(101).IsOwned());

            // The money aura waits for a million coins.
            Program.Call(Panel, "OnBtnTapClick", "3");
            Program.Call(FirstItem, "OnBtnClick");
            panel = Program.Show(Panel);
            Assert.DoesNotContain("BtnClaim", panel);
            Assert.Contains("TextDesc  text=\"Unlocks at 1M max coins\"", panel);
            // Claim is called directly too: it must neither grant look 103 nor touch the 1000
            // coins.
            Program.Call(Panel, "OnBtnClaimClick");
            Program.Call(Panel, "OnBtnCloseClick");
            Assert.False(userService.GetUserPlayerCustom(103).IsOwned());
            Assert.Equal(1000, userService.GetCurrentCoin());
        }

        [Fact]
        public void ARenameIsSavedAsTheLooksCloseAndTheLegendaryKingsNameHiresHim()
        {
            var userService = OpenLooks(false);

            // Program.Run feeds input as a user would: the tap selects the name text and "type"
            // enters the new name.
            Program.Run("tap " + Panel + "/TextPlayerName");
            Program.Run("type King Arthur");
            // Closing the panel commits the name. The overlay and trader 107's ownership then show
            // that this name hires the trader.
            Program.Call(Panel, "OnBtnCloseClick");
            Engine.Run(1);
            Assert.NotNull(Program.Find("ViewManager/EarnTraderOverlayView"));
            Assert.True(userService.GetUserTraderByTraderId(107).IsOwned);
            // The game is quit before the save is opened, and player_name is read straight from
            // user_data with SQLite, so the check covers the stored value rather than in-memory
            // state.
            Program.Quit();
            using (var save = new SQLite.SQLiteConnection(System.IO.Path.Combine(Application.streamingAssetsPath, "user.gamedata")))
            {
                Assert.Equal("King Arthur", save.ExecuteScalar<string>("SELECT player_name FROM user_data"));
            }
        }
    }
}
