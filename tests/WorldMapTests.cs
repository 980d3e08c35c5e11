/*
 * Drives the world map from the HUD: a city card's info, unlocking with a key, travel between
 * cities, and the refusal of a locked city without a key. OpenWorldMap first waits for the world
 * map tutorial dialog and continues it, then opens the map.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WorldMapTests
    {
        private const string Cards = "ViewManager/WorldMapView/Grid/WorldElementPrefab(Clone)";

        /// <summary>From the HUD, with the world map dialog done, the map is opened as a tap would.</summary>
        private static void OpenWorldMap()
        {
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/TutorialListView/WorldMapDialog(Clone)") != null);
            Program.Call("ViewManager/TutorialListView/WorldMapDialog(Clone)", "OnContinueButtonClick");
            Engine.Run(1);
            Program.Call("ViewManager/HUDView", "OnBtnWorldMapClick");
            Engine.Run(1);
        }

        [Fact]
        public void KeysUnlockACityAndTravelSwitchesTheOffice()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Engine.Run(1);
            // The cheat grant supplies the coins and the keys used below.
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            OpenWorldMap();

            var map = Program.Show("ViewManager/WorldMapView");
            Assert.Contains("TextTotalKey  text=\"10\"", map);
            Assert.Contains("TextRegion  text=\"咒怨城市\"", map);

            // Card #2 is the city with map id 3, as the unlock below shows.
            Program.Call(Cards + "#2", "BtnInfoClick");
            Assert.Contains("TextFeatureTitle  text=\"Index trading\"", Program.Show("ViewManager/WorldInfoPanelView"));
            Program.Call("ViewManager/WorldInfoPanelView", "BtnCloseClick");

            var keys = userService.UserData.UserKey;
            // Unlocking spends one key and moves the office to map 3, whose coin balance starts at
            // 0.
            Program.Call(Cards + "#2", "BtnUnlockClick");
            Engine.Run(2);
            Assert.Equal(3, userService.GetCurrentWorldMapId());
            Assert.Equal(keys - 1, userService.UserData.UserKey);
            Assert.Contains("CoinText  text=\"0\"", Program.Show("ViewManager/HUDView"));

            Program.Call("ViewManager/HUDView", "OnBtnWorldMapClick");
            Engine.Run(1);
            // Travelling back to card #1, map 1, brings back its trillion coins, shown shortened
            // as 1.00T.
            Program.Call(Cards + "#1", "BtnTravelClick");
            Engine.Run(2);
            Assert.Equal(1, userService.GetCurrentWorldMapId());
            Assert.Contains("CoinText  text=\"1.00T\"", Program.Show("ViewManager/HUDView"));
        }

        [Fact]
        public void ACityStaysLockedWithoutAKey()
        {
            var userService = PlayerHost.StartPastTutorial();
            // 2,000,000 coins but no key: money alone does not open a city.
            userService.EarnCoin(2000000L, false);
            OpenWorldMap();

            Assert.Contains("BtnLocked  button", Program.Show(Cards + "#2"));
            // The locked button only raises an alert. Map 3 stays unowned and the office stays on
            // map 1.
            Program.Call(Cards + "#2", "BtnLockedClick");
            Engine.Run(1);

            Assert.Contains("You need a key", Program.Show("ViewManager/AlertPanelView"));
            Assert.False(userService.GetUserWorldMap(3).IsOwned);
            Assert.Equal(1, userService.GetCurrentWorldMapId());
        }
    }
}
