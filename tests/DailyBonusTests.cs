using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DailyBonusTests
    {
        private const string Day = "ViewManager/DailyBonusPanelView/Grid/DailyBonusElementPrefab(Clone)";

        [Fact]
        public void TodaysBonusIsPaidOnceThenTheNextDayCountsDown()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnShowDailyBonusButtonClick");
            var days = Program.Show("ViewManager/DailyBonusPanelView");
            Assert.Contains("TextClaim", days);
            Assert.Contains("TextDay", days);
            Assert.DoesNotContain("TextExpireCountDown", days);

            var gems = userService.UserData.UserGem;
            Program.Call(Day, "OnButtonClicked");
            Engine.Run(1);
            Assert.Equal(gems + 10, userService.UserData.UserGem);

            Program.Call("ViewManager/SettingPanelView", "OnShowDailyBonusButtonClick");
            Engine.Run(1);
            days = Program.Show("ViewManager/DailyBonusPanelView");
            Assert.Contains("TextExpireCountDown  text=\"", days);
            Assert.Contains("ImageImageTick", Program.Show(Day + "#1"));

            // Day 1 again and day 2 before its day: both refused.
            Program.Call(Day + "#1", "OnButtonClicked");
            Program.Call(Day + "#2", "OnButtonClicked");
            Assert.Equal(gems + 10, userService.UserData.UserGem);
            Assert.Equal(1, userService.UserData.DailyBonusLastCollectDay);
        }
    }
}
