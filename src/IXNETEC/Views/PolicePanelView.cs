/*
 * Shows a police encounter for one of the player's traders. Init loads the user's police record
 * and fills in the portrait, accusation text, jail time and bribe odds, then calls Refresh.
 * Refresh shows the containers and buttons that match the record's ActionType ("Active",
 * "BribeSuccess" or "BribeFail"). While the encounter is Active, a coroutine checks every 0.2 s
 * whether the bribe can be paid and updates the bribe button. The click handlers call into
 * UserService and then refresh or close the panel, and Close confirms the outcome once ActionType
 * is no longer Active.
 */
using DG.Tweening;
using Melsatra;
using Melsatra.AdsService;
using System;
using System.Collections;
using System.Collections.Generic;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
	public class PolicePanelView : BasePanelView
	{		
		/// <summary>
		/// Resolved in Init and may stay null, in which case OnAdsButtonClick skips playback but
		/// still records the ad as watched.
		/// </summary>
		private IAdsService _adsService;
		/// <summary>
		/// Set by Init; Refresh, Close and every click handler read it, so Init must run before any
		/// of them.
		/// </summary>
		public UserPolice UserPolice {
			get;
			set;
		}
		public Text PoliceDialogText;
		public GameObject ActiveContainer;
		public GameObject SuccessContainer;
		public GameObject FailContainer;
		public GameObject AdsWatchedContainer;

		public Text TitleText;
		public Text TraderAccuseText;
		public Image TraderGradeFrame;
		public Image TraderGradeBg;
		public Image TraderHead;
		public Image TraderBody;
		public Text TraderRankText;

		public Text AccusePeriodText;
		public Text AccuracyText;
		
		public Text SuccessText;
		public Text FailRemainTimeText;
		public Text FailDoubleRemainTimeText;
		public Text AdsWatchedRemainTimeText;

		public Button AdsButton;
		public Text AdsText;
		public Button RejectButton;
		public Button BribeButton;
		public Image BribeBackground;
		public Text BribeButtonText;
		public Text BribeCostText;
		public Text TextSuccessGem;

		public Button ConfirmButton;
		public GameObject PoliceContainer;
		/// <summary>
		/// Translation keys whose texts take the trader's translated name as the {0} argument.
		/// </summary>
		private const string IsCaught = "UI_Police_Caught";
		private const string IsProved = "UI_Police_Proven";

		/// <summary>
		/// Result of the last affordability check, recomputed on every UpdateButtonBackground call.
		/// </summary>
		private bool _canSpendBuy = false;

		public void Init()
		{
			Melsatra.SC.TryResolve(out _adsService);
			UserPolice = UserService.GetUserPolice();
			ViewManager.CharacterListView.ShowRenderPolice();
			TraderRankText.text = UserPolice.Trader.TraderRank.ToString();
			TraderGradeFrame.sprite = ViewManager.UIAtlas.GetSprite(UserPolice.Trader.TraderGrade == "Normal" ? "button_frame_silver" : "button_frame_gold");
			TraderGradeBg.sprite = ViewManager.UIAtlas.GetSprite(UserPolice.Trader.TraderGrade == "Normal" ? "button_frame_bg_normal" : "button_frame_bg_premium");
			TraderHead.sprite = ViewManager.GetHeadSprite(UserPolice.Trader);
			TraderBody.sprite = ViewManager.GetBodySprite(UserPolice.Trader);
			if (TraderHead.sprite != null)
			{
				TraderHead.SetNativeSize();
				// Shifts the image by the distance between its texture center and its sprite
				// pivot; a 100-wide texture with pivot x 20 moves 30 to the right.
				TraderHead.rectTransform.anchoredPosition = new Vector2(TraderHead.sprite.textureRect.width / 2 - TraderHead.sprite.pivot.x, TraderHead.sprite.textureRect.height / 2 - TraderHead.sprite.pivot.y);
			}
			if (TraderBody.sprite != null)
			{
				TraderBody.SetNativeSize();
				// Same alignment as the head, lowered a further 12 units.
				TraderBody.rectTransform.anchoredPosition = new Vector2(TraderBody.sprite.textureRect.width / 2 - TraderBody.sprite.pivot.x, TraderBody.sprite.textureRect.height / 2 - TraderBody.sprite.pivot.y - 12);
			}
			PoliceDialogText.text = UserPolice.PoliceIntroText;

			TitleText.text = string.Format(UserService.GetTranslatedNewMessage(IsCaught), UserService.GetTranslatedNewMessage(UserPolice.Trader.Name));
			string postTraderAccuseText = UserPolice.TraderAccuseText;
			string traderInvestment = UserService.GetTranslatedNewMessage("UI_Police_Investment");
			TraderInvestment investment = UserService.GetTraderInvestment(UserPolice.TraderInvestmentId);
			if (investment != null)
			{
				traderInvestment = UserService.GetTranslatedNewMessage(investment.Tid);
			}
			// Uses the translated investment name, or the generic investment text when no
			// investment matches the id.
			postTraderAccuseText = postTraderAccuseText.Replace("[TRADER_INVESTMENT]", traderInvestment);
			TraderAccuseText.text = postTraderAccuseText;
			float buffJailTimeReduce = UserService.GetBuffJailTimeReduce(UserPolice.TraderId);
			// The buff is a multiplier, so AccusePeriod 600 with a buff of 0.8 gives 480, which is
			// truncated to int for display.
			float actualAccusePeriod = UserPolice.AccusePeriod * buffJailTimeReduce;
			AccusePeriodText.text = Converters.UnitTimerText((int)actualAccusePeriod, true);
			SuccessText.text = string.Format(UserService.GetTranslatedNewMessage(IsProved), UserService.GetTranslatedNewMessage(UserPolice.Trader.Name));
			FailRemainTimeText.text = Converters.UnitTimerText((int)actualAccusePeriod, true);
			// The doubled time is computed from the already reduced period, so 480 becomes 960.
			FailDoubleRemainTimeText.text = Converters.UnitTimerText((int)(actualAccusePeriod * 2), true);
			string colorPrefix = "-";
			// A multiplier below 1 means a reduction applies. The reduced times and the minus sign
			// turn green; AdsWatchedRemainTimeText uses the unreduced AccusePeriod.
			if (buffJailTimeReduce < 1f)
			{
				AccusePeriodText.text = "<color=green>" + AccusePeriodText.text + "</color>";
				FailRemainTimeText.text = "<color=green>" + FailRemainTimeText.text + "</color>";
				colorPrefix = "<color=green>" + colorPrefix + "</color>";
			}
			AdsWatchedRemainTimeText.text = Converters.UnitTimerText(UserPolice.AccusePeriod, true);
			// FailRemainTimeText may already carry the green tags, so the ad label inherits the
			// highlight.
			AdsText.text = colorPrefix + FailRemainTimeText.text;

			float buffPoliceBribeChanceRatio = UserService.GetBuffPoliceBribeChanceRatio(UserPolice.TraderId);
			// The buff ratio is added before scaling, so an accuracy of 0.4 with a buff of 0.1
			// displays as 50%.
			AccuracyText.text = ((UserPolice.Accuracy + buffPoliceBribeChanceRatio) * 100).ToString() + "%";
			if (buffPoliceBribeChanceRatio > 0f)
			{
				AccuracyText.text = "<color=green>" + AccuracyText.text + "</color>";
			}
			BribeCostText.text = Converters.ShortenNumberText(UserPolice.BribeCoin);
			Refresh();

			UpdateTranslateText();
		}

		public void Refresh()
		{
			// Stops any earlier polling loop so that repeated Refresh calls never run two loops.
			StopAllCoroutines();
			TraderGradeFrame.GetComponent<RectTransform>().anchoredPosition = new Vector2(2, UserPolice.ActionType == "Active" ? -23 : -16);
			ActiveContainer.gameObject.SetActive(UserPolice.ActionType == "Active");
			SuccessContainer.gameObject.SetActive(UserPolice.ActionType == "BribeSuccess");
			// After a failed bribe, the fail view and the ads-watched view exclude each other
			// through AdsWatched.
			FailContainer.gameObject.SetActive(UserPolice.ActionType == "BribeFail" && !UserPolice.AdsWatched);
			AdsWatchedContainer.gameObject.SetActive(UserPolice.ActionType == "BribeFail" && UserPolice.AdsWatched);
			// The ad button also requires ads to be enabled in UserService.
			AdsButton.gameObject.SetActive(UserPolice.ActionType == "BribeFail" && !UserPolice.AdsWatched && UserService.AbsEnabled);
			RejectButton.gameObject.SetActive(UserPolice.ActionType == "Active");
			BribeButton.gameObject.SetActive(UserPolice.ActionType == "Active");
			ConfirmButton.gameObject.SetActive(UserPolice.ActionType != "Active");
			PoliceContainer.gameObject.SetActive(UserPolice.ActionType == "Active");

			if (UserPolice.ActionType == "Active")
			{
				StartCoroutine(UpdateInfo());
			}
		}

		/// <summary>
		/// Loops without end and stops only through StopAllCoroutines in Refresh or when the
		/// GameObject is deactivated.
		/// </summary>
		private IEnumerator UpdateInfo()
		{
			while (true)
			{
				UpdateButtonBackground();
				yield return new WaitForSeconds(0.2f);
			}
		}

		public void UpdateButtonBackground()
		{
			_canSpendBuy = UserService.CanSpendCurrency("Coin", UserPolice.BribeCoin);
			// When the coin cannot be spent, the button shows a greyed buy label on a grey
			// background.
			BribeButtonText.text = _canSpendBuy ? UserService.GetTranslatedNewMessage("UI_Police_BribePolice") : "<color=#666666>" + UserService.GetTranslatedNewMessage("UI_Btn_SmallBuy") + "</color>";
			BribeBackground.sprite = _canSpendBuy ? ViewManager.UIAtlas.GetSprite("button_normal_blue") : ViewManager.UIAtlas.GetSprite("button_normal_grey");
		}

		public void OnAdsButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			if (_adsService != null)
			{
				SoundManager.Pause();
				// Game time is frozen while the ad plays; the callback restores sound and time
				// whether or not the ad played.
				Time.timeScale = 0;
				_adsService.PlayAd(IXNETECApplicationDetails.CurrentDetails.DefaultAdZoneKey, delegate (bool played)
				{
					SoundManager.Resume();
					Time.timeScale = 1;
				});
			}

			// Runs right away, without waiting for the ad callback.
			UserService.WatchAdsUserPolice();
			Refresh();
		}

		public void OnRejectButtonClick()
		{
			// Rejects only while the encounter is Active; Close still runs in every case.
			if (UserPolice.ActionType == "Active")
			{
				SoundManager.PlayButtonNegative();
				UserService.RejectBribePolice();
			}
			else
			{
				Debug.Log("reject bribe - something went wrong!");
			}
			Close();
		}

		public void OnBribeButtonClick()
		{
			if (UserPolice.ActionType == "Active")
			{
				// If the coin cannot be spent, the click does nothing.
				if (UserService.CanSpendCurrency("Coin", UserPolice.BribeCoin))
				{
					SoundManager.PlayButtonBuy();
					bool bribeSuccess = UserService.BribePolice();
					// Refreshes immediately after BribePolice so the containers match the new
					// ActionType.
					Refresh();
					if (bribeSuccess)
					{
						if (UserPolice != null && UserPolice.Trader != null)
						{
							// Traders whose grade is not "Normal" earn the premium gem reward.
							long textSuccessGem = UserPolice.Trader.TraderGrade != "Normal" ? UserService.GeneralConfig.PoliceSuccessPremiumRewardGem : UserService.GeneralConfig.PoliceSuccessNormalRewardGem;
							TextSuccessGem.text = textSuccessGem.ToString();
						}
					}
					// The overlay opens on both outcomes, with the success or failure NPC text for
					// this police record.
					ViewManager.PoliceOverlayView.Show(true);
					if (bribeSuccess)
					{
						ViewManager.PoliceOverlayView.Init(UserService.GetNpcText("PoliceBriberySuccess"), UserPolice.UserPoliceId);
					}
					else
					{
						ViewManager.PoliceOverlayView.Init(UserService.GetNpcText("PoliceBriberyFail"), UserPolice.UserPoliceId);
					}
				}
			}
			else
			{
				Debug.Log("bribe - something went wrong!");
			}
		}

		public void OnCloseButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			Close();
		}

		public override void Close(bool transition = true)
		{
			// Closing while still Active does not confirm the encounter.
			if (UserPolice.ActionType != "Active")
			{
				UserService.ConfirmPolice();
			}
			ClearDisposables();
			base.Close(transition);
		}
	}
}
