/*
 * Shows one trader spot in a scrolling list: the placed trader's art, level, earnings, accuracy
 * and a level-up button, or an empty button when no trader is placed. Init stores the spot and
 * calls Resubscribe, which builds the view and wires subscriptions. A change to the spot's trader
 * id re-runs Resubscribe, a change to Show toggles the whole element, and a level change refreshes
 * stats and upgrade state. ScrollTo moves the enclosing list so this element is brought into view.
 */
using System;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
namespace IXNETEC.Views
{
	public class TraderElementView : BaseElementView
	{
		public UserTraderSpot UserTraderSpot { get; set; }
		public UserTrader UserTrader { get; set; }
		public GameObject TraderContainer;
		public GameObject EmptyButton;
		public Image TraderHead;
		public Image TraderBody;
		public Image TraderGradeBg;
		public Image TraderGradeFrame;
		public Text TraderRankText;
		public Text TraderLevelText;
		public Text TraderNameText;
		public Text AccuracyText;
		public Text EarnCoinText;
		public Text UpgradeText;
		public Text UpgradeCostText;
		public Image UpgradeBackground;
		public Button UpgradeButton;
		public Image UpgradeCostIcon;
		public Image ImageWorld;
		public Image ImageEarnIcon;
		public GameObject MaxContainer;
		/// <summary>
		/// UpdateScrollRect runs before the spot is assigned; Resubscribe needs UserTraderSpot set,
		/// so the assignment must stay before it.
		/// </summary>
		public void Init(UserTraderSpot userTraderSpot)
		{
			this.UpdateScrollRect();
			this.UserTraderSpot = userTraderSpot;
			this.Resubscribe();
			this.UpdateTranslateText();
		}
		public override void UpdateTranslateText()
		{
			base.UpdateTranslateText();
			if (this.UserTrader != null)
			{
				this.TraderNameText.text = UserService.GetTranslatedNewMessage(this.UserTrader.Trader.Name);
				this.OnLevelChanged();
			}
		}
		/// <summary>
		/// Clears every earlier subscription first, so calling this again from the UserTraderId
		/// handler does not stack duplicates.
		/// </summary>
		public void Resubscribe()
		{
			this.ClearDisposables();
			this.AddDisposable(PropertyWeakSubscription.Subscribe<UserTraderSpot, bool>(this.UserTraderSpot, () => this.UserTraderSpot.Show, delegate
			{
				this.OnShowChanged();
			}));
			// A different trader placed in the spot rebuilds the whole element, including the
			// level subscription for the new trader.
			this.AddDisposable(PropertyWeakSubscription.Subscribe<UserTraderSpot, int>(this.UserTraderSpot, () => this.UserTraderSpot.UserTraderId, delegate
			{
				this.Resubscribe();
			}));
			if (this.UserTraderSpot.UserTrader != null)
			{
				// The world image is hidden in both branches; only its sprite and the earn icon
				// are updated here.
				this.ImageWorld.gameObject.SetActive(false);
				WorldMap worldMap = UserService.GetWorldMap(0);
				if (worldMap != null)
				{
					this.ImageWorld.sprite = ViewManager.UIAtlas.GetSprite(worldMap.WorldIconSpriteName);
					this.ImageEarnIcon.sprite = ViewManager.UIAtlas.GetSprite(worldMap.CoinIconSpriteName);
				}
				this.UserTrader = this.UserTraderSpot.UserTrader;
				this.AddDisposable(PropertyWeakSubscription.Subscribe<UserTrader, int>(this.UserTrader, () => this.UserTrader.Level, delegate
				{
					this.OnLevelChanged();
				}));
				this.TraderHead.sprite = ViewManager.GetHeadSprite(this.UserTrader.Trader);
				this.TraderBody.sprite = ViewManager.GetBodySprite(this.UserTrader.Trader);
				if (this.TraderHead.sprite != null)
				{
					this.TraderHead.SetNativeSize();
					this.TraderHead.rectTransform.anchoredPosition = new Vector2(this.TraderHead.sprite.textureRect.width / 2f - this.TraderHead.sprite.pivot.x, this.TraderHead.sprite.textureRect.height / 2f - this.TraderHead.sprite.pivot.y);
				}
				if (this.TraderBody.sprite != null)
				{
					this.TraderBody.SetNativeSize();
					this.TraderBody.rectTransform.anchoredPosition = new Vector2(this.TraderBody.sprite.textureRect.width / 2f - this.TraderBody.sprite.pivot.x, this.TraderBody.sprite.textureRect.height / 2f - this.TraderBody.sprite.pivot.y - 12f);
				}
				this.TraderGradeBg.sprite = ViewManager.UIAtlas.GetSprite((!(this.UserTrader.Trader.TraderGrade == "Normal")) ? "button_frame_bg_premium" : "button_frame_bg_normal");
				this.TraderGradeFrame.sprite = ViewManager.UIAtlas.GetSprite((!(this.UserTrader.Trader.TraderGrade == "Normal")) ? "button_frame_gold" : "button_frame_silver");
				this.TraderRankText.text = this.UserTrader.Trader.TraderRank.ToString();
				this.TraderNameText.text = UserService.GetTranslatedNewMessage(this.UserTrader.Trader.Name);
				this.OnLevelChanged();
			}
			else
			{
				// Cleared so UpdateTranslateText, UpdateTraderInfo and UpdateButtonBackground skip
				// their work for an empty spot.
				this.UserTrader = null;
				this.ImageWorld.gameObject.SetActive(false);
			}
			this.EmptyButton.SetActive(this.UserTrader == null);
			this.TraderContainer.SetActive(this.UserTrader != null);
			this.OnShowChanged();
		}
		public void OnShowChanged()
		{
			base.gameObject.SetActive(this.UserTraderSpot.Show);
		}
		public long GetUpgradeCost()
		{
			return UserService.GetTraderNextUpgradeCost(this.UserTrader);
		}
		/// <summary>
		/// Expects UserTrader to be set; callers only reach it after assigning one.
		/// </summary>
		public void OnLevelChanged()
		{
			this.TraderLevelText.text = "<color=white>" + UserService.GetTranslatedNewMessage("UI_Common_LV") + "</color> " + this.UserTrader.Level.ToString();
			this.UpdateTraderInfo();
			if (this.UserTrader.NextTraderUpgrade != null)
			{
				this.UpgradeCostIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(this.UserTrader.NextTraderUpgrade.UpgradeCurrencyType));
			}
			// Shown only below max level when a next upgrade exists whose Level is above 1. For
			// example, level 5 of 10 with next upgrade level 6 shows the button, while level 10 of
			// 10 hides it and shows MaxContainer.
			this.UpgradeButton.gameObject.SetActive(this.UserTrader.Level < this.UserTrader.Trader.MaxLevel && this.UserTrader.NextTraderUpgrade != null && this.UserTrader.NextTraderUpgrade.Level > 1);
			this.MaxContainer.SetActive(this.UserTrader.Level == this.UserTrader.Trader.MaxLevel);
			this.UpdateButtonBackground();
		}
		public void UpdateTraderInfo()
		{
			if (this.UserTrader == null)
			{
				return;
			}
			// Same per-minute conversion and green buff colouring as the detail panel. The upgrade
			// cost text is only refreshed when a next upgrade exists.
			this.EarnCoinText.text = Converters.ShortenNumberText((long)(UserService.GetTraderEarnCoin(this.UserTrader, true) / this.UserTrader.Trader.EarnCoinPeriod * 60f)) + "/" + UserService.GetTranslatedNewMessage("UI_Time_min");
			if (UserService.TraderEarnCoinBuff(this.UserTrader) > 0f)
			{
				this.EarnCoinText.text = "<color=#00ff00>" + this.EarnCoinText.text + "</color>";
			}
			this.AccuracyText.text = Converters.FloatText(UserService.GetTraderAccuracy(this.UserTrader) * 100f) + "%";
			if (UserService.TraderAccuracyBuff(this.UserTrader) > 0f)
			{
				this.AccuracyText.text = "<color=#00ff00>" + this.AccuracyText.text + "</color>";
			}
			if (this.UserTrader.NextTraderUpgrade != null)
			{
				this.UpgradeCostText.text = Converters.ShortenNumberText(this.GetUpgradeCost());
			}
		}
		public void UpdateButtonBackground()
		{
			if (this.UserTrader != null)
			{
				// Affordability is checked against the upgrade's own currency type. When it cannot
				// be afforded, the label turns grey, the sprite turns grey and the Button
				// component is disabled, though it stays visible.
				bool canUpgrade = this.UserTrader.NextTraderUpgrade != null && UserService.CanSpendCurrency(this.UserTrader.NextTraderUpgrade.UpgradeCurrencyType, this.GetUpgradeCost());
				string levelUpLabel = UserService.GetTranslatedNewMessage("UI_Btn_LevelUp");
				this.UpgradeText.text = ((!canUpgrade) ? ("<color=#666666>" + levelUpLabel + "</color>") : levelUpLabel);
				this.UpgradeBackground.sprite = ((!canUpgrade) ? ViewManager.UIAtlas.GetSprite("button_menu_grey") : ViewManager.UIAtlas.GetSprite("button_menu_blue"));
				this.UpgradeButton.enabled = canUpgrade;
			}
		}
		public void OnTraderButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ViewManager.TraderDetailPanelView.Show(true);
			// Show is called before Init. An open TraderDetailButton tutorial step is finished
			// here and the SwitchTraderButton step started; the detail panel's dismiss finishes
			// that one.
			ViewManager.TraderDetailPanelView.Init(this.UserTrader, TraderDetail.Active);
			if (UserService.IsTutorialStarted("TraderDetailButton"))
			{
				UserService.CheckFinishTutorial("TraderDetailButton");
				UserService.CheckStartTutorial("SwitchTraderButton");
			}
		}
		public void OnUpgradeButtonClick()
		{
			// Affordability is checked again at click time instead of relying on the button state
			// from the last refresh. It upgrades by one level.
			if (UserService.CanSpendCurrency(this.UserTrader.NextTraderUpgrade.UpgradeCurrencyType, this.GetUpgradeCost()))
			{
				SoundManager.PlayButtonBuy();
				UserService.UpgradeUserTrader(this.UserTrader, 1);
			}
		}
		public void OnSwitchButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ViewManager.SwitchTraderMenuPanelView.Show(true);
			ViewManager.SwitchTraderMenuPanelView.Init(this.UserTraderSpot);
		}
		/// <summary>
		/// ForceUpdateCanvases makes layout positions current before they are read. The vertical
		/// gap between the content and this element, in the ScrollRect's local space, becomes the
		/// content's new y, less 4. For example, content at 0 and element at -300 gives 296.
		/// </summary>
		public void ScrollTo()
		{
			Canvas.ForceUpdateCanvases();
			RectTransform contentRect = base.GetComponentInParent<VerticalLayoutGroup>().GetComponent<RectTransform>();
			ScrollRect scrollRect = base.GetComponentInParent<ScrollRect>();
			scrollRect.StopMovement();
			float contentY = scrollRect.transform.InverseTransformPoint(contentRect.position).y - scrollRect.transform.InverseTransformPoint(base.transform.position).y;
			contentY -= 4f;
			contentRect.anchoredPosition = new Vector2(contentRect.anchoredPosition.x, contentY);
		}
	}
}
