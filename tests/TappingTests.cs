/*
 * Taps the HUD and the skill buttons and checks what the tapping economy pays. That covers coins
 * per tap from the CoinTap skill, progress on the gem and token tap bars, the investor tap event,
 * and the CEO's disabled state. Payouts land after animations, so each check follows Engine.Run or
 * PlayerHost.RunUntil; a second RunUntil argument sets how long it waits. Expected values are read
 * from the user service's configs, so the tests follow whatever amounts are configured.
 */
using IXNETEC.Business;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TappingTests
    {
        [Fact]
        public void TapsOnTheHudEarnTheCeosCoinsAndFillTheGemAndStarBars()
        {
            var userService = PlayerHost.StartPastTutorial();
            var coins = userService.GetCurrentCoin();
            // The coins one tap earns, from the current CoinTap upgrade, cast to long so it can be
            // added to the balance.
            var perTap = (long)userService.CoinTap.CurrentSkillUpgrade.Amount;

            // A touch on the tap area, and the HUD's own pointer handlers, as the tap area calls them.
            Program.Run("tap ViewManager/HUDView/TapButton");
            Program.Run("tap ViewManager/HUDView/TapButton");
            // Pointer down and up on the HUD count as the third tap, which is why 3 * perTap is
            // expected.
            Program.Call("ViewManager/HUDView", "OnTapButtonPointerDown");
            Program.Call("ViewManager/HUDView", "OnTapButtonPointerUp");
            // Each coin is paid when it has flown to the counter.
            Engine.Run(3);

            Assert.Equal(coins + 3 * perTap, userService.GetCurrentCoin());
            // The HUD coin text is Converters.ShortenNumberText of the same new balance.
            Assert.Contains("CoinText  text=\"" + Converters.ShortenNumberText(coins + 3 * perTap) + "\"", Program.Show("ViewManager/HUDView"));
            var bars = Program.Show("ViewManager/MenuButtonView/PlayerTapProgressBar");
            // Both bars read 3 of their target count. The trailing space after the target keeps a
            // count of 10 from also matching 100.
            Assert.Contains("GemRewardProcessText  text=\"3/" + userService.UserData.RewardGemTapCount + " ", bars);
            Assert.Contains("TokenRewardProcessText  text=\"3/" + userService.UserData.RewardTokenTapCount + " ", bars);
        }

        [Fact]
        public void AnInvestorsTapEventFilledInTimePaysItsGemsAndBooks()
        {
            var userService = PlayerHost.StartPastTutorial();
            // The cheat build's "investor now" sends the investor at once; "start now" begins the event.
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnInvestorNowClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            // Waits for the investor change view, then hides it through the HUD so the event texts
            // can be read.
            PlayerHost.RunUntil(() => Program.Find("ViewManager/HUDView/m_InvestorChangeView") != null);
            Program.Call("ViewManager/HUDView", "HideInVestorChangeView");
            var investor = userService.CurrentUserInvestor.UserInvestor;
            var hud = Program.Show("ViewManager/HUDView");
            // The HUD shows the investor's RequireAmount and the event length from GeneralConfig
            // in seconds.
            Assert.Contains("TapEventCoinText  text=\"Earn " + investor.RequireAmount + "!\"", hud);
            Assert.Contains("TapEventText  text=\"" + userService.GeneralConfig.TapEventDuration + "s\"", hud);

            var perTap = (int)userService.CoinTap.CurrentSkillUpgrade.Amount;
            // Taps while the coins tapped so far fall short of RequireAmount. With 50 required and
            // 20 per tap, taps 0, 1 and 2 run, giving 60 coins. The 0.2 step after each tap spaces
            // them out.
            for (var taps = 0; taps * perTap < investor.RequireAmount; taps++)
            {
                Program.Run("tap ViewManager/HUDView/TapButton");
                Engine.Run(0.2f);
            }
            // The event is won when the last tap's coin reaches the counter; the investor pays as he leaves,
            // after the taps' own gem and book pops have landed.
            PlayerHost.RunUntil(() => investor.ActionType == "Complete");
            // The event progress image is full once the investor is Complete.
            Assert.Equal(1f, Program.Find("ViewManager/HUDView/TapEventProgress").GetComponent<UnityEngine.UI.Image>().fillAmount);
            // The investor is still Complete after 2.5 more. Gems and books are read only then, so
            // the pops from the taps are already counted and are not mistaken for the investor's
            // pay.
            Engine.Run(2.5f);
            Assert.Equal("Complete", investor.ActionType);
            var gems = userService.UserData.UserGem;
            var books = userService.GetCurrentLearning();
            // Waits up to 120 for the investor to reach Cooldown, when he pays; the extra 3 lets
            // the reward land.
            PlayerHost.RunUntil(() => investor.ActionType == "Cooldown", 120);
            Engine.Run(3);

            Assert.Equal(gems + userService.GeneralConfig.TapEventRewardGemAmount, userService.UserData.UserGem);
            // The books reward is TapEventLearningMultiplier times 100, truncated to int; a
            // multiplier of 0.5 gives 50.
            Assert.Equal(books + (int)(userService.GeneralConfig.TapEventLearningMultiplier * 100), userService.GetCurrentLearning());
            // The CEO is back to Idle after a won event.
            Assert.Equal("Idle", userService.UserPlayer.ActionType);
        }

        [Fact]
        public void AnInvestorLeftUnpaidStunsTheCeoAndHisTapsEarnNothing()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnInvestorNowClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            PlayerHost.RunUntil(() => Program.Find("ViewManager/HUDView/m_InvestorChangeView") != null);
            Program.Call("ViewManager/HUDView", "HideInVestorChangeView");

            // No taps are made, so the event runs out; RunUntil waits up to 120 for the CEO to
            // become Disabled.
            PlayerHost.RunUntil(() => userService.UserPlayer.ActionType == "Disabled", 120);
            var coins = userService.GetCurrentCoin();
            Program.Run("tap ViewManager/HUDView/TapButton");
            Engine.Run(3);

            // A tap while Disabled leaves the coins unchanged after 3 engine units.
            Assert.Equal(coins, userService.GetCurrentCoin());
        }

        [Fact]
        public void GemHunterAndLookToTheStarsMoveTheTapBarsAQuarterOfTheWayThenCoolDown()
        {
            var userService = PlayerHost.StartPastTutorial();
            // Both unlock at CEO level 3 and are learned with books, as the skill menu does.
            userService.EarnLearning(200);
            userService.UpgradeUserSkill(userService.CoinTap);
            userService.UpgradeUserSkill(userService.CoinTap);
            userService.UpgradeUserSkill(userService.GetUserSkill(PlayerSkillId.GemTap));
            userService.UpgradeUserSkill(userService.GetUserSkill(PlayerSkillId.TokenTap));
            Engine.Run(1);
            var gemTarget = userService.UserData.RewardGemTapCount;
            var starTarget = userService.UserData.RewardTokenTapCount;

            // Buttons #1 and #2 are used here as the gem and token skills, which the two bar
            // checks below confirm.
            Program.Call("ViewManager/HUDView/SkillButtonGird/SkillButtonPrefab(Clone)#1", "OnSkillButtonClick");
            Program.Call("ViewManager/HUDView/SkillButtonGird/SkillButtonPrefab(Clone)#2", "OnSkillButtonClick");
            Engine.Run(1);

            var bars = Program.Show("ViewManager/MenuButtonView/PlayerTapProgressBar");
            // Each bar jumps to a quarter of its target, truncated; a target of 10 shows 2/10.
            Assert.Contains("GemRewardProcessText  text=\"" + (int)(gemTarget * 0.25f) + "/" + gemTarget + " ", bars);
            Assert.Contains("TokenRewardProcessText  text=\"" + (int)(starTarget * 0.25f) + "/" + starTarget + " ", bars);
            var buttons = Program.Show("ViewManager/HUDView/SkillButtonGird");
            // Carriage returns are stripped so that an interactable button would appear as a line
            // ending in "\n"; none may, and the used skills show as not interactable.
            Assert.DoesNotContain("SkillButton  button\n", buttons.Replace("\r", ""));
            Assert.Contains("SkillButton  button(not interactable)", buttons);
        }
    }
}
