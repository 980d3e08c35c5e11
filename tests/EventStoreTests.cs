/*
 * Tests the event store opened from the menu's event list. OpenEventStore starts past the
 * tutorial, opens the list, checks for the Presidential event and opens its store. One test draws
 * with tokens and with videos, finishes the collection and claims its reward. The other checks
 * that with no tokens a draw is blocked and changes nothing.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EventStoreTests
    {
        private const string Store = "ViewManager/EventStorePanelView";

        /// <summary>Opens the event list from the menu and the running event's store from its row.</summary>
        private static IXNETEC.Services.UserService OpenEventStore()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnEventStoreButtonClick");
            Engine.Run(0.1f);
            var list = Program.Show("ViewManager/EventMenuPanelView/EventMenuElementGrid");
            // The running event's row must be in the list before its store is opened.
            Assert.Contains("TextTitle  text=\"Presidential\"", list);
            Program.Call("ViewManager/EventMenuPanelView/EventMenuElementGrid/EventMenuElementPrefab(Clone)", "OnBtnSelfClick");
            Engine.Run(0.1f);
            return userService;
        }

        [Fact]
        public void EventStoreDrawsWithTokensAndVideosAndPaysTheCollectionReward()
        {
            var userService = OpenEventStore();
            // The countdown runs to the end the game server gives, on the server's clock.
            var days = (new DateTimeOffset(2037, 12, 31, 23, 59, 59, TimeSpan.Zero).ToUnixTimeSeconds() - GameServer.ServerApi.GetServerTime()) / 86400;
            // Integer division truncates to whole days, so for example 10.9 days left shows as
            // "10d".
            Assert.Contains("TextExpireCountDown  text=\"" + days + "d", Program.Show(Store));
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            // Earn-currency supplies the tokens the first draw needs.
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            var tokens = userService.UserData.UserToken;

            Program.Call(Store, "OnGetChaBtnClick");
            // A token draw costs 10 tokens and gives the first of the event's items.
            Assert.Equal(tokens - 10, userService.UserData.UserToken);
            Assert.Equal(1, userService.GetOwnedEventGachaCount(1));
            Engine.Run(0.1f);
            Program.Call(Store + "/EventStoreTapAnimationPanel", "OnBtnTapClick");
            Engine.Run(3);
            // Three seconds after the tap, the animation panel is gone.
            Assert.Null(GameObject.Find(Store + "/EventStoreTapAnimationPanel"));

            Program.Call(Store, "OnVdGetChaBtnClick");
            // A video draw leaves the tokens unchanged but still plays the tap animation.
            Assert.Equal(tokens - 10, userService.UserData.UserToken);
            Assert.NotNull(GameObject.Find(Store + "/EventStoreTapAnimationPanel"));

            // Past the duplicate limit the draws give what is still missing.
            for (var i = 0; i < 20 && userService.GetOwnedEventGachaCount(1) < 3; i++)
            {
                // The loop stops once 3 items are owned, or after 20 draws so the test cannot run
                // forever.
                Program.Call(Store, "OnVdGetChaBtnClick");
            }
            Assert.Contains("BtnCollectionReward  button", Program.Show(Store));
            Program.Call(Store, "OnBtnCollectionRewardClick");
            // The collection reward grants decoration 15, and the detail panel shows it.
            Assert.True(userService.GetUserDecoration(15).Owned);
            Assert.Contains("TextCollectionReward  text=\"Collected\"", Program.Show(Store));
            Assert.Contains("NameText  text=\"Presidential Eagle\"", Program.Show("ViewManager/DecorationDetailPanelView"));
        }

        [Fact]
        public void ADrawWithoutTokensIsRefused()
        {
            var userService = OpenEventStore();
            // With no tokens the draw shows its lock and has no active gacha button.
            Assert.Contains("ImageLockEventGacha", Program.Show(Store));
            Assert.Null(GameObject.Find(Store + "/BtnEventGacha"));

            Program.Call(Store, "OnGetChaBtnClick");

            Assert.Equal(0, userService.UserData.UserToken);
            Assert.Equal(0, userService.GetOwnedEventGachaCount(1));
            // The refused draw spends nothing, adds no item and plays no animation.
            Assert.Null(GameObject.Find(Store + "/EventStoreTapAnimationPanel"));
        }
    }
}
