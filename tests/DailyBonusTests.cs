/*
 * Drives the game through its UI and checks the daily bonus. Handlers are called by object path
 * and method name, and the rendered panels are read back as text. The first test claims today's
 * bonus, sees the countdown, and checks that repeat and early claims are refused. The second test
 * starts one day before day 14 and uses a cheat to move to each next day, checking that day 14
 * wraps back to day 1 and that each claim pays the expected currency.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DailyBonusTests
    {
        /// <summary>
        /// The first bonus element in the grid; appending "#" and a number, as Day + "#1" and Day +
        /// "#2" below, picks out an individual day's element.
        /// </summary>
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
            // Nothing has been claimed yet, so no countdown is drawn.
            Assert.DoesNotContain("TextExpireCountDown", days);

            var gems = userService.UserData.UserGem;
            Program.Call(Day, "OnButtonClicked");
            // One second of frames runs so the claim has landed before the gem total is read.
            Engine.Run(1);
            Assert.Equal(gems + 10, userService.UserData.UserGem);

            // The panel is reopened so it is drawn again from the claimed state.
            Program.Call("ViewManager/SettingPanelView", "OnShowDailyBonusButtonClick");
            Engine.Run(1);
            days = Program.Show("ViewManager/DailyBonusPanelView");
            Assert.Contains("TextExpireCountDown  text=\"", days);
            Assert.Contains("ImageImageTick", Program.Show(Day + "#1"));

            // Day 1 again and day 2 before its day: both refused.
            Program.Call(Day + "#1", "OnButtonClicked");
            Program.Call(Day + "#2", "OnButtonClicked");
            Assert.Equal(gems + 10, userService.UserData.UserGem);
            // The refused clicks leave both the gems and the last collected day unchanged.
            Assert.Equal(1, userService.UserData.DailyBonusLastCollectDay);
        }

        [Fact]
        public void AfterTheFourteenthDayTheBonusStartsAgainAtDayOne()
        {
            var userService = PlayerHost.StartPastTutorial();
            // Group 1 with day 13 already collected makes day 14 the next claimable day.
            userService.UserData.DailyBonusCurrentGroupId = 1;
            userService.UserData.DailyBonusLastCollectDay = 13;
            // Day 14's trader is owned already: he turns into tokens and still knocks at the door.
            userService.GainTraderById(105);
            foreach (var day in new[] { 14, 1 })
            {
                Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
                // The cheat makes the next day's bonus claimable without waiting a real day.
                Program.Call("ViewManager/SettingPanelView", "OnCheatGetNextDailyBonusClick");
                var gems = userService.UserData.UserGem;
                var tokens = userService.UserData.UserToken;
                Program.Call(Day + "#" + day, "OnButtonClicked");
                Engine.Run(1);
                // Collecting day 14 sets the last collected day to 0, and day 1 then sets it to 1:
                // the cycle restarts.
                Assert.Equal(day == 14 ? 0 : 1, userService.UserData.DailyBonusLastCollectDay);
                Assert.Equal(day == 14 ? gems : gems + 10, userService.UserData.UserGem);
                // Worked values: on day 14 the owned trader pays 10 tokens and no gems; on day 1
                // the player gets 10 gems and no tokens.
                Assert.Equal(day == 14 ? tokens + 10 : tokens, userService.UserData.UserToken);
            }
            // After both claims, the trader overlay is still present.
            Assert.Contains("OverlayContainer", Program.Show("ViewManager/EarnTraderOverlayView"));
        }
    }
}
