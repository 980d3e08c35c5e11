/*
 * Shows one owned investment as a row: icon, type-coloured frame and banner, live price with
 * percent change against the buy price, refresh timer, share count and a sell-all button. Init
 * sets the static visuals and then calls Resubscribe, which attaches weak property subscriptions
 * for refresh time, current price and lot count and runs each handler once to fill the texts.
 * Price and lot changes also update the sell total and ask the investment menu panel to recompute
 * its total value. Tapping the row opens the detail panel in Sell mode, and GetChartData builds
 * chart points from stored price history plus the current price.
 */
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class PlayerInvestmentElementView : BaseView
    {
        public UserPlayerInvestment UserPlayerInvestment { get; set; }

        [SerializeField]
        public Image InvestmentIcon;
        [SerializeField]
        public Image InvestmentTypeBg;
        [SerializeField]
        public Image InvestmentTypeBar;
        [SerializeField]
        public Text InvestmentNameText;

        [SerializeField]
        public Text CurrentPriceText;
        [SerializeField]
        public Text PercentageText;
        [SerializeField]
        public Text RefreshTimeText;

        [SerializeField]
        public Text ShareCountText;
        [SerializeField]
        public Button SellButton;
        [SerializeField]
        public Text SellCostText;
        [SerializeField]
        public Image SellBackground;
        [SerializeField]
        public Text SellButtonText;
        [SerializeField]
        public Text SharesText;

        [SerializeField]
        public Image ImageCurrentCoinIcon;
        [SerializeField]
        public Image ImageSellCoinIcon;

        private Chart.ChartData _chartData;

        public void Init(UserPlayerInvestment userPlayerInvestment)
        {
            UserPlayerInvestment = userPlayerInvestment;

            InvestmentIcon.sprite = ViewManager.IconAtlas.GetSprite(UserPlayerInvestment.PlayerInvestment.Icon);
            // The investment type is lowercased and appended to the frame and banner sprite names,
            // so the type picks the colour of the row.
            InvestmentTypeBg.sprite = ViewManager.UIAtlas.GetSprite("button_frame_bg_" + UserPlayerInvestment.PlayerInvestment.InvestmentType.ToLower());
            InvestmentTypeBar.sprite = ViewManager.UIAtlas.GetSprite("panel_menu_box_banner_" + UserPlayerInvestment.PlayerInvestment.InvestmentType.ToLower());

            ImageCurrentCoinIcon.sprite = ImageSellCoinIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName(0));

            UpdateTranslateText();

            Resubscribe();
        }

        public void UpdateTranslateText()
        {
            UpdateTranslateFontSize();

            InvestmentNameText.text = UserService.GetTranslatedNewMessage(UserPlayerInvestment.PlayerInvestment.InvestmentName);
            SellButtonText.text = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_SellAll");
            SharesText.text = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_Shares");
        }

        public void Resubscribe()
        {

            // Each subscription goes to AddDisposable, and the three handlers run once right after
            // so the texts show values before any change.
            AddDisposable(PropertyWeakSubscription.Subscribe(UserPlayerInvestment, () => UserPlayerInvestment.RemainRefreshTime, OnRemainRefreshTimeChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserPlayerInvestment, () => UserPlayerInvestment.CurrentPrice, OnCurrentPriceChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserPlayerInvestment, () => UserPlayerInvestment.LotCount, OnLotCountChanged));

            OnRemainRefreshTimeChanged();
            OnCurrentPriceChanged();
            OnLotCountChanged();
        }

        public void OnRemainRefreshTimeChanged()
        {
            RefreshTimeText.text = UserPlayerInvestment.RemainRefreshTime.UnitTimerText();
        }

        public void OnCurrentPriceChanged()
        {
            // Change since purchase in percent: buy 200 and current 250 give +25 in green; current
            // 150 gives -25 in red. The int cast drops the fraction, so 12.7 shows as 12.
            var percent = ((UserPlayerInvestment.CurrentPrice - UserPlayerInvestment.BuyPrice) / UserPlayerInvestment.BuyPrice) * 100.0f;

            var percentStr = ((int)percent).ToString();
            // Prices under 1000 use FloatText to keep decimals; larger prices are cut to int and
            // shortened.
            var floatStr = UserPlayerInvestment.CurrentPrice < 1000.0f ? UserPlayerInvestment.CurrentPrice.FloatText() : ((int)UserPlayerInvestment.CurrentPrice).ShortenNumberText();
            CurrentPriceText.text = percent < 0.0f ? string.Format("<color=red>{0}</color>", floatStr) : string.Format("<color=green>{0}</color>", floatStr);
            PercentageText.text = percent < 0.0f ? string.Format("<color=red>({0:0.0}%)</color>", percentStr) : string.Format("<color=green>(+{0}%)</color>", percentStr);


            // The sell total is set from both the price and lot handlers so it follows either
            // change.
            SellCostText.text = UserPlayerInvestment.TotalSellPrice.ShortenNumberText();
            ViewManager.PlayerInvestmentMenuPanelView.RefreshTotalValue();
        }

        public void OnLotCountChanged()
        {
            // Shares are lots times shares per lot, for example 3 lots of 100 show 300.
            ShareCountText.text = (UserPlayerInvestment.LotCount * UserPlayerInvestment.PlayerInvestment.Lot).ShortenNumberText();
            SellCostText.text = UserPlayerInvestment.TotalSellPrice.ShortenNumberText();

            ViewManager.PlayerInvestmentMenuPanelView.RefreshTotalValue();
        }

        public void OnInvestmentButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            ViewManager.PlayerInvestmentPanelView.Show();
            ViewManager.PlayerInvestmentPanelView.Init(UserPlayerInvestment, PlayerInvestmentPanelView.InvestmentDetail.Sell);
        }

        public void OnSellButtonClick()
        {
            SoundManager.PlayButtonSell();
            EffectManager.MassiveCoinEffect(null);

            // Sells every lot held, not one lot.
            UserService.SellPlayerInvestment(UserPlayerInvestment, UserPlayerInvestment.LotCount);
        }

        /// <summary>
        /// Fills and returns the same _chartData field: price range and step from the investment,
        /// the four stored chart prices as points 1 to 4, and the current price as point 5. With no
        /// investment set, the field is returned unchanged.
        /// </summary>
        public Chart.ChartData GetChartData()
        {
            if (UserPlayerInvestment != null)
            {
                _chartData.max = UserPlayerInvestment.PlayerInvestment.MaxPrice;
                _chartData.min = UserPlayerInvestment.PlayerInvestment.MinPrice;
                _chartData.unit = UserPlayerInvestment.PlayerInvestment.ChangePriceUnit;

                _chartData.point1 = UserPlayerInvestment.ChartPrice1;
                _chartData.point2 = UserPlayerInvestment.ChartPrice2;
                _chartData.point3 = UserPlayerInvestment.ChartPrice3;
                _chartData.point4 = UserPlayerInvestment.ChartPrice4;
                _chartData.point5 = UserPlayerInvestment.CurrentPrice;
            }

            return _chartData;
        }
    }
}
