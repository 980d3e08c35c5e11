/*
 * Tests Facebook features against a save server folder that is private to each test. WithOwnServer
 * points GAME_SERVER_DIR at a new temp folder for the length of the test and clears it afterwards.
 * The first test connects, quits, and starts a new install whose name dialog offers a restore;
 * choosing the server save brings back the earlier gem total. The second test checks that the
 * invite milestone's claim shows up only after the accepted invites reach it, and that it pays
 * once.
 */
using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FacebookTests
    {
        /// <summary>Runs the test against its own Facebook save server folder.</summary>
        private static void WithOwnServer(Action test)
        {
            // A new GUID-named folder keeps saves written by one test out of every other test.
            Environment.SetEnvironmentVariable("GAME_SERVER_DIR", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
            try
            {
                test();
            }
            finally
            {
                // The finally block clears the variable even when the test throws, so later tests
                // do not use this folder.
                Environment.SetEnvironmentVariable("GAME_SERVER_DIR", null);
            }
        }

        [Fact]
        public void ConnectedProgressIsSavedThenFoundAndRestoredOnAnotherInstall()
        {
            WithOwnServer(() =>
            {
                PlayerHost.StartPastTutorial();
                Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
                Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
                Program.Call("ViewManager/SettingPanelView", "OnFBConnectClick");
                Program.Call("ViewManager/FBLoginPanelView", "OnBtnConnectNowClick");
                Program.Call("ViewManager/FBLoginSuccessPanelView", "OnBtnOKClick");
                // The HUD's gem text is kept so it can be compared after the restore.
                var gems = Program.Show("ViewManager/HUDView/GemText");
                Program.Run("pause");
                Program.Run("resume");
                Program.Quit();

                // The earlier data folder is not passed, so the game starts as a new install and
                // only the server folder carries over.
                PlayerHost.Start();
                PlayerHost.RunUntil(() => GameObject.Find("ViewManager/TutorialListView/AskForNameDialog(Clone)") != null);
                Program.Call("ViewManager/TutorialListView/AskForNameDialog(Clone)", "OnRestoreFBClick");
                Program.Call("ViewManager/FBLoginPanelView", "OnBtnConnectNowClick");
                Program.Call("ViewManager/FBLoginSuccessPanelView", "OnBtnOKClick");
                // The save-found panel lists the local save as the current save next to the
                // server's save.
                Assert.Contains("SaveTimeText  text=\"Current save\"", Program.Show("ViewManager/FBSaveFoundPanelView/CurrentSave"));
                Program.Call("ViewManager/FBSaveFoundPanelView/ServerSave", "OnBtnClick");
                Program.Call("ViewManager/FBRestoreSavePanelView", "OnBtnYesClick");
                // Twelve seconds of frames give the restore time to finish.
                Engine.Run(12);

                Assert.Null(GameObject.Find("ViewManager/TutorialListView/AskForNameDialog(Clone)"));
                // The gem text matches the one recorded before quitting, so the server save was
                // loaded.
                Assert.Equal(gems, Program.Show("ViewManager/HUDView/GemText"));
            });
        }

        [Fact]
        public void InviteMilestoneIsClaimableOnlyOnceTheAcceptedInvitesReachIt()
        {
            WithOwnServer(() =>
            {
                var userService = PlayerHost.StartPastTutorial();
                var gems = userService.UserData.UserGem;
                Program.Call("ViewManager/HUDView", "OnBtnInviteClick");
                Program.Call("ViewManager/FBInviteFriendPanelView", "OnBtnInviteClick");
                Engine.Run(1);
                // The local player has no friends: the invite goes out, and no one accepts it.
                Assert.Contains("TextInvitedCount  text=\"0\"", Program.Show("ViewManager/FBInviteFriendPanelView"));
                Assert.DoesNotContain("BtnClaim", Program.Show("ViewManager/FBInviteFriendPanelView/GridLayout"));

                Program.Call("ViewManager/FBInviteFriendPanelView", "OnCloseButtonClick");
                Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
                // The cheat adds one accepted invite, bringing the count to 1.
                Program.Call("ViewManager/SettingPanelView", "OnCheatAddExtraInviteCount");
                Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
                Program.Call("ViewManager/HUDView", "OnBtnInviteClick");
                Assert.Contains("TextInvitedCount  text=\"1\"", Program.Show("ViewManager/FBInviteFriendPanelView"));
                Program.Call("ViewManager/FBInviteFriendPanelView/GridLayout/FBInviteFriendElementPrefab(Clone)#1", "BtnClick");
                // Clicking a second time adds nothing: two clicks pay 20 gems in total.
                Program.Call("ViewManager/FBInviteFriendPanelView/GridLayout/FBInviteFriendElementPrefab(Clone)#1", "BtnClick");

                Assert.Equal(gems + 20, userService.UserData.UserGem);
                Assert.Contains("ImageCollectedMask", Program.Show("ViewManager/FBInviteFriendPanelView/GridLayout/FBInviteFriendElementPrefab(Clone)#1"));
            });
        }
    }
}
