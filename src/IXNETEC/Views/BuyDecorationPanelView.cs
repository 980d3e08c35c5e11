/*
 * Shows one decoration offered by the decoration trader and handles buying it, rejecting it or
 * closing the panel. Init pauses the trader, fills in the image, the discounted price and the
 * discount percentage, then starts a loop that rechecks affordability every 0.2 seconds. Each
 * button ends in Close, which resumes the trader, so the pause set in Init is undone however the
 * panel is left.
 */
namespace IXNETEC.Views {
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;

	using IXNETEC.Business;

	public class BuyDecorationPanelView : BasePanelView {
		public Decoration Decoration { get; set; }

		public Text DialogText;

		public Text DiscountText;
		public Image DecorationImage;

		public Text DecorationNameText;
		public Text DecorationDescriptionText;

		public Image BuyCurrencyIcon;
		public Text BuyText;
		public Image BuyBackground;
		public Text BuyCurrencyText;

		/// <summary>
		/// Set only for coin-priced decorations; for any other currency it keeps its last value.
		/// </summary>
		private bool _canSpendCoin;

		public void Init(Decoration decoration) {
			UserService.GetUserDecorationTrader().Paused = true;
			ViewManager.CharacterListView.ShowRenderDecorationTrader();

			Decoration = decoration;

			DecorationImage.sprite = ViewManager.GetDecorationSprite(decoration);
			DecorationImage.GetComponent<RectTransform>().SetSize(
				Converters.GetSpriteResize(DecorationImage.sprite, 50f, 50f));
				
			BuyCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(Decoration.CurrencyType));
			BuyCurrencyText.text = Converters.ShortenNumberText(UserService.GetDecorationDiscountPrice(Decoration));
		
			// Discount is treated as the fraction of the price that is kept, so the label shows
			// the share taken off: a Discount of 0.75 gives (1 - 0.75) * 100 = 25, followed by %.
			DiscountText.text = Converters.FloatText((1f - UserService.GetUserDecorationTrader().Discount) * 100f) + "%";
			
			UpdateTranslateText();
			InvokeCommitDatabase();

			// The loop polls instead of reacting to balance changes, so the buy button restyles
			// within about 0.2 seconds of the coin balance crossing the discounted price.
			StartCoroutine(UpdateInfo());
		}

		public override void UpdateTranslateText() {
			base.UpdateTranslateText();

			DecorationNameText.text = UserService.GetTranslatedNewMessage(Decoration.Name);
			DecorationDescriptionText.text = UserService.GetDecorationDescription(Decoration);

			DialogText.text = UserService.GetTranslatedNewMessage(Decoration.SellDialog);

			UpdateButtonBackground();
		}

		private IEnumerator UpdateInfo() {
			while (true) {
				UpdateButtonBackground();
				yield return new WaitForSeconds(0.2f);
			}
		}

		public void UpdateButtonBackground() {
			// Only coin prices restyle the button; for other currencies the buy text and
			// background are not touched here.
			if (Decoration.CurrencyType == "Coin") {
				_canSpendCoin = UserService.CanSpendCoin(UserService.GetDecorationDiscountPrice(Decoration));
				string buyStr = UserService.GetTranslatedNewMessage("UI_Btn_SmallBuy");
				BuyText.text = !_canSpendCoin ? "<color=#666666>" + buyStr + "</color>" : buyStr;
				BuyBackground.sprite = !_canSpendCoin ? ViewManager.UIAtlas.GetSprite("button_normal_grey") : ViewManager.UIAtlas.GetSprite("button_normal_blue");
			}
		}
		public void OnRejectButtonClick() {
			SoundManager.PlayButtonNegative();
			UserService.UpdateDecorationTraderAction("LeaveTransition");
			Close();
		}

		public void OnBuyButtonClick() {
			// Affordability is checked again at click time rather than read from the polled flag.
			// If the player can't pay, only a gem price opens the currency store, passing the
			// discounted price; a coin shortfall does nothing.
			if (UserService.CanSpendCurrency(Decoration.CurrencyType, UserService.GetDecorationDiscountPrice(Decoration))) {
				SoundManager.PlayButtonBuy();
				Close();
				UserService.BuyDecoration(Decoration, true);
				TapjoyManager.LogGetDecoration(Decoration);
			} else {
				if (Decoration.CurrencyType == "Gem") {
					ViewManager.CurrencyStorePanelView.Show();
					ViewManager.CurrencyStorePanelView.Init(Decoration.CurrencyType, UserService.GetDecorationDiscountPrice(Decoration));
				}
			}
		}

		public void OnCloseButtonClick() {
			SoundManager.PlayButtonGeneral();
			Close();
		}

		/// <summary>
		/// Unpausing here undoes the pause from Init for every exit path, including reject and
		/// plain close.
		/// </summary>
		public override void Close(bool transition = true) {
			UserService.GetUserDecorationTrader().Paused = false;
			ClearDisposables();
			base.Close(transition);
		}

		public override void Show(bool transition = true) {
			base.Show(transition);
			UnityCallSDK.Instance.ReOpenBanner();
		}
	}
}
