/*
 * Covers two mail paths: server mail listed in its panel, collected into gems and kept collected
 * after the game quits and restarts from the same data directory; and the HUD's video gem mail,
 * whose button appears once its cooldown runs out, pays 10 gems after watching and confirming, and
 * goes into cooldown without paying when rejected.
 */
using System;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MailTests
    {
        private const string ServerMail = "ViewManager/ServerMailPanelView";

        [Fact]
        public void ServerMailIsListedAndItsRewardCollectedIntoTheSave()
        {
            var userService = PlayerHost.StartPastTutorial();
            Program.Call("ViewManager/HUDView", "OnServerMailButtonClick");
            var mails = Program.Show(ServerMail);
            // The counter shows mails held out of 30.
            Assert.Contains("TextReceiveMail  text=\"2 / 30\"", mails);
            Assert.Contains("TextTitle  text=\"Welcome, investor\"", mails);
            Assert.Contains("TextTitle  text=\"Market bonus\"", mails);

            var gems = userService.UserData.UserGem;
            // The path has no "#n" suffix; this collects the welcome mail, the one missing after
            // the restart.
            Program.Call(ServerMail + "/Grid/ServerMailElementViewPrefab(Clone)", "OnBtnCollectClick");
            Assert.Equal(gems + 50, userService.UserData.UserGem);
            Assert.Contains("TextReceiveMail  text=\"1 / 30\"", Program.Show(ServerMail));
            Program.Quit();

            // Starting again from the same data directory shows the gems and the collected mail
            // were saved.
            userService = PlayerHost.StartGame(Environment.GetEnvironmentVariable("GAME_DATA_DIR"));
            // Gives the restarted game time to load before its state is read.
            Engine.Run(2);
            Assert.Equal(gems + 50, userService.UserData.UserGem);
            Program.Call("ViewManager/HUDView", "OnServerMailButtonClick");
            mails = Program.Show(ServerMail + "/Grid");
            Assert.DoesNotContain("Welcome, investor", mails);
            Assert.Contains("TextTitle  text=\"Market bonus\"", mails);
        }

        [Fact]
        public void TheVideoGemMailIsWatchedAndConfirmedAndAnotherMailRejected()
        {
            var userService = PlayerHost.StartPastTutorial();
            // The present box's and the video gem mail's cooldowns run out now.
            userService.UserData.AdsGemRemainTime = 0;
            userService.GetUserMail().ActionRemainTime = 1;
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/HUDView/MailButton") != null);

            Program.Call("ViewManager/HUDView", "OnMailButtonClick");
            Assert.Contains("AdsContainer", Program.Show("ViewManager/MailRewardPanelView"));
            Program.Call("ViewManager/MailRewardPanelView", "OnWatchButtonClick");
            var panel = Program.Show("ViewManager/MailRewardPanelView");
            Assert.DoesNotContain("AdsContainer", panel);
            Assert.Contains("NormalContainer", panel);
            Assert.Contains("AmountText  text=\"+10\"", panel);

            var gems = userService.UserData.UserGem;
            Program.Call("ViewManager/MailRewardPanelView", "OnConfirmButtonClick");
            // The gems arrive over time after confirming, so the test waits, with a limit of 5.
            PlayerHost.RunUntil(() => userService.UserData.UserGem == gems + 10, 5);
            Assert.Null(GameObject.Find("ViewManager/HUDView/MailButton"));

            userService.GetUserMail().ActionRemainTime = 1;
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/HUDView/MailButton") != null);
            Program.Call("ViewManager/HUDView", "OnMailButtonClick");
            Program.Call("ViewManager/MailRewardPanelView", "OnRejectButtonClick");
            Engine.Run(2);
            Assert.Null(GameObject.Find("ViewManager/HUDView/MailButton"));
            // Rejecting puts the mail into cooldown and pays no gems.
            Assert.Equal("Cooldown", userService.GetUserMail().ActionType);
            Assert.Equal(gems + 10, userService.UserData.UserGem);
        }
    }
}
