/*
 * Walks the tutorial dialogs through their continue handlers and checks that finished steps are
 * saved. Both tests quit and start again on the same data directory. The first test resumes at the
 * step it stopped on, and the second shows that a skipped tutorial stays skipped.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TutorialTests
    {
        private const string Dialogs = "ViewManager/TutorialListView/";

        private static void Continue(string dialog)
        {
            // Waits up to 10 for the dialog's clone to appear before working with it.
            PlayerHost.RunUntil(() => GameObject.Find(Dialogs + dialog + "(Clone)") != null, 10);
            // A dialog takes its tap once it has come in.
            Engine.Run(2);
            Program.Call(Dialogs + dialog + "(Clone)", "OnContinueButtonClick");
            Engine.Run(1);
        }

        [Fact]
        public void TheTutorialStepsFollowInOrderAndAfterARestartItGoesOnFromTheStepItStoodAt()
        {
            // Start returns the data directory, which the restart below uses to load the same
            // save.
            var dataDir = PlayerHost.Start();
            Continue("AskForNameDialog");
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/InitGamePanelView") != null, 10);
            Program.Call("ViewManager/InitGamePanelView", "OnMaleButtonClick");
            Program.Call("ViewManager/InitGamePanelView", "OnConfirmButtonClick");
            Continue("IntroDialog");
            Continue("CoinTapDialog");
            Assert.Contains("PlayerSkillMenuDialog(Clone)", Program.Show("ViewManager/TutorialListView"));
            Program.Quit();

            // The restart skips finished steps: the name dialog does not come back, but the skill
            // menu dialog, which was up and not yet continued, is shown again.
            var userService = PlayerHost.StartGame(dataDir);
            Engine.Run(3);
            Assert.True(userService.IsTutorialFinished("CoinTapDialog"));
            Assert.False(userService.IsTutorialFinished("PlayerSkillMenuDialog"));
            var dialogs = Program.Show("ViewManager/TutorialListView");
            Assert.Contains("PlayerSkillMenuDialog(Clone)", dialogs);
            Assert.DoesNotContain("AskForNameDialog", dialogs);

            Continue("PlayerSkillMenuDialog");
            // Pressing the player button is what finishes the step named PlayerSkillMenuButton.
            Program.Call("ViewManager/MenuButtonView", "OnPlayerButtonClick");
            Engine.Run(1);
            Assert.True(userService.IsTutorialFinished("PlayerSkillMenuButton"));
        }

        [Fact]
        public void TheSkipFinishesTheTutorialButTheWorldMapStepsAndItStaysSkippedAfterARestart()
        {
            var userService = PlayerHost.StartPastTutorial();
            var dataDir = Application.persistentDataPath;
            Assert.True(userService.IsTutorialFinished("FinishDialog"));
            Assert.False(userService.IsTutorialFinished("WorldMapDialog"));
            // Once the tutorial is skipped, the dialog list holds nothing but its own name.
            Assert.Equal("", Program.Show("ViewManager/TutorialListView").Trim().Replace("TutorialListView", ""));
            Program.Quit();

            userService = PlayerHost.StartGame(dataDir);
            Engine.Run(3);
            Assert.True(userService.IsTutorialFinished("SellRecommendButton"));
            Assert.Null(GameObject.Find(Dialogs + "AskForNameDialog(Clone)"));
        }
    }
}
