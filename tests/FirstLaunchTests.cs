/*
 * Plays a first launch from the loading screen to the HUD, then starts again on the same data
 * folder. It checks that the name and gender step refuses bad input and that HUD buttons stay
 * hidden during the intro. After the intro dialogs the starting currency is shown. Log messages
 * are captured to see the Google Play calls. The second start must send the leaderboard score, log
 * no exception and keep the name, character and gems.
 */
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FirstLaunchTests
    {
        [Fact]
        public void NewPlayerTypesANamePicksAGenderAndLandsOnTheHudAndASecondStartKeepsTheSave()
        {
            // The returned data folder is passed to the second start so the same save is reused.
            var dataDir = PlayerHost.Start();
            var loading = Program.Show("ViewManager");
            Assert.Contains("LoadingMessage  text=\"Loading...\"", loading);
            Assert.DoesNotContain("AnimatedLoadingScreen", loading);
            // After ten seconds of frames the loading screen is gone.
            Engine.Run(10);
            Assert.Null(GameObject.Find("ViewManager/LoadingScreen"));
            Assert.DoesNotContain("LoadingMessage", Program.Show("ViewManager"));

            Program.Call("ViewManager/TutorialListView/AskForNameDialog(Clone)", "OnContinueButtonClick");
            Engine.Run(1);
            // Confirm waits for a name and a gender; a name holding a banned word is refused.
            var panel = Program.Show("ViewManager/InitGamePanelView");
            Assert.Contains("ConfirmBlock", panel);
            // Until a name and a gender are given, a blocker is shown in place of the confirm
            // button.
            Assert.DoesNotContain("ConfirmButton", panel);
            Program.Run("type The admin");
            Program.Call("ViewManager/InitGamePanelView", "OnMaleButtonClick");
            Program.Call("ViewManager/InitGamePanelView", "OnConfirmButtonClick");
            // Confirming "The admin" shows a warning and does not leave the panel.
            Assert.Contains("m_Warning", Program.Show("ViewManager/InitGamePanelView"));
            Program.Run("type Alice");
            Program.Call("ViewManager/InitGamePanelView", "OnConfirmButtonClick");
            Engine.Run(2);
            var intro = Program.Show("ViewManager/HUDView");
            foreach (var button in new[] { "MailButton", "PoliceButton", "TraderBuyButton", "TraderSellButton", "DecorationOfferButton", "RecommendTraderButton", "OfflineVaultButton" })
            {
                // None of these HUD buttons is present while the intro runs.
                Assert.DoesNotContain(button, intro);
            }
            Program.Call("ViewManager/TutorialListView/IntroDialog(Clone)", "OnContinueButtonClick");
            Engine.Run(2);
            Program.Call("ViewManager/TutorialListView/CoinTapDialog(Clone)", "OnContinueButtonClick");
            Engine.Run(1);

            var hud = Program.Show("ViewManager/HUDView");
            Assert.Contains("CoinText  text=\"1K\"", hud);
            Assert.Contains("GemText  text=\"100\"", hud);
            // Signed in to Google Play from the settings' leaderboard, the build reports the city's score at its next start.
            var logged = new List<string>();
            // Each entry is the log type followed by the text, so an exception entry starts with
            // "Exception".
            System.Action<string, string, LogType> log = (text, trace, type) => logged.Add(type + " " + text);
            Application.logMessageReceived += log;
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnLeaderboardButtonClick");
            // The leaderboard button logs that it shows the leaderboard.
            Assert.Contains("Log GooglePlay: show leaderboard leaderboard_US", logged);
            Program.Quit();

            PlayerHost.Start(dataDir);
            // Frames run until the score submission appears in the log.
            PlayerHost.RunUntil(() => logged.Contains("Log GooglePlay: score 1000 submitted to leaderboard_US"));
            // The log event is static, so the handler is removed before the test goes on.
            Application.logMessageReceived -= log;
            Assert.DoesNotContain(logged, line => line.StartsWith("Exception"));

            Assert.Contains("GemText  text=\"100\"", Program.Show("ViewManager/HUDView"));
            Assert.Null(GameObject.Find("ViewManager/InitGamePanelView"));
            // The name and the character chosen with the male button at first launch are kept
            // across the restart.
            Assert.Equal(101, Melsatra.SC.Resolve<IXNETEC.Services.UserService>().UserPlayer.PlayerCharacterId);
            Assert.Equal("Alice", Melsatra.SC.Resolve<IXNETEC.Services.UserService>().UserData.PlayerName);
        }
    }
}
