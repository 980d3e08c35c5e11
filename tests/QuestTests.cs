/*
 * Tests the quest panel. The first test starts past the tutorial, completes the main quest by
 * hiring through the task's go button, collects its gems, and checks that a daily quest with a
 * countdown follows and is replaced when the countdown expires. The second checks that the started
 * main quest is still current after a quit and a restart on the same data folder.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class QuestTests
    {
        private const string Task = "ViewManager/QuestPanelView/Content/Grid/TaskElementViewPrefab(Clone)";

        [Fact]
        public void TheMainQuestFinishedByHiringIsCollectedAndTheNextQuestStarts()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnBtnQuestClick");
            var quest = Program.Show("ViewManager/QuestPanelView");
            Assert.Contains("TextQuestTitle  text=\"Build your team\"", quest);
            Assert.Contains("TextTaskDetail  text=\"0/1\"", quest);

            // The task's go button leads to the hiring screen, where the free draw hires a trader.
            Program.Call(Task, "OnBtnGoClick");
            // The go button closes the quest panel as it leads to the hiring screen.
            Assert.Null(GameObject.Find("ViewManager/QuestPanelView"));
            Program.Call("ViewManager/TraderCollectionPanelView", "OnGetchaCoinButtonClick");
            Engine.Run(1);

            Program.Call("ViewManager/HUDView", "OnBtnQuestClick");
            quest = Program.Show("ViewManager/QuestPanelView");
            Assert.Contains("TextTaskDetail  text=\"1/1\"", quest);
            Assert.Contains("BtnCollect", quest);

            var gems = userService.UserData.UserGem;
            Program.Call("ViewManager/QuestPanelView", "OnBtnCollectClick");
            // Collecting the main quest grants 10 gems.
            Assert.Equal(gems + 10, userService.UserData.UserGem);
            // One of the daily quests follows, with its refresh countdown.
            quest = Program.Show("ViewManager/QuestPanelView");
            Assert.DoesNotContain("Build your team", quest);
            Assert.Contains("ImageCountDown", quest);

            // When its countdown runs out, the unfinished daily quest makes way for the next with a new one.
            userService.UserData.DynamicQuestCooldown = 2;
            PlayerHost.RunUntil(() => userService.UserData.DynamicQuestCooldown <= 0);
            Program.Call("ViewManager/QuestPanelView", "OnBtnCloseClick");
            Program.Call("ViewManager/HUDView", "OnBtnQuestClick");
            Assert.True(userService.UserData.DynamicQuestCooldown > 2);
        }

        [Fact]
        public void AStartedMainQuestIsStillTheCurrentQuestAfterARestart()
        {
            PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnBtnQuestClick");
            Program.Quit();

            // Passing the GAME_DATA_DIR set by the first start reopens the same save instead of a
            // new temp folder.
            PlayerHost.StartGame(Environment.GetEnvironmentVariable("GAME_DATA_DIR"));
            Engine.Run(2);
            Program.Call("ViewManager/HUDView", "OnBtnQuestClick");
            Assert.Contains("TextQuestTitle  text=\"Build your team\"", Program.Show("ViewManager/QuestPanelView"));
        }
    }
}
