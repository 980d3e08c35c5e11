/*
 * Shows one player investment in a panel where the player can buy or sell it one lot at a time and
 * step to the previous or next investment. Init fills the static fields and subscribes to five
 * properties of the investment: refresh time, current price, buy price, lot count and news id. It
 * then calls each handler once and starts a coroutine that re-checks the buttons every 0.2
 * seconds. The subscriptions and the coroutine belong to the panel's base, so Prev and Next must
 * clear both before Init runs again for another investment. _investmentDetail decides which list
 * Prev and Next walk and whether they are shown at all.
 */
namespace IXNETEC.Views
{
    using IXNETEC.Business;
    using Melsatra;
    using System;
    using System.Collections;
    using System.Linq;
    using System.Linq.Expressions;
    using UnityEngine;
    using UnityEngine.UI;

    public class PlayerInvestmentPanelView : BasePanelView
    {
        public UnityEngine.UI.Text NameText;
        public UnityEngine.UI.Text DescriptionText;
        public UnityEngine.UI.Text RefreshPeriodText;
        public UnityEngine.UI.Image InvestmentTypeBar;
        public UnityEngine.UI.Image InvestmentTypeBg;
        public UnityEngine.UI.Image InvestmentIcon;
        public UnityEngine.UI.Text BuyPriceText;
        public UnityEngine.UI.Text ShareCountText;
        public UnityEngine.UI.Text CurrentPriceText;
        public UnityEngine.UI.Text SharePerLotText;
        public UnityEngine.UI.Text RefreshTimeText;
        public Chart Chart;
        public UnityEngine.UI.Button BuyButton;
        public UnityEngine.UI.Text BuyText;
        public UnityEngine.UI.Text BuyShareText;
        public UnityEngine.UI.Text BuyCostText;
        public UnityEngine.UI.Image BuyBackground;
        public UnityEngine.GameObject MaxLotBlock;
        public UnityEngine.UI.Button SellButton;
        public UnityEngine.UI.Text SellText;
        public UnityEngine.UI.Text SellShareText;
        public UnityEngine.UI.Text SellCostText;
        public UnityEngine.UI.Image SellBackground;
        public UnityEngine.UI.Button PrevButton;
        public UnityEngine.UI.Button NextButton;
        public UnityEngine.UI.Text NewsTitleText;
        public UnityEngine.UI.Text NewsText;
        public UnityEngine.RectTransform InvestmentContainer;
        public UnityEngine.GameObject NewsContainer;
        public UnityEngine.GameObject OpenNewsButton;
        public UnityEngine.UI.Image ImageDescCoinIcon;
        public UnityEngine.UI.Image ImageBuyCoinIcon;
        public UnityEngine.UI.Image ImageSellCoinIcon;
        /// <summary>
        /// Navigation mode given to Init. It is kept so Prev, Next, Buy and Sell can act on the
        /// same list. Because Sell is the enum's first member, the field reads Sell until Init
        /// runs.
        /// </summary>
        private InvestmentDetail _investmentDetail;
        /// <summary>
        /// Written only by UpdateButtonBackground to pick the buy button's look. OnBuyButtonClick
        /// works out the same condition again instead of reading this cached value.
        /// </summary>
        private bool _canSpendBuy;

        private IXNETEC.Business.UserPlayerInvestment UserPlayerInvestment { get; set; }

        /// <summary>
        /// Can run again on the same instance, because Prev and Next call it for the neighbouring
        /// investment after stopping coroutines and clearing subscriptions. Each call adds five
        /// subscriptions and one coroutine.
        /// </summary>
        public void Init(IXNETEC.Business.UserPlayerInvestment userPlayerInvestment, InvestmentDetail investmentDetail = InvestmentDetail.Buy, bool openNews = false)
        {
            this._investmentDetail = investmentDetail;
            this.UserPlayerInvestment = userPlayerInvestment;
            this.InvestmentIcon.sprite = ViewManager.IconAtlas.GetSprite(this.UserPlayerInvestment.PlayerInvestment.Icon);
            // Frame and banner sprites come from the lowercased investment type, so a type of
            // "Bond" picks "button_frame_bg_bond" and "panel_banner_bond".
            this.InvestmentTypeBg.sprite = ViewManager.UIAtlas.GetSprite("button_frame_bg_" + this.UserPlayerInvestment.PlayerInvestment.InvestmentType.ToLower());
            this.InvestmentTypeBar.sprite = ViewManager.UIAtlas.GetSprite("panel_banner_" + this.UserPlayerInvestment.PlayerInvestment.InvestmentType.ToLower());
            // One coin sprite, from coin icon index 0, is shared by the description, buy and sell
            // price rows.
            UnityEngine.Sprite coinSprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName(0));
            this.ImageSellCoinIcon.sprite = coinSprite;
            this.ImageBuyCoinIcon.sprite = coinSprite;
            this.ImageDescCoinIcon.sprite = coinSprite;
            this.SharePerLotText.text = this.UserPlayerInvestment.PlayerInvestment.Lot.ToString();
            // Shows the full refresh period at first. OnRemainRefreshTimeChanged overwrites it a
            // few lines below with the time remaining.
            this.RefreshTimeText.text = Converters.UnitTimerText(this.UserPlayerInvestment.PlayerInvestment.InvestmentRefreshTime, false, 1);
            // When news exists, the container's left edge moves in by 10 units to make room for
            // the open-news button. With no news it sits at 0. OnNewsIdChanged repeats this layout
            // when the news changes.
            this.InvestmentContainer.offsetMin = new Vector2((this.UserPlayerInvestment.News == null) ? 0f : 10f, 0f);
            this.OpenNewsButton.gameObject.SetActive(this.UserPlayerInvestment.News != null);
            this.NewsText.text = (this.UserPlayerInvestment.News == null) ? string.Empty : UserService.GetTranslatedNewMessage(this.UserPlayerInvestment.News.Description);
            this.ToggleNewsContainer(openNews);
            if (this._investmentDetail == InvestmentDetail.Buy)
            {
                // In Buy mode, navigation appears only when more than one unlocked investment
                // shares this investment's type. This one is counted too, so two unlocked
                // investments of the same type are enough.
                bool showNavigation = UserService.UserPlayerInvestmentList.Count<IXNETEC.Business.UserPlayerInvestment>(x => x.Unlocked && x.PlayerInvestment.InvestmentType == this.UserPlayerInvestment.PlayerInvestment.InvestmentType) > 1;
                this.PrevButton.gameObject.SetActive(showNavigation);
                this.NextButton.gameObject.SetActive(showNavigation);
            }
            else if (this._investmentDetail == InvestmentDetail.Sell)
            {
                // In Sell mode, Prev and Next walk the owned list, so they need at least two owned
                // investments.
                this.PrevButton.gameObject.SetActive(UserService.OwnedPlayerInvestmentList.Count > 1);
                this.NextButton.gameObject.SetActive(UserService.OwnedPlayerInvestmentList.Count > 1);
            }
            else
            {
                this.PrevButton.gameObject.SetActive(false);
                this.NextButton.gameObject.SetActive(false);
            }
            // AddDisposable hands each subscription to the base so ClearDisposables can drop it.
            // Each handler reads this.UserPlayerInvestment when it runs, not the instance captured
            // at subscribe time.
            base.AddDisposable(PropertyWeakSubscription.Subscribe<IXNETEC.Business.UserPlayerInvestment, int>(this.UserPlayerInvestment, () => this.UserPlayerInvestment.RemainRefreshTime, new Action(this.OnRemainRefreshTimeChanged)));
            base.AddDisposable(PropertyWeakSubscription.Subscribe<IXNETEC.Business.UserPlayerInvestment, float>(this.UserPlayerInvestment, () => this.UserPlayerInvestment.CurrentPrice, new Action(this.OnCurrentPriceChanged)));
            base.AddDisposable(PropertyWeakSubscription.Subscribe<IXNETEC.Business.UserPlayerInvestment, float>(this.UserPlayerInvestment, () => this.UserPlayerInvestment.BuyPrice, new Action(this.OnBuyPriceChanged)));
            base.AddDisposable(PropertyWeakSubscription.Subscribe<IXNETEC.Business.UserPlayerInvestment, int>(this.UserPlayerInvestment, () => this.UserPlayerInvestment.LotCount, new Action(this.OnLotCountChanged)));
            base.AddDisposable(PropertyWeakSubscription.Subscribe<IXNETEC.Business.UserPlayerInvestment, int>(this.UserPlayerInvestment, () => this.UserPlayerInvestment.NewsId, new Action(this.OnNewsIdChanged)));
            // Each handler runs once now, so every field is filled straight away instead of
            // waiting for a property change.
            this.OnRemainRefreshTimeChanged();
            // Passing false keeps the price-refresh sound from playing just because the panel
            // opened.
            this.OnCurrentPriceChanged(false);
            this.OnBuyPriceChanged();
            this.OnLotCountChanged();
            this.OnNewsIdChanged();
            this.InvokeCommitDatabase();
            // Begins the 0.2-second polling of the buy and sell buttons.
            base.StartCoroutine(this.UpdateInfo());
            this.UpdateTranslateText();
        }

        /// <summary>
        /// Re-applies every translated string. The investment fields are only filled once an
        /// investment with a definition is set. The news and button refreshes below run regardless
        /// and check for a null investment themselves.
        /// </summary>
        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            if ((this.UserPlayerInvestment != null) && (this.UserPlayerInvestment.PlayerInvestment != null))
            {
                this.NameText.text = UserService.GetTranslatedNewMessage(this.UserPlayerInvestment.PlayerInvestment.InvestmentName);
                this.DescriptionText.text = UserService.GetTranslatedNewMessage(this.UserPlayerInvestment.PlayerInvestment.InvestmentDescription);
                this.RefreshPeriodText.text = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_RefreshEvery") + " " + Converters.UnitTimerText(this.UserPlayerInvestment.PlayerInvestment.InvestmentRefreshTime, true, 1);
                string shareText = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_Shares");
                // The buy and sell captions show the same share count per lot, shortened, followed
                // by the translated word for shares.
                this.BuyShareText.text = Converters.ShortenNumberText(this.UserPlayerInvestment.PlayerInvestment.Lot) + " " + shareText;
                this.SellShareText.text = Converters.ShortenNumberText(this.UserPlayerInvestment.PlayerInvestment.Lot) + " " + shareText;
            }
            this.OnNewsIdChanged();
            this.UpdateButtonBackground();
        }

        /// <summary>
        /// The coin balance can change without touching any property this panel subscribes to.
        /// Polling every 0.2 seconds keeps the buy button's look in step with what the player can
        /// afford. The loop ends only through StopAllCoroutines or when the object is disabled.
        /// </summary>
        private IEnumerator UpdateInfo()
        {
            this.UpdateButtonBackground();
            while (true)
            {
                yield return new WaitForSeconds(0.2f);
                this.UpdateButtonBackground();
            }
        }

        public void OnRemainRefreshTimeChanged()
        {
            this.RefreshTimeText.text = Converters.UnitTimerText(this.UserPlayerInvestment.RemainRefreshTime, true, 1);
        }

        /// <summary>
        /// The subscription handler calls this overload, so live price changes play the refresh
        /// sound.
        /// </summary>
        public void OnCurrentPriceChanged()
        {
            this.OnCurrentPriceChanged(true);
        }

        public void OnCurrentPriceChanged(bool playSound)
        {
            if (playSound)
            {
                SoundManager.Play("sfx_stock_refresh");
            }
            // Prices under 1000 keep their fraction through FloatText. Larger ones are truncated
            // to int before shortening, so 2500.7 is shortened from 2500.
            this.CurrentPriceText.text = (this.UserPlayerInvestment.CurrentPrice < 1000f) ? Converters.FloatText(this.UserPlayerInvestment.CurrentPrice) : Converters.ShortenNumberText((int) this.UserPlayerInvestment.CurrentPrice);
            // Cost of one lot is the lot size times the current price, truncated to long. With Lot
            // 100 and price 12.5 both captions show 1250.
            string lotCostText = Converters.ShortenNumberText((long) (this.UserPlayerInvestment.PlayerInvestment.Lot * this.UserPlayerInvestment.CurrentPrice));
            this.SellCostText.text = lotCostText;
            this.BuyCostText.text = lotCostText;
            // The chart gets the investment's price bounds and step, four stored chart prices and
            // the current price. It is redrawn on every price change.
            this.Chart.RefreshChart(this.UserPlayerInvestment.PlayerInvestment.MaxPrice, this.UserPlayerInvestment.PlayerInvestment.MinPrice, this.UserPlayerInvestment.PlayerInvestment.ChangePriceUnit, this.UserPlayerInvestment.ChartPrice1, this.UserPlayerInvestment.ChartPrice2, this.UserPlayerInvestment.ChartPrice3, this.UserPlayerInvestment.ChartPrice4, this.UserPlayerInvestment.CurrentPrice);
            // A price change alters the cost of a lot, so affordability is checked again here.
            this.UpdateButtonBackground();
        }

        public void OnBuyPriceChanged()
        {
            this.UpdateBuyPriceText();
        }

        public void OnLotCountChanged()
        {
            // Owned shares are lots times shares per lot, so 3 lots of 100 show 300.
            this.ShareCountText.text = Converters.ShortenNumberText(this.UserPlayerInvestment.LotCount * this.UserPlayerInvestment.PlayerInvestment.Lot);
            // The max-lot marker shows only when the owned lots exactly equal the limit from
            // GetMaxLot.
            this.MaxLotBlock.SetActive(this.UserPlayerInvestment.LotCount == UserService.GetMaxLot(this.UserPlayerInvestment.PlayerInvestment));
            this.UpdateButtonBackground();
            // The buy price shows "---" at zero lots, so it must be redrawn whenever the lot count
            // crosses zero.
            this.UpdateBuyPriceText();
        }

        /// <summary>
        /// Also called from UpdateTranslateText, which may run before an investment is set. For
        /// that reason every use of the investment here is guarded.
        /// </summary>
        public void OnNewsIdChanged()
        {
            string latestNewsTitle = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_LatestNews");
            // A missing News object marks the latest news as expired, giving a title of the form
            // "<latest news> (<expired>)". With no investment at all, the plain title is used.
            if ((this.UserPlayerInvestment != null) && (this.UserPlayerInvestment.News == null))
            {
                string expiredLabel = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_Expired");
                this.NewsTitleText.text = string.Format("{0} ({1})", latestNewsTitle, expiredLabel);
            }
            else
            {
                this.NewsTitleText.text = latestNewsTitle;
            }
            if (this.UserPlayerInvestment != null)
            {
                this.InvestmentContainer.offsetMin = new Vector2((this.UserPlayerInvestment.News == null) ? 0f : 10f, 0f);
                this.OpenNewsButton.gameObject.SetActive(this.UserPlayerInvestment.News != null);
                this.NewsText.text = (this.UserPlayerInvestment.News == null) ? string.Empty : UserService.GetTranslatedNewMessage(this.UserPlayerInvestment.News.Description);
            }
        }

        /// <summary>
        /// Shows the average buy price only while lots are owned. It uses the same under-1000
        /// formatting rule as the current price.
        /// </summary>
        private void UpdateBuyPriceText()
        {
            this.BuyPriceText.text = (this.UserPlayerInvestment.LotCount != 0) ? ((this.UserPlayerInvestment.BuyPrice < 1000f) ? Converters.FloatText(this.UserPlayerInvestment.BuyPrice) : Converters.ShortenNumberText((int) this.UserPlayerInvestment.BuyPrice)) : "---";
        }

        /// <summary>
        /// Sell looks active only with at least one lot. Buy looks active only when the player can
        /// afford one lot in coins and holds fewer lots than the limit. Only sprites and label
        /// colours change; the buttons' interactable state is not touched here.
        /// </summary>
        public void UpdateButtonBackground()
        {
            if (this.UserPlayerInvestment != null)
            {
                this.SellBackground.sprite = (this.UserPlayerInvestment.LotCount <= 0) ? ViewManager.UIAtlas.GetSprite("button_menu_grey") : ViewManager.UIAtlas.GetSprite("button_menu_orange");
                string sellLabel = UserService.GetTranslatedNewMessage("UI_Btn_SmallSell");
                this.SellText.text = (this.UserPlayerInvestment.LotCount <= 0) ? ("<color=#666666>" + sellLabel + "</color>") : sellLabel;
                // For example, with price 12.5 and Lot 100, buy needs 1250 coins available and
                // LotCount below GetMaxLot.
                this._canSpendBuy = UserService.CanSpendCurrency("Coin", (long) (this.UserPlayerInvestment.CurrentPrice * this.UserPlayerInvestment.PlayerInvestment.Lot)) && (this.UserPlayerInvestment.LotCount < UserService.GetMaxLot(this.UserPlayerInvestment.PlayerInvestment));
                this.BuyBackground.sprite = !this._canSpendBuy ? ViewManager.UIAtlas.GetSprite("button_menu_grey") : ViewManager.UIAtlas.GetSprite("button_menu_blue");
                string buyLabel = UserService.GetTranslatedNewMessage("UI_Btn_SmallBuy");
                this.BuyText.text = !this._canSpendBuy ? ("<color=#666666>" + buyLabel + "</color>") : buyLabel;
            }
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            base.Close(true);
            // These tutorial events swap their 1 and 0 arguments relative to OnBuyButtonClick.
            this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_047_tapx", 1);
            this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_047_tapbuy", 0);
        }

        public void OnPrevButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Init adds its subscriptions and coroutine again, so the old ones must go first.
            // Otherwise the handlers and polling loops would pile up with each step.
            base.StopAllCoroutines();
            base.ClearDisposables();
            if (this._investmentDetail == InvestmentDetail.Buy)
            {
                this.Init(UserService.GetPrevUserPlayerInvestment(this.UserPlayerInvestment), this._investmentDetail, false);
            }
            else if (this._investmentDetail == InvestmentDetail.Sell)
            {
                this.Init(UserService.GetPrevOwnedPlayerInvestment(this.UserPlayerInvestment), this._investmentDetail, false);
            }
        }

        public void OnNextButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            base.StopAllCoroutines();
            base.ClearDisposables();
            if (this._investmentDetail == InvestmentDetail.Buy)
            {
                this.Init(UserService.GetNextUserPlayerInvestment(this.UserPlayerInvestment), this._investmentDetail, false);
            }
            else if (this._investmentDetail == InvestmentDetail.Sell)
            {
                this.Init(UserService.GetNextOwnedPlayerInvestment(this.UserPlayerInvestment), this._investmentDetail, false);
            }
        }

        public void OnBuyButtonClick()
        {
            // The greyed look does not block clicks, so the affordability and lot-limit check is
            // made again here before buying one lot.
            if (UserService.CanSpendCurrency("Coin", (long) (this.UserPlayerInvestment.CurrentPrice * this.UserPlayerInvestment.PlayerInvestment.Lot)) && (this.UserPlayerInvestment.LotCount < UserService.GetMaxLot(this.UserPlayerInvestment.PlayerInvestment)))
            {
                SoundManager.PlayButtonBuy();
                UserService.BuyPlayerInvestment(this.UserPlayerInvestment, 1);
                // After a buy in Sell mode the owned list may have grown, so the navigation
                // visibility is worked out again.
                if ((this.UserPlayerInvestment.LotCount > 0) && (this._investmentDetail == InvestmentDetail.Sell))
                {
                    this.PrevButton.gameObject.SetActive(UserService.OwnedPlayerInvestmentList.Count > 1);
                    this.NextButton.gameObject.SetActive(UserService.OwnedPlayerInvestmentList.Count > 1);
                }
                this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_047_tapbuy", 1);
                this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_047_tapx", 0);
            }
        }

        public void OnSellButtonClick()
        {
            // Selling needs at least one lot, and exactly one lot is sold per click.
            if (this.UserPlayerInvestment.LotCount > 0)
            {
                SoundManager.PlayButtonSell();
                UserService.SellPlayerInvestment(this.UserPlayerInvestment, 1);
                // In Sell mode, selling the last lot hides Prev and Next no matter how many other
                // investments are owned.
                if ((this.UserPlayerInvestment.LotCount == 0) && (this._investmentDetail == InvestmentDetail.Sell))
                {
                    this.PrevButton.gameObject.SetActive(false);
                    this.NextButton.gameObject.SetActive(false);
                }
            }
        }

        public void OnOpenNewsButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            this.ToggleNewsContainer(true);
        }

        public void OnCloseNewsButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            this.ToggleNewsContainer(false);
        }

        public void ToggleNewsContainer(bool show)
        {
            this.NewsContainer.gameObject.SetActive(show);
        }

        /// <summary>
        /// Sell is 0, so it is the default value of this enum. Init, however, defaults its
        /// parameter to Buy.
        /// </summary>
        public enum InvestmentDetail
        {
            Sell,
            Buy,
            None
        }
    }
}
