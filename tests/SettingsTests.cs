using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        private static void OpenSettings()
        {
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Engine.Run(1);
        }

        [Fact]
        public void MusicAndSoundTogglesStayAfterARestartTheLanguageSwitchesTextsAndEscapeAsksToQuit()
        {
            PlayerHost.StartPastTutorial();
            var dataDir = Application.persistentDataPath;
            OpenSettings();
            Program.Call("ViewManager/SettingPanelView", "OnMusicButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnSoundButtonClick");
            Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
            Assert.DoesNotContain("BtnEnglish", Program.Show("ViewManager/SettingPanelView"));
            Program.Call("ViewManager/SettingPanelView", "OnLanguageButtonClick");
            Assert.Contains("BtnEnglish", Program.Show("ViewManager/SettingPanelView/ContentLanguage"));
            Program.Call("ViewManager/SettingPanelView", "OnBtnEnglishClick");
            Assert.Contains("MusicText  text=\"Music: Off\"", Program.Show("ViewManager/SettingPanelView"));
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            Engine.Run(1);

            Program.Run("key Escape");
            Engine.Run(1);
            Program.Call("ViewManager/QuitGamePanelView", "OnYesButtonClick");
            Assert.True(Engine.QuitRequested);
            Program.Quit();

            PlayerHost.Start(dataDir);
            Engine.Run(10);
            OpenSettings();
            var settings = Program.Show("ViewManager/SettingPanelView");
            Assert.Contains("MusicText  text=\"音乐: 关\"", settings);
            Assert.Contains("SoundText  text=\"音效: 关\"", settings);
            Assert.Equal(0f, AudioController.GetCategoryVolume("Sound"));
        }

        [Fact]
        public void ACloudBackupIsOfferedAtAFreshInstallAndRestoresTheSave()
        {
            PlayerHost.StartPastTutorial();
            var backedUp = Application.persistentDataPath;
            OpenSettings();
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloudSaveButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnBtnCloudUploadClick");
            Engine.Run(1);
            Assert.Contains("AlertText  text=\"Cloud save success\"", Program.Show("ViewManager/AlertPanelView"));
            Program.Quit();

            var fresh = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(fresh, "iCloud"));
            foreach (var file in Directory.GetFiles(Path.Combine(backedUp, "iCloud")))
            {
                File.Copy(file, Path.Combine(fresh, "iCloud", Path.GetFileName(file)));
            }
            PlayerHost.Start(fresh);
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/iCloudBackupRestorePanelView") != null);
            Program.Call("ViewManager/iCloudBackupRestorePanelView", "OnBtnRestoreClick");
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/LoadingScreen") == null && GameObject.Find("ViewManager/HUDView/CoinText") != null);
            Engine.Run(1);

            Assert.Contains("CoinText  text=\"1.00T\"", Program.Show("ViewManager/HUDView"));
            Assert.Null(GameObject.Find("ViewManager/TutorialListView/AskForNameDialog(Clone)"));
        }

        [Fact]
        public void TheCheatButtonsShowOnlyInACheatBuildAndDoWhatTheySay()
        {
            PlayerHost.StartGame();
            Engine.Run(3);
            OpenSettings();
            Assert.DoesNotContain("EarnCurrencyButton", Program.Show("ViewManager/SettingPanelView"));
            Program.Quit();

            var userService = PlayerHost.StartPastTutorial();
            OpenSettings();
            Program.Call("ViewManager/SettingPanelView", "OnUnlockAllButtonClick");
            Assert.All(userService.UserTraderList, trader => Assert.True(trader.IsOwned));
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Assert.Equal(1000000001000L, userService.GetCurrentCoin());
            Program.Call("ViewManager/SettingPanelView", "OnResetCurrencyButtonClick");
            Engine.Run(1);
            Assert.Equal(0L, userService.GetCurrentCoin());
            Assert.Equal(0L, userService.UserData.UserGem);
        }
    }
}
