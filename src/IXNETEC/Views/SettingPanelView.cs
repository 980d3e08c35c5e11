/*
 * Drives the settings panel. Init loads the music volume, sound volume and notification flag from
 * PlayerPrefs, pushes them to SoundManager, and builds the on-screen labels. Click handlers then
 * change those three fields, save them back and refresh their labels. A language subpanel hides
 * the button for the active language, and a cloud subpanel uploads a copy of the user database. A
 * group of cheat buttons, shown only when EnableCheat is set, edits UserService state and saves it
 * through the DAOs. Services are resolved lazily from Melsatra.SC and cached in private fields.
 * Until Init runs, the volume fields hold 0 and the notification flag holds false, so any label
 * built earlier reads as off.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;
using IXNETEC.Services;
using UnityEngine;
using ProductType = IXNETEC.Business.ProductType;

namespace IXNETEC.Views
{
    /// <summary>
    /// Every handler here is public and parameterless, or returns an IEnumerator. The scene's
    /// buttons are expected to bind to these methods.
    /// </summary>
    public class SettingPanelView : BasePanelView
    {
        public UnityEngine.UI.Text MusicText;
        public UnityEngine.UI.Text SoundText;
        public UnityEngine.UI.Text NotificationText;
        /// <summary>
        /// These overlays show when their setting is off. The music and sound overlays show only
        /// when the volume is exactly 0. The notification overlay shows when the flag is false.
        /// </summary>
        public GameObject MusicOff;
        public GameObject SoundOff;
        public GameObject NotificationOff;

        /// <summary>
        /// Init hides CloudSaveButton and RestoreButton unconditionally. They appear only if
        /// something else turns them back on.
        /// </summary>
        public UnityEngine.UI.Button CloudSaveButton;
        public UnityEngine.UI.Button RestoreButton;
        public UnityEngine.UI.Button ShowDailyBonusButton;
        public GameObject ContentLanguage;
        public UnityEngine.UI.Button BtnEnglish;
        public UnityEngine.UI.Button BtnChineseTW;
        public UnityEngine.UI.Button BtnChineseCN;
        public UnityEngine.UI.Button BtnJapan;
        public UnityEngine.UI.Button BtnFrench;
        public UnityEngine.UI.Button BtnPtbr;
        public UnityEngine.UI.Button BtnKr;
        /// <summary>
        /// This is the cloud subpanel. OnCloudSaveButtonClick shows it with UploadContainer
        /// visible. OnBtnCloudFailClick hides all three containers together.
        /// </summary>
        public GameObject ContentCloudSave;
        public GameObject UploadContainer;
        public GameObject FailContainer;
        public UnityEngine.UI.Text TextCloudDescription;
        public GameObject ContentOtherGame;
        public UnityEngine.UI.Button OtherGamesButton;
        public UnityEngine.UI.Text FBStateText;

        /// <summary>
        /// Init shows this button and each cheat button below only when EnableCheat is set.
        /// SimulateIndexChartButton is the exception: Init always hides it.
        /// </summary>
        public UnityEngine.UI.Button UnlockAllButton;
        public UnityEngine.UI.Button EarnCurrencyButton;
        public UnityEngine.UI.Button ResetCurrencyButton;
        public UnityEngine.UI.Button ResetButton;
        public UnityEngine.UI.Button ResetFacebookShareButton;
        public UnityEngine.UI.Button FacebookAppInviteButton;
        public UnityEngine.UI.Button ResetMarginalTradeFlagButton;
        public UnityEngine.UI.Button TestTutorialButton;
        public UnityEngine.UI.Button TestWhatsNewButton;
        public UnityEngine.UI.Button InvestorNowButton;
        public UnityEngine.UI.Button GetNextDailyBonusButton;
        public UnityEngine.UI.Text ResetText;
        public UnityEngine.UI.Button RemoveBuffButton;
        public UnityEngine.UI.Button ClearAllPlayerPrefButton;
        public UnityEngine.UI.Button UnlockAllExceptEventButton;
        public UnityEngine.UI.Button CheatBuyStarterPackOneButton;
        public UnityEngine.UI.Button CheatBuyStarterPackTwoButton;
        public UnityEngine.UI.Button SimulateIndexChartButton;
        public UnityEngine.UI.Button CheatPoliceButton;
        public UnityEngine.UI.Button CheatAdColonyConfig;
        public UnityEngine.UI.Button CheatAdColonyRequest;
        public UnityEngine.UI.Button CheatAdColonyPlay;
        public UnityEngine.UI.Button ResetQuest;
        public UnityEngine.UI.Button FinishQuest;
        public UnityEngine.UI.Button NextDynamicQuest;
        /// <summary>
        /// Any extra cheat buttons are collected here. Init gates them by the same EnableCheat
        /// flag.
        /// </summary>
        public UnityEngine.UI.Button[] CheatButtons;

        /// <summary>
        /// The click handler only ever assigns 0, 0.35, 0.7 or 1. The label code recognizes only
        /// those four values. Any other value, such as one read from PlayerPrefs, matches no
        /// branch: the label keeps its previous text and a click saves the same value again.
        /// </summary>
        private float _musicVolume;
        private float _soundVolume;
        /// <summary>
        /// This flag is persisted as the float 1 or 0 under "notification_enabled".
        /// </summary>
        private bool _notificationEnabled;
        /// <summary>
        /// This counts taps on the reset button. At 0, a tap only arms the reset. Any later tap
        /// performs it. Only Init sets the count back to 0.
        /// </summary>
        private int _resetCount;
        /// <summary>
        /// These three fields cache services resolved on first use through the properties below.
        /// </summary>
        private SocialService _socialService;
        private Melsatra.Data.TTBSQLiteDatabaseService _dbService;
        private Melsatra.iCloudService.IiCloudService _iCloudService;
        /// <summary>
        /// This is the position within the public static fields of Tutorial. OnTestTutorialClick
        /// advances it and wraps it to 0 at the end of the list.
        /// </summary>
        private int _testTutorialIndex = 0;

        /// <summary>
        /// This holds the language whose button is currently hidden. It is set when the language
        /// subpanel opens and again on each SetLang change.
        /// </summary>
        private IXNETEC.Business.Translation.Language _prevLang;

        /// <summary>
        /// After the base Show runs, the panel asks the native SDK bridge for a string array. It
        /// uses the same code that OnOtherGamesButtonClick sends. The other-games button is visible
        /// only when the first element is exactly "1". It is refreshed on every Show, not just in
        /// Init.
        /// </summary>
        public override void Show(bool transition = true)
        {
            base.Show(transition);
            string result = UnityCallSDK.U3dCallSDKReturnString("902")[0];
            OtherGamesButton.gameObject.SetActive(result == "1");
        }

        /// <summary>
        /// This resolves the service on first access and reuses the cached instance afterwards.
        /// </summary>
        private SocialService SocialService
        {
            get
            {
                if (_socialService == null)
                {
                    _socialService = Melsatra.SC.Resolve<SocialService>();
                }
                return _socialService;
            }
        }

        protected Melsatra.Data.TTBSQLiteDatabaseService DBService
        {
            get
            {
                if (_dbService == null)
                {
                    _dbService = Melsatra.SC.Resolve<Melsatra.Data.TTBSQLiteDatabaseService>();
                }
                return _dbService;
            }
        }

        /// <summary>
        /// TryResolve leaves the field null when no such service is registered. Because the field
        /// stays null, the getter tries again on the next access.
        /// </summary>
        private Melsatra.iCloudService.IiCloudService iCloudService
        {
            get
            {
                if (_iCloudService == null)
                {
                    Melsatra.SC.TryResolve(out _iCloudService);
                }
                return _iCloudService;
            }
        }

        /// <summary>
        /// The order matters. The cloud subpanel is closed first. The stored settings are loaded
        /// into the fields before UpdateMusicVolume, UpdateSoundVolume and UpdateTranslateText read
        /// them. The cheat buttons are gated before the subpanels are hidden.
        /// </summary>
        public void Init()
        {
            // Here this handler serves only to hide all three cloud containers, so the panel
            // always opens without the cloud subpanel.
            OnBtnCloudFailClick();
            // An armed reset from an earlier opening is dropped, so the confirmation needs two
            // taps again.
            _resetCount = 0;
            // A missing key (a save restored on a fresh install keeps none) reads as the first
            // launch's defaults, full volume as SoundManager plays it, and notifications on.
            _musicVolume = PlayerPrefs.GetFloat("music_volume", 1f);
            _soundVolume = PlayerPrefs.GetFloat("sound_volume", 1f);
            // The notification flag is stored as a float, and only an exact 1 counts as enabled.
            _notificationEnabled = PlayerPrefs.GetFloat("notification_enabled", 1f) == 1f;
            // These updates also write the values back to PlayerPrefs. A default read from a
            // missing key therefore becomes a stored key right away.
            UpdateMusicVolume();
            UpdateSoundVolume();
            UpdateSocial();
            InvokeCommitDatabase();
            // Every cheat button reads the same EnableCheat flag, so they all appear or disappear
            // together.
            UnlockAllButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            EarnCurrencyButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            ResetCurrencyButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            ResetButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            ResetFacebookShareButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            FacebookAppInviteButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            ResetMarginalTradeFlagButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            TestTutorialButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            TestWhatsNewButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            InvestorNowButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            GetNextDailyBonusButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            RemoveBuffButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            ClearAllPlayerPrefButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            UnlockAllExceptEventButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            CheatBuyStarterPackOneButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            CheatBuyStarterPackTwoButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            CheatAdColonyConfig.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            CheatAdColonyRequest.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            CheatAdColonyPlay.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            // This button stays hidden whatever the flag is. OnSimulateChartButtonClick is
            // therefore reachable only if the button is re-enabled.
            SimulateIndexChartButton.gameObject.SetActive(false);
            CheatPoliceButton.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            ResetQuest.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            FinishQuest.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            NextDynamicQuest.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            foreach (var item in CheatButtons)
            {
                item.gameObject.SetActive(IXNETECApplicationDetails.CurrentDetails.EnableCheat);
            }
            ContentLanguage.SetActive(false);
            ContentOtherGame.SetActive(false);
            // This runs after the three settings fields are loaded, so the rebuilt labels match
            // the stored values.
            UpdateTranslateText();
            CloudSaveButton.gameObject.SetActive(false);
            RestoreButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// This rebuilds every text on the panel in the current language. The reset label returns
        /// to its first-step text, but _resetCount is left unchanged. After a language change, an
        /// armed reset therefore still fires on the next tap, even though the label no longer shows
        /// the confirmation.
        /// </summary>
        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            ResetText.text = UserService.GetTranslatedNewMessage("UI_Setting_ResetGame");
            UpdateNotification();
            UpdateMusicText();
            UpdateSoundText();
            UpdateFBConnectText();
        }

        /// <summary>
        /// The notification label has no space after the colon, for example "Notification:On". The
        /// music and sound labels put a space there. The overlay is toggled from the same flag.
        /// </summary>
        public void UpdateNotification()
        {
            NotificationOff.SetActive(!_notificationEnabled);
            NotificationText.text = string.Format("{0}:{1}",
                UserService.GetTranslatedNewMessage("UI_Setting_Notification"),
                !_notificationEnabled
                    ? UserService.GetTranslatedNewMessage("UI_Setting_off")
                    : UserService.GetTranslatedNewMessage("UI_Setting_on"));
        }

        /// <summary>
        /// The new value is saved to PlayerPrefs first, then applied to SoundManager, and finally
        /// reflected in the overlay and label.
        /// </summary>
        public void UpdateMusicVolume()
        {
            PlayerPrefs.SetFloat("music_volume", _musicVolume);
            SoundManager.MusicVolume = _musicVolume;
            MusicOff.SetActive(_musicVolume == 0);
            UpdateMusicText();
        }

        /// <summary>
        /// Exact float comparison works here because the field only receives these same literals.
        /// Each of the four steps maps to one translated word: 0 to off, 0.35 to low, 0.7 to medium
        /// and 1 to high.
        /// </summary>
        private void UpdateMusicText()
        {
            string name = UserService.GetTranslatedNewMessage("UI_Setting_Music");
            if (_musicVolume == 0f)
            {
                MusicText.text = string.Format("{0}: {1}", name, UserService.GetTranslatedNewMessage("UI_Setting_off"));
            }
            else if (_musicVolume == 0.35f)
            {
                MusicText.text = string.Format("{0}: {1}", name, UserService.GetTranslatedNewMessage("UI_Setting_low"));
            }
            else if (_musicVolume == 0.7f)
            {
                MusicText.text = string.Format("{0}: {1}", name,
                    UserService.GetTranslatedNewMessage("UI_Setting_medium"));
            }
            else if (_musicVolume == 1f)
            {
                MusicText.text = string.Format("{0}: {1}", name,
                    UserService.GetTranslatedNewMessage("UI_Setting_high"));
            }
        }

        /// <summary>
        /// This mirrors UpdateMusicVolume for the "sound_volume" key and SoundManager.SoundVolume.
        /// </summary>
        public void UpdateSoundVolume()
        {
            PlayerPrefs.SetFloat("sound_volume", _soundVolume);
            SoundManager.SoundVolume = _soundVolume;
            SoundOff.SetActive(_soundVolume == 0);
            UpdateSoundText();
        }

        /// <summary>
        /// This mirrors UpdateMusicText, using the same four steps and translation keys.
        /// </summary>
        public void UpdateSoundText()
        {
            string name = UserService.GetTranslatedNewMessage("UI_Setting_Sound");
            if (_soundVolume == 0f)
            {
                SoundText.text = string.Format("{0}: {1}", name,
                    UserService.GetTranslatedNewMessage("UI_Setting_off"));
            }
            else if (_soundVolume == 0.35f)
            {
                SoundText.text = string.Format("{0}: {1}", name,
                    UserService.GetTranslatedNewMessage("UI_Setting_low"));
            }
            else if (_soundVolume == 0.7f)
            {
                SoundText.text = string.Format("{0}: {1}", name,
                    UserService.GetTranslatedNewMessage("UI_Setting_medium"));
            }
            else if (_soundVolume == 1f)
            {
                SoundText.text = string.Format("{0}: {1}", name,
                    UserService.GetTranslatedNewMessage("UI_Setting_high"));
            }
        }

        /// <summary>
        /// Each click moves one step along the cycle 0 → 0.35 → 0.7 → 1 → 0. The else-if chain
        /// tests the value from before the change, so only one branch runs per click. For example,
        /// a click at 0.7 gives 1 and the "high" label, and the next click gives 0, which shows
        /// MusicOff.
        /// </summary>
        public void OnMusicButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            if (_musicVolume == 0f)
            {
                _musicVolume = 0.35f;
            }
            else if (_musicVolume == 0.35f)
            {
                _musicVolume = 0.7f;
            }
            else if (_musicVolume == 0.7f)
            {
                _musicVolume = 1f;
            }
            else if (_musicVolume == 1f)
            {
                _musicVolume = 0f;
            }
            UpdateMusicVolume();
        }

        /// <summary>
        /// This follows the same four-step cycle as the music button, applied to _soundVolume.
        /// </summary>
        public void OnSoundButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            if (_soundVolume == 0f)
            {
                _soundVolume = 0.35f;
            }
            else if (_soundVolume == 0.35f)
            {
                _soundVolume = 0.7f;
            }
            else if (_soundVolume == 0.7f)
            {
                _soundVolume = 1f;
            }
            else if (_soundVolume == 1f)
            {
                _soundVolume = 0f;
            }
            UpdateSoundVolume();
        }

        /// <summary>
        /// The flag is flipped and then stored as 1 or 0. Init reads only an exact 1 as enabled, so
        /// these are the two values it expects back.
        /// </summary>
        public void OnNotificationButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            _notificationEnabled = !_notificationEnabled;
            PlayerPrefs.SetFloat("notification_enabled", !_notificationEnabled ? 0f : 1f);
            UpdateNotification();
        }

        public void OnRateUsButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Common.GoToStorePage();
        }

        void UpdateSocial()
        {
        }

        /// <summary>
        /// If the service reports Inited, the click signs out. Otherwise it starts a sign-in. Both
        /// paths end by calling UpdateSocial, the sign-in path inside its callback whatever the
        /// result.
        /// </summary>
        public void OnSocialButtonClick()
        {
            if (SocialService.Inited)
            {
                SocialService.SignOut();
                UpdateSocial();
            }
            else
            {
                SocialService.SignIn((success) => { UpdateSocial(); });
            }
        }

        /// <summary>
        /// A sign-in is requested on every click. On success, the score is submitted before the
        /// board is opened. The board id is looked up for the current world map, and no board opens
        /// when that lookup returns null. On failure, a translated alert asks the player to sign
        /// in.
        /// </summary>
        public void OnLeaderboardButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            SocialService.SignIn(delegate(bool success)
            {
                if (success)
                {
                    UserService.SubmitToLeaderboard();
                    var id = Melsatra.ApplicationDetails.CurrentDetails.LeaderboardInfo.GetLeaderboardId(UserService.GetCurrentWorldMapId());
                    if (id != null)
                    {
                        SocialService.ShowLeaderBoard(id);
                    }
                    UpdateSocial();
                }
                else
                {
                    ViewManager.AlertPanelView.Show();
                    ViewManager.AlertPanelView.Init(UserService.GetTranslatedNewMessage("UI_Setting_SignLeaderboard"),
                        null);
                }
            });
        }

        public void OnFollowUsButtonClick()
        {
            Application.OpenURL("https://social.example/game-page/");
        }

        public void OnMelsatraButtonClick()
        {
            Application.OpenURL("http://www.studio.example");
        }

        public void OnCreditsButtonClick()
        {
            SoundManager.PlayButtonGeneral();
        }

        /// <summary>
        /// The address opened here is built by CommonUIFunction.GetFeedbackText rather than fixed
        /// in this class.
        /// </summary>
        public void OnMailButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Application.OpenURL(CommonUIFunction.GetFeedbackText());
        }

        /// <summary>
        /// All language buttons are shown first, then the button for the active language is hidden.
        /// Without EnableAllLangBtn, a button hidden during an earlier opening would stay hidden.
        /// The active language is stored in _prevLang so SetLang can swap buttons later.
        /// </summary>
        public void OnLanguageButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            _prevLang = UserService.GetLang();
            EnableAllLangBtn();
            SwitchOnOffLangBtn(false, _prevLang);
            ContentLanguage.SetActive(true);
        }

        public void OnFAQButtonClick()
        {
            Application.OpenURL(
                "https://forum.example/game/official_faq/");
        }

        /// <summary>
        /// If starter pack 0 is already bought, the success alert shows at once and the store is
        /// not contacted. Otherwise, the alert appears in the restore callback. Both paths show the
        /// same fixed English text.
        /// </summary>
        public void OnRestoreButtonClick()
        {
            if (UserService.HasBoughtStarterPack(0))
            {
                ViewManager.AlertPanelView.Show();
                ViewManager.AlertPanelView.Init("Restore success", null);
                return;
            }
            Melsatra.SC.Resolve<IAPService>().Restore(restoreSuccess =>
            {
                ViewManager.AlertPanelView.Show();
                ViewManager.AlertPanelView.Init("Restore success", null);
            });
        }


        /// <summary>
        /// The unit of work and the database are committed first, so the user file read by
        /// GetiCloudData holds the latest state. The date is taken from the backup data before the
        /// upload. It is stored under "last_icloud_date" only inside the callback, so the
        /// description shows the new date only after the service reports back.
        /// </summary>
        private void CloudSave()
        {
            UserService.CommitUnitOfWork();
            UserService.CommitDatabase();
            var backupData = CommonCloudFunction.GetiCloudData(DBService.UserFileName, true);
            var dateStr = backupData.GetStringByKey("last_icloud_date");
            iCloudService.AddDataToCloud(backupData, (result) =>
            {
                PlayerPrefs.SetString("last_icloud_date", dateStr);
                UpdateCloudDescription();
                ViewManager.AlertPanelView.Show();
                ViewManager.AlertPanelView.Init("Cloud save success", null);
            });
        }

        /// <summary>
        /// This opens the cloud subpanel on its upload view, with the fail view hidden, and
        /// refreshes the description text.
        /// </summary>
        public void OnCloudSaveButtonClick()
        {
            ContentCloudSave.gameObject.SetActive(true);
            UploadContainer.gameObject.SetActive(true);
            FailContainer.gameObject.SetActive(false);
            UpdateCloudDescription();
        }

        public void OnFBConnectClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.ShowFBLogin();
        }

        public void UpdateFBConnectText()
        {
        }

        /// <summary>
        /// The base text is always set first. The green line is added only when a previous upload
        /// date is stored. The format puts argument {1} first, so the line reads as the translated
        /// "last upload" label followed by the date.
        /// </summary>
        void UpdateCloudDescription()
        {
            TextCloudDescription.text = UserService.GetTranslatedNewMessage("UI_Setting_UploadCloud");
            if (PlayerPrefs.HasKey("last_icloud_date"))
            {
                string lastUploadText = string.Format("<color=green>{1} {0}</color>",
                    PlayerPrefs.GetString("last_icloud_date"),
                    UserService.GetTranslatedNewMessage("UI_Setting_LastUpload"));
                // The green color depends on the Text component rendering rich-text tags.
                TextCloudDescription.text = string.Format("{0}\n{1}", TextCloudDescription.text, lastUploadText);
            }
        }

        public void OnBtnCloudUploadClick()
        {
            CloudSave();
        }

        /// <summary>
        /// This handler also acts as the close action for the subpanel. It hides all three
        /// containers, which is also how Init uses it.
        /// </summary>
        public void OnBtnCloudFailClick()
        {
            ContentCloudSave.gameObject.SetActive(false);
            UploadContainer.gameObject.SetActive(false);
            FailContainer.gameObject.SetActive(false);
        }

        public void OnCloudBackupButtonClick()
        {
        }

        /// <summary>
        /// The last claimed bonus may be null, for example before any bonus has been claimed. It is
        /// passed to the bonus panel either way, after the panel is shown.
        /// </summary>
        public void OnShowDailyBonusButtonClick()
        {
            DailyBonus dailyBonus = UserService.GetLastClaimedDailyBonus();
            if (dailyBonus != null)
            {
                Debug.LogError("my专属测试log------------" + dailyBonus.Day);
            }

            ViewManager.DailyBonusPanelView.Show();
            ViewManager.DailyBonusPanelView.Init(dailyBonus);
        }

        /// <summary>
        /// 解锁所有的次元和人物
        /// </summary>
        public void OnUnlockAllButtonClick()
        {
            // Only world maps not yet owned, whose UnlockRequirement is not the exact string
            // "Locked", become owned. Each one is saved individually.
            foreach (var x in
                UserService.UserWorldMapDictionary.Values.Where(x => x.IsOwned == false && x.WorldMap.UnlockRequirement != "Locked"))
            {
                x.IsOwned = true;
                UserWorldMapDao.Save(x);
            }
            // The gacha ranks are reset after the map ownership changes and before the traders are
            // unlocked.
            UserService.ResetGachaRankDictionary();
            UserService.UnlockAllTrader();
            // This loop runs after the ownership pass, so newly unlocked maps are included. Spots
            // 1 to MaxTraderSpot inclusive are checked on each owned map. A missing spot is
            // created and then fetched again. For example, with MaxTraderSpot 6 and three owned
            // maps, 18 spots are checked, and only the hidden ones are shown and saved.
            foreach (KeyValuePair<int, UserWorldMap> world_map_pair in UserService.UserWorldMapDictionary)
            {
                if (world_map_pair.Value.IsOwned)
                {
                    int world_map_id = world_map_pair.Key;

                    for (int spot = 1; spot <= UserService.GeneralConfig.MaxTraderSpot; spot++)
                    {
                        UserTraderSpot user_trader_spot = UserService.GetUserTraderSpot(spot, world_map_id);

                        if (user_trader_spot == null)
                        {
                            UserService.CreateUserTraderSpot(spot, world_map_id);
                            user_trader_spot = UserService.GetUserTraderSpot(spot, world_map_id);
                        }

                        if (user_trader_spot != null && !user_trader_spot.Show)
                        {
                            user_trader_spot.Show = true;
                            UserTraderSpotDao.Save(user_trader_spot);
                        }
                    }
                }
            }

            // Each decoration goes through GainDecorationById rather than having its Owned flag
            // set directly.
            foreach (UserDecoration userDecorations in
                UserService.UserDecorationList.Where(x => x.Owned == false))
            {
                UserService.GainDecorationById(userDecorations.DecorationId);
            }

            // Only the items listed for the player's current gender are unlocked. The other
            // gender's items stay as they were.
            foreach (var playerCustomType in PlayerCustomType.PlayerCustomTypeArr)
            {
                foreach (var id in
                    UserService.GetPlayerCustomIdListByType(playerCustomType,
                        UserService.UserPlayer.IsMale() ? "Male" : "Female"))
                {
                    var userPlayerCustom = UserService.GetUserPlayerCustom(id);
                    userPlayerCustom.SetOwned();
                    UserPlayerCustomDao.Save(userPlayerCustom);
                }
            }

            // Achievements are checked again once, after all the grants above.
            UserService.InitCheckingAchievement();
        }

        /// <summary>
        /// This matches OnUnlockAllButtonClick for world maps and trader spots. It differs in three
        /// places: it calls UnlockAllTraderExceptEvent, it skips decorations that UserService marks
        /// as event items, and it skips player-custom ids marked the same way.
        /// </summary>
        public void OnUnlockAllExceptEventButtonClick()
        {
            foreach (var x in
                UserService.UserWorldMapDictionary.Values.Where(x => x.IsOwned == false && x.WorldMap.UnlockRequirement != "Locked"))
            {
                x.IsOwned = true;
                UserWorldMapDao.Save(x);
            }
            UserService.ResetGachaRankDictionary();
            UserService.UnlockAllTraderExceptEvent();
            foreach (KeyValuePair<int, UserWorldMap> world_map_pair in UserService.UserWorldMapDictionary)
            {
                if (world_map_pair.Value.IsOwned)
                {
                    int world_map_id = world_map_pair.Key;

                    for (int spot = 1; spot <= UserService.GeneralConfig.MaxTraderSpot; spot++)
                    {
                        UserTraderSpot user_trader_spot = UserService.GetUserTraderSpot(spot, world_map_id);

                        if (user_trader_spot == null)
                        {
                            UserService.CreateUserTraderSpot(spot, world_map_id);
                            user_trader_spot = UserService.GetUserTraderSpot(spot, world_map_id);
                        }

                        if (user_trader_spot != null && !user_trader_spot.Show)
                        {
                            user_trader_spot.Show = true;
                            UserTraderSpotDao.Save(user_trader_spot);
                        }
                    }
                }
            }

            foreach (UserDecoration userDecorations in
                UserService.UserDecorationList.Where(x => x.Owned == false && !UserService.IsEventItem("Decoration", x.DecorationId)))
            {
                UserService.GainDecorationById(userDecorations.DecorationId);
            }

            foreach (var playerCustomType in PlayerCustomType.PlayerCustomTypeArr)
            {
                foreach (var id in
                    UserService.GetPlayerCustomIdListByType(playerCustomType,
                        UserService.UserPlayer.IsMale() ? "Male" : "Female"))
                {
                    // The event check uses the category string "PlayerCustom". The decoration
                    // filter above uses "Decoration".
                    if (!UserService.IsEventItem("PlayerCustom", id))
                    {
                        var userPlayerCustom = UserService.GetUserPlayerCustom(id);
                        userPlayerCustom.SetOwned();
                        UserPlayerCustomDao.Save(userPlayerCustom);
                    }
                }
            }

            UserService.InitCheckingAchievement();
        }

        public void OnEarnCurrencyButtonClick()
        {
            // The account is flagged as cheated before any currency is added.
            UserService.SetHasCheated();
            UserService.EarnCoin(1000000000000L, false);
            UserService.EarnLearning(10000L);
            UserService.EarnGem(10000L);
            UserService.EarnToken(1000000L);
            UserService.EarnKey(10);
        }

        /// <summary>
        /// Four currency fields are zeroed in memory. ResetAllCoinAndLearning is called, and then
        /// UserData is saved once. After that, each achievement's amount and rating are zeroed and
        /// saved one by one.
        /// </summary>
        public void OnResetCurrencyButtonClick()
        {
            UserService.UserData.UserCoin = 0L;
            UserService.UserData.UserGem = 0L;
            UserService.UserData.UserLearning = 0L;
            UserService.UserData.UserToken = 0L;
            UserService.ResetAllCoinAndLearning();
            UserDataDao.Save(UserService.UserData);
            foreach (UserAchievement userAchievement in UserService.UserAchievementList)
            {
                userAchievement.Amount = 0L;
                userAchievement.Rating = 0;
                UserAchievementDao.Save(userAchievement);
            }
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        /// <summary>
        /// The reset takes two taps. The first tap raises the count to 1 and swaps the label to the
        /// confirmation text. Any tap after that calls ResetGame on the ProjectRoot component of
        /// the object named "ProjectRoot".
        /// </summary>
        public void OnResetButtonClick()
        {
            if (_resetCount == 0)
            {
                _resetCount++;
                ResetText.text = UserService.GetTranslatedNewMessage("UI_Setting_Reset");
            }
            else
            {
                GameObject.Find("ProjectRoot").GetComponent<ProjectRoot>().ResetGame();
            }
        }

        public void OnResetFacebookShareClick()
        {
            UserService.UnsetStorePanelFacebookShareCompleted();
        }

        public void OnFacebookAppInviteClick()
        {
            // The invite is sent with an empty first argument, the translated reward message, and
            // no callback.
            Melsatra.SC.Resolve<IXNETECFacebookService>().InviteFriend(string.Empty, UserService.GetTranslatedNewMessage("UI_FB_InviteRewardMessageText"), null);
        }

        public void OnFacebookAppRequestClick()
        {
        }

        public void OnResetMarginalTradeFlag()
        {
            UserService.UnsetDontShowMarginalAlert();
        }

        public void OnWhatsNewClick()
        {
            ViewManager.WhatsNewPanelView.Show();
            ViewManager.WhatsNewPanelView.Init();
        }

        /// <summary>
        /// Each click walks the public static fields of Tutorial and uses each field's value as a
        /// tutorial name. Only names containing "Dialog" load a prefab from Resources under
        /// "Views/UI/Tutorial/". A non-dialog name advances the index and recurses. For example,
        /// with fields [A, BDialog, C], the first click skips A and loads BDialog, leaving the
        /// index at 2. The next click skips C, wraps to 0, skips A and loads BDialog again.
        /// </summary>
        public void OnTestTutorialClick()
        {
            var field_list = typeof(Tutorial).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            if (_testTutorialIndex < field_list.Length)
            {
                // These fields are static, so GetValue ignores the instance passed in.
                var tutorial_name = field_list[_testTutorialIndex].GetValue(this).ToString();
                if (tutorial_name.Contains("Dialog"))
                {
                    var tutorial_go =
                        Resources.Load("Views/UI/Tutorial/" + tutorial_name) as GameObject;
                    if (tutorial_go != null)
                    {
                        var go = Instantiate(tutorial_go);
                        Debug.Log("load prefab for tutorial " + tutorial_name);
                        var rt = go.GetComponent<RectTransform>();
                        // SetParent keeps world position by default. The anchored position,
                        // offsets and local scale are therefore reset afterwards, which makes the
                        // prefab fill its anchors inside this panel at scale 1.
                        rt.SetParent(transform);
                        rt.anchoredPosition = Vector2.zero;
                        rt.offsetMax = Vector2.zero;
                        rt.offsetMin = Vector2.zero;
                        go.transform.localScale = Vector3.one;
                        go.GetComponent<TutorialView>().Init(tutorial_name);
                        StartCoroutine(AutoDestroyTestTutorial(go));
                    }
                    // The index advances even when the prefab fails to load, so a missing prefab
                    // is simply passed over.
                    _testTutorialIndex++;
                    if (_testTutorialIndex >= field_list.Length)
                    {
                        _testTutorialIndex = 0;
                    }
                }
                else
                {
                    _testTutorialIndex++;
                    if (_testTutorialIndex >= field_list.Length)
                    {
                        _testTutorialIndex = 0;
                    }
                    OnTestTutorialClick();
                }
            }
        }

        /// <summary>
        /// The investor of the current world map is assigned that same map as its target.
        /// </summary>
        public void OnInvestorNowClick()
        {
            UserWorldMap userWorldMap = UserService.GetUserWorldMap(UserService.GetCurrentWorldMapId());
            UserInvestor userInvestor = UserService.GetUserInvestor(UserService.GetCurrentWorldMapId());
            UserService.AssignInvestorTargetWorldMap(userInvestor, userWorldMap.WorldMapId, 0, false);
        }

        /// <summary>
        /// WaitForSeconds uses scaled time, so the 3-second delay stretches or stops when
        /// Time.timeScale changes.
        /// </summary>
        IEnumerator AutoDestroyTestTutorial(GameObject go)
        {
            yield return new WaitForSeconds(3.0f);
            Destroy(go);
        }

        /// <summary>
        /// Moves the last daily-bonus collect time back one day and drops the panel's next reward
        /// day, then closes the panel and checks the daily bonus again, so the next bonus becomes
        /// claimable. The timestamp never goes below 0.
        /// </summary>
        public void OnCheatGetNextDailyBonusClick()
        {
            // For example, a stored value of 1,000,000 in seconds becomes 913,600. A value that
            // converts to less than one day after the epoch gives a negative result, which is
            // clamped to 0.
            var t1 = UserService.UnixTimeStampToDateTime(UserService.UserData.DailyBonusLastCollectTimestamp);
            var t2 = t1.Subtract(new System.TimeSpan(1, 0, 0, 0));
            var unix_t2 = UserService.DateTimeToUnixTimestamp(t2);
            if (unix_t2 < 0)
            {
                unix_t2 = 0;
            }
            UserService.UserData.DailyBonusLastCollectTimestamp = unix_t2;
            UserDataDao.Save(UserService.UserData);
            // Deleting "NextRewardDay" and then closing the panel before TryShowDailyBonus lets
            // the bonus check run again with that key gone.
            PlayerPrefs.DeleteKey("NextRewardDay");
            ViewManager.SettingPanelView.Close();
            ViewManager.TryShowDailyBonus();
        }

        public override void Close(bool transition = true)
        {
            base.Close(transition);
        }

        public void OnCheatBuyStarterPack1()
        {
            //当前模拟器先购买默认第一个普通店礼包
            var storeProductPack1 = UserService.StoreProductList.Where(x => x.StoreProductId == 101).FirstOrDefault();
            // The first starter pack is looked up by the fixed store product id 101. If it is
            // missing, an error is logged and nothing is bought. Otherwise, the purchase goes
            // through IAPService by the product's Sku, the same way a real purchase would.
            if(storeProductPack1 == null)
            {
                Debug.LogError("Error, starter pack 1 not found, id used = " + 101);
                return;
            }
            Debug.Log("Purchase sku: " + storeProductPack1.Sku);
            Melsatra.SC.Resolve<IAPService>().Purchase(storeProductPack1.Sku);
        }

        public void OnCheatBuyStarterPack2()
        {
            //当前模拟器先购第二个超级店礼包
            var storeProductPack2 = UserService.StoreProductList.Where(x => x.StoreProductId == 102).FirstOrDefault();
            // This is the same flow as the first pack, using store product id 102.
            if (storeProductPack2 == null)
            {
                Debug.LogError("Error, starter pack 2 not found, id used = " + 102);
                return;
            }

            Debug.Log("Purchase sku: " + storeProductPack2.Sku);
            Melsatra.SC.Resolve<IAPService>().Purchase(storeProductPack2.Sku);
        }

        /// <summary>
        /// Each language button funnels into SetLang with its own enum value.
        /// </summary>
        public void OnBtnEnglishClick()
        {
            SetLang(IXNETEC.Business.Translation.Language.en);
        }

        public void OnBtnChineseTWClick()
        {
            SetLang(IXNETEC.Business.Translation.Language.zhtw);
        }

        public void OnBtnChineseCNClick()
        {
            SetLang(IXNETEC.Business.Translation.Language.zhcn);
        }

        public void OnBtnJapanClick()
        {
            SetLang(IXNETEC.Business.Translation.Language.jp);
        }

        public void OnBtnFrenchClick()
        {
            SetLang(IXNETEC.Business.Translation.Language.fr);
        }

        public void OnBtnPtbrClick()
        {
            SetLang(IXNETEC.Business.Translation.Language.ptbr);
        }

        public void OnBtnKrClick()
        {
            SetLang(IXNETEC.Business.Translation.Language.kr);
        }

        public void OnBtnContentLangCloseClick()
        {
            ContentLanguage.SetActive(false);
        }

        /// <summary>
        /// Choosing the active language again does nothing. Otherwise, the old language's button is
        /// shown again and the new one is hidden. The choice is stored in UserService, and every
        /// view's translation is refreshed. For example, going from en to jp shows BtnEnglish and
        /// hides BtnJapan. The subpanel stays open.
        /// </summary>
        private void SetLang(IXNETEC.Business.Translation.Language lang)
        {
            if (_prevLang != lang)
            {
                SwitchOnOffLangBtn(true, _prevLang);
                SwitchOnOffLangBtn(false, lang);
                _prevLang = lang;
                UserService.SetLang(lang);
                ViewManager.UpdateTranslation();
            }
        }

        /// <summary>
        /// Each language with a button maps to exactly one button here. Any other enum value falls
        /// into the default case and changes nothing.
        /// </summary>
        private void SwitchOnOffLangBtn(bool on, IXNETEC.Business.Translation.Language lang)
        {
            switch (lang)
            {
                case IXNETEC.Business.Translation.Language.en:
                    BtnEnglish.gameObject.SetActive(on);
                    break;
                case IXNETEC.Business.Translation.Language.zhtw:
                    BtnChineseTW.gameObject.SetActive(on);
                    break;
                case IXNETEC.Business.Translation.Language.zhcn:
                    BtnChineseCN.gameObject.SetActive(on);
                    break;
                case IXNETEC.Business.Translation.Language.jp:
                    BtnJapan.gameObject.SetActive(on);
                    break;
                case IXNETEC.Business.Translation.Language.fr:
                    BtnFrench.gameObject.SetActive(on);
                    break;
                case IXNETEC.Business.Translation.Language.ptbr:
                    BtnPtbr.gameObject.SetActive(on);
                    break;
                case IXNETEC.Business.Translation.Language.kr:
                    BtnKr.gameObject.SetActive(on);
                    break;
                default:
                    break;
            }
        }

        private void EnableAllLangBtn()
        {
            // This covers every value of the Language enum, including any value without a button,
            // which SwitchOnOffLangBtn ignores.
            foreach (IXNETEC.Business.Translation.Language lang in System.Enum.GetValues(typeof(IXNETEC.Business.Translation.Language)))
            {
                SwitchOnOffLangBtn(true, lang);
            }
        }

        public void OnRemoveBuffButtonClick()
        {
            // RemainTime is set to 0 on the in-memory buffs only. No DAO save is called here.
            foreach (UserBuff userBuff in UserService.UserBuffList)
            {
                userBuff.RemainTime = 0;
            }
        }

        public void OnClearAllPlayerPrefButton()
        {
            // Every key is removed, including the volume and notification keys. The next Init
            // therefore falls back to its defaults.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }

        public void OnSimulateChartButtonClick()
        {
            // The simulator is built from the index companies, every stored chart pattern and the
            // recommendation configs.
            StartCoroutine(SimulateIndexChart(new IndexChartSimulator(UserService.IndexCompanyList, IndexChartPatternDao.GetAll(), UserService.IndexRecommendationConfigDict.Values)));
        }

        /// <summary>
        /// The simulation runs ProgressChart in batches. Only after every 10,000 steps does it
        /// check CanFinishSimulation and yield for one frame. For example, if it could finish after
        /// 25,000 steps, the checks at 10,000 and 20,000 fail and the one at 30,000 succeeds,
        /// giving 30,000 steps over three frames. At least 10,000 steps always run.
        /// </summary>
        public IEnumerator SimulateIndexChart(IndexChartSimulator sim)
        {
            bool _canFinishSimulation = false;
            int _iterations = 0;
            while (!_canFinishSimulation)
            {
                sim.ProgressChart();
                _iterations++;
                if (_iterations % 10000 == 0)
                {
                    _canFinishSimulation = sim.CanFinishSimulation();
                    yield return new WaitForEndOfFrame();
                }
            }
            sim.PrintResult(true);
            Debug.Log(sim.DebugText);
        }

        public void OnOtherGamesButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // This sends the same SDK code that Show uses to decide whether this button is
            // visible.
            UnityCallSDK.U3dCallSDK("902");
        }

        public void OnBtnMtdClick()
        {
            UnityEngine.Application.OpenURL("http://promo.example/game-one");
        }
       
        public void OnBtnPlayEarthDayClick()
        {
            UnityEngine.Application.OpenURL("http://promo.example/game-two");
        }
        
        public void OnBtnPlayEvlClick()
        {
            UnityEngine.Application.OpenURL(AppsFlyerService.EVLTrackingLinkURL);
        }

        public void OnBtnPlayMcgClick()
        {
            UnityEngine.Application.OpenURL("https://promo.example/game-three");
        }

        public void OnBtnPlayTmtClick()
        {
            UnityEngine.Application.OpenURL("https://promo.example/game-four");
        }

        public void OnBtnOtherGameClose()
        {
            ContentOtherGame.SetActive(false);
        }

        public void OnCheatPoliceButtonClick()
        {
            UserService.CheatRefreshPoliceCount();
        }

        /// <summary>
        /// Cheat function, used to reset the player into fresh start
        /// </summary>
        public void OnResetQuestButtonClick()
        {
            UserService.ResetAllQuest();
        }

        /// <summary>
        /// Cheat funcion, used to finish the current quests
        /// </summary>
        public void OnFinishCurrentQuest()
        {
            UserService.CheatFinishCurrentQuest();
        }

        /// <summary>
        /// Cheat funcion, used to skip current quests and go to the next
        /// </summary>
        public void OnNextDynamicQuest()
        {
            UserService.CheatNextDynamicQuest();
        }

        /// <summary>
        /// cheat: reset rate us
        /// </summary>
        public void OnResetRateUs()
        {
            // ShowRateUsPopup is cleared and SuccessTrade is set to 2. The stats are then saved
            // and committed to the database.
            UserService.UserStats.ShowRateUsPopup = false;
            UserService.UserStats.SuccessTrade = 2;
            UserStatsDao.Save(UserService.UserStats);
            UserService.CommitDatabase();
        }

        /// <summary>
        /// cheat: verify fb follow
        /// </summary>
        public void OnResetFBFollowGem()
        {
            // The follow-gem flag is cleared, saved and committed, using the same save-and-commit
            // sequence as OnResetRateUs.
            UserService.UserStats.FBFollowGem = false;
            UserStatsDao.Save(UserService.UserStats);
            UserService.CommitDatabase();
        }

        public void OnCheatFacebookSave()
        {
            Melsatra.SC.Resolve<IXNETECFacebookService>().SaveData(success => Debug.Log("cheat facebook save: " + success));
        }

        public void OnCheatFacebookLogout()
        {
            Debug.Log("fuck you OnCheatFacebookLogout");
            Melsatra.SC.Resolve<IXNETECFacebookService>().Logout(null);
        }

        public void OnCheatFinishStartBundleCountDown()
        {
            // The remaining time is zeroed only when all of these hold: a current bundle id above
            // 0, a matching bundle record, the bundle not yet purchased, and time still left. If
            // any check fails, nothing is saved.
            if (UserService.UserData.CurrentBundleId > 0)
            {
                UserStoreProductBundle userStoreProductBundle =
                    UserService.GetUserStoreProductBundle(UserService.UserData.CurrentBundleId);
                if (userStoreProductBundle != null)
                {
                    if (!userStoreProductBundle.Purchased)
                    {
                        if (userStoreProductBundle.RemainTime > 0)
                        {
                            userStoreProductBundle.RemainTime = 0;
                            UserStoreProductBundleDao.Save(userStoreProductBundle);
                        }
                    }
                }
            }
        }

        public void OnCheatResetAllStarterBundle()
        {
            // Every bundle is marked unpurchased and its remaining time is restored to its
            // product's BundleDuration. Each bundle is saved as it is changed.
            foreach (var userStoreProductBundle in UserService.UserStoreProductBundleList)
            {
                userStoreProductBundle.Purchased = false;
                userStoreProductBundle.RemainTime = userStoreProductBundle.StoreProduct.BundleDuration;
                UserStoreProductBundleDao.Save(userStoreProductBundle);
            }

            // The current bundle id and the final type are cleared only after every bundle is
            // reset, and UserData is saved once.
            UserService.UserData.CurrentBundleId = 0;
            UserService.UserData.StartBundleFinalType = 0;
            UserDataDao.Save(UserService.UserData);
        }

        public void OnCheatResetInviteCount()
        {
            UserDataDao.Save(UserService.UserData);
            // Invite ids 1 to 20 are reset to state 0.
            for (int id = 1; id <= 20; id++)
            {
                UserFacebookInvite userFacebookInvite = UserService.GetUserFacebookInvite(id);
                userFacebookInvite.State = 0;
                UserFacebookInviteDao.Save(userFacebookInvite);
            }
        }

        public void OnCheatAddExtraInviteCount()
        {
            Melsatra.SC.Resolve<IXNETECFacebookService>().CheatAddInviteExtraCount();
        }
    }
}
