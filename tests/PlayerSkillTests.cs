/*
 * Checks the player skill menu and the HUD skill buttons. Each test starts past the tutorial,
 * opens the player menu, upgrades skills by handler calls and compares levels, learning, coins and
 * rendered text with the user service. The #n paths address individual rows of the skill grid. The
 * first test buys many CEO levels with cheat learning and fires Ka-ching Moment. The second checks
 * refusals on the starting 20 learning. The third counts Power of Holding payouts frame by frame.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerSkillTests
    {
        private const string Ceo = "ViewManager/PlayerSkillMenuPanelView/SkillElementGrid/SkillElementPrefab(Clone)#1";
        private const string KachingMoment = "ViewManager/PlayerSkillMenuPanelView/SkillElementGrid/SkillElementPrefab(Clone)#2";
        private const string PowerOfHolding = "ViewManager/PlayerSkillMenuPanelView/SkillElementGrid/SkillElementPrefab(Clone)#4";

        [Fact]
        public void CeoUpgradesByOneHundredAndTenForTheirLearningAndKachingMomentPaysAfterItsActiveTime()
        {
            var userService = PlayerHost.StartPastTutorial();
            // The cheat build's settings button: 10K learning (and coins) a tap.
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            for (int i = 0; i < 4; i++) Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            // 40020 is the starting 20 learning plus four cheat taps of 10K.
            Assert.Equal(40020, userService.GetCurrentLearning());
            // A trillion coins: the trillionaire panel and the world map's dialog close the panels.
            Engine.Run(2);

            Program.Call("ViewManager/MenuButtonView", "OnPlayerButtonClick");
            Engine.Run(1);
            // Level n costs 5n learning, so the hundred levels from 1 to 101 cost 5 × (2 + … +
            // 101) = 5 × 5150 = 25,750, shown as 25.75K.
            Assert.Contains("StepUpgradeHundredText  text=\"25.75K\"", Program.Show(Ceo));
            Program.Call(Ceo, "OnStepUpgradeHundredButtonClick");
            Program.Call(Ceo, "OnStepUpgradeTenButtonClick");
            Program.Call(Ceo, "OnUpgradeButtonClick");
            // Levels 2-101 cost 5 each level, 102-111 too, and 112 costs 560.
            Assert.Equal(112, userService.CoinTap.Level);
            // The ten step gives 5 × (102 + … + 111) = 5 × 1065 = 5,325, and the single upgrade to
            // 112 costs 5 × 112 = 560.
            Assert.Equal(40020 - 25750 - 5325 - 560, userService.GetCurrentLearning());
            Assert.Contains("</color> 112\"", Program.Show(Ceo));

            // With CEO past level 3, Ka-ching Moment (skill 105) can be bought from the remaining
            // learning. It is then fired from its HUD button once the menu is closed.
            Program.Call(KachingMoment, "OnUpgradeButtonClick");
            Program.Call("ViewManager/PlayerSkillMenuPanelView", "OnCloseButtonClick");
            Engine.Run(1);
            var coin = userService.GetCurrentCoin();
            Program.Call("ViewManager/HUDView/SkillButtonGird/SkillButtonPrefab(Clone)", "OnSkillButtonClick");
            Engine.Run(1);
            // While the skill is active, its button is shown as not interactable.
            Assert.Contains("SkillButton  button(not interactable)", Program.Show("ViewManager/HUDView/SkillButtonGird"));
            var kaching = userService.GetUserSkill(105);
            // Reaching Cooldown marks the end of the active time. The 500 coins are checked only
            // then, because the skill pays after that time rather than on the press.
            PlayerHost.RunUntil(() => kaching.ActionType == "Cooldown");
            Assert.Equal(coin + 500, userService.GetCurrentCoin());
            Assert.Contains("ActionRemainTimeText", Program.Show("ViewManager/HUDView/SkillButtonGird"));
        }

        [Fact]
        public void UpgradesWithTooLittleLearningAndALockedSkillAreRefused()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnPlayerButtonClick");
            Engine.Run(1);

            Program.Call(Ceo, "OnUpgradeButtonClick");
            // The first upgrade costs 5 × 2 = 10, leaving 10 of the starting 20 learning.
            Assert.Equal(2, userService.CoinTap.Level);
            Assert.Equal(10, userService.GetCurrentLearning());
            // Level 3 costs 15, the ten levels to 12 cost 375.
            Program.Call(Ceo, "OnUpgradeButtonClick");
            Program.Call(Ceo, "OnStepUpgradeTenButtonClick");
            // Both calls are refused because 10 learning is below both 15 and 375, so the level
            // and the learning are unchanged.
            Assert.Equal(2, userService.CoinTap.Level);
            Assert.Equal(10, userService.GetCurrentLearning());

            // Ka-ching Moment needs CEO level 3: no upgrade button, the requirement instead.
            var kaching = Program.Show(KachingMoment);
            Assert.DoesNotContain("UpgradeButton", kaching);
            Assert.Contains("RequireText  text=\"Needs CEO level 3\"", kaching);
            // Skill 105 stays Locked while CEO is at level 2.
            Assert.True(userService.GetUserSkill(105).Locked);
        }

        [Fact]
        public void PowerOfHoldingPaysAtMostFourTimesASecondWhileTheFingerIsDownAndNotAfterATapLifts()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/MenuButtonView", "OnPlayerButtonClick");
            Engine.Run(1);
            // CEO is raised to level 2 first, then Power of Holding is bought and fired from its
            // HUD button.
            Program.Call(Ceo, "OnUpgradeButtonClick");
            Program.Call(PowerOfHolding, "OnUpgradeButtonClick");
            Program.Call("ViewManager/PlayerSkillMenuPanelView", "OnCloseButtonClick");
            Engine.Run(1);
            Program.Call("ViewManager/HUDView/SkillButtonGird/SkillButtonPrefab(Clone)", "OnSkillButtonClick");
            var payouts = 0;
            // Payouts are counted through UserPlayer's PopEarnCoin change notifications. The
            // handler stays attached for both measurements.
            userService.UserPlayer.PropertyChanged += (sender, e) => { if (e.PropertyName == "PopEarnCoin") payouts++; };
            // Two seconds of frames, with the game's hold tick asked every frame.
            int PayoutsOverTwoSeconds()
            {
                // The counter is reset so each call counts only its own window.
                payouts = 0;
                // Sixty steps are taken as two seconds, which means a step of 1/30 second.
                for (var frame = 0; frame < 60; frame++)
                {
                    Engine.Step();
                    // Calling the hold tick every frame, 30 times a second, tests the rate limit:
                    // four payouts a second caps two seconds at 8.
                    userService.UpdateCoinHoldBuffRemainTime();
                }
                return payouts;
            }

            // Level 1 taps at most four times a second for a held finger, however often the game's tick asks.
            Program.Call("ViewManager/HUDView", "OnTapButtonPointerDown");
            // At least one payout proves the held finger pays, and at most 4 × 2.
            Assert.InRange(PayoutsOverTwoSeconds(), 1, 8);

            // A tap on the tap area lifts its finger when the touch ends.
            Program.Call("ViewManager/HUDView", "OnTapButtonPointerUp");
            // The tap presses and releases the tap area. After the half second for the touch to
            // end, no finger is held, so no payout may follow.
            Program.Run("tap ViewManager/HUDView/TapButton");
            Engine.Run(0.5f);
            Assert.Equal(0, PayoutsOverTwoSeconds());
        }
    }
}
