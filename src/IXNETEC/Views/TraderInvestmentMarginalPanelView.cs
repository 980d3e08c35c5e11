/*
 * Extends the investment panel for margin trades, which carry a debit shown next to the buy
 * currency icon. A buy goes through a confirmation alert unless the user has turned the alert off.
 * Accepting the alert saves that choice when the toggle is on, then buys. Tutorial steps for the
 * accept and confirm buttons are advanced along the way.
 */
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
namespace IXNETEC.Views
{
	public class TraderInvestmentMarginalPanelView : TraderInvestmentPanelView
	{
		public Image BorrowDebitCurrencyIcon;
		public Text BorrowDebitCurrencyText;
		public Image SellDebitCurrencyIcon;
		public Text SellDebitCurrencyText;
		public GameObject PanelAlert;
		public Toggle ToggleDontShowAgain;
		public override void Init(UserTraderInvestment userTraderInvestment)
		{
			// Hidden before base.Init so a reopened panel never starts with the alert visible.
			this.PanelAlert.gameObject.SetActive(false);
			base.Init(userTraderInvestment);
			// Both debit icons copy the buy currency icon that base.Init has already set.
			if (this.BorrowDebitCurrencyIcon != null && this.SellDebitCurrencyIcon != null)
			{
				this.SellDebitCurrencyIcon.sprite = (this.BorrowDebitCurrencyIcon.sprite = this.BuyCurrencyIcon.sprite);
			}
			// TraderInvestmentType.Marginal shows a debit. A recommended buy shows it on the borrow line,
			// anything else shows it as a red negative on the sell line.
			if (base.UserTraderInvestment.ActionType == "BuyRecommend")
			{
				if (base.UserTraderInvestment.InvestmentType == TraderInvestmentType.Marginal && this.BorrowDebitCurrencyText != null)
				{
					this.BorrowDebitCurrencyText.text = Converters.ShortenNumberText((long)base.UserTraderInvestment.Debit);
				}
			}
			else if (base.UserTraderInvestment.InvestmentType == TraderInvestmentType.Marginal)
			{
				this.SellDebitCurrencyText.text = "<color=red>-" + Converters.ShortenNumberText((long)base.UserTraderInvestment.Debit) + "</color>";
			}
		}
		public void OnMarginalBuyClick()
		{
			// With the alert turned off the buy happens at once, and the tutorial's confirm step
			// is finished rather than started.
			if (UserService.IsDontShowMarginalAlert())
			{
				base.OnBuyButtonClick();
			}
			else
			{
				this.PanelAlert.gameObject.SetActive(true);
			}
			if (UserService.IsTutorialStarted("JapanMargineTradeAcceptButton"))
			{
				UserService.CheckFinishTutorial("JapanMargineTradeAcceptButton");
				if (UserService.IsDontShowMarginalAlert())
				{
					UserService.CheckFinishTutorial("JapanMargineTradeAreYouSureButton");
				}
				else
				{
					UserService.CheckStartTutorial("JapanMargineTradeAreYouSureButton");
				}
			}
		}
		public void OnAlertOkClick()
		{
			// Saves the choice only when the toggle is on; the buy runs either way.
			if (this.ToggleDontShowAgain.isOn)
			{
				UserService.SetDontShowMarginalAlert();
			}
			if (UserService.IsTutorialStarted("JapanMargineTradeAreYouSureButton"))
			{
				UserService.CheckFinishTutorial("JapanMargineTradeAreYouSureButton");
			}
			base.OnBuyButtonClick();
		}
		public void OnCloseAlertClick()
		{
			this.PanelAlert.gameObject.SetActive(false);
		}
	}
}
