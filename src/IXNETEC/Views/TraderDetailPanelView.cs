/*
 * Fills a detail panel for one trader: grade art, portrait, texts, skill, per-minute earnings and
 * accuracy, a lock banner for traders not yet owned, and the dismiss controls. Init does all of
 * the setup and is called again by the prev/next buttons, each time with the trader before or
 * after in the current list mode. A coroutine started by Init refreshes the earnings and accuracy
 * text every second. A subscription on the trader's ActionType keeps the dismiss controls in step
 * with it. Close runs tutorial follow-ups unless the close came from the dismiss button.
 */
using System;
using System.Collections;
using System.Linq;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
namespace IXNETEC.Views
{
	/// <summary>
	/// Detail panel view; _traderDetail chooses which list prev/next walk and whether dismissing is
	/// offered.
	/// </summary>
	public class TraderDetailPanelView : BasePanelView
	{
		public Image TraderGradeBar;
		public Image TraderGradeFrame;
		public Image TraderGradeBg;
		public Image TraderHead;
		public Image TraderBody;
		public Text TraderNameText;
		public Text TraderDescriptionText;
		public Text TraderLevelText;
		public Text TraderRankText;
		public RectTransform StatsContainer;
		public Text EarnCoinText;
		public Text AccuracyText;
		public RectTransform SkillContainer;
		public Image SkillIcon;
		public Text SkillNameText;
		public Text SkillDescriptionText;
		public Button PrevButton;
		public Button NextButton;
		public Text DismissText;
		public Button DismissButton;
		public GameObject DismissBlock;
		public UserTrader UserTrader { get; set; }
		public TraderSkill TraderSkill { get; set; }
		private TraderDetail _traderDetail;
		public Image WorldLockBg;
		public Text WorldLockText;
		public Image WorldLockFlagIcon;
		public Image EventLockIcon;
		public Text EventLockText;
		public Image ImageCoinIcon;
		/// <summary>
		/// Set by OnDismissButtonClick just before it calls Close, so Close skips its tutorial
		/// checks; Close clears it again at its end.
		/// </summary>
		private bool _dismissButtonClick;
		/// <summary>
		/// Can be called again on a panel that is already open (prev/next). Any grade other than
		/// "Normal" gets the premium/gold sprites.
		/// </summary>
		public void Init(UserTrader userTrader, TraderDetail traderDetail = TraderDetail.Active)
		{
			this.UserTrader = userTrader;
			this._traderDetail = traderDetail;
			this.TraderGradeBar.sprite = ViewManager.UIAtlas.GetSprite((!(userTrader.Trader.TraderGrade == "Normal")) ? "panel_banner_premium" : "panel_banner_normal");
			this.TraderGradeFrame.sprite = ViewManager.UIAtlas.GetSprite((!(userTrader.Trader.TraderGrade == "Normal")) ? "button_frame_gold" : "button_frame_silver");
			this.TraderGradeBg.sprite = ViewManager.UIAtlas.GetSprite((!(userTrader.Trader.TraderGrade == "Normal")) ? "button_frame_bg_premium" : "button_frame_bg_normal");
			this.TraderHead.sprite = ViewManager.GetHeadSprite(userTrader.Trader);
			this.TraderBody.sprite = ViewManager.GetBodySprite(userTrader.Trader);
			// Shifts the image by the distance from its pivot to its rect centre, so the art sits
			// by its pivot. For example, a 100x80 sprite with pivot (50, 0) gets position (0, 40).
			if (this.TraderHead.sprite != null)
			{
				this.TraderHead.SetNativeSize();
				this.TraderHead.rectTransform.anchoredPosition = new Vector2(this.TraderHead.sprite.textureRect.width / 2f - this.TraderHead.sprite.pivot.x, this.TraderHead.sprite.textureRect.height / 2f - this.TraderHead.sprite.pivot.y);
			}
			// Same pivot correction as the head, lowered by a further 12 units.
			if (this.TraderBody.sprite != null)
			{
				this.TraderBody.SetNativeSize();
				this.TraderBody.rectTransform.anchoredPosition = new Vector2(this.TraderBody.sprite.textureRect.width / 2f - this.TraderBody.sprite.pivot.x, this.TraderBody.sprite.textureRect.height / 2f - this.TraderBody.sprite.pivot.y - 12f);
			}
			this.TraderNameText.text = UserService.GetTranslatedNewMessage(this.UserTrader.Trader.Name);
			this.TraderDescriptionText.text = UserService.GetTranslatedNewMessage(this.UserTrader.Trader.Description);
			string levelLabel = UserService.GetTranslatedNewMessage("UI_Common_LV");
			this.TraderLevelText.text = "<color=white>" + levelLabel + "</color> " + this.UserTrader.Level.ToString();
			this.TraderRankText.text = this.UserTrader.Trader.TraderRank.ToString();
			this.TraderSkill = this.UserTrader.TraderSkill;
			// With a skill the stats block sits at y 0 under the skill section. Without one the
			// skill section is hidden and the stats block moves up to y 58 to take its place.
			if (this.TraderSkill != null)
			{
				this.SkillContainer.gameObject.SetActive(true);
				this.StatsContainer.anchoredPosition = new Vector2(0f, 0f);
				this.SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(this.TraderSkill.Skill.Icon);
				this.UpdateSkillNameDescription();
			}
			else
			{
				this.SkillContainer.gameObject.SetActive(false);
				this.StatsContainer.anchoredPosition = new Vector2(0f, 58f);
			}
			this.ImageCoinIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName(0));
			// Re-runs OnActionTypeChanged whenever ActionType changes. The handle goes through
			// AddDisposable, and prev/next call ClearDisposables before Init adds a new one.
			this.AddDisposable(PropertyWeakSubscription.Subscribe<UserTrader, string>(this.UserTrader, () => this.UserTrader.ActionType, delegate
			{
				this.OnActionTypeChanged();
			}));
			// Called once directly so the dismiss controls are correct before any change arrives.
			this.OnActionTypeChanged();
			// With one trader or fewer in the list the buttons are hidden. In Active mode the
			// count is the active traders. In Disable mode it is the owned traders with no spot,
			// matching the GetPrev/NextDismissUserTrader lookups used by the buttons. Any other
			// mode hides both buttons.
			if (this._traderDetail == TraderDetail.Active)
			{
				this.PrevButton.gameObject.SetActive(UserService.GetCurrentActiveUserTraderCount() > 1);
				this.NextButton.gameObject.SetActive(UserService.GetCurrentActiveUserTraderCount() > 1);
			}
			else 
			if (this._traderDetail == TraderDetail.Disable)
			{
				int unplacedOwnedTraderCount = (from x in UserService.UserTraderList
				where UserService.GetUserTraderSpot(x, false) == null && x.IsOwned
				select x).Count<UserTrader>();
				this.PrevButton.gameObject.SetActive(unplacedOwnedTraderCount > 1);
				this.NextButton.gameObject.SetActive(unplacedOwnedTraderCount > 1);
			}
			else
			{
				this.PrevButton.gameObject.SetActive(false);
				this.NextButton.gameObject.SetActive(false);
			}
			// The lock banner appears only for traders not owned. Its causes are checked in order,
			// and the first match wins: unlocked on another world map, event item, daily bonus,
			// easter egg.
			int unlockWorldMapId = this.UserTrader.Trader.UnlockWorldMapId;
			if (!this.UserTrader.IsOwned)
			{
				// 0 or less means no world restriction. A trader that unlocks on the current map
				// falls through to the later checks.
				if (unlockWorldMapId > 0 && unlockWorldMapId != UserService.GetCurrentWorldMapId())
				{
					this.WorldLockBg.gameObject.SetActive(true);
					this.WorldLockFlagIcon.gameObject.SetActive(true);
					this.WorldLockText.gameObject.SetActive(true);
					WorldMap worldMap = UserService.GetWorldMap(unlockWorldMapId);
					// "[LOCATION]" in the template is replaced with the translated location name
					// of the unlocking map.
					this.WorldLockText.text = UserService.GetTranslatedNewMessage("UI_Trader_HiredIn").Replace("[LOCATION]", UserService.GetTranslatedNewMessage(worldMap.LocationName));
					this.EventLockIcon.gameObject.SetActive(false);
					this.EventLockText.gameObject.SetActive(false);
					this.WorldLockFlagIcon.sprite = ViewManager.UIAtlas.GetSprite(WorldMap.GetFlagSpriteName(unlockWorldMapId));
				}
				else if (UserService.IsEventItem("Trader", this.UserTrader.Trader.TraderId))
				{
					this.WorldLockBg.gameObject.SetActive(true);
					this.WorldLockFlagIcon.gameObject.SetActive(false);
					this.WorldLockText.gameObject.SetActive(false);
					this.EventLockIcon.gameObject.SetActive(true);
					this.EventLockText.gameObject.SetActive(true);
					this.EventLockText.text = UserService.GetTranslatedNewMessage("UI_Trader_EventOnly");
				}
				else if (UserService.IsDailyBonusTrader(this.UserTrader.Trader.TraderId))
				{
					this.WorldLockBg.gameObject.SetActive(true);
					this.WorldLockFlagIcon.gameObject.SetActive(false);
					this.WorldLockText.gameObject.SetActive(false);
					this.EventLockIcon.gameObject.SetActive(true);
					this.EventLockText.gameObject.SetActive(true);
					this.EventLockText.text = UserService.GetTranslatedNewMessage("UI_Trader_DailyReward");
				}
				else if (UserService.IsEasterEggTrader(this.UserTrader.Trader.TraderId))
				{
					this.WorldLockBg.gameObject.SetActive(true);
					this.WorldLockFlagIcon.gameObject.SetActive(false);
					this.WorldLockText.gameObject.SetActive(false);
					this.EventLockIcon.gameObject.SetActive(true);
					this.EventLockText.gameObject.SetActive(true);
					this.EventLockText.text = UserService.GetEasterEggTraderLockText(this.UserTrader.Trader.TraderId);
				}
				else
				{
					this.WorldLockBg.gameObject.SetActive(false);
				}
			}
			else
			{
				this.WorldLockBg.gameObject.SetActive(false);
			}
			// Runs on every Init, including prev/next navigation, and is followed by
			// InvokeCommitDatabase.
			UserService.ReadUserTrader(userTrader);
			this.InvokeCommitDatabase();
			// A new refresh coroutine is started on every Init call.
			base.StartCoroutine(this.UpdateTraderInfo());
			this.UpdateTranslateText();
			this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_029_traderdetails", 1);
		}
		private void UpdateSkillNameDescription()
		{
			if (this.TraderSkill != null)
			{
				// Placeholders in the skill description are filled from the skill amount, the
				// trader type and the trader rank.
				this.SkillNameText.text = UserService.GetTranslatedNewMessage("UI_Skill_Skill") + ": " + UserService.GetTranslatedNewMessage(this.TraderSkill.SkillName);
				string description = UserService.GetTranslatedNewMessage(this.TraderSkill.Skill.Description);
				description = description.Replace("[AMOUNT]", this.TraderSkill.GetAmountStr());
				description = description.Replace("[CLASS]", this.UserTrader.Trader.TraderType);
				description = description.Replace("[RANK]", this.UserTrader.Trader.TraderRank.ToString());
				this.SkillDescriptionText.text = description;
			}
		}
		/// <summary>
		/// Rebuilds every language-dependent text set outside Init's one-time assignments.
		/// </summary>
		public override void UpdateTranslateText()
		{
			base.UpdateTranslateText();
			this.UpdateSkillNameDescription();
			this.UpdateEarnCoinAndAccuracyText();
			this.OnActionTypeChanged();
		}
		/// <summary>
		/// Endless loop that refreshes the stats once a second, so buffs that start or end show up
		/// without reopening the panel.
		/// </summary>
		private IEnumerator UpdateTraderInfo()
		{
			while (true)
			{
				this.UpdateEarnCoinAndAccuracyText();
				yield return new WaitForSeconds(1f);
			}
		}
		private void UpdateEarnCoinAndAccuracyText()
		{
			// Earnings per period are divided by EarnCoinPeriod and multiplied by 60, then
			// truncated to long. For example, 30 coins per period of 10 gives 180, shown as "180/"
			// plus the minute label. A positive earn buff colours the text green.
			this.EarnCoinText.text = Converters.ShortenNumberText((long)(UserService.GetTraderEarnCoin(this.UserTrader, true) / this.UserTrader.Trader.EarnCoinPeriod * 60f)) + "/" + UserService.GetTranslatedNewMessage("UI_Time_min");
			if (UserService.TraderEarnCoinBuff(this.UserTrader) > 0f)
			{
				this.EarnCoinText.text = "<color=#00ff00>" + this.EarnCoinText.text + "</color>";
			}
			// Accuracy is a fraction scaled to a percentage, for example 0.85 gives 85 before
			// formatting. It turns green when an accuracy buff is active.
			this.AccuracyText.text = Converters.FloatText(UserService.GetTraderAccuracy(this.UserTrader) * 100f) + "%";
			if (UserService.TraderAccuracyBuff(this.UserTrader) > 0f)
			{
				this.AccuracyText.text = "<color=#00ff00>" + this.AccuracyText.text + "</color>";
			}
		}
		/// <summary>
		/// The dismiss button and DismissBlock are mutually exclusive: owned and dismissable shows
		/// the button, owned and not dismissable shows the block. Outside Active mode, or for a
		/// trader not owned, neither is shown.
		/// </summary>
		public void OnActionTypeChanged()
		{
			this.DismissButton.gameObject.SetActive(this.UserTrader.IsOwned && this.UserTrader.CanDismiss && this._traderDetail == TraderDetail.Active);
			this.DismissBlock.SetActive(this.UserTrader.IsOwned && !this.UserTrader.CanDismiss && this._traderDetail == TraderDetail.Active);
			// An ActionType of exactly "Disabled" picks the disable message. Every other value
			// picks the not-a-desk message.
			this.DismissText.text = ((!(this.UserTrader.ActionType == "Disabled")) ? UserService.GetTranslatedNewMessage("UI_Trader_NotADesk") : UserService.GetTranslatedNewMessage("UI_Trader_Disable"));
		}
		public void OnPrevButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			// Drops the current ActionType subscription before Init subscribes to the next trader.
			// In any mode other than Active or Disable nothing else happens.
			this.ClearDisposables();
			if (this._traderDetail == TraderDetail.Active)
			{
				this.Init(UserService.GetPrevActiveUserTrader(this.UserTrader), TraderDetail.Active);
			}
			else if (this._traderDetail == TraderDetail.Disable)
			{
				this.Init(UserService.GetPrevDismissUserTrader(this.UserTrader), TraderDetail.Disable);
			}
		}
		public void OnNextButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			// Mirror of OnPrevButtonClick using the next trader.
			this.ClearDisposables();
			if (this._traderDetail == TraderDetail.Active)
			{
				this.Init(UserService.GetNextActiveUserTrader(this.UserTrader), TraderDetail.Active);
			}
			else if (this._traderDetail == TraderDetail.Disable)
			{
				this.Init(UserService.GetNextDismissUserTrader(this.UserTrader), TraderDetail.Disable);
			}
		}
		public void OnDismissButtonClick()
		{
			this._dismissButtonClick = true;
			SoundManager.PlayButtonGeneral();
			this.Close(true);
			// The spot is looked up before DismissUserTrader runs, so it reflects where the trader
			// was placed when the button was pressed. The switch menu is then opened for that
			// spot.
			UserTraderSpot userTraderSpot = UserService.GetUserTraderSpot(this.UserTrader, false);
			UserService.DismissUserTrader(this.UserTrader, true, false);
			if (UserService.IsTutorialStarted("SwitchTraderButton"))
			{
				UserService.CheckFinishTutorial("SwitchTraderButton");
			}
			ViewManager.SwitchTraderMenuPanelView.Show(true);
			ViewManager.SwitchTraderMenuPanelView.Init(userTraderSpot);
		}
		public void OnCloseButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			this.Close(true);
			this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_030_tapx", 1);
		}
		/// <summary>
		/// The tutorial steps below run only on a normal close, not on a dismiss.
		/// </summary>
		public override void Close(bool transition = true)
		{
			this.ClearDisposables();
			base.Close(transition);
			if (!this._dismissButtonClick)
			{
				UserService.CheckFinishTutorial("CloseTraderCollectionPanel");
				if (!UserService.IsTutorialFinished("BuyRecommendButton"))
				{
					ViewManager.CloseAllPanel();
				}
				// Once 9 or more traders are owned and this dialog has neither started nor
				// finished: if spot list 0 has an empty spot, the dialog and related steps are
				// marked finished; otherwise all panels close and the dialog starts.
				if (!UserService.IsTutorialFinished("NinethTraderDialog") && !UserService.IsTutorialStarted("NinethTraderDialog") && UserService.OwnedTraderCount >= 9)
				{
					if ((from x in UserService.GetUserTraderSpotList(0)
					where x.UserTrader == null
					select x).Any<UserTraderSpot>())
					{
						UserService.CheckFinishTutorial("NinethTraderDialog");
						UserService.CheckFinishTutorial("TraderDetailButton");
						UserService.CheckFinishTutorial("SwitchTraderButton");
					}
					else
					{
						ViewManager.CloseAllPanel();
						UserService.CheckStartTutorial("NinethTraderDialog");
					}
				}
			}
			// Reset on every close so the next Close runs the tutorial checks again.
			this._dismissButtonClick = false;
		}
	}
}
