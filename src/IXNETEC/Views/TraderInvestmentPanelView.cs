/*
 * Shows one trader's buy or sell recommendation and handles the player's answer. Init pauses the
 * investment, fills either the buy or the sell container depending on ActionType, and sets which
 * buttons are visible. For a buy offer, a 0.2 second coroutine keeps the buy button grey or blue
 * depending on whether the player can afford it. The click handlers check ActionType again, call
 * the matching UserService action and close the panel. Close unpauses the investment, so Init must
 * run before the panel is shown and closed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using IXNETEC.Business;
using IXNETEC.Models;
using IXNETEC.Services;

namespace IXNETEC.Views
{
    public class TraderInvestmentPanelView : BasePanelView
    {
        public UserTraderInvestment UserTraderInvestment { get; set; }

        public UserTrader UserTrader { get; set; }

        public Image TraderBubbleArrow;
        public Image TraderBubble;
        public Text TraderDialogText;

        public Image InvestmentTypeBg;
        public Image InvestmentIcon;
        public Text InvestmentNameText;
        
        public GameObject BuyContainer;
        public Image BuyCurrencyIcon;
        public Image TargetCurrencyIcon;
        public Text BuyCurrencyText;
        public Text TargetCurrencyText;
        public Text ShareOfferText;
        public Text TargetProfitText;
		public Text AccuracyText;

        public GameObject SellContainer;
        public Text SellTitleText;
        public Image SellBuyCurrencyIcon;
        public Image SellCurrencyIcon;
        public Text SellBuyCurrencyText;
        public Text SellCurrencyText;
    
        public Button RejectButton;
        public Button BuyButton;
        public Text BuyText;
        public Image BuyButtonIcon;
        public Image BuyBackground;
        public Text BuyButtonText;

        public Button RecoverButton;
        public Text RecoverGemText;

        public Button SellButton;
        public Button ShareButton;

        public GameObject RecoverByGems;
        public GameObject RecoverByVideo;

        /// <summary>
        /// Gem price of a recovery. It is worked out in Init and read again by
        /// OnRecoverButtonClick, so both use the same discounted amount.
        /// </summary>
        int _recoverGemAmount;
        bool _canSpendBuy;
        SocialService _socialService;
        public GameObject m_btnBuy;
        public GameObject m_btnNot;
        /// <summary>
        /// 最后延时ID
        /// </summary>
        private uint btnTimer;
        /// <summary>
        /// The social service.
        /// </summary>
        SocialService SocialService
        {
            // Resolved through the container on first use and cached in the field after that.
            get
            {
                if (_socialService == null)
                {
                    _socialService = SC.Resolve<SocialService>();
                }

                return _socialService;
            }
        }

        /// <summary>
        /// Must be called before Show. It stores the investment, pauses it until Close, and sets up
        /// every visible element. The buttons are set up after the text containers.
        /// </summary>
        public virtual void Init(UserTraderInvestment userTraderInvestment)
        {
            UserTraderInvestment = userTraderInvestment;
            UserTraderInvestment.Paused = true;

            // The trader is looked up by the investment's spot, so the spot must map to a hired
            // trader or the accesses to UserTrader below fail.
            UserTrader = UserService.GetUserTraderBySpot(UserTraderInvestment.Spot);

            ViewManager.CharacterListView.ShowRenderTrader(UserTrader.TraderId, UserTrader.Trader.Body, "StandIdle", new Vector3(0f, 180f, 0f));

            InvestmentIcon.sprite = ViewManager.IconAtlas.GetSprite(UserTraderInvestment.TraderInvestment.Icon);
            // The background sprite name is built from the lowered investment type. For example, a
            // type of "Stock" asks the atlas for "button_frame_bg_stock".
            InvestmentTypeBg.sprite = ViewManager.UIAtlas.GetSprite("button_frame_bg_" + UserTraderInvestment.TraderInvestment.InvestmentType.ToLower());

            InvestmentNameText.text = UserService.GetTranslatedNewMessage(UserTraderInvestment.TraderInvestment.Tid);
            // All five currency icons get the same sprite, chosen by the investment's currency
            // type.
            BuyCurrencyIcon.sprite = TargetCurrencyIcon.sprite = SellBuyCurrencyIcon.sprite = SellCurrencyIcon.sprite = BuyButtonIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(userTraderInvestment.TraderInvestment.CurrencyType));

            if (UserTraderInvestment.ActionType == "BuyRecommend")
            {
                BuyContainer.SetActive(true);
                SellContainer.SetActive(false);
                BuyCurrencyText.text = Converters.ShortenNumberText(UserTraderInvestment.TotalBuyPrice);
                TargetCurrencyText.text = Converters.ShortenNumberText(UserTraderInvestment.TotalTargetPrice);
                // The profit is the target total minus the buy total and a margin trade's debit,
                // and the percentage is truncated toward zero. For example, a buy of 1000, a target
                // of 1250 and TargetPercentage 25.9 give a profit of 250 and "(+25%)".
                TargetProfitText.text = Converters.ShortenNumberText(UserTraderInvestment.TotalTargetPrice - (UserTraderInvestment.TotalBuyPrice + (long)UserTraderInvestment.Debit)) + " (+" + ((int)UserTraderInvestment.TargetPercentage).ToString() + "%)";
                // The share count is lots times lot size. For example, 3 lots of 100 show "300".
                ShareOfferText.text = (UserTraderInvestment.LotCount * UserTraderInvestment.TraderInvestment.Lot).ToString();

				// Accuracy comes back as a fraction and is scaled to a percentage. For example,
				// 0.85 is shown as 85 followed by "%".
				AccuracyText.text = Converters.FloatText(UserService.GetTraderAccuracy (UserTrader) * 100) + "%";

                // Starts the loop that keeps the buy button's look in step with the player's
                // balance while the offer is open.
                StartCoroutine(UpdateInfo());
            }
            else
            {
                BuyContainer.SetActive(false);
                SellContainer.SetActive(true);

                // In the sell view, the debit only counts for margin trades. For other types it is
                // zero, so the profit is just the sell total minus the buy total.
                float debit = UserTraderInvestment.InvestmentType == TraderInvestmentType.Marginal ? (float)UserTraderInvestment.Debit : 0;
                long profit = UserTraderInvestment.TotalSellPrice - (UserTraderInvestment.TotalBuyPrice + (long)debit);

                string profitText = UserService.GetTranslatedNewMessage("UI_TraderInvestment_Profit");
                string lostText = UserService.GetTranslatedNewMessage("UI_TraderInvestment_Lost");

                if (UserTraderInvestment.TraderInvestment.CurrencyType == CurrencyType.Coin)
                {
                    // A profit of zero or less uses the loss text in red. The amount is shown as
                    // an absolute value, so a profit of -300 reads as the loss text followed by
                    // "300." in red.
                    SellTitleText.text = (profit <= 0 ? lostText + "<color=red>" : profitText + "<color=#a7ff49>") + Converters.ShortenNumberText(System.Math.Abs(profit)) + ".</color>";
                }
                else if (UserTraderInvestment.TraderInvestment.CurrencyType == CurrencyType.Gem)
                {
                    // Gem investments get the same title plus the translated gem currency name.
                    // Any other currency type leaves the title text unchanged.
                    SellTitleText.text = (profit <= 0 ? lostText + "<color=red> " : profitText + "<color=#a7ff49> ") + Converters.ShortenNumberText(System.Math.Abs(profit)) + " " + UserService.GetTranslatedNewMessage(CurrencyType.GetKey("Gem")) + ".</color>";
                }

                SellBuyCurrencyText.text = Converters.ShortenNumberText(UserTraderInvestment.TotalBuyPrice);
                // Here only a negative profit turns the sell total red. A profit of exactly zero
                // is shown in green.
                SellCurrencyText.text = profit < 0 ? "<color=red>" + Converters.ShortenNumberText(UserTraderInvestment.TotalSellPrice) + "</color>" : "<color=green>" + Converters.ShortenNumberText(UserTraderInvestment.TotalSellPrice) + "</color>";
            }


            // Buy and reject only appear for a buy recommendation. Sell and recover only appear
            // for a sell recommendation.
            BuyButton.gameObject.SetActive(UserTraderInvestment.ActionType == "BuyRecommend");//买
            BuyButtonText.text = Converters.ShortenNumberText(UserTraderInvestment.TotalBuyPrice);

            RejectButton.gameObject.SetActive(userTraderInvestment.ActionType == "BuyRecommend");//取消

            if (UserTraderInvestment.ActionType == "SellRecommend")
            {
                SellButton.gameObject.SetActive(true);

                float debit = UserTraderInvestment.InvestmentType == TraderInvestmentType.Marginal ? UserTraderInvestment.Debit : 0;
                // Recovery is offered only for coin investments that would be sold below cost. For
                // example, a margin trade bought for 1000 with a debit of 200 and a sell total of
                // 1100 gives 1100 < 1200, so the button shows.
                RecoverButton.gameObject.SetActive(UserTraderInvestment.TotalSellPrice < (UserTraderInvestment.TotalBuyPrice + (long)debit) && UserTraderInvestment.TraderInvestment.CurrencyType == CurrencyType.Coin);

                _recoverGemAmount = userTraderInvestment.TraderInvestmentConfig.RecoverGem;

                if (UserService.IsUserBuffExist(BuffType.GemRecoverReduce))
                {
                    // The buff scales the configured gem cost, and the cast truncates it. For
                    // example, 10 gems at a multiplier of 0.75 becomes 7.
                    _recoverGemAmount = (int)(_recoverGemAmount * UserService.GetDailyBonusSkillAmount(DailyRewardId.GemRecoverReduce));
                }

                RecoverGemText.text = _recoverGemAmount.ToString();
                // With no recover button, the sell button is centred at x 0. Otherwise it moves to
                // x 41 to make room.
                SellButton.GetComponent<RectTransform>().anchoredPosition = !RecoverButton.gameObject.activeSelf ? new Vector2(0f, -2f) : new Vector2(41f, -2f);
            }
            else
            {
                SellButton.gameObject.SetActive(false);
                RecoverButton.gameObject.SetActive(false);
            }

            UpdateTraderDialog(UserTrader);

            // The share button is always hidden when the panel opens.
            ShareButton.gameObject.SetActive(false);

            InvokeCommitDatabase();
            UpdateTranslateText();

            // The gem badge shows when the player can pay the recovery cost, and the video badge
            // shows otherwise. This matches the two paths in OnRecoverButtonClick.
            if (RecoverButton.gameObject.activeSelf)
            {
                bool canAfford = UserService.CanSpendCurrency(CurrencyType.Gem, _recoverGemAmount);

                RecoverByGems.gameObject.SetActive(canAfford);
                RecoverByVideo.gameObject.SetActive(!canAfford);
            }
        }
        /// <summary>
        /// Reopens the banner every time. The buy and reject buttons are hidden and re-shown after
        /// a delay, except when the first-game flag is 0.
        /// </summary>
        public override void Show(bool transition = true)
        {
            base.Show(transition);
            UnityCallSDK.Instance.ReOpenBanner();
            //新手流程屏蔽
            if (PlayerPrefs.GetInt(PlayerPrefsIDS.CheckFirstInGame) == 0)
            {
                // Returning here skips the hide-and-delay step, so both buttons stay as they
                // already were.
                return;
            }
            m_btnBuy.SetActive(false);
            m_btnNot.SetActive(false);
            // The timer id is kept so DelayShowbtn can remove this timer after it fires.
            btnTimer = TimerScheduler.AddTimer(1000, 0, DelayShowbtn);
        }
        /// <summary>
        /// 右下角红色倒框停留1秒显示
        /// </summary>
        private void DelayShowbtn()
        {
            // Shows both buttons again and logs the invest-page event once per delayed reveal.
            m_btnBuy.SetActive(true);
            m_btnNot.SetActive(true);
            //打点记录
            UnityCallSDK.Instance.Ad_InvestPage();
            TimerScheduler.RemoveTimer(btnTimer);
        }

        IEnumerator UpdateInfo()
        {
            // Runs for as long as the coroutine is alive, refreshing the buy button every 0.2
            // seconds.
            while (true)
            {
                UpdateButtonBackground();
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// The dialog line is chosen from the per-unit SellPrice and BuyPrice, not from the totals.
        /// An equal price counts as a loss. Any other action type leaves the existing text
        /// unchanged.
        /// </summary>
        public void UpdateTraderDialog(UserTrader userTrader)
        {
            string resultDialogKey = null;

            if (UserTraderInvestment.ActionType == "BuyRecommend")
            {
                resultDialogKey = TraderDialogType.GetDialogKey(userTrader.TraderId, TraderDialogType.Buy);
            }
            else if (UserTraderInvestment.ActionType == "SellRecommend")
            {
                if (UserTraderInvestment.SellPrice > UserTraderInvestment.BuyPrice)
                {
                    resultDialogKey = TraderDialogType.GetDialogKey(userTrader.TraderId, TraderDialogType.SellProfit);
                }
                else
                {
                    resultDialogKey = TraderDialogType.GetDialogKey(userTrader.TraderId, TraderDialogType.SellLoss);
                }
            }

            if (resultDialogKey != null)
            {
                TraderDialogText.text = UserService.GetTranslatedNewMessage(resultDialogKey);
            }
        }

        /// <summary>
        /// Stretches an image into a 3-unit-thick line from pointA to pointB. The pivot is moved to
        /// the left-centre, so the line grows from pointA. For example, A (0,0) and B (3,4) give a
        /// length of 5 and an angle of about 53.13 degrees.
        /// </summary>
        public void SetLine(Image Line, Vector3 pointA, Vector3 pointB)
        {
            Vector3 differenceVector = pointB - pointA;
            RectTransform rectTransform = Line.rectTransform;

            rectTransform.sizeDelta = new Vector2(differenceVector.magnitude, 3);
            rectTransform.pivot = new Vector2(0, .5f);
            // Position is set in local space, while the rotation below is set in world space.
            rectTransform.localPosition = pointA;

            float angle = Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg;
            rectTransform.rotation = Quaternion.Euler(0, 0, angle);
        }

        /// <summary>
        /// Only coin prices are checked against the balance. Gem offers always show the normal blue
        /// button, and the gem shortfall is handled on click.
        /// </summary>
        public void UpdateButtonBackground()
        {
            if (UserTraderInvestment.TraderInvestment.CurrencyType == CurrencyType.Coin)
            {
                _canSpendBuy = UserService.CanSpendCurrency(CurrencyType.Coin, UserTraderInvestment.TotalBuyPrice);
            }
            else
            {
                _canSpendBuy = true;
            }

            string buttonText = UserService.GetTranslatedNewMessage("UI_Btn_SmallBuy");
            BuyText.text = _canSpendBuy ? buttonText : "<color=#666666>" + buttonText + "</color>";

            BuyBackground.sprite = _canSpendBuy ? ViewManager.UIAtlas.GetSprite("button_normal_blue") : ViewManager.UIAtlas.GetSprite("button_normal_grey");
        }

        /// <summary>
        /// Rejecting plays the negative sound and tells the service to reject before closing. The
        /// panel closes whatever the action type is.
        /// </summary>
        public void OnRejectButtonClick()
        {
            if (UserTraderInvestment.ActionType == "BuyRecommend")
            {
                SoundManager.PlayButtonNegative();
                UserService.RejectBuyTraderInvestment(UserTraderInvestment, true);
            }
            else
            {
                print("something went wrong!");
            }

            Close();
        }

        public void OnBuyButtonClick()
        {
            if (UserTraderInvestment.ActionType == "BuyRecommend")
            {
                // Affordability is checked again at click time, because the balance may have
                // changed since the last background refresh.
                if (UserService.CanSpendCurrency(UserTraderInvestment.TraderInvestment.CurrencyType, UserTraderInvestment.TotalBuyPrice))
                {
                    SoundManager.PlayButtonBuy();
                    // The panel closes before the purchase, so Close unpauses the investment
                    // first.
                    Close();
                    UserService.BuyTraderInvestment(UserTraderInvestment);
                    UserService.CheckFinishTutorial(Tutorial.TraderInvestmentBuyButton);

                    TapjoyManager.TrackTutorialEventOnce("tutorial_step_036_tapbuy", 1);


                }
                else
                {

                    // A coin shortfall does nothing here beyond the grey button. A gem shortfall
                    // opens the gem store for the full buy price.
                    if (UserTraderInvestment.TraderInvestment.CurrencyType == CurrencyType.Gem)
                    {
                        SoundManager.PlayButtonGeneral();
                        // The store is shown first and then initialised with the gem currency and
                        // the amount needed.
                        ViewManager.CurrencyStorePanelView.Show();
                        ViewManager.CurrencyStorePanelView.Init(CurrencyType.Gem, UserTraderInvestment.TotalBuyPrice);
                    }
                }
            }
            else
            {
                print("something went wrong!");
            }
        }

        public void OnRecoverButtonClick()
        {
            if (UserTraderInvestment.ActionType == "SellRecommend")
            {
                // Uses the discounted gem cost stored by Init.
                if (UserService.CanSpendCurrency(CurrencyType.Gem, _recoverGemAmount))
                {
                    SoundManager.PlayButtonGem();
                    Close();
                    UserService.RecoverTraderInvestment(UserTraderInvestment, _recoverGemAmount);
                }
                else
                {
                    UnityCallSDK.Instance.CloseBanner();//关闭banner
                    // Without enough gems, a video is offered instead. Only its callback recovers
                    // the investment, at zero gem cost, and closes the panel, so the panel stays
                    // open until that callback runs.
                    UnityCallSDK.Instance.Video_Recover(delegate
                    {
                        UserService.RecoverTraderInvestment(UserTraderInvestment, 0);
                        Close();
                    });                    
                }
            }
            else
            {
                print("something went wrong!");
            }
        }

        public void OnSellButtonClick()
        {
            if (UserTraderInvestment.ActionType == "SellRecommend")
            {
                bool showRateUs = false;

                // A per-unit sell price above the buy price counts as a profitable trade. It plays
                // the coin or gem burst and marks the rate prompt as a candidate.
                if (UserTraderInvestment.SellPrice > UserTraderInvestment.BuyPrice)
                {
                    if (UserTraderInvestment.TraderInvestment.CurrencyType == CurrencyType.Coin)
                    {
                        EffectManager.MassiveCoinEffect();
                    }
                    else if (UserTraderInvestment.TraderInvestment.CurrencyType == CurrencyType.Gem)
                    {
                        EffectManager.MassiveGemEffect();
                    }

                    showRateUs = true;
                }

                SoundManager.PlayButtonSell();
                // The panel closes before the sale is recorded, as in the buy path.
                Close();
                UserService.SellTraderInvestment(UserTraderInvestment);

                // If either tutorial step starts here, all panels are closed so that the tutorial
                // can take over the screen.
                if (UserService.CheckStartTutorial(Tutorial.PlayerInvestmentMenuDialog) || UserService.CheckStartTutorial(Tutorial.JapanMargineTradeFinishDialog))
                {
                    ViewManager.CloseAllPanel();

                    if (UserService.IsTutorialStarted(Tutorial.PlayerInvestmentMenuDialog))
                    {
                        TapjoyManager.TrackTutorialEventOnce("tutorial_step_041_nowletssee", 1);
                    }
                }

                // The rate prompt needs both a profitable sale and at least three successful
                // trades in the user stats.
                if (showRateUs && UserService.UserStats.SuccessTrade >= 3)
                {
                    ViewManager.ShowRateUs();
                }
            }
            else
            {
                print("something went wrong!");
            }
        }

        public void OnShareButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            string appLink = AppsFlyerService.IXNETECTrackingLinkURL;
            string imageLink = "http://cdn.example/facebook_img/";
            // The debit only counts for margin trades. The amount shown is the absolute gap
            // between the sell total and the buy total plus the debit.
            long debit = UserTraderInvestment.InvestmentType == TraderInvestmentType.Marginal ? (long)UserTraderInvestment.Debit : 0;
            long buyPrice = UserTraderInvestment.TotalBuyPrice + debit;
            long amount = System.Math.Abs(UserTraderInvestment.TotalSellPrice - buyPrice);

            string hexeTrader = UserService.GetTranslatedNewMessage(UserTrader.Trader.Name);

            string shareTitle, shareDescription;

            // Chooses the brag or complaint text by comparing the per-unit SellPrice with BuyPrice
            // plus the debit. A tie counts as a profit.
            if (UserTraderInvestment.SellPrice >= UserTraderInvestment.BuyPrice + debit)
            {
                shareTitle = "Bravo [TRADER_NAME] just made me $[AMOUNT] PROFIT!!!";
                shareTitle = shareTitle.Replace("[TRADER_NAME]", hexeTrader);
                shareTitle = shareTitle.Replace("[AMOUNT]", Converters.ShortenNumberText(amount));

                shareDescription = "I bet your traders can't make as much PROFIT even if you played Tap Tap Trillionaire RIGHT NOW.";
                imageLink += "success_" + (!UserService.UserPlayer.IsMale() ? "f.png" : "m.png");
            }
            else
            {
                shareTitle = "[TRADER_NAME] just lost me $[AMOUNT]...";
                shareTitle = shareTitle.Replace("[TRADER_NAME]", hexeTrader);
                shareTitle = shareTitle.Replace("[AMOUNT]", Converters.ShortenNumberText(amount));

                shareDescription = "Play Tap Tap Trillionaire NOW to help me FIRE [TRADER_NAME]!";
                shareDescription = shareDescription.Replace("[TRADER_NAME]", hexeTrader);
                imageLink += "fail_" + (UserTrader.TraderId.ToString()) + ".png";
            }

            print("share title:" + shareTitle);
            print("share description:" + shareDescription);
            print("image:" + imageLink);

            // Only the title, the description and the app link go into the native share text.
            var body = string.Format("{0}\n{1}\n{2}", shareTitle, shareDescription, appLink);
            SocialService.ShowNativeShare(body);

            // Share marks step 039 with 1 and step 040 with 0. OnCloseButtonClick records the
            // reverse pair.
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_039_tapfbshare", 1);
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_040_tapokay", 0);
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();

            TapjoyManager.TrackTutorialEventOnce("tutorial_step_040_tapokay", 1);
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_039_tapfbshare", 0);
        }

        /// <summary>
        /// Unpauses the investment that Init paused and clears the disposables before the base
        /// close. It then closes the banner that Show reopened.
        /// </summary>
        public override void Close(bool transition = true)
        {
            UserTraderInvestment.Paused = false;

            ClearDisposables();

            base.Close(transition);
            UnityCallSDK.Instance.CloseBanner();
        }
    }
}
