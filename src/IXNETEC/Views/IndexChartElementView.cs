using System;
using System.Linq;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    /// <summary>
    /// A view of the index chart object
    /// </summary>
    public class IndexChartElementView : BaseElementView
    {
        /// <summary>
        /// The main model of the chart
        /// </summary>
        private UserIndexChart UserIndexChart
        {
            get;
            set;
        }

        /// <summary>
        /// The company of this index chart object
        /// </summary>
        public UserIndexCompany UserIndexCompany
        {
            get;
            set;
        }

        /// <summary>
        /// The icon of this company
        /// </summary>
        [SerializeField]
        public Image IndexCompanyIcon;

        /// <summary>
        /// The name of this company
        /// </summary>
        [SerializeField]
        public Text CompanyNameText;

        /// <summary>
        /// The description text of this company
        /// </summary>
        [SerializeField]
        public Text CompanyDescriptionText;

        /// <summary>
        /// The target price of this company
        /// </summary>
        [SerializeField]
        public Text TargetPriceText;

        /// <summary>
        /// The currency type icon of the target price of this company
        /// </summary>
        [SerializeField]
        public Image TargetPriceCurrencyTypeIcon;

        /// <summary>
        /// The target time of this company
        /// </summary>
        [SerializeField]
        public Text TargetTimeText;

        /// <summary>
        /// The amount we have invested into
        /// </summary>
        [SerializeField]
        public Text InvestedAmountText;

        /// <summary>
        /// The currency type icon of the buy in
        /// </summary>
        [SerializeField]
        public Image InvestedAmountCurrencyTypeIcon;

        /// <summary>
        /// The buy high button
        /// </summary>
        [SerializeField]
        public Button BuyHighButton;

        /// <summary>
        /// The blocker of the high button, to disable the button if we cannot spend the amount
        /// </summary>
        [SerializeField]
        public Image BuyHighButtonBlocker;

        /// <summary>
        /// The buy low button
        /// </summary>
        [SerializeField]
        public Button BuyLowButton;

        /// <summary>
        /// the blocker of the low buy button, to disable the button if we cannot spend the amount
        /// </summary>
        [SerializeField]
        public Image BuyLowButtonBlocker;

        /// <summary>
        /// The max lot image
        /// </summary>
        [SerializeField]
        public Image MaxLotImage;

        /// <summary>
        /// The button we would click if we want to buy a companey
        /// </summary>
        [SerializeField]
        public Button UnlockButton;

        public Text UnlockCurrenctAmountText;

        /// <summary>
        /// The blocker of the unlock button, to disable the click for the curency type we cannot spend
        /// </summary>
        [SerializeField]
        public Image UnlockButtonBlocker;

        /// <summary>
        /// The button we would click for the result of this company
        /// </summary>
        [SerializeField]
        public Button ResultButton;

        public Text BuyHighButtonAmountText;
        public Text BuyLowButtonAmountText;

        public Image ImageBuyHighCoinIcon;
        public Image ImageBuyLowCoinIcon;
        public Image ImageUnlockCurrencyTypeIcon;
       
        public GameObject OfferDetails;

        /// <summary>
        /// The cd text of this chart
        /// </summary>
        [SerializeField]
        public Text CooldownText;

        /// <summary>
        /// The result index price of this chart
        /// </summary>
        [SerializeField]
        public Text ResultIndexText;

        /// <summary>
        /// The owned lot type 
        /// </summary>
        public Text OwnedLotTypeText;

        /// <summary>
        /// The button we would use when we refresh the cd
        /// </summary>
        [SerializeField]
        public Button RefreshCooldownButton;

        /// <summary>
        /// The cost to refresh the cd
        /// </summary>
        [SerializeField]
        public Text RefreshCooldownLearningCostText;

        /// <summary>
        /// The blocker to show if we cannot spend the text message
        /// </summary>
        [SerializeField]
        public Image RefreshCooldownButtonBlocker;

        public Image WaitingImage;
        public Text WinBonusText;
        public Image WinBonusCurrencyTypeIcon;
        public GameObject WinBonusContainer;

        public GameObject OwnedLotContainer;
        public GameObject RefreshContainer;
        public Text WaitCountdownText;

        /// <summary>
        /// The trigger for Unlocking and 
        /// </summary>
        public Action<UserIndexCompany> OnElementSelected
        {
            get;
            set;
        }

        public Image SelectedImage;

        /// <summary>
        /// Init a index chart
        /// </summary>
        /// <param name="userIndexCompany"></param>
        public void Init(UserIndexCompany userIndexCompany)
        {
            // The shared chart is read once here; UpdateCooldown uses its RemainRefreshTime, so
            // Init must run before any update call.
            UserIndexChart = UserService.GetUserIndexChart();

            UserIndexCompany = userIndexCompany;

            IndexCompanyIcon.sprite = ViewManager.IconAtlas.GetSprite(UserIndexCompany.IndexCompany.Icon);

            ImageUnlockCurrencyTypeIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(UserIndexCompany.IndexCompany.UnlockCurrencyType));
            UnlockCurrenctAmountText.text = userIndexCompany.IndexCompany.UnlockAmount.ShortenNumberText();

            // Buy high, buy low and the invested amount always cost coins, so one coin sprite is
            // shared by all three icons.
            ImageBuyLowCoinIcon.sprite = ImageBuyHighCoinIcon.sprite = InvestedAmountCurrencyTypeIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName());

            // UpdateElement needs UserIndexCompany set above, and the icons must be assigned first
            // since it does not set them.
            UpdateElement();

            Resubscribe();
        }

        /// <summary>
        /// Translate
        /// </summary>
        public void Resubscribe()
        {
            UpdateTranslateText();
        }

        /// <summary>
        /// Buy and Unlock a company if we can spend the currency type we need
        /// </summary>
        public void OnUnlockButtonClick()
        {
            // Spending happens before unlocking; if the player cannot pay, nothing changes but the
            // selection callback still fires.
            if (UserService.CanSpendCurrency(UserIndexCompany.IndexCompany.UnlockCurrencyType, UserIndexCompany.IndexCompany.UnlockAmount))
            {
                UserService.SpendCurrency(UserIndexCompany.IndexCompany.UnlockCurrencyType,
                    UserIndexCompany.IndexCompany.UnlockAmount);

                UserService.UnlockIndexCompany(UserIndexCompany);

                UpdateElement();

                // Only the literal "Gem" currency plays the gem sound; every other unlock currency
                // plays the buy sound.
                if (UserIndexCompany.IndexCompany.UnlockCurrencyType == "Gem")
                {
                    SoundManager.PlayButtonGem();
                }
                else
                {
                    SoundManager.PlayButtonBuy();
                }
            }

            // Runs whether or not the unlock succeeded, so clicking a locked card also selects it.
            if (OnElementSelected != null)
            {
                OnElementSelected(UserIndexCompany);
            }
        }

        /// <summary>
        /// Click to buy the low lot of the index
        /// </summary>
        public void OnBuyLowButtonClick()
        {
            if (UserService.CanBuyLot(UserIndexCompany, "Low"))
            {
                // Cost is price times multiplier truncated toward zero, e.g. 12.5 * 3 = 37.5 gives
                // 37 coins; it must match cost1 in UpdateElement so the label equals the charge.
                long cost = (long)(UserIndexCompany.CurrentIndexRecommendation.IndexTradingPrice * UserIndexCompany.IndexCompany.PriceMultiplier);
                if (UserService.CanSpendCurrency("Coin", cost))
                {
                    UserService.SpendCurrency("Coin", cost);

                    // Buys exactly one lot per click at the cost just spent.
                    UserService.BuyIndexCompanyOffer(UserIndexCompany, "Low", 1, cost);

                    UpdateElement();

                    UserService.CheckFinishTutorial("SpookyIndexBuyHighLowButton");

                    SoundManager.PlayButtonBuy();


                    // The tutorial step for the side not chosen is tracked with 0 and the chosen
                    // side with 1.
                    this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_052_buy_high", 0);
                    this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_051_buy_low", 1);
                }

            }

            if (OnElementSelected != null)
            {
                OnElementSelected(UserIndexCompany);
            }
        }

        /// <summary>
        /// Click to buy the high lot of the index
        /// </summary>
        public void OnBuyHighButtonClick()
        {
            // Mirrors the low purchase with "High"; keep both handlers in step.
            if (UserService.CanBuyLot(UserIndexCompany, "High"))
            {
                long cost = (long)(UserIndexCompany.CurrentIndexRecommendation.IndexTradingPrice * UserIndexCompany.IndexCompany.PriceMultiplier);
                if (UserService.CanSpendCurrency("Coin", cost))
                {
                    UserService.SpendCurrency("Coin", cost);

                    UserService.BuyIndexCompanyOffer(UserIndexCompany, "High", 1, cost);

                    UpdateElement();

                    UserService.CheckFinishTutorial("SpookyIndexBuyHighLowButton");




                    SoundManager.PlayButtonBuy();

                    this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_052_buy_high", 1);
                    this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_051_buy_low", 0);
                }
            }
            if (OnElementSelected != null)
            {
                OnElementSelected(UserIndexCompany);
            }
        }

        /// <summary>
        /// Click to check the result of that company index
        /// </summary>
        public void OnResultButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            // Show runs before Init, so the forecast panel is active when it is filled.
            ViewManager.IndexForcastPanelView.Show();
            ViewManager.IndexForcastPanelView.Init(UserIndexCompany);

            UpdateElement();

            this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_053_open_result", 1);
            this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_054_claim_reward", 1);

            UserService.CheckFinishTutorial("SpookyIndexResultReadyButton");
            UserService.CheckStartTutorial("SpookyIndexResultDialog");

            if (OnElementSelected != null)
            {
                // Passes null rather than the company, so listeners must handle a null selection.
                OnElementSelected(null);
            }
        }

        /// <summary>
        /// Click to refresh cd
        /// </summary>
        public void OnRefreshCooldownButtonClick()
        {
            // The cost is worked out from the remaining cooldown at click time, matching the
            // figure UpdateCooldown showed one second earlier only roughly.
            int cost = UserService.GetIndexChartRefreshLearningCost(UserIndexCompany.CooldownRemainTime);
            if (UserService.CanSpendLearning(cost))
            {
                UserService.SpendLearning(cost);

                UserService.RefreshIndexCompanyCooldown(UserIndexCompany);

                UpdateElement();

                SoundManager.PlayButtonGem();

                if (OnElementSelected != null)
                {
                    OnElementSelected(UserIndexCompany);
                }
            }
        }

        /// <summary>
        /// The view of this index chart object would response to the current state of:
        /// 1. Unlocked? 2. Idle 3. Bought 4. Cooldown, status
        /// </summary>
        public void UpdateElement()
        {
            //First check if the element has been unlocked

            UnlockButton.gameObject.SetActive(!UserIndexCompany.IsUnlocked);
            CompanyDescriptionText.gameObject.SetActive(!UserIndexCompany.IsUnlocked);

            // Offer details show only for an unlocked company that is not in cooldown.
            OfferDetails.gameObject.SetActive(UserIndexCompany.IsUnlocked && UserIndexCompany.State != "Cooldown");

            // Buy buttons stay visible while Bought so more lots can be added; the waiting check
            // further down may hide them again.
            BuyHighButton.gameObject.SetActive(UserIndexCompany.State == "Idle" || UserIndexCompany.State == "Bought");
            BuyLowButton.gameObject.SetActive(UserIndexCompany.State == "Idle" || UserIndexCompany.State == "Bought");
            ResultButton.gameObject.SetActive(UserIndexCompany.State == "CanClaim");

            RefreshContainer.gameObject.SetActive(UserIndexCompany.State == "Cooldown");

            // These start hidden each update and are switched back on only by the checks below.
            ResultIndexText.gameObject.SetActive(false);
            MaxLotImage.gameObject.SetActive(false);

            WaitingImage.gameObject.SetActive(false);

            OwnedLotTypeText.gameObject.SetActive(UserIndexCompany.IsUnlocked && UserIndexCompany.OwnedLots > 0);
            InvestedAmountText.gameObject.SetActive(UserIndexCompany.IsUnlocked && UserIndexCompany.OwnedLots > 0);
            InvestedAmountCurrencyTypeIcon.gameObject.SetActive(UserIndexCompany.IsUnlocked && UserIndexCompany.OwnedLots > 0);
            CompanyNameText.text = UserService.GetTranslatedNewMessage(UserIndexCompany.IndexCompany.CompanyName);
     
            if (UserIndexCompany.IsUnlocked)
            {
                //Check if this company has the recommendation available
                if (UserIndexCompany.CurrentIndexRecommendation != null)
                {
                    var rec = UserIndexCompany.CurrentIndexRecommendation;

                    long cost1 = (long)(rec.IndexTradingPrice * UserIndexCompany.IndexCompany.PriceMultiplier);

                    // Both buttons show the same price, since high and low lots cost the same.
                    BuyLowButtonAmountText.text = BuyHighButtonAmountText.text = cost1.ShortenNumberText();

                    //Block the buy up and buy low button
                    BuyHighButtonBlocker.gameObject.SetActive(!UserService.CanSpendCoin(cost1) || !UserService.CanBuyLot(UserIndexCompany, "High"));
                    BuyLowButtonBlocker.gameObject.SetActive(!UserService.CanSpendCoin(cost1) || !UserService.CanBuyLot(UserIndexCompany, "Low"));

                    //Set the bonus from the recommendation
                    if (rec.WinBonus > 0)
                    {
                        WinBonusContainer.gameObject.SetActive(true);
                        float win = UserService.GetWinBonus(UserIndexCompany);
                        bool isCoinType = rec.BonusCurrencyType == "Coin";
                        if (isCoinType)
                        {
                            // A coin bonus is held as a fraction and shown as a percent, e.g. 0.15
                            // becomes 15%; other currencies show the raw amount truncated to an
                            // int.
                            win = win * 100;
                        }
                        WinBonusCurrencyTypeIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(
                            rec.BonusCurrencyType));
                        WinBonusText.text = String.Format("{0}{1}", (int)win, isCoinType ? "%" : string.Empty);
                    }
                    else
                    {
                        WinBonusContainer.gameObject.SetActive(false);
                    }

                    TargetPriceText.text = rec.TargetIndexPrice.ToString();
                    UpdateRemainTime();
                    InvestedAmountText.text = UserService.GetInvestedAmount(UserIndexCompany).ShortenNumberText();
                    OwnedLotTypeText.text = UserIndexCompany.OwnedLotType == "High" ? UserService.GetTranslatedNewMessage("UI_IndexChart_InvestedHigh") : UserService.GetTranslatedNewMessage("UI_IndexChart_InvestedLow");
                    // A result price of zero or below counts as no result yet and shows empty
                    // text.
                    ResultIndexText.text = UserIndexCompany.ResultIndexPrice <= 0 ? string.Empty : UserIndexCompany.ResultIndexPrice.ToString();

                    OwnedLotContainer.gameObject.SetActive((UserIndexCompany.OwnedLots > 0));

                    //Show the Max lot image if we are already max lot and 
                    if (UserIndexCompany.State == "Bought" &&
                         UserIndexCompany.OwnedLots == UserService.GetMaxLot(UserIndexCompany) &&
                         UserIndexCompany.CurrentIndexRecommendation.TargetPriceRefreshCount == UserIndexCompany.RemainRefreshCount)
                    {
                        MaxLotImage.gameObject.SetActive(true);
                        if (UserIndexCompany.OwnedLotType == "High")
                        {
                            // The badge is moved onto the button of the side actually owned.
                            MaxLotImage.transform.localPosition = BuyHighButton.transform.localPosition;
                        }
                        else if (UserIndexCompany.OwnedLotType == "Low")
                        {
                            MaxLotImage.transform.localPosition = BuyLowButton.transform.localPosition;
                        }
                    }


                    //Show the waiting icon and hide the buy high low button
                    if (UserIndexCompany.State == "Bought" && UserIndexCompany.CurrentIndexRecommendation.TargetPriceRefreshCount != UserIndexCompany.RemainRefreshCount)
                    {
                        WaitingImage.gameObject.SetActive(true);
                        BuyHighButton.gameObject.SetActive(false);
                        BuyLowButton.gameObject.SetActive(false);
                    }
                }

                // Runs even with no recommendation, so the countdown texts stay current.
                UpdateCooldown();


            }
            else
            {
                CompanyDescriptionText.text = UserService.GetTranslatedNewMessage(UserIndexCompany.IndexCompany.CompanyDescription);

                UnlockButtonBlocker.gameObject.SetActive(!UserService.CanSpendCurrency(UserIndexCompany.IndexCompany.UnlockCurrencyType, UserIndexCompany.IndexCompany.UnlockAmount));

                OwnedLotContainer.gameObject.SetActive(false);
            }
        }

        public void UpdateCooldown()
        {
            if (UserIndexCompany.State == "Bought")
            {
                // Remaining wait is the full intervals still to go plus what is left of the
                // current one, e.g. 3 refreshes left, 600 s interval, 45 s left gives 2*600+45 =
                // 1245 s.
                int remainRefreshTime = (UserIndexCompany.RemainRefreshCount - 1) * UserService.GeneralConfig.IndexChartRefreshInterval
                                        + UserIndexChart.RemainRefreshTime;
                WaitCountdownText.text = remainRefreshTime.UnitTimerText(true, 2);
            }
            else if (UserIndexCompany.State == "Cooldown")
            {
                // Shows one second less than stored, and the learning cost is priced from that
                // same shown value.
                var remainSeconds = UserIndexCompany.CooldownRemainTime - 1;
                CooldownText.text = remainSeconds.UnitTimerText(true, 2);

                int learningCost = UserService.GetIndexChartRefreshLearningCost(remainSeconds);
                RefreshCooldownLearningCostText.text = learningCost.ToString();

                //Blocker
                RefreshCooldownButtonBlocker.gameObject.SetActive(!UserService.CanSpendLearning(learningCost));
            }
        }

        /// <summary>
        /// Update the remain time of a company
        /// </summary>
        public void UpdateRemainTime()
        {
            //If we get here, we have a recommendation and the target time would use the refresh time
            //But we cannot directly use remain refresh time, because it will always end at a minute
            var rec = UserIndexCompany.CurrentIndexRecommendation;
            // With no recommendation the target time shows zero.
            int refreshTime = 0;
            if (rec != null)
            {
                refreshTime = rec.TargetPriceRefreshCount;
            }
            // Target time is refresh count times interval, e.g. 4 * 600 = 2400 s, so it shows a
            // whole number of intervals rather than the current partial one.
            TargetTimeText.text = (refreshTime * UserService.GeneralConfig.IndexChartRefreshInterval).UnitTimerText(true, 1);
        }

        /// <summary>
        /// Preview the index chart of a company
        /// </summary>
        public void OnPreviewButtonClicked()
        {
            if (OnElementSelected != null)
            {
                OnElementSelected(UserIndexCompany);
            }
        }

        /// <summary>
        /// State if the element has been selected
        /// </summary>
        /// <param name="isSelected"></param>
        public void SetSelected(bool isSelected)
        {
            // Only toggles the highlight; selection state itself is held by the listener.
            SelectedImage.gameObject.SetActive(isSelected);
        }
    }
}
