using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OfflineEarningsTests
    {
        /// <summary>
        /// Quits, moves the save's sign-out time back as if the app had stayed closed that long (the
        /// game reads the wall clock), and starts the same install again.
        /// </summary>
        private static IXNETEC.Services.UserService ComeBackAfter(TimeSpan away)
        {
            var dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            Program.Quit();
            using (var save = new SQLite.SQLiteConnection(Path.Combine(dataDir, "StreamingAssets", "user.gamedata")))
            {
                save.Execute("UPDATE user_data SET sign_out_time = sign_out_time - ?", away.Ticks);
            }
            PlayerHost.Start(dataDir);
            Engine.Run(10);
            return Melsatra.SC.Resolve<IXNETEC.Services.UserService>();
        }

        [Fact]
        public void TradersFillTheOfflineVaultWhileAwayAndItsButtonPaysIt()
        {
            var userService = PlayerHost.StartPastTutorial();
            TradersAtWorkTests.HireFirstTrader(userService);

            userService = ComeBackAfter(TimeSpan.FromMinutes(10));

            // Ten minutes at 1 coin a second, capped at 10% of the most coins held (1000).
            var vault = userService.GetUserWorldMap(1).OfflineCoin;
            Assert.Equal(100, vault);
            Assert.NotNull(Program.Find("ViewManager/HUDView/OfflineVaultButton"));
            var coins = userService.GetCurrentCoin();
            Program.Call("ViewManager/HUDView", "OnOfflineVaultButtonClick");
            // Paid at the tap, before the trader's next coin.
            Assert.Equal(coins + vault, userService.GetCurrentCoin());
            Assert.Contains("AmountText  text=\"+100\"", Program.Show("ViewManager/EarnCurrencyPanelView"));
            Program.Call("ViewManager/EarnCurrencyPanelView", "OnConfirmButtonClick");
            Engine.Run(1);

            Assert.Null(Program.Find("ViewManager/EarnCurrencyPanelView"));
            // The empty vault's button is gone, and collecting it again pays nothing.
            Assert.Null(Program.Find("ViewManager/HUDView/OfflineVaultButton"));
            coins = userService.GetCurrentCoin();
            Program.Call("ViewManager/HUDView", "OnOfflineVaultButtonClick");
            Assert.Equal(coins, userService.GetCurrentCoin());
        }

        [Fact]
        public void TheTradersOfACityThePlayerIsNotInFillItsVaultToo()
        {
            // The key that earn-currency brings unlocks England, whose trader takes its first desk.
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            TradingHost.ReadWorldMapIntro(userService);
            Program.Call("ViewManager/HUDView", "OnBtnWorldMapClick");
            Program.Call("ViewManager/WorldMapView/Grid/WorldElementPrefab(Clone)#" + TradingHost.England, "BtnUnlockClick");
            TradingHost.Run(2);
            Assert.True(userService.GetTotalTraderEarnCoinPerSecond(false, 5) > 0);
            Program.Call("ViewManager/HUDView", "OnBtnWorldMapClick");
            Program.Call("ViewManager/WorldMapView/Grid/WorldElementPrefab(Clone)#1", "BtnTravelClick");
            Engine.Run(1);

            userService = ComeBackAfter(TimeSpan.FromMinutes(10));

            Assert.Equal(1, userService.GetCurrentWorldMapId());
            Assert.True(userService.GetUserWorldMap(5).OfflineCoin > 0);
        }

        [Fact]
        public void LessThanFiveMinutesAwayFillsNoVault()
        {
            var userService = PlayerHost.StartPastTutorial();
            TradersAtWorkTests.HireFirstTrader(userService);

            userService = ComeBackAfter(TimeSpan.FromMinutes(4));

            Assert.Equal(0, userService.GetUserWorldMap(1).OfflineCoin);
            Assert.Null(Program.Find("ViewManager/HUDView/OfflineVaultButton"));
        }
    }
}
