/*
 * Drives the settings panel through its button handlers and checks what each one changes: the
 * audio toggles and language, the quit prompt on Escape, a cloud backup restored on a fresh data
 * directory, and the cheat buttons. Several tests quit and start the game again on a saved
 * persistentDataPath. That path is read before Program.Quit, and files or settings are read
 * through it afterwards, so the order of these steps matters. Engine.Run between calls lets panels
 * open or close before the next path is looked up.
 */
using System.IO;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Clicks the HUD's settings button, then runs the engine for 1 so the SettingPanelView
        /// exists before a caller looks it up by path.
        /// </summary>
        private static void OpenSettings()
        {
            Program.Call("ViewManager/HUDView", "OnSettingButtonClick");
            Engine.Run(1);
        }

        [Fact]
        public void MusicAndSoundTogglesStayAfterARestartTheLanguageSwitchesTextsAndEscapeAsksToQuit()
        {
            PlayerHost.StartPastTutorial();
            // Kept before the quit so the restart further down reopens the same saved data.
            var dataDir = Application.persistentDataPath;
            OpenSettings();
            Program.Call("ViewManager/SettingPanelView", "OnMusicButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnSoundButtonClick");
            // The music volume reads 0 right after the toggle, with no engine step in between.
            Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
            // The language buttons are not in the panel until the language content is opened;
            // after that click BtnEnglish shows under ContentLanguage.
            Assert.DoesNotContain("BtnEnglish", Program.Show("ViewManager/SettingPanelView"));
            Program.Call("ViewManager/SettingPanelView", "OnLanguageButtonClick");
            Assert.Contains("BtnEnglish", Program.Show("ViewManager/SettingPanelView/ContentLanguage"));
            Program.Call("ViewManager/SettingPanelView", "OnBtnEnglishClick");
            // The label reads "Music: Off" at once, which shows both the English switch and the
            // muted music.
            Assert.Contains("MusicText  text=\"Music: Off\"", Program.Show("ViewManager/SettingPanelView"));
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            Engine.Run(1);

            // Escape opens the quit panel, and its yes button sets Engine.QuitRequested;
            // Program.Quit then ends this run.
            Program.Run("key Escape");
            Engine.Run(1);
            Program.Call("ViewManager/QuitGamePanelView", "OnYesButtonClick");
            Assert.True(Engine.QuitRequested);
            Program.Quit();

            // Restarts on the same data directory and runs 10 so the game has loaded before the
            // settings are opened.
            PlayerHost.Start(dataDir);
            Engine.Run(10);
            OpenSettings();
            var settings = Program.Show("ViewManager/SettingPanelView");
            // The restarted labels are matched in the other language's texts; what they check is
            // that music and sound both still read off, and the sound volume stays 0.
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
            // The earn-currency cheat runs before the upload, so the saved backup holds the extra
            // coins that show as 1.00T after the restore.
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnCloudSaveButtonClick");
            Program.Call("ViewManager/SettingPanelView", "OnBtnCloudUploadClick");
            Engine.Run(1);
            // The upload's success is read from the alert panel one engine step later.
            Assert.Contains("AlertText  text=\"Cloud save success\"", Program.Show("ViewManager/AlertPanelView"));
            Program.Quit();

            // A new directory under the temp path, named by a GUID in "N" form, plays the fresh
            // install; only the iCloud folder of the first run is copied into it.
            var fresh = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(fresh, "iCloud"));
            foreach (var file in Directory.GetFiles(Path.Combine(backedUp, "iCloud")))
            {
                File.Copy(file, Path.Combine(fresh, "iCloud", Path.GetFileName(file)));
            }
            PlayerHost.Start(fresh);
            // RunUntil keeps the engine going until the restore panel appears, which is how the
            // fresh install offers the backup.
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/iCloudBackupRestorePanelView") != null);
            Program.Call("ViewManager/iCloudBackupRestorePanelView", "OnBtnRestoreClick");
            // Waits for the loading screen to close and the coin text to exist, because the
            // restore reloads the game before the HUD can be read.
            PlayerHost.RunUntil(() => GameObject.Find("ViewManager/LoadingScreen") == null && GameObject.Find("ViewManager/HUDView/CoinText") != null);
            Engine.Run(1);

            Assert.Contains("CoinText  text=\"1.00T\"", Program.Show("ViewManager/HUDView"));
            // No name dialog shows, since the restored save is past the tutorial.
            Assert.Null(GameObject.Find("ViewManager/TutorialListView/AskForNameDialog(Clone)"));
            // The settings of the restored game keep the sound it plays.
            OpenSettings();
            // The stored music_volume must be 1 after the restore.
            Assert.Equal(1f, PlayerPrefs.GetFloat("music_volume"));
        }

        [Fact]
        public void TheCheatButtonsShowOnlyInACheatBuildAndDoWhatTheySay()
        {
            // A plain StartGame run must not show EarnCurrencyButton; the cheats are used in the
            // StartPastTutorial run below.
            PlayerHost.StartGame();
            Engine.Run(3);
            OpenSettings();
            Assert.DoesNotContain("EarnCurrencyButton", Program.Show("ViewManager/SettingPanelView"));
            Program.Quit();

            var userService = PlayerHost.StartPastTutorial();
            OpenSettings();
            Program.Call("ViewManager/SettingPanelView", "OnUnlockAllButtonClick");
            // The unlock-all cheat leaves every trader in UserTraderList owned.
            Assert.All(userService.UserTraderList, trader => Assert.True(trader.IsOwned));
            Program.Call("ViewManager/SettingPanelView", "OnEarnCurrencyButtonClick");
            // This is the exact coin balance after the earn cheat. The reset below then brings
            // coins and gems to 0, which is the baseline the daily bonus checks count from.
            Assert.Equal(1000000001000L, userService.GetCurrentCoin());
            Program.Call("ViewManager/SettingPanelView", "OnResetCurrencyButtonClick");
            Engine.Run(1);
            Assert.Equal(0L, userService.GetCurrentCoin());
            Assert.Equal(0L, userService.UserData.UserGem);

            // The next day's bonus: day 1 (10 gems) claimed, the cheat opens day 2 (coins) at once, a third
            // claim is refused.
            const string day = "ViewManager/DailyBonusPanelView/Grid/DailyBonusElementPrefab(Clone)";
            Program.Call("ViewManager/SettingPanelView", "OnShowDailyBonusButtonClick");
            // The bonus elements share one name, and the #2 and #3 suffixes select later ones;
            // this first click claims day 1.
            Program.Call(day, "OnButtonClicked");
            Engine.Run(1);
            OpenSettings();
            Program.Call("ViewManager/SettingPanelView", "OnCheatGetNextDailyBonusClick");
            Program.Call(day + "#2", "OnButtonClicked");
            Engine.Run(1);
            // The last collected day is 2 and coins have risen from 0, so day 2 paid coins. The
            // day 3 click below leaves the day at 2 and the gems at day 1's 10.
            Assert.Equal(2, userService.UserData.DailyBonusLastCollectDay);
            Assert.True(userService.GetCurrentCoin() > 0);
            OpenSettings();
            Program.Call("ViewManager/SettingPanelView", "OnShowDailyBonusButtonClick");
            Program.Call(day + "#3", "OnButtonClicked");
            Assert.Equal(2, userService.UserData.DailyBonusLastCollectDay);
            Assert.Equal(10L, userService.UserData.UserGem);
            Program.Call("ViewManager/DailyBonusPanelView", "OnCloseBtnClick");

            // Both store packs go to billing, which answers unpaid.
            var logged = PlayerHost.Logged(() =>
            {
                OpenSettings();
                Program.Call("ViewManager/SettingPanelView", "OnCheatBuyStarterPack1");
                Program.Call("ViewManager/SettingPanelView", "OnCheatBuyStarterPack2");
            });
            Assert.Contains("Purchase sku: ixnetec_store_pack_1", logged);
            Assert.Contains(logged, x => x.StartsWith("IAPManager: purchase of ixnetec_store_pack_2 failed"));
            Assert.Equal(10L, userService.UserData.UserGem);

            // The invite reset opens a claimed milestone again.
            Program.Call("ViewManager/SettingPanelView", "OnCheatAddExtraInviteCount");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            Program.Call("ViewManager/HUDView", "OnBtnInviteClick");
            Program.Call("ViewManager/FBInviteFriendPanelView/GridLayout/FBInviteFriendElementPrefab(Clone)#1", "BtnClick");
            Assert.Equal(30L, userService.UserData.UserGem);
            Program.Call("ViewManager/FBInviteFriendPanelView", "OnCloseButtonClick");
            OpenSettings();
            // After this reset, the same milestone shows BtnClaim again.
            Program.Call("ViewManager/SettingPanelView", "OnCheatResetInviteCount");
            Program.Call("ViewManager/SettingPanelView", "OnCloseButtonClick");
            Program.Call("ViewManager/HUDView", "OnBtnInviteClick");
            Assert.Contains("BtnClaim", Program.Show("ViewManager/FBInviteFriendPanelView/GridLayout/FBInviteFriendElementPrefab(Clone)#1"));
        }
    }
}
