/*
 * Offer panel for a recommended trader. Init pauses the user's recommend-trader record and shows
 * the trader's portrait, skill, coin rate, accuracy and gem price, and Close unpauses the record
 * again. Buying with enough gems hires the trader and opens the earn panel; otherwise the currency
 * store opens with the gem price. Rejecting sets the recommend action to LeaveTransition, which
 * RecommendTraderView plays as the walk-out path.
 */
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
	public class RecommendTraderPanelView : BasePanelView
	{
		public UserTrader UserTrader { get; set; }

		public Text DialogText;
		public Text TraderNameText;
		public Text TraderRankText;
		public Text EarnCoinText;
		public Text AccuracyText;
		public Image SkillIcon;
		public Text SkillNameText;
		public Text SkillDescriptionText;

		public Text BuyText;
		public Image BuyBackground;
		public Text BuyCurrencyText;
		public GameObject SkillContainer;

		public void Init(Trader trader)
		{
			// The record stays paused while the panel is open; every exit goes through the Close
			// override, which clears the pause.
			UserService.GetUserRecommendTrader().Paused = true;
			UserTrader = UserService.GetUserTraderByTraderId(trader.TraderId);
			ViewManager.CharacterListView.ShowRenderTrader(UserTrader.Trader.TraderId, UserTrader.Trader.Body, "StandIdle", new Vector3(0f, 180f, 0f));
			TraderNameText.text = UserService.GetTranslatedNewMessage(UserTrader.Trader.Name);
			TraderRankText.text = UserTrader.Trader.TraderRank.ToString();

			if (UserTrader.TraderSkill != null)
			{
				SkillContainer.gameObject.SetActive(true);
				SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(UserTrader.TraderSkill.Skill.Icon);
				SkillNameText.text = UserService.GetTranslatedNewMessage("UI_Skill_Skill") + ": " + UserService.GetTranslatedNewMessage(UserTrader.TraderSkill.SkillName);
				string descriptionText = UserService.GetTranslatedNewMessage(UserTrader.TraderSkill.Skill.Description);
				// Fills the description placeholders with the skill amount, the trader type and
				// the rank.
				descriptionText = descriptionText.Replace("[AMOUNT]", UserTrader.TraderSkill.GetAmountStr());
				descriptionText = descriptionText.Replace("[CLASS]", UserTrader.Trader.TraderType);
				descriptionText = descriptionText.Replace("[RANK]", UserTrader.Trader.TraderRank.ToString());
				SkillDescriptionText.text = descriptionText;
			}
			else
			{
				SkillContainer.gameObject.SetActive(false);
			}

			// Coin per EarnCoinPeriod is scaled to a per-minute figure, so 10 coin per period of 5
			// becomes 120, then cast to long and shortened.
			EarnCoinText.text = Converters.ShortenNumberText((long)(UserService.GetTraderEarnCoin(UserTrader, true) / UserTrader.Trader.EarnCoinPeriod * 60f)) + "/" + UserService.GetTranslatedNewMessage("UI_Time_min");
			AccuracyText.text = Converters.FloatText(UserService.GetTraderAccuracy(UserTrader) * 100) + "%";
			BuyCurrencyText.text = Converters.ShortenNumberText(UserTrader.Trader.RecommendGem);
			DialogText.text = UserService.GetTranslatedNewMessage(trader.RecommendDialog);
			InvokeCommitDatabase();
			UpdateTranslateText();
		}

		public void OnRejectButtonClick()
		{
			SoundManager.PlayButtonNegative();
			UserService.UpdateRecommendTraderAction("LeaveTransition");
			Close();
		}

		public void OnBuyButtonClick()
		{
			if (UserService.CanSpendCurrency("Gem", UserTrader.Trader.RecommendGem))
			{
				SoundManager.PlayButtonBuy();
				// The panel closes, and so unpauses the record, before the hire runs and the earn
				// panel opens.
				Close();
				int earnCoin = 0, earnExp = 0;
				UserService.HireTrader("Gem", UserTrader.Trader.RecommendGem, ref earnCoin, ref earnExp, UserTrader.Trader.TraderId);
				ViewManager.EarnTraderPanelView.Show();
				ViewManager.EarnTraderPanelView.Init(UserTrader.Trader);
			}
			else
			{
				// Without enough gems, the store opens with the full gem price of the trader.
				ViewManager.CurrencyStorePanelView.Show();
				ViewManager.CurrencyStorePanelView.Init("Gem", UserTrader.Trader.RecommendGem);
			}
		}

		public void OnCloseButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			Close();
		}

		public override void Close(bool transition = true)
		{
			UserService.GetUserRecommendTrader().Paused = false;
			ClearDisposables();
			base.Close(transition);
		}
	}
}
