/*
 * Drives one row of the player investment list: icon, price, owned shares, and buy or unlock
 * buttons for a single UserPlayerInvestment. Init sets the static visuals and then calls
 * Resubscribe, which watches four properties and runs each handler once so the row starts filled
 * in. Price changes and translation updates both recompute the button state through
 * UpdateButtonBackground. Until the investment is unlocked, only the unlock button shows. Once it
 * is unlocked, a buy purchases as many lots as both the maximum and the coin balance allow.
 */
namespace IXNETEC.Views {
	using System;
	using UnityEngine;
	using UnityEngine.UI;
	using Melsatra;

	using IXNETEC.Business;

	public class BuyPlayerInvestmentElementView : BaseView {
		public UserPlayerInvestment UserPlayerInvestment {get;set;}
		public Image InvestmentIcon;
		public Image InvestmentTypeBg;
		public Image InvestmentTypeBar;

		public Text InvestmentNameText;
		public Text CurrentPriceText;
		public Text RefreshTimeText;
		public Text ShareCountText;

		public Button BuyButton;
		public Text BuyText;
		public Text BuyShareText;
		public Text BuyCostText;
		public Image BuyBackground;

		public GameObject MaxLotBlock;
		public GameObject AvailableContainer;

		public Button UnlockButton;
		public Text UnlockText;
		public Image UnlockCostIcon;
		public Text UnlockCostText;
		public Image UnlockBackground;

		public Text MaxLotText;
		public Text ShareText;

		public Image ImageBuyCoinIcon;
		public Image ImageCurrentBuyCoinIcon;

		/// <summary>
		/// Lots a buy would purchase, recomputed in UpdateButtonBackground and used there only for
		/// the cost label.
		/// </summary>
		private int _allowLotCount;
		
		private bool _canSpendBuy;
		private bool _canSpendUnlock;

		private Chart.ChartData _chartData;

		public void Init(UserPlayerInvestment userPlayerInvestment) {
			UserPlayerInvestment = userPlayerInvestment;

			InvestmentIcon.sprite = ViewManager.IconAtlas.GetSprite(UserPlayerInvestment.PlayerInvestment.Icon);
			InvestmentTypeBg.sprite = ViewManager.UIAtlas.GetSprite("button_frame_bg_" + UserPlayerInvestment.PlayerInvestment.InvestmentType.ToLower());
			InvestmentTypeBar.sprite = ViewManager.UIAtlas.GetSprite("panel_menu_box_banner_" + UserPlayerInvestment.PlayerInvestment.InvestmentType.ToLower());
			
			// All three currency icons take their sprite from the unlock currency type.
			ImageBuyCoinIcon.sprite = ImageCurrentBuyCoinIcon.sprite =
			UnlockCostIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(UserPlayerInvestment.PlayerInvestment.UnlockCurrencyType));
			UnlockCostText.text = Converters.ShortenNumberText(UserPlayerInvestment.PlayerInvestment.UnlockCurrencyAmount);

			Resubscribe();

			UpdateTranslateText();
		}

		public void UpdateTranslateText() {
			UpdateTranslateFontSize();
			MaxLotText.text = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_MaxLotCount");
			ShareText.text = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_Shares");
			
			InvestmentNameText.text = UserService.GetTranslatedNewMessage(UserPlayerInvestment.PlayerInvestment.InvestmentName);
			BuyShareText.text = UserPlayerInvestment.PlayerInvestment.Lot.ToString() + " " + UserService.GetTranslatedNewMessage("UI_PlayerInvestment_Shares");

			UpdateButtonBackground();
		}

		/// <summary>
		/// Each subscription is registered with AddDisposable so it can be released with the view.
		/// The four handler calls afterwards give the row its first values without waiting for a
		/// property change.
		/// </summary>
		public void Resubscribe() {
			AddDisposable(
				PropertyWeakSubscription.Subscribe(
					UserPlayerInvestment, () => UserPlayerInvestment.RemainRefreshTime, OnRemainRefreshTimeChanged));
			AddDisposable(
				PropertyWeakSubscription.Subscribe(
					UserPlayerInvestment, () => UserPlayerInvestment.CurrentPrice, OnCurrentPriceChanged));
			AddDisposable(
				PropertyWeakSubscription.Subscribe(
					UserPlayerInvestment, () => UserPlayerInvestment.LotCount, OnLotCountChanged));
			AddDisposable(
				PropertyWeakSubscription.Subscribe(
					UserPlayerInvestment, () => UserPlayerInvestment.Unlocked, OnUnlockedChanged));

			OnRemainRefreshTimeChanged();
			OnCurrentPriceChanged();
			OnLotCountChanged();
			OnUnlockedChanged();
		}

		public void OnRemainRefreshTimeChanged() {
            RefreshTimeText.text = Converters.UnitTimerText(UserPlayerInvestment.RemainRefreshTime, false, 1);
		}

		public void OnCurrentPriceChanged() {
			// Prices below 1000 keep their fraction, as with 12.5. From 1000 up, the price is
			// truncated to int before shortening, so 2500.7 is shown from 2500.
			CurrentPriceText.text = UserPlayerInvestment.CurrentPrice < 1000 ?
                Converters.FloatText(UserPlayerInvestment.CurrentPrice) :
                Converters.ShortenNumberText((int)UserPlayerInvestment.CurrentPrice);

			UpdateButtonBackground();
		}

		public void OnLotCountChanged() {
            // Shares are lots times lot size: 3 lots of 10 show 30. The max-lot marker appears
            // only when the count equals the maximum exactly.
            ShareCountText.text = Converters.ShortenNumberText(UserPlayerInvestment.LotCount * UserPlayerInvestment.PlayerInvestment.Lot);
			MaxLotBlock.gameObject.SetActive(UserPlayerInvestment.LotCount == UserService.GetMaxLot(UserPlayerInvestment.PlayerInvestment));
		}

		public void OnUnlockedChanged() {
			AvailableContainer.SetActive(UserPlayerInvestment.Unlocked);
			UnlockButton.gameObject.SetActive(!UserPlayerInvestment.Unlocked);
			BuyButton.gameObject.SetActive(UserPlayerInvestment.Unlocked);
			InvestmentIcon.color = !UserPlayerInvestment.Unlocked ? new Color(.5f, .5f, .5f) : Color.white;
		}

		public void UpdateButtonBackground() {
			// The buy flag needs just one lot to be affordable. With lot size 10 at price 12, that
			// is 120 coins.
			_canSpendBuy = UserService.CanSpendCurrency("Coin", (long)(UserPlayerInvestment.CurrentPrice * UserPlayerInvestment.PlayerInvestment.Lot));
			if (_canSpendBuy) {
				// Lots to buy are capped by both room left under the max and what coins cover.
				// Example: max 10, owned 7, 500 coins, lot 10 at price 12 gives min(3, 500 / 120 =
				// 4) = 3. Coins are divided by the exact lot cost and the quotient is truncated.
				_allowLotCount = (int)Math.Min((long)(UserService.GetMaxLot(UserPlayerInvestment.PlayerInvestment) - UserPlayerInvestment.LotCount),
					(long)(UserService.GetCurrentCoin() / ((double)UserPlayerInvestment.PlayerInvestment.Lot * UserPlayerInvestment.CurrentPrice)));
				// Shows the total for every lot a buy would take: 3 lots of 10 at price 12 gives
				// 360. If LotCount already equals the maximum, the allowance is 0 and the label
				// shows 0.
				BuyCostText.text = Converters.ShortenNumberText((long)(_allowLotCount * UserPlayerInvestment.PlayerInvestment.Lot * UserPlayerInvestment.CurrentPrice));
			} else {
				// When even one lot is unaffordable, the label shows the price of a single lot.
				BuyCostText.text = Converters.ShortenNumberText((long)(UserPlayerInvestment.PlayerInvestment.Lot * UserPlayerInvestment.CurrentPrice));
			}
			
			string buyMaxStr = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_BuyMax");
			BuyText.text = !_canSpendBuy ? "<color=#666666>" + buyMaxStr + "</color>" : buyMaxStr;
			BuyBackground.sprite = !_canSpendBuy ? ViewManager.UIAtlas.GetSprite("button_menu_grey") : ViewManager.UIAtlas.GetSprite("button_menu_blue");
			BuyButton.enabled = _canSpendBuy;

			// Reset first so the flag is only true for a locked investment whose unlock cost can
			// be paid.
			_canSpendUnlock = false;
			if (!UserPlayerInvestment.Unlocked) {
				_canSpendUnlock = UserService.CanSpendCurrency(UserPlayerInvestment.PlayerInvestment.UnlockCurrencyType, UserPlayerInvestment.PlayerInvestment.UnlockCurrencyAmount);
				string unlockStr = UserService.GetTranslatedNewMessage("UI_Common_Unlock");
				UnlockText.text = !_canSpendUnlock ? "<color=#666666>" + unlockStr + "</color>" : unlockStr;
				UnlockBackground.sprite = !_canSpendUnlock ? ViewManager.UIAtlas.GetSprite("button_menu_grey") : ViewManager.UIAtlas.GetSprite("button_menu_blue");
				UnlockButton.enabled = _canSpendUnlock;
			}
		}

		public void OnInvestmentButtonClick() {
			// Locked rows ignore taps. Unlocked ones open the detail panel in buy mode, then
			// refresh the list's scroll rect and report the tutorial step.
			if (UserPlayerInvestment.Unlocked) {
				SoundManager.PlayButtonGeneral();
				UserService.CheckFinishTutorial("PlayerInvestmentDetail");
				ViewManager.PlayerInvestmentPanelView.Show();
				ViewManager.PlayerInvestmentPanelView.Init(UserPlayerInvestment, PlayerInvestmentPanelView.InvestmentDetail.Buy, false);
				ViewManager.BuyPlayerInvestmentPanelView.UpdateEnableScrollRect();
				TapjoyManager.TrackTutorialEventOnce("tutorial_step_046_tapcrackacola", 1);
			}
		}

		public void OnBuyButtonClick() {
			// Both the one-lot price and the lot cap are checked again here, so a click is refused
			// without relying on the button's enabled state.
			if (UserService.CanSpendCurrency("Coin", (long)(UserPlayerInvestment.PlayerInvestment.Lot * UserPlayerInvestment.CurrentPrice)) &&
			UserPlayerInvestment.LotCount < UserService.GetMaxLot(UserPlayerInvestment.PlayerInvestment)) {
				SoundManager.PlayButtonBuy();
				// Same allowance as in UpdateButtonBackground, recomputed from current values.
				// With a maximum of 5 and 4 owned, at most 1 lot is bought whatever the balance.
				int allowLotCount = (int)Math.Min((long)(UserService.GetMaxLot(UserPlayerInvestment.PlayerInvestment) - UserPlayerInvestment.LotCount),
					(long)(UserService.GetCurrentCoin() / ((double)UserPlayerInvestment.PlayerInvestment.Lot * UserPlayerInvestment.CurrentPrice)));
				UserService.BuyPlayerInvestment(UserPlayerInvestment, allowLotCount);
			}			
		}

		public void OnUnlockButtonClick() {
			// Cost is checked again before unlocking, independent of whether the button is
			// enabled.
			if (UserService.CanSpendCurrency(UserPlayerInvestment.PlayerInvestment.UnlockCurrencyType, UserPlayerInvestment.PlayerInvestment.UnlockCurrencyAmount)) {
				SoundManager.PlayButtonBuy();
				UserService.UnlockPlayerInvestment(UserPlayerInvestment);
			}
		}

		/// <summary>
		/// Chart bounds come from the investment definition. Four stored prices plus the current
		/// price become points 1 to 5, so the last point always tracks the live price. With no
		/// investment set, the field is returned as it last stood.
		/// </summary>
		public Chart.ChartData GetChartData() {
			if (UserPlayerInvestment != null) {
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
