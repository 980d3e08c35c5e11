/*
 * Drives the loan feature through its views, calling button handlers by scene path with
 * Program.Call and reading rendered text with Program.Show, and checks the user service's records,
 * coins and counters against each step. The first three tests start in England: with the flag true
 * the player can lend, unlock and power up, and with false the same calls leave state and coins
 * unchanged. The last two tests call the user service directly to pin down the default-chance draw
 * and the interest paid per period, setting record fields by hand.
 */
using System.Linq;
using IXNETEC.Business;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoanTests
    {
        /// <summary>
        /// A "#n" suffix picks the nth row; in these tests row #1 holds lend record 1 and row #2
        /// the locked record 2.
        /// </summary>
        private const string Rows = "ViewManager/LoanPanelView/LendRecordContent/LendRecordElementPrefab(Clone)";

        [Fact]
        public void ATesterLendsInEnglandIsRepaidClaimsTheRewardAndPowersUp()
        {
            var userService = TradingHost.StartOnMap(TradingHost.England, true);
            // Two loans repaid before, so the next one fills the reward bar.
            userService.UserData.LendSuccessCount = 2;
            Program.Call("ViewManager/MenuButtonView", "OnPlayerInvestmentButtonClick");
            // The bar counts LendSuccessCount out of 3, so one more repaid loan completes it.
            Assert.Contains("RewardProcessText  text=\"2 / 3 loans repaid\"", Program.Show("ViewManager/LoanMenuPanelView"));
            Program.Call("ViewManager/LoanMenuPanelView", "OnBtnShowLenderClick");

            // The first borrower asks for 1K; the first offer is never defaulted.
            var record = userService.GetUserLendRecord(1);
            // Coins are read before lending so the 1000 debit can be checked on its own.
            var coins = userService.GetCurrentCoin();
            Program.Call(Rows + "#1", "OnBtnAcceptClick");
            Assert.Contains("TextSuccessChance  text=\"100%\"", Program.Show("ViewManager/ConfirmLendPanelView"));
            Program.Call("ViewManager/ConfirmLendPanelView", "OnBtnLendClick");
            // Lending moves the record out of WaitForAccept, the state it keeps when the lend is
            // refused.
            Assert.Equal(UserLendRecord.LendRecordState.Collecting, record.State);
            Assert.Equal(coins - 1000, userService.GetCurrentCoin());
            // LenderName is a key that GetTranslatedNewMessage turns into the text the views show.
            var lender = userService.GetTranslatedNewMessage(userService.GetUserLender(record.LenderId).Lender.LenderName);
            Assert.Contains("TextLenderName  text=\"" + lender + "\"", Program.Show("ViewManager/LoanMenuPanelView/Grid"));

            // The merchants' class is unlocked for coins; its borrower is turned away from the offer panel.
            Program.Call(Rows + "#2", "OnBtnUnlockClick");
            // The unlock costs 100000, on top of the 1000 lent above.
            Assert.Equal(coins - 1000 - 100000, userService.GetCurrentCoin());
            Program.Call(Rows + "#2", "OnBtnAcceptClick");
            Program.Call("ViewManager/ConfirmLendPanelView", "OnBtnRejectClick");
            // After a reject the row shows a countdown to the next client instead of the borrower.
            Assert.Contains("TextNextArriveTime  text=\"Next client in", Program.Show(Rows + "#2"));

            // Runs the game, with a limit of 120, until row 1 shows its result button.
            TradingHost.Run(120, () => Program.Find(Rows + "#1/BtnResult") != null);
            // Read again after the run so only the settlement is measured.
            coins = userService.GetCurrentCoin();
            Program.Call(Rows + "#1", "OnBtnResultClick");
            Assert.Contains("TextLenderName  text=\"" + lender + " paid you back\"", Program.Show("ViewManager/LendResultPanelView"));
            // TotalReturn includes the principal: the interest test gets 1100 from 1000 lent.
            Assert.Equal(coins + record.TotalReturn, userService.GetCurrentCoin());
            Assert.Equal(1, userService.UserData.LendPopularity);
            Program.Call("ViewManager/LendResultPanelView", "OnBtnOKClick");
            // Confirming the result frees the row for the next client.
            Assert.Contains("TextNextArriveTime  text=\"Next client in", Program.Show(Rows + "#1"));

            Program.Call("ViewManager/LoanPanelView", "OnBtnPowerUpClick");
            coins = userService.GetCurrentCoin();
            const string skills = "ViewManager/LoanPanelView/PowerUpContent";
            // FindIndex is zero-based and the "#n" suffix starts at 1, hence the +1.
            var row = GameObject.Find(skills).GetComponentsInChildren<IXNETEC.Views.PlayerSkillElementView>().ToList().FindIndex(x => x.UserSkill.SkillId == 127) + 1;
            Program.Call(skills + "/LoanPlayerSkillElementViewPrefab(Clone)#" + row, "OnUpgradeButtonClick");
            Assert.Equal(1, userService.GetUserSkill(127, 5).Level);
            // The first level of skill 127 costs 50000.
            Assert.Equal(coins - 50000, userService.GetCurrentCoin());

            Program.Call("ViewManager/LoanPanelView", "OnCloseButtonClick");
            var tokens = userService.UserData.UserToken;
            Program.Call("ViewManager/LoanMenuPanelView", "OnLoanRewardClaimButtonClicked");
            // The full bar pays 5 tokens and starts the repaid count again from 0.
            Assert.Equal(tokens + 5, userService.UserData.UserToken);
            Assert.Equal(0, userService.UserData.LendSuccessCount);
        }

        [Fact]
        public void ABorrowerWhoDoesNotPayIsLeftToTheDebtCollectorForGems()
        {
            var userService = TradingHost.StartOnMap(TradingHost.England, true);
            Program.Call("ViewManager/MenuButtonView", "OnPlayerInvestmentButtonClick");
            Program.Call("ViewManager/LoanMenuPanelView", "OnBtnShowLenderClick");
            var record = userService.GetUserLendRecord(1);
            Program.Call(Rows + "#1", "OnBtnAcceptClick");
            Program.Call("ViewManager/ConfirmLendPanelView", "OnBtnLendClick");
            // This borrower is sure to default.
            record.DefaultRate = 1f;

            TradingHost.Run(120, () => Program.Find(Rows + "#1/BtnResult") != null);
            var coins = userService.GetCurrentCoin();
            var gems = userService.UserData.UserGem;
            // CollectAmount is the interest already collected during the term, all the player
            // keeps if the debt is lost.
            var interest = record.CollectAmount;
            Program.Call(Rows + "#1", "OnBtnResultClick");
            var lender = userService.GetUserLender(record.LenderId);
            var name = userService.GetTranslatedNewMessage(lender.Lender.LenderName);
            var offer = Program.Show("ViewManager/ConfirmDebtPanelView");
            Assert.Contains("TextLenderName  text=\"" + name + " ran off without paying!\"", offer);
            Assert.Contains("TextRecoverAmount  text=\"5\"", offer);
            // Recovery costs 5 gems and succeeds half the time, so either outcome below may occur.
            Assert.Contains("TextSuccessChance  text=\"50%\"", offer);

            Program.Call("ViewManager/ConfirmDebtPanelView", "OnBtnRecoverClick");
            Assert.Equal(gems - 5, userService.UserData.UserGem);
            var result = Program.Show("ViewManager/LendResultPanelView");
            // The outcome is drawn at random, so each branch checks its own result.
            if (result.Contains("TextTitle  text=\"Debt recovered!\""))
            {
                Assert.Equal(coins + record.TotalReturn, userService.GetCurrentCoin());
                Assert.Equal(1, lender.SuccessReturnCount);
            }
            else
            {
                Assert.Contains("TextTitle  text=\"The debt is lost\"", result);
                // A lost debt pays only the interest collected earlier, not the principal.
                Assert.Equal(coins + interest, userService.GetCurrentCoin());
                Assert.Equal(1, lender.FailReturnCount);
            }
            // Either way the offer panel closes and the record waits for a new borrower.
            Assert.Null(GameObject.Find("ViewManager/ConfirmDebtPanelView"));
            Assert.Equal(UserLendRecord.LendRecordState.WaitForNextLender, record.State);
        }

        [Fact]
        public void WithTooFewCoinsInEnglandLendingUnlockingAndPoweringUpAreRefused()
        {
            var userService = TradingHost.StartOnMap(TradingHost.England, false);
            Program.Call("ViewManager/MenuButtonView", "OnPlayerInvestmentButtonClick");
            Program.Call("ViewManager/LoanMenuPanelView", "OnBtnShowLenderClick");
            var record = userService.GetUserLendRecord(1);
            var coins = userService.GetCurrentCoin();
            // Precondition for the refusals below: record 1 asks for more than the player holds.
            Assert.True(coins < record.LendAmount);

            Assert.Contains("BtnAccept  button(not interactable)", Program.Show(Rows + "#1"));
            // The handlers are called despite the disabled button, so the refusal must also hold
            // inside them.
            Program.Call(Rows + "#1", "OnBtnAcceptClick");
            Program.Call("ViewManager/ConfirmLendPanelView", "OnBtnLendClick");
            Assert.Equal(UserLendRecord.LendRecordState.WaitForAccept, record.State);

            Assert.Contains("BtnUnlock  button(not interactable)", Program.Show(Rows + "#2"));
            Program.Call(Rows + "#2", "OnBtnUnlockClick");
            // The failed unlock leaves record 2 locked.
            Assert.True(userService.GetUserLendRecord(2).IsLocked);

            Program.Call("ViewManager/LoanPanelView", "OnBtnPowerUpClick");
            Program.Call("ViewManager/LoanPanelView/PowerUpContent/LoanPlayerSkillElementViewPrefab(Clone)#1", "OnUpgradeButtonClick");
            Assert.Equal(0, userService.GetUserSkill(127, 5).Level);
            // Neither the lend, the unlock nor the upgrade took coins.
            Assert.Equal(coins, userService.GetCurrentCoin());
        }

        [Fact]
        public void TheDefaultChanceIsDrawnForTheRateOfTheDayAndTheBorrowersRecord()
        {
            var userService = PlayerHost.StartPastTutorial();
            // The player's first offer never defaults; answering it ends that.
            Assert.Equal(0f, userService.GetDefaultRate(1));
            userService.RejectLendRecord(null);

            // Lender 1 borrows in class 1 for the short period; at 7% such a loan defaults 7% to 19% of the time.
            var chart = userService.GetUserLendChart(0);
            // The current point of chart 0 sets today's interest rate.
            chart.SetIndexPointValue(UserIndexChart.CurrentPointIndex, 7);
            Assert.Equal(7, userService.GetCurrentInterestRate());
            // The chance is drawn at random, so 20 draws are checked against the band.
            for (int i = 0; i < 20; i++)
            {
                Assert.InRange(userService.GetDefaultRate(1), 0.07f, 0.19f);
            }

            // One loan repaid and three lost: the record's band (up to all lost) adds 10%.
            var lender = userService.GetUserLender(1);
            // One repaid and three lost raises both bounds by 0.10, from 0.07 to 0.19 to 0.17 to
            // 0.29.
            lender.SuccessReturnCount = 1;
            lender.FailReturnCount = 3;
            for (int i = 0; i < 20; i++)
            {
                Assert.InRange(userService.GetDefaultRate(1), 0.17f, 0.29f);
            }

            // No terms for a 12% rate: sure to default.
            chart.SetIndexPointValue(UserIndexChart.CurrentPointIndex, 12);
            Assert.Equal(1f, userService.GetDefaultRate(1));

            // The draw at the end of a loan: a default sticks, a sure repayment is repaid.
            var record = userService.GetUserLendRecord(1);
            record.DefaultRate = 1f;
            // A sure default makes the draw fail and sets ResultFail.
            Assert.False(userService.DefineLendResult(record));
            record.DefaultRate = 0f;
            // ResultFail from the draw above still holds, so even a zero chance reports failure.
            Assert.False(userService.DefineLendResult(record));
            record.ResultFail = false;
            // With ResultFail cleared, a zero chance is repaid.
            Assert.True(userService.DefineLendResult(record));
        }

        [Fact]
        public void InterestIsPaidEachPeriodOfTheTermAndTimeAwayPaysNoMore()
        {
            var userService = PlayerHost.StartPastTutorial();
            var chart = userService.GetUserLendChart(0);
            // 1K lent at 8% and 2% extra, in two payments of 20 s.
            var record = userService.GetUserLendRecord(1);
            record.LendAmount = 1000;
            record.TargetInterest = 8;
            record.ExtraInterestRate = 2;
            record.PeriodCount = 2;
            record.InterestReturnPeriod = 20;
            record.ReturnPeriodReduceRate = 0;
            record.CollectAmount = 0;
            // CoolDown starts at the whole term, two periods of 20 s, so 40.
            record.CoolDown = record.TotalPeriod;
            record.UpdateNextCollectionTime(true);
            record.State = UserLendRecord.LendRecordState.Collecting;
            // 1000 at 8% plus 2% is 100 over the term, split into two payments of 50; TotalReturn
            // is 1000 plus 100.
            Assert.Equal(50, record.Interest);
            Assert.Equal(1100, record.TotalReturn);

            // Nineteen one-second ticks stay short of the 20 s period; the twentieth pays the
            // first 50.
            for (int second = 1; second < 20; second++)
            {
                userService.UpdateUserLendRecordCooldowns(1f, chart);
            }
            Assert.Equal(0, record.CollectAmount);
            userService.UpdateUserLendRecordCooldowns(1f, chart);
            Assert.Equal(50, record.CollectAmount);

            // A minute away pays the one payment left in the term, and the loan ends.
            userService.UpdateUserLendRecordCooldowns(65f, chart);
            Assert.Equal(100, record.CollectAmount);
            Assert.Equal(UserLendRecord.LendRecordState.Result, record.State);
        }
    }
}
