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
            var dataDir = PlayerHost.Start();
            Assert.Contains("LoadingMessage  text=\"Loading...\"", Program.Show("ViewManager"));
            Engine.Run(10);
            Assert.Null(GameObject.Find("ViewManager/LoadingScreen"));

            Program.Call("ViewManager/TutorialListView/AskForNameDialog(Clone)", "OnContinueButtonClick");
            Engine.Run(1);
            // Confirm waits for a name and a gender; a name holding a banned word is refused.
            var panel = Program.Show("ViewManager/InitGamePanelView");
            Assert.Contains("ConfirmBlock", panel);
            Assert.DoesNotContain("ConfirmButton", panel);
            Program.Run("type The admin");
            Program.Call("ViewManager/InitGamePanelView", "OnMaleButtonClick");
            Program.Call("ViewManager/InitGamePanelView", "OnConfirmButtonClick");
            Assert.Contains("m_Warning", Program.Show("ViewManager/InitGamePanelView"));
            Program.Run("type Alice");
            Program.Call("ViewManager/InitGamePanelView", "OnConfirmButtonClick");
            Engine.Run(2);
            Program.Call("ViewManager/TutorialListView/IntroDialog(Clone)", "OnContinueButtonClick");
            Engine.Run(2);
            Program.Call("ViewManager/TutorialListView/CoinTapDialog(Clone)", "OnContinueButtonClick");
            Engine.Run(1);

            var hud = Program.Show("ViewManager/HUDView");
            Assert.Contains("CoinText  text=\"1K\"", hud);
            Assert.Contains("GemText  text=\"100\"", hud);
            Program.Quit();

            PlayerHost.Start(dataDir);
            Engine.Run(10);

            Assert.Contains("GemText  text=\"100\"", Program.Show("ViewManager/HUDView"));
            Assert.Null(GameObject.Find("ViewManager/InitGamePanelView"));
            Assert.Equal(101, Melsatra.SC.Resolve<IXNETEC.Services.UserService>().UserPlayer.PlayerCharacterId);
            Assert.Equal("Alice", Melsatra.SC.Resolve<IXNETEC.Services.UserService>().UserData.PlayerName);
        }
    }
}
