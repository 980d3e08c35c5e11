/*
 * Shows the reward offered by the user's current mail and sends the player's answer back to
 * UserService. Init reads the mail once and stores it in _mail for the tracking calls. It then
 * chooses between the ad and normal containers and fills either the currency block or the skill
 * block, depending on the mail type. Show hides the claim and decline buttons and reveals them
 * after a timer, except when the CheckFirstInGame preference is 0. Show and Close reopen and close
 * the SDK banner as a pair. Each button handler calls a different UserService mail action and
 * sends one tracking event with its own suffix.
 */
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using DG.Tweening;
using Melsatra.AdsService;

namespace IXNETEC.Views
{
    public class MailRewardPanelView : BasePanelView
    {
        /// <summary>
        /// Resolved from SC in Init; OnWatchButtonClick checks it for null before playing an ad.
        /// </summary>
        private IAdsService _adsService;

        public GameObject AdsContainer;
        public GameObject NormalContainer;

        public GameObject CurrencyContainer;
        public GameObject SkillContainer;
        public Image CurrencyIcon;
        public Text AmountText;

        public Image SkillIcon;
        public Text SkillText;
        public Text SkillDurationText;

        private Mail _mail;

        public GameObject m_Claim;
        public GameObject m_NoThanks;
        /// <summary>
        /// Handle returned by TimerScheduler.AddTimer, kept so DelayShowTimer can remove the timer
        /// when it fires.
        /// </summary>
        uint timer;
        public override void Show(bool transition = true)
        {
            base.Show(transition);
            UnityCallSDK.Instance.ReOpenBanner();
            // PlayerPrefs.GetInt returns 0 when the key is absent, so a missing key also skips the
            // delayed reveal and leaves the buttons in their existing state.
            if (PlayerPrefs.GetInt(PlayerPrefsIDS.CheckFirstInGame) == 0)
            {
                return;
            }
            m_Claim.SetActive(false);
            m_NoThanks.SetActive(false);
            // The buttons stay hidden until DelayShowTimer runs.
            timer = TimerScheduler.AddTimer(1000, 0, DelayShowTimer);
        }
        private void DelayShowTimer()
        {
            // Removing the timer first keeps the reveal and the Ad_ShareBonus call from repeating
            // through this handle.
            TimerScheduler.RemoveTimer(timer);
            m_Claim.SetActive(true);
            m_NoThanks.SetActive(true);
            UnityCallSDK.Instance.Ad_ShareBonus();
        }
        public override void Close(bool transition = true)
        {
            base.Close(transition);
            UnityCallSDK.Instance.CloseBanner();
        }
        public void Init(bool isFirstEntry = true)
        {
            SC.TryResolve(out _adsService);

            var userMail = UserService.GetUserMail();
            var mail = userMail.Mail;
            _mail = mail;

            // Any mail type containing "Gem" gets the gem icon name and every other type gets the
            // coin icon name, though only the currency branch below uses it.
            var gemIcon = mail.MailType.Contains("Gem") ? UserService.GetGemIconName() : UserService.GetCoinIconName();

            // Check If ad is REAL available - network and pool
            var showFreeAd = mail.WatchAds && _adsService.HasAds(IXNETECApplicationDetails.CurrentDetails.DefaultAdZoneKey) && !userMail.AdsWatched && !UserService.UserData.RemoveAds;

            // The two containers are exclusive, and showFreeAd needs all four conditions at once.
            AdsContainer.SetActive(showFreeAd);
            NormalContainer.SetActive(!showFreeAd);

            if (mail.MailType == "CoinDrop" || mail.MailType == "GemDrop")
            {
                CurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(gemIcon);
                if (mail.MailType == "CoinDrop")
                {
                    var coins = UserService.GetMailCoinReward(mail);
                    AmountText.text = "+" + coins.ShortenNumberText();
                }
                else
                {
                    // GemDrop shows the mail Amount directly, while CoinDrop goes through
                    // GetMailCoinReward.
                    AmountText.text = "+" + ((long)mail.Amount).ShortenNumberText();
                }
                CurrencyContainer.SetActive(true);
                SkillContainer.SetActive(false);
            }
            else
            {
                switch (mail.MailType)
                {
                    case "AutomatedTrading":
                        {
                            var skill = UserService.GetSkill(106);
                            SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(skill.Icon);
                            // The shown amount scales the mail amount by the current tap skill
                            // upgrade, e.g. 3 and 10 give 30, which then replaces [AMOUNT] in the
                            // translated description.
                            int cardAmount = (int)(mail.Amount * UserService.CoinTap.CurrentSkillUpgrade.Amount);
                            var message = UserService.GetTranslatedNewMessage(mail.MailBuffDescription);
                            message = message.Replace("[AMOUNT]", cardAmount.ToString());
                            SkillText.text = message;
                            // The translated message is used as a format string, with the mail
                            // duration as its first argument.
                            SkillDurationText.text = string.Format(UserService.GetTranslatedNewMessage("UI_MailReward_ForSecond"), mail.Duration);
                            break;
                        }
                    case "MajorTrade":
                        {
                            var skill = UserService.GetSkill(107);
                            SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(skill.Icon);
                            SkillText.text = UserService.GetTranslatedNewMessage(mail.MailBuffDescription);
                            SkillDurationText.text = string.Format(UserService.GetTranslatedNewMessage("UI_MailReward_ForSecond"), mail.Duration);
                            break;
                        }
                }
                // A non-currency type that matches neither case still shows the skill block, with
                // whatever icon and texts it held before.
                CurrencyContainer.SetActive(false);
                SkillContainer.SetActive(true);
            }

            InvokeCommitDatabase();
            UpdateTranslateText();

            // isFirstEntry is false when OnWatchButtonClick re-runs Init, so the "show" event is
            // sent once per opening.
            if (isFirstEntry && TapjoyManager.TrackMailType(_mail))
            {
                TapjoyManager.TrackEvent(string.Format("{0}show", TapjoyManager.GetMailEventPrefix(_mail)));
            }
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
            if (TapjoyManager.TrackMailType(_mail))
            {
                TapjoyManager.TrackEvent(string.Format("{0}tapx", TapjoyManager.GetMailEventPrefix(_mail)));
            }
        }

        public void OnRejectButtonClick()
        {
            SoundManager.PlayButtonNegative();
            UserService.RejectUserMail();
            Close();
            if (TapjoyManager.TrackMailType(_mail))
            {
                TapjoyManager.TrackEvent(string.Format("{0}tapnothanks", TapjoyManager.GetMailEventPrefix(_mail)));
            }
        }
        public void OnWatchButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            UserService.WatchAdsUserMail();
            // Re-running Init recomputes showFreeAd from the updated mail state, which refreshes
            // the containers before the ad starts.
            Init(false);
            if (TapjoyManager.TrackMailType(_mail))
            {
                TapjoyManager.TrackEvent(string.Format("{0}tapclaim", TapjoyManager.GetMailEventPrefix(_mail)));
            }

            if (_adsService != null)
            {
                // Game time and sound are frozen while the ad plays, and the callback restores
                // both whatever the rewarded flag is.
                SoundManager.Pause();
                Time.timeScale = 0;
                _adsService.PlayAd(IXNETECApplicationDetails.CurrentDetails.DefaultAdZoneKey, rewarded =>
                {
                    SoundManager.Resume();
                    Time.timeScale = 1;
                });
            }
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonBuy();
            // The coin effect is chosen from the mail as it is before ActiveUserMail runs.
            if (UserService.GetUserMail().Mail.MailType == "CoinDrop")
            {
                EffectManager.MassiveCoinEffect();
            }
            UserService.ActiveUserMail();
            Close();
            if (TapjoyManager.TrackMailType(_mail))
            {
                TapjoyManager.TrackEvent(string.Format("{0}tap", TapjoyManager.GetMailEventPrefix(_mail)));
            }
        }
    }
}
