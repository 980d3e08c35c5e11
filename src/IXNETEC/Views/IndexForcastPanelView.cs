/*
 * Shows a trader's index forecast before a trade, or the outcome of a finished index trade, in one
 * panel with two modes. Init(UserTraderInvestment) sets Forcast mode and draws a predicted chart
 * whose accuracy depends on the trader. It shows the trader once any pending tutorial allows, and
 * closing in that mode rejects the investment. Init(UserIndexCompany) sets Result mode, works out
 * the bonus, fills the result chart and texts, updates locally stored trade counters and then
 * claims the result. Subscriptions added during Init are released in Close.
 */
using System;
using Melsatra;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class IndexForcastPanelView : BasePanelView
    {
        /// <summary>
        /// Decides what OnCloseButtonClick and OnRecoverButtonClick do; each Init overload sets it.
        /// </summary>
        public enum PanelMode {
            None,
            Forcast,
            Result    
        }

        public UserIndexChart UserIndexChart { get; set; }
        public UserIndexCompany UserIndexCompany { get; set; }
        public UserTrader UserTrader { get; set; }
        public UserTraderInvestment UserTraderInvestment { get; set; }
        public PanelMode Mode { get; set; }

        public IndexChart IndexChart;
        public Image TraderBubbleArrow;
        public Image TraderBubble;
        public Text TraderDialogText;

        public GameObject ForcastContainer;
        public Text ForcastTargetPriceText;
        public Image ForcastTargetPriceCurrencyIcon;
        public Text ForcastTargetTimeText;
        public Text ForcastAccuracyText;
        public RawImage TraderSprite;

        public GameObject ResultContainer;
        public Text ResultTitleMessageText;
        public Text ResultBuyPriceText;
        public Image ResultBuyPriceCurrencyIcon;
        public Text ResultTargetHighLowText;
        public Text ResultTargetPriceText;
        public Image ResultTargetPriceCurrencyIcon;
        public Text ResultBonusTypeText;
        public Text ResultBonusText;
        public Image ResultBonusCurrencyIcon;
        public GameObject BonusContainer;
        public Button RecoverButton;
        public Text RecoverGemText;
        public GameObject RecoverContainer;
        public GameObject OkayContainer;
        public Text InvestText;
        public Text BonusText;
        public Image BonusCurrencyIcon;
        public Text NowText;
        public Text NowTitleText;
        public Text BonusTitleText;

        /// <summary>
        /// Gem cost of recovering a lost trade, read from the company in UpdateIndexResultChart and
        /// spent in OnRecoverButtonClick.
        /// </summary>
        private int _recoverGemAmount;
        private long _investedAmount;
        /// <summary>
        /// Coins shown as the current value: the claim total on a win and 0 on a loss, which turns
        /// NowText red.
        /// </summary>
        private long _totalClaimCoin;
        private long _bonusAmount;
        /// <summary>
        /// Bonus fraction such as 0.15, shown in the bonus title as a whole percent only for coin
        /// bonuses.
        /// </summary>
        private float _bonusPercent;

        /// <summary>
        /// PlayerPrefs keys for the running counts of all shown results and of won results; they
        /// persist across sessions.
        /// </summary>
        private const string IndexResultCountKey = "IndexResultCountKey";
        private const string IndexWinResultCountKey = "IndexWinResultCountKey";
        /// <summary>
        /// The win rate is reported once, on the result where the stored total equals exactly this
        /// count.
        /// </summary>
        private const int SubmitWinRateCount = 10;

        public void Init(UserTraderInvestment userTraderInvestment)
        {
            Mode = PanelMode.Forcast;
            UserIndexChart = UserService.GetUserIndexChart(0);
            UserTrader = UserService.GetUserTraderBySpot(userTraderInvestment.Spot);
            UserTraderInvestment = userTraderInvestment;

            // Only the forecast section is visible in this mode; the result section stays hidden.
            ForcastContainer.gameObject.SetActive(true);
            ResultContainer.gameObject.SetActive(false);

            UpdateTraderDialog(UserTrader);
            UpdateForcastChart();

            RecoverContainer.gameObject.SetActive(false);
            OkayContainer.gameObject.SetActive(true);

            // The trader bubble and sprite start hidden and are revealed only by
            // UpdateTraderSprite.
            TraderBubbleArrow.gameObject.SetActive(false);
            TraderBubble.gameObject.SetActive(false);
            TraderSprite.gameObject.SetActive(false);

            // If the forecast tutorial exists and is not finished, it is started and the trader is
            // shown only after its ActionType changes. The subscription is disposed in Close. With
            // no such tutorial, or one already finished, the trader appears at once.
            var spookyForcastDialog = UserService.GetUserTutorial("SpookyIndexTraderForcastDialog");
            if (spookyForcastDialog != null && spookyForcastDialog.ActionType != "Finished")
            {
                UserService.CheckStartTutorial("SpookyIndexTraderForcastDialog");
                AddDisposable(PropertyWeakSubscription.Subscribe(spookyForcastDialog, () => spookyForcastDialog.ActionType, UpdateTraderSprite));
            }
            else
            {
                UpdateTraderSprite();
            }

            UpdateTranslateText();
        }

        public virtual void Init(UserIndexCompany userIndexCompany)
        {
            Mode = PanelMode.Result;
            UserIndexChart = UserService.GetUserIndexChart(0);
            UserIndexCompany = userIndexCompany;

            ForcastContainer.gameObject.SetActive(false);
            ResultContainer.gameObject.SetActive(true);

            TraderBubbleArrow.gameObject.SetActive(false);
            TraderBubble.gameObject.SetActive(false);
            TraderSprite.gameObject.SetActive(false);

            // Reset so that a loss, or a lot type that matches no branch, shows a zero bonus.
            _bonusPercent = 0f;
            _bonusAmount = 0;
            // The bonus must be set before UpdateIndexResultChart, which writes _bonusAmount and
            // _bonusPercent into the texts.
            if (UserIndexCompany.IsWin)
            {
                if (userIndexCompany.CurrentIndexRecommendation.BonusCurrencyType == "Coin")
                {
                    _bonusAmount = UserService.GetCoinBonusAmount(UserIndexCompany);
                }
                else
                {
                    // For non-coin bonuses the amount is chosen in priority order: a positive
                    // WinBonus first, then the High bonus, then the Low bonus. The float result is
                    // cut to an int.
                    if (userIndexCompany.CurrentIndexRecommendation.WinBonus > 0f)
                    {
                        _bonusAmount = (int) UserService.GetWinBonus(userIndexCompany);
                    }
                    else if (userIndexCompany.OwnedLotType == "High")
                    {
                        _bonusAmount = (int) UserService.GetHighBonus(userIndexCompany);
                    }
                    else if (userIndexCompany.OwnedLotType == "Low")
                    {
                        _bonusAmount = (int) UserService.GetLowBonus(userIndexCompany);
                    }
                }

                // The percent follows the same priority as the amount, whatever the currency.
                if (UserIndexCompany.CurrentIndexRecommendation.WinBonus > 0f)
                {
                    _bonusPercent = UserService.GetWinBonus(UserIndexCompany);
                }
                else if (UserIndexCompany.OwnedLotType == "High")
                {
                    _bonusPercent = UserService.GetHighBonus(UserIndexCompany);
                }
                else if (UserIndexCompany.OwnedLotType == "Low")
                {
                    _bonusPercent = UserService.GetLowBonus(UserIndexCompany);
                }
            }
            UpdateIndexResultChart();
            UpdateTranslateText();

            // Counters start at 0 when the key is missing, and the total grows on every result,
            // won or lost.
            int indexResultCount = PlayerPrefs.HasKey(IndexResultCountKey)? PlayerPrefs.GetInt(IndexResultCountKey) : 0;
            indexResultCount ++;
            PlayerPrefs.SetInt(IndexResultCountKey, indexResultCount);
            if (UserIndexCompany.IsWin)
            {
                int indexWinResultCount = PlayerPrefs.HasKey(IndexWinResultCountKey)? PlayerPrefs.GetInt(IndexWinResultCountKey) : 0;
                indexWinResultCount ++;
                PlayerPrefs.SetInt(IndexWinResultCountKey, indexWinResultCount);

                TapjoyManager.TrackEvent("index_trade_success");
            }
            else
            {
                TapjoyManager.TrackEvent("index_trade_fail");
            }
            // Integer math: 7 stored wins at the 10th result gives 7 * 100 / 10 = 70. Later
            // results never match the count again, so the rate is sent only once.
            if (indexResultCount == SubmitWinRateCount)
            {
                int winRate = (PlayerPrefs.HasKey(IndexWinResultCountKey)? PlayerPrefs.GetInt(IndexWinResultCountKey) : 0) * 100 / indexResultCount;
                TapjoyManager.TrackEventDetail(null, "index_trading_success_rate", winRate.ToString());
            }

            // Claimed last, after the panel and counters have read the company's result fields.
            UserService.ClaimIndexCompanyOfferResult(UserIndexCompany);
        }

        /// <summary>
        /// Fills every result text and redraws the chart from the trade's price history. Both
        /// Init(UserIndexCompany) and this method depend on _bonusAmount and _bonusPercent already
        /// being set.
        /// </summary>
        private void UpdateIndexResultChart()
        {
            bool isHigh = UserIndexCompany.OwnedLotType == "High";

            ResultBonusTypeText.text = UserService.GetTranslatedNewMessage(isHigh ? "UI_IndexChart_HighBonus" : "UI_IndexChart_LowBonus");
            ResultTargetHighLowText.text = UserService.GetTranslatedNewMessage(isHigh ? "UI_IndexChart_TargetHigher" : "UI_IndexChart_TargetLower");
            ResultBonusCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(UserIndexCompany.CurrentIndexRecommendation.BonusCurrencyType));

            ResultBuyPriceText.text = UserIndexCompany.CurrentIndexRecommendation.IndexTradingPrice.ToString();
            
            ResultTargetPriceText.text = UserIndexCompany.CurrentIndexRecommendation.TargetIndexPrice.ToString();

            BonusCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(UserIndexCompany.CurrentIndexRecommendation.BonusCurrencyType));

            _investedAmount = UserService.GetInvestedAmount(UserIndexCompany);
            _recoverGemAmount = UserIndexCompany.IndexCompany.RecoverGem;
            RecoverGemText.text = _recoverGemAmount.ToString();
            string bonusText = "UI_IndexChart_Bonus";
            
            var startPrice = UserIndexCompany.CurrentIndexRecommendation.IndexTradingPrice;
            var endPrice = UserIndexCompany.ResultIndexPrice;
            int changeRateInt = 0;
            bool isWin = UserIndexCompany.IsWin;
            // A coin bonus of 0.15 gives the translated title followed by " (15%)"; other
            // currencies get the title alone.
            BonusTitleText.text = $"{UserService.GetTranslatedNewMessage(bonusText)}{(UserIndexCompany.CurrentIndexRecommendation.BonusCurrencyType == "Coin" ? $" ({(int)(_bonusPercent * 100f)}%)" : string.Empty)}";
            if (isWin)
            {
                // On a win, claim and profit come from the service. The change rate is the
                // absolute percent move, cut to an int: 1000 to 1100 gives 10.
                _totalClaimCoin = UserService.GetTotalClaimCoin(UserIndexCompany);

                ResultBonusText.text = Converters.ShortenNumberText(_bonusAmount);
                var claimAmount = UserService.GetTotalClaimCoin(UserIndexCompany);
                ResultTitleMessageText.text = $"{UserService.GetTranslatedNewMessage("UI_IndexChart_Profit")} <color=lime>{Converters.ShortenNumberText(UserService.GetCoinProfit(UserIndexCompany))}</color>";
                SoundManager.Play("sfx_trader_sell_profit");
                RecoverContainer.gameObject.SetActive(false);
                OkayContainer.gameObject.SetActive(true);

                EffectManager.MassiveCoinEffect(null);
                changeRateInt = (int) Mathf.Abs((float) (endPrice - startPrice) / (float) startPrice * 100);
            }
            else
            {
                // On a loss nothing is claimed and the title shows the invested amount as lost.
                // The recover option replaces the okay button.
                _totalClaimCoin = 0;
                long investment = UserService.GetInvestedAmount(UserIndexCompany);
                ResultTitleMessageText.text = $"{UserService.GetTranslatedNewMessage("UI_IndexChart_YouLost")} <color=red>{Converters.ShortenNumberText(investment)}</color>";
                ResultBonusText.text = "0";
                SoundManager.Play("sfx_trader_sell_lost");
                RecoverContainer.gameObject.SetActive(true);
                OkayContainer.gameObject.SetActive(false);
            }

            if (UserIndexCompany != null && UserIndexCompany.CurrentIndexRecommendation != null)
            {
                // The points run as follows: the buy price, the first TargetPriceRefreshCount - 1
                // recorded prices, then the result price. A refresh count of 3 gives 4 points, and
                // a count of 0 or 1 gives just buy and result.
                var recordPrices = new List<long>();
                recordPrices.Add(UserIndexCompany.CurrentIndexRecommendation.IndexTradingPrice);

                for (int i = 0; i < UserIndexCompany.CurrentIndexRecommendation.TargetPriceRefreshCount - 1; ++i)
                {
                    recordPrices.Add(UserIndexCompany.GetRecordedIndexPrice(i));
                }

                recordPrices.Add(UserIndexCompany.ResultIndexPrice);

                IndexChart.Init(recordPrices.Count, UserService.IndexChartMax, UserService.IndexChartMin, 1000f);
                IndexChart.YellowLineMessage = UserService.GetTranslatedNewMessage("UI_IndexChart_CurrentIndex");
            
                // The change label is passed to the chart only on a win. Since the rate is an
                // absolute value, the "+" sign is fixed.
                var changeRateStr = $"{endPrice} (+{changeRateInt}%)";
                IndexChart.RefreshChart(recordPrices.ToArray(), 0, isWin ? "lime" : "red", isWin ? changeRateStr : null);

                IndexChart.GreenLineImage.gameObject.SetActive(true);
                // The green line marks the target price the trade had to cross; the yellow
                // current-index line is hidden for results.
                IndexChart.SetGreenLine(UserIndexCompany.CurrentIndexRecommendation.TargetIndexPrice);
                IndexChart.YellowLineContainer.gameObject.SetActive(false);

                IndexChart.SetShade(UserIndexCompany.OwnedLotType);
            }
            else
            {
                Debug.LogError($"Failed to display index trade result, Params: UserIndexCompany: {UserIndexCompany}, CurrentIndexRecommendation: {UserIndexCompany?.CurrentIndexRecommendation}");
            }

            // Invested, current and bonus figures are written after both branches so they reflect
            // the values set above.
            InvestText.text = Converters.ShortenNumberText(_investedAmount);
            NowText.text = string.Format("<color={1}>{0}</color>", Converters.ShortenNumberText(_totalClaimCoin), _totalClaimCoin <= 0? "red" : "green");
            NowTitleText.text = $"{UserService.GetTranslatedNewMessage("UI_IndexChart_Now")}{(isWin? $"<color=lime> (+{changeRateInt}%)</color>" : string.Empty)}";
            BonusText.text = Converters.ShortenNumberText(_bonusAmount);
        }

        /// <summary>
        /// A forecast is drawn only for a trader whose skill has id 237; any other trader just logs
        /// an error. The skill amount sets how many future points are shown, and the trader's
        /// BaseAccuracy sets the chance that they are the real ones.
        /// </summary>
        public void UpdateForcastChart()
        {
            if (UserTrader != null && UserTrader.TraderSkill != null && UserTrader.TraderSkill.SkillId == 237)
            {
                float accuracy = UserTrader.Trader.BaseAccuracy;
                int count = (int)UserTrader.TraderSkill.Amount;
                // With a BaseAccuracy of 0.7, a uniform draw in 0..1 lands at or below 0.7 about
                // 70% of the time.
                bool isHit = UnityEngine.Random.Range(0.0f, 1f) <= accuracy;

                var indexPoints = new List<long>();
                // The last three past points plus the current one come before the forecast points.
                indexPoints.Add(UserIndexChart.ChartIndex7);
                indexPoints.Add(UserIndexChart.ChartIndex8);
                indexPoints.Add(UserIndexChart.ChartIndex9);
                indexPoints.Add(UserIndexChart.ChartIndexCurrent);

                long forcastPrice = 0;
                if (isHit)
                {
                    // On a hit, the chart's real upcoming points are shown, which relies on
                    // NextChartIndexPoints holding at least count entries. The forecast price is
                    // the last one added, and a count of 0 leaves it at 0.
                    for (int i = 0; i < count; ++i)
                    {
                        indexPoints.Add(UserIndexChart.NextChartIndexPoints[i]);
                        forcastPrice = UserIndexChart.NextChartIndexPoints[i];
                    }
                }
                else
                {
                    // On a miss, a throwaway chart is built with a random pattern that differs
                    // from the current one and whose type is not "Stable". Its points are
                    // generated as a believable wrong forecast.
                    var dummyChart = new UserIndexChart
                    {
                        CurrentPattern = UserService.IndexChartPatternToTypeDict.Keys.Where(x => x != UserIndexChart.CurrentPattern && UserService.IndexChartPatternToTypeDict[x] != "Stable").OrderBy(x => UnityEngine.Random.value).First(),
                        RemainPatternCount = 10,
                    };

                    var prevPoint = UserIndexChart.ChartIndexCurrent;
                    for (int i = 0; i < count; ++i)
                    {
                        var nextPoint = UserService.GenerateNextIndextPoint(prevPoint, dummyChart);
                        indexPoints.Add(nextPoint);

                        forcastPrice = nextPoint;
                    }
                }

                IndexChart.Init(indexPoints.Count, UserService.IndexChartMax, UserService.IndexChartMin, 1000f);
                IndexChart.YellowLineMessage = UserService.GetTranslatedNewMessage("UI_IndexChart_CurrentIndex");

                IndexChart.RefreshChart(indexPoints.ToArray(), count, "white", null);

                IndexChart.GreenLineImage.gameObject.SetActive(false);
                IndexChart.SetShade(null);
                IndexChart.YellowLineContainer.SetActive(true);

                ForcastTargetPriceText.text = forcastPrice.ToString();
                // The target time is the chart refresh interval times the number of forecast
                // points.
                ForcastTargetTimeText.text = Converters.UnitTimerText(UserService.GeneralConfig.IndexChartRefreshInterval * count, true, 1);
                // The displayed accuracy is the trader's BaseAccuracy as a whole percent, for
                // example 0.75 shows 75%.
                ForcastAccuracyText.text = $"{(int)(UserTrader.Trader.BaseAccuracy * 100f)}%";
            }
            else
            {
                Debug.LogError($"Failed to generate index forcast. Parameters: Trader: {UserTrader}, TraderSkill: {UserTrader?.TraderSkill} TraderSkillId: {UserTrader?.TraderSkill?.SkillId}");
            }
        }

        public void UpdateTraderDialog(UserTrader userTrader)
        {
            var dialogKey = TraderDialogType.GetDialogKey(userTrader.TraderId, "Buy");
            TraderDialogText.text = UserService.GetTranslatedNewMessage(dialogKey);
        }

        /// <summary>
        /// Renders the trader facing the camera and shows the bubble and sprite only when a trader
        /// is set. It is also the callback for the tutorial subscription.
        /// </summary>
        public void UpdateTraderSprite()
        {
            if (UserTrader != null)
            {
                ViewManager.CharacterListView.ShowRenderTrader(UserTrader.TraderId, UserTrader.Trader.Body, "StandIdle", new Vector3(0f, 180f, 0f));
            }

            TraderBubbleArrow.gameObject.SetActive(UserTrader != null);
            TraderBubble.gameObject.SetActive(UserTrader != null);
            TraderSprite.gameObject.SetActive(UserTrader != null);
        }

        /// <summary>
        /// Closing a forecast counts as declining it, so the investment is rejected; closing a
        /// result has no extra effect.
        /// </summary>
        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close(true);
            if (Mode == PanelMode.Forcast)
            {
                UserService.RejectBuyTraderInvestment(UserTraderInvestment, true);
            }
        }

        /// <summary>
        /// Recovery needs enough gems; otherwise the gem store opens, preset with the gem cost.
        /// </summary>
        public void OnRecoverButtonClick()
        {
            if (Mode == PanelMode.Result)
            {
                if (UserService.CanSpendCurrency("Gem", _recoverGemAmount))
                {
                    SoundManager.PlayButtonGem();
                    UserService.RecoverIndexTrade(_investedAmount, _recoverGemAmount);
                    Close(true);
                }
                else
                {
                    ViewManager.CurrencyStorePanelView.Show(true);
                    ViewManager.CurrencyStorePanelView.Init("Gem", _recoverGemAmount);
                }
            }
            else
            {
                Debug.Log("something went wrong!");
            }
        }

        /// <summary>
        /// Disposes subscriptions such as the tutorial watcher before the base close runs, so no
        /// callback fires on a closed panel.
        /// </summary>
        public override void Close(bool transition = true)
        {
            ClearDisposables();
            base.Close(transition);
        }
    }
}
