/*
 * Runs the main game HUD: currency counters, buff text, a scrolling news headline, skill buttons,
 * visitor buttons for police, traders, mail, decoration and the offline vault, and click handlers
 * that open panels through ViewManager. Init must run first: it subscribes handlers to UserData
 * and per-map user objects through PropertyWeakSubscription, hands each subscription to
 * AddDisposable, and calls each handler once so the UI matches current state. Tutorial progress
 * decides which controls are blocked or hidden. Taps feed UserService and a click counter; at 100
 * counted taps the game pauses on a gold-pack offer. InitIAP registers the purchase callbacks that
 * grant store products and play bundle animations.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using IXNETEC.Business;
using IXNETEC.Services;
using System.Collections;
using Melsatra;
using System.Collections.Generic;
using DG.Tweening;

namespace IXNETEC.Views
{
    /// <summary>
    /// Main hud view.
    /// </summary>
    public class HUDView : BaseView
    {
		public UserData UserData { get; set; }
		public CurrentUserInvestor CurrentUserInvestor { get; set; }
		public UserPolice UserPolice { get; set; }
		public UserMail UserMail { get ; set; }
		public UserDecorationTrader UserDecorationTrader { get; set; }
		public UserRecommendTrader UserRecommendTrader { get; set; }
		public UserStoreProductBundle UserStoreProductBundle { get; set; }

		public UserTutorial FinishDialog { get; set; }
		public UserWorldMap UserWorldMap { get; set; }

		public GameObject m_DailyNotice;

		public Text CoinText;
		public Text GemText;
		public Text LearningText;

		public Image ImageCoin;
		public Image ImageGem;
		public Image ImageLearning;

		public GameObject AchievementNotice;

		public Text HeadlineText;
		public GameObject AchievementBlock;
		public GameObject SettingBlock;
		public GameObject ServerMailBlock;

		public GameObject TopLeftContainer;
		public GameObject TopRightContainer;

		public Button PoliceButton;
		public Image PoliceHead;
		public Image PoliceBody;

		public Button TraderBuyButton;
		public Image TraderBuyHead;
		public Image TraderBuyBody;

		public Button TraderSellButton;
		public Image TraderSellHead;
		public Image TraderSellBody;

		public Button DecorationOfferButton;

		public Button RecommendTraderButton;
		public Image RecommendTraderHead;
		public Image RecommendTraderBody;

		public Button MailButton;
		public RectTransform MailIcon;

		public Button OfflineVaultButton;
		public RectTransform OfflineVaultIcon;

		public Text BuffText;

		public LayoutGroup SkillButtonGird;
		public GameObject SkillButtonPrefab;
		/// <summary>
		/// Skill buttons currently shown. Init replaces this list, UpdateSkillIcon can append to
		/// it, and OnVideoClick scans it for an active HoldingCoin skill.
		/// </summary>
		public List<HUDSkillButtonView> List = new List<HUDSkillButtonView>();

		public GameObject TapEventActiveContainer;
		public Image TapEventProgress;
		public Text TapEventText;
        public Text TapEventCoinText;

        public GameObject TapEventCompleteContainer;
		public Text SuccessText;
		public Text FailText;

		public GameObject BtnWorldMap;
		public GameObject BtnQuest;
		public Image ImageNewQuest;
		public Image ImageCompleteQuest;

		public GameObject BgOverlay;

		private RectTransform _buffTextRectTransform;

		public TapButtonNew TapButton;
		public Button OrgTapButton;

		public GameObject CheatNewBundleButtonArray;
		public NewBundleButton NewBundleButton;

        public GameObject BtnInvite;//邀请按钮

        /// <summary>
        /// Set while the top containers are greyed out, so UpdatePlayerDisabled greys them only
        /// once and re-enables them only after they were greyed.
        /// </summary>
        private bool _playerDisabled;

        /// <summary>
        /// Looping colour tween on the tap-event progress bar. It is killed before a new one starts
        /// so two loops never fight over the same colour.
        /// </summary>
        private Tweener _tapEventTweener;

        /// <summary>
        /// Tween that scrolls the news headline. It is killed before a new headline starts and when
        /// the language changes.
        /// </summary>
        private Tweener _tweener;

        public Text m_VideoClickTimer;
        public GameObject m_VideoIcon;
        /// <summary>
        /// Seconds left on the video auto-tapper. StartClickAuto resets it to 180 and AutoClick
        /// lowers it by 0.1 on each tick.
        /// </summary>
        private float ClickTimer = 180f;
        public TranslateTextObject[] TranslateTextList;

		[SerializeField]
		private GameObject m_InvestorChangeView = null;

		/// <summary>
		/// Pauses the game with timeScale 0 and shows the investor view with its start button
		/// hidden; the timer callback shows the button again and calls the SDK.
		/// </summary>
		private void ShowInvestorChangeView() {
			m_InvestorChangeView.SetActive (true);
			m_btnStartNow.SetActive(false);

			btnStartNowTimer = TimerScheduler.AddTimer (1000, 0, DelayShowHideInvenstorChangeView);

			Time.timeScale = 0;
		}

		/// <summary>
		/// Timer callback for ShowInvestorChangeView. It removes its own timer so the callback does
		/// not fire again, then shows the start button.
		/// </summary>
		private void DelayShowHideInvenstorChangeView() {
			TimerScheduler.RemoveTimer (btnStartNowTimer);
			m_btnStartNow.SetActive (true);
			UnityCallSDK.Instance.Ad_InvestPersonPage ();
		}

		/// <summary>
		/// Resumes the game and opens the tap-event bar for the current investor.
		/// OnTapEventActionTypeChanged returns early on "Active" and skips the remain-time and
		/// amount updates, so they are run here.
		/// </summary>
		public void HideInVestorChangeView() {
			Time.timeScale = 1;

			m_InvestorChangeView.SetActive (false);

			UserInvestor userTapEvent = CurrentUserInvestor.UserInvestor;

			TapEventActiveContainer.SetActive(true);
			TapEventActiveContainer.GetComponent<CanvasGroup>().alpha = 1f;
			TapEventProgress.color = Color.white;
			// The bar pulses between white and green every half second with no end (loops -1,
			// Yoyo) until OnTapEventActionTypeChanged kills the tween.
			_tapEventTweener = TapEventProgress.DOColor(Color.green, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

			TapEventCoinText.text = UserService.GetTranslatedNewMessage ("UI_TapEvent_Earn") + " " + userTapEvent.RequireAmount.ToString () + "!";

			OnTapEventActionRemainTimeChanged ();
			OnTapEventAmountChanged();
		}

		[SerializeField]
		private GameObject m_GoldPackView = null;
		[SerializeField]
		private GameObject m_btnStartNow = null;
		[SerializeField]
		private GameObject m_btnNoThanks = null;
		[SerializeField]
		private Text m_GoldPackViewTxt = null;


		/// <summary>
		/// Handles from TimerScheduler.AddTimer. They are kept so each callback can remove its own
		/// timer.
		/// </summary>
		private uint btnStartNowTimer;
		private uint btnNoThanksTimer;
		private uint m_ClickTimer;

		/// <summary>
		/// Shows the gold-pack offer and pauses the game. The early return stops the timer and the
		/// pause from being set up twice when taps keep arriving while the offer is already open.
		/// </summary>
		private void ShowGoldPackView() {
			if (m_GoldPackView.activeSelf) {
				return;
			}

			m_GoldPackView.SetActive (true);
			m_btnNoThanks.SetActive(false);
			// The offer repeats the current coin text, which is also the amount GetGoldPack
			// grants.
			m_GoldPackViewTxt.text = CoinText.text;

			btnNoThanksTimer = TimerScheduler.AddTimer(1000, 0, DelayShowNowThanksBtn);

			Time.timeScale = 0;
		}

		void Start() {
			UnityCallSDK.U3dCallSDK ("500");
		}
		/// <summary>
		/// Timer callback that removes its timer and then reveals the decline button. This gives
		/// the offer a short window with no way to dismiss it.
		/// </summary>
		private void DelayShowNowThanksBtn() {
			TimerScheduler.RemoveTimer (btnNoThanksTimer);
			m_btnNoThanks.SetActive(true);
			UnityCallSDK.Instance.Ad_GoldPack ();
		}

		/// <summary>
		/// Resumes time and sets the shared tap counter back to zero, so another 100 counted taps
		/// are needed before the offer returns.
		/// </summary>
		public void HideGoldPackView() {
			m_GoldPackView.SetActive (false);
			Time.timeScale = 1;

			UnityCallSDK.m_ClickTimes = 0;
		}

		/// <summary>
		/// Once the reward video completes, grants coins equal to the current balance, which
		/// doubles it (for example 5,000 becomes 10,000), then shows a dialog and closes the offer.
		/// </summary>
		public void GetGoldPack() {

			UnityCallSDK.Instance.Vd_GetGoldPack (() => {
				long getCoins = UserService.GetCurrentCoin ();
				UserService.EarnCoin (getCoins);
				DialogMgr._Instance.ShowDialog ("观看成功，奖励已下发");
				HideGoldPackView();
			});
		}

        /// <summary>
        /// Rewrites every registered text for the current language, then refreshes buff text and
        /// ends any headline in progress. The headline is cleared, not translated, because its text
        /// was already built from translated parts.
        /// </summary>
        public void UpdateTranslateText()
        {
            UpdateTranslateFontSize();
            foreach (var obj in TranslateTextList)
            {
                // Entries whose Text reference is null are skipped, so a list slot with no target
                // does not throw.
                if (obj.TranslateText != null)
                {
                    obj.TranslateText.text = UserService.GetTranslatedNewMessage(obj.TextValue);
                }
            }

            UpdateBuffText();
            if (_tweener != null)
            {
                _tweener.Kill();
                _tweener = null;
            }
            UserService.ClearCurrentNewsRecord();
            HeadlineText.text = string.Empty;
        }

        #region implemented abstract members of BaseView

        /// <summary>
        /// Wires the HUD to the user's data. It does nothing if UserData is not yet initialized, so
        /// calling it early leaves the HUD unsubscribed and a later call must follow.
        /// </summary>
        public void Init()
		{
			UserData = UserService.UserData;
			if (!UserData.Inited)
			{
				return;
			}

			// Every subscription below is followed by a direct call to its handler, because
			// subscribing alone would not show the current value until the property next changes.
			AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.UserGem , OnUserGemChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.TriggerCurrentLearning, OnUserLearningChanged));
            OnUserGemChanged();
            OnUserLearningChanged();

            AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserPlayer, () => UserService.UserPlayer.ActionType , OnUserPlayerActionTypeChanged));
			// Each Update...State call subscribes to the object for the current world map and then
			// refreshes the matching button.
			UpdateUserPoliceState();

			AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.BuyRecommendInvestment , OnBuyRecommendInvestmentChanged));
			AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.SellRecommendInvestment , OnSellRecommendInvestmentChanged));
			OnBuyRecommendInvestmentChanged ();
			OnSellRecommendInvestmentChanged ();

			UpdateUserMailState();

			UpdateUserDecorationTraderState();

			UpdateUserRecommendTraderState();

			UpdateOfflineCoin();

			CurrentUserInvestor = UserService.CurrentUserInvestor;
			AddDisposable(PropertyWeakSubscription.Subscribe(this.CurrentUserInvestor, () => this.CurrentUserInvestor.UserInvestor , OnInvestorChange));
			AddDisposable(PropertyWeakSubscription.Subscribe(this.CurrentUserInvestor, () => this.CurrentUserInvestor.InvestorActionTypeChange , OnTapEventActionTypeChanged));
			AddDisposable(PropertyWeakSubscription.Subscribe(this.CurrentUserInvestor, () => this.CurrentUserInvestor.InvestorRemainTime , OnTapEventActionRemainTimeChanged));
			AddDisposable(PropertyWeakSubscription.Subscribe(this.CurrentUserInvestor, () => this.CurrentUserInvestor.InvestorAmount , OnTapEventAmountChanged));

			// Creates a button for every active player skill. These views are instantiated under
			// SkillButtonGird, and UpdateSkillIcon decides which of them are visible.
			List = UserService.UserSkillDictionary.Values.Where (x=>x.IsActivePlayerSkill()).Select(x=>CreateSkillButtonView(x)).ToList();

			AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.HasAchievementReward , OnHasAchievementRewardChanged));
			OnHasAchievementRewardChanged ();

			AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.CurrentNewsRecord , OnCurrentNewsRecordChanged));
			// The handler on CurrentNewsRecord must be subscribed before this call, or the first
			// headline would be missed.
			UserService.AssignGameStartNews ();

			// The trillionaire panel only needs to open once, so no subscription is made when the
			// flag is already set.
			if (!UserData.BecomeTrillionaire)
			{
				AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.BecomeTrillionaire , OnBecomeTrillionaireChanged));
			}

			AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.EarnKeyTrigger , OnEarnedKey));
			AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.NewQuestTrigger , OnNewQuestTrigger));
			AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.CompleteQuestTrigger , OnCompleteQuestTrigger));
			OnNewQuestTrigger ();
			OnCompleteQuestTrigger ();

			// The subscription is only needed while the button is hidden;
			// OnWorldMapButtonActiveChange still syncs the button both ways.
			if (!UserData.WorldMapButtonActive)
			{
				AddDisposable(PropertyWeakSubscription.Subscribe(UserData, () => UserData.WorldMapButtonActive , OnWorldMapActive));
			}
			OnWorldMapButtonActiveChange ();

			// The RectTransform is cached before the coroutine starts, because
			// UpdateBuffTextPosition relies on it and checks it for null.
			_buffTextRectTransform = BuffText.GetComponent<RectTransform>();
			StartCoroutine(UpdateBuffText());

			// A positive CurrentBundleId means a bundle offer exists. Its button opens the new
			// bundle view with the id that NewBundleButton passes back; otherwise the button is
			// hidden.
			if (UserData.CurrentBundleId > 0)
			{
				UserStoreProductBundle = UserService.GetUserStoreProductBundle(UserData.CurrentBundleId);
				NewBundleButton.Init(UserData.CurrentBundleId, spid =>
				{
					ViewManager.NewStoreProductBundleView.Show(true);
					ViewManager.NewStoreProductBundleView.Init(spid);
				});
			}
			else
			{
				NewBundleButton.gameObject.SetActive(false);
			}
				
			SubscribeTutorial();

			// The background overlay starts hidden.
			ToggleBgOverlay(false);

			InitSDK();
			InitIAP();

			// The new tap button replaces the old one; its pointer up and down callbacks drive
			// finger state and per-tap rewards.
			TapButton.SetCallback(OnTapButtonPointerUp, OnTapButtonPointerDown);
			TapButton.gameObject.SetActive(true);
			OrgTapButton.gameObject.SetActive(false);
			UpdatePoliceIcon();
            UpdateTranslateText();

            UpdateSkillIcon();
            OnUpdateCoinLearningIcon ();

			Debug.Log ("unique identifier: " + SystemInfo.deviceUniqueIdentifier);

			// Paired with the RemoveListener in OnDestroy. The direct call sets the daily notice
			// for the current date.
			Messager.AddListener (GameEvent.DailyRewardRevice, OnDailyBonusReceive);
			OnDailyBonusReceive ();

			UnityCallSDK.Instance.CloseBanner ();

			// Resets the video auto-tapper so the label and the shaking icon show it as available.
			m_BInVideoClickBuff = false;
			m_VideoClickTimer.text = "帮点3分钟";
			m_VideoIcon.GetComponent<ShakeObject> ().enabled = true;

			//用户首次进入主场景
			if (PlayerPrefs.GetInt ("Game_MainPageNumber") == 0) {
				PlayerPrefs.SetInt ("Game_MainPageNumber", 1);
				UnityCallSDK.U3dCallSDKGameProgress ("Game_MainPageNumber");
			}
			UnityCallSDK.U3dCallSDKGameProgress ("Game_MainPageTimes");
		}


		/// <summary>
		/// True while the video auto-tapper runs; it blocks a second video request.
		/// </summary>
		private bool m_BInVideoClickBuff = false;
		/// <summary>
		/// Asks for a rewarded video that starts the auto-tapper. Nothing happens if the
		/// auto-tapper is already running or if a HoldingCoin skill button is currently active.
		/// </summary>
		public void OnVideoClick() {

			if (m_BInVideoClickBuff) {
				Debug.Log ("当前处于在点击状态中不在进行点击");
				return;
			}
				

			//当技能处于激活状态，视频点击就不激活
			for (int i = 0; i < List.Count; i++) {
				if (List [i] != null && List [i].UserSkill.SkillId == PlayerSkillId.HoldingCoin && List [i].UserSkill.ActionType == "Active") {
					Debug.Log ("当前处于在长按长赚状态不进行点击");
					return;
				}
			}

			UnityCallSDK.Instance.VideoClick (StartClickAuto);
		}

		/// <summary>
		/// Video reward callback. It arms the auto-tapper for 180 seconds with a repeating timer
		/// and keeps the handle so AutoClick can remove it.
		/// </summary>
		void StartClickAuto() {
			m_BInVideoClickBuff = true;
			ClickTimer = 180;
			m_ClickTimer = TimerScheduler.AddTimer (0, 100, AutoClick);
		}

		/// <summary>
		/// Each tick taps without counting toward the gold-pack threshold (bCalculate false) and
		/// lowers the timer by 0.1. From 180 it takes about 1,796 ticks to fall to 0.4, after which
		/// the timer is removed and the idle label and icon shake return.
		/// </summary>
		void AutoClick() {
			if (ClickTimer > 0.4f) {
				OnTapButtonPointerDown (false);
				ClickTimer -= 0.1f;
				// The label shows whole seconds as two digits; 12.7 shows as "12".
				m_VideoClickTimer.text = ((int)ClickTimer).ToString ("00") + " 秒";
				// Shaking stops while the auto-tapper runs, and the rotation is reset so the icon
				// does not stay tilted in mid-shake.
				m_VideoIcon.GetComponent<ShakeObject> ().enabled = false;
				m_VideoIcon.transform.localRotation = Quaternion.identity;
			} else {
				TimerScheduler.RemoveTimer(m_ClickTimer);
				m_BInVideoClickBuff = false;
				m_VideoClickTimer.text = "帮点3分钟";
				m_VideoIcon.GetComponent<ShakeObject> ().enabled = true;
			}
		}

		private void OnDestroy()
		{
			Messager.RemoveListener (GameEvent.DailyRewardRevice, OnDailyBonusReceive);
		}

		/// <summary>
		/// Sets the coin and learning icons from the atlas by names that UserService picks, so they
		/// follow the current world map.
		/// </summary>
		public void OnUpdateCoinLearningIcon() {
            ImageCoin.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName());
            ImageLearning.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetLearningIconName());
        }

		public void OnWorldMapButtonActiveChange() {
			BtnWorldMap.SetActive(UserData.WorldMapButtonActive);
		}

		/// <summary>
		/// Runs after a world-map switch. Every per-map subscription and icon is rebuilt, and skill
		/// buttons are added for the new map.
		/// </summary>
		public void OnWorldMapChanged() {
            UpdateSkillIcon(true);
			UpdateUserMailState ();
			UpdateUserDecorationTraderState ();
			UpdateUserRecommendTraderState ();
			UpdateUserPoliceState ();
			UpdateOfflineCoin ();
			UpdatePoliceIcon ();
            OnUpdateCoinLearningIcon();
        }

		public void OnNewQuestTrigger() {
			ImageNewQuest.gameObject.SetActive (UserData.NewQuestTrigger);
		}

		public void OnCompleteQuestTrigger() {
			ImageCompleteQuest.gameObject.SetActive (UserData.CompleteQuestTrigger);
		}

		/// <summary>
		/// Drops the previous mail subscription before subscribing to the new object, so only the
		/// current map's mail can change the button after a map switch. The same pattern is used
		/// for the decoration trader, recommend trader, police and offline vault.
		/// </summary>
		public void UpdateUserMailState()
		{
			if (_mailDisposable != null)
			{
				RemoveDisposable(_mailDisposable);
			}

			UserMail = UserService.GetUserMail();
			_mailDisposable = PropertyWeakSubscription.Subscribe(UserMail, () => UserMail.ActionType , OnMailActionTypeChanged);
			AddDisposable(_mailDisposable);
			OnMailActionTypeChanged ();
		}

		private IDisposable _mailDisposable;

		public void UpdateUserDecorationTraderState()
		{
			if (_userDecorationDisposable != null)
			{
				RemoveDisposable(_userDecorationDisposable);
			}

			UserDecorationTrader = UserService.GetUserDecorationTrader();
			_userDecorationDisposable = PropertyWeakSubscription.Subscribe(UserDecorationTrader, () => UserDecorationTrader.ActionType , OnDecorationTraderActionTypeChanged);
			AddDisposable(_userDecorationDisposable);
			OnDecorationTraderActionTypeChanged ();
		}

		private IDisposable _userDecorationDisposable;

		public void UpdateUserRecommendTraderState()
		{
			if (_userRecommendTraderDisposable != null)
			{
				RemoveDisposable(_userRecommendTraderDisposable);
			}

			UserRecommendTrader = UserService.GetUserRecommendTrader();
			_userRecommendTraderDisposable = PropertyWeakSubscription.Subscribe(UserRecommendTrader, () => UserRecommendTrader.ActionType , OnRecommendTraderActionTypeChanged);
			AddDisposable(_userRecommendTraderDisposable);
			OnRecommendTraderActionTypeChanged ();
		}

		private IDisposable _userRecommendTraderDisposable;

		public void UpdateUserPoliceState()
		{
			if (_userPoliceDisposable != null)
			{
				RemoveDisposable(_userPoliceDisposable);
			}

			UserPolice = UserService.GetUserPolice();
			_userPoliceDisposable = PropertyWeakSubscription.Subscribe(UserPolice, () => UserPolice.ActionType , OnUserPoliceActionTypeChanged);
			AddDisposable(_userPoliceDisposable);
            OnUserPoliceActionTypeChanged();
		}

		private IDisposable _userPoliceDisposable;

		public void UpdateOfflineCoin()
		{
			if (_offlineCoinDisposable != null)
			{
				RemoveDisposable(_offlineCoinDisposable);
			}

			UserWorldMap = UserService.GetUserWorldMap (UserService.GetCurrentWorldMapId());
			_offlineCoinDisposable = PropertyWeakSubscription.Subscribe(UserWorldMap, () => UserWorldMap.OfflineCoin , OnOfflineVaultCoinChanged);
			AddDisposable (_offlineCoinDisposable);
			OnOfflineVaultCoinChanged ();
		}

		private IDisposable _offlineCoinDisposable;

        /// <summary>
        /// Refreshes skill button visibility. With onChangeMap it first adds buttons for skills on
        /// the new map that have no button yet, matched by UserSkillId; it never removes any.
        /// </summary>
        public void UpdateSkillIcon(bool onChangeMap = false)
        {
            if (onChangeMap)
            {
                // OrderByDescending on a bool puts true first, so skills whose type is not
                // "Player_Unique" get their buttons added before unique ones.
                var userSkillList = UserService.UserSkillDictionary
                    .Values
                    .Where(x => x.IsActivePlayerSkill() && UserService.IsMatchWorldMap(x.WorldMapId))
                    .OrderByDescending(x => x.Skill.SkillType != "Player_Unique");
                
                // Skills are only added when the counts differ, so a mismatch in either direction
                // triggers the scan, but equal counts skip it.
                if (List.Count != userSkillList.Count())
                {
                    foreach (var us in userSkillList)
                    {
                        if (!List.Any(x => x.UserSkill.UserSkillId == us.UserSkillId))
                        {
                            var view = CreateSkillButtonView(us);
                            List.Add(view);
                        }
                    }
                }
            }

            for (var i = 0; i < List.Count; i++)
            {
                var skill = List[i];

                if (skill.UserSkill.SkillId == PlayerSkillId.HoldingCoin && skill.UserSkill.Level != 0)
                {
                    // fix bug 长赚技能长赚技能没解锁，但是却是显示的
                    skill.UserSkill.Locked = false;
                }

                // A button is visible only when its skill belongs to the current map, is unlocked
                // and has a level above zero.
                skill.gameObject.SetActive(UserService.IsMatchWorldMap(skill.UserSkill.WorldMapId) &&
                    skill.UserSkill.Locked == false && skill.UserSkill.Level > 0);
            }
        }

        /// <summary>
        /// Moves the buff text anchor to 0.42 of the screen height when the panel is up and to 0.18
        /// when it is down, keeping a 10-unit bottom offset. Before Init caches the transform, the
        /// call does nothing.
        /// </summary>
        public void UpdateBuffTextPosition(bool togglePanelUp)
        {
            if (_buffTextRectTransform != null)
            {
                _buffTextRectTransform.anchorMin = new Vector2(0.5f, !togglePanelUp ? 0.18f : 0.42f);
                _buffTextRectTransform.offsetMin = new Vector2(_buffTextRectTransform.offsetMin.x, 10);
            }
        }

        /// <summary>
        /// Coroutine started by Init that rebuilds the buff list every 0.2 seconds. Only buffs with
        /// time left that belong to the current map, or to map 0 for every map, are listed.
        /// </summary>
        IEnumerator UpdateBuffText()
        {
            while (true)
            {
                var text = string.Empty;
                foreach (var buff in UserService.UserBuffList.Where(x => x.RemainTime > 0 && (x.WorldMapId == UserService.GetCurrentWorldMapId() || x.WorldMapId == 0)))
                {
                    switch (buff.BuffType)
                    {
                        case "MajorTrade":
                            // Amount is a fraction, so 0.25 is shown as 25.
                            text += string.Format(UserService.GetTranslatedNewMessage("UI_Buff_MajorTrade"), buff.Amount * 100, buff.RemainTime) + "\n";
                            break;
                        case "CoinHold":
                            text += string.Format(UserService.GetTranslatedNewMessage("UI_Buff_CoinHold"), Converters.UnitTimerText(buff.RemainTime)) + "\n";
                            break;
                        case "AutomatedTrading":
                            // The amount shown is the buff multiplier times the tap skill's
                            // upgrade amount, cut to an integer; 1.5 with an upgrade of 10 shows
                            // 15.
                            text += string.Format(UserService.GetTranslatedNewMessage("UI_Buff_AutomatedTrading"), (int)(buff.Amount * UserService.CoinTap.CurrentSkillUpgrade.Amount), buff.RemainTime) + "\n";
                            break;
                        case "Overpowered":
                            text += string.Format(UserService.GetTranslatedNewMessage("UI_Buff_Overpowered"), Converters.UnitTimerText(buff.RemainTime)) + "\n";
                            break;
                        case "GemRecoverReduce":
                            // These daily-bonus buffs fill [AMOUNT] and [DURATION] placeholders
                            // instead of format slots. Each case reads its own daily bonus skill
                            // amount, times 100.
                            text += UserService.GetTranslatedNewMessage("UI_Buff_GemRecoverReduce").Replace("[AMOUNT]", (UserService.GetDailyBonusSkillAmount(501)* 100).ToString()).Replace("[DURATION]", Converters.UnitTimerText(buff.RemainTime)) + "\n";
                            break;
                        case "GrpPlayerInvestRefreshReduce":
                            text += UserService.GetTranslatedNewMessage("UI_Buff_GrpPlayerInvestRefreshReduce").Replace("[AMOUNT]", (UserService.GetDailyBonusSkillAmount(504) * 100).ToString()).Replace("[DURATION]", Converters.UnitTimerText(buff.RemainTime)) + "\n";
                            break;
                        case "GrpTraderAccuracyIncrease":
                            text += UserService.GetTranslatedNewMessage("UI_Buff_GrpTraderAccuracyIncrease").Replace("[AMOUNT]", (UserService.GetDailyBonusSkillAmount(503) * 100).ToString()).Replace("[DURATION]", Converters.UnitTimerText(buff.RemainTime)) + "\n";
                            break;
                        case "MarginalTradersBorrowAdd":
                            text += UserService.GetTranslatedNewMessage("UI_Buff_MarginalTradersBorrowAdd").Replace("[AMOUNT]", (UserService.GetDailyBonusSkillAmount(502) * 100).ToString()).Replace("[DURATION]", Converters.UnitTimerText(buff.RemainTime)) + "\n";
                            break;
                    }
                }
                BuffText.text = text;
                // Checked on every pass so the CoinTapHint tutorial can finish as soon as its
                // condition is met.
                UserService.CheckFinishTutorial("CoinTapHint");
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// Subscribes to the tutorials that change which HUD parts are blocked, and skips any that
        /// are already finished. The regional tutorials are null-checked, so a missing one is
        /// skipped.
        /// </summary>
        public void SubscribeTutorial()
        {
            this.FinishDialog = UserService.GetUserTutorial("FinishDialog");
            if (this.FinishDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(FinishDialog, () => FinishDialog.ActionType , UpdateTutorialBlock));
            }

            var JapanStartDialog = UserService.GetUserTutorial("JapanStartDialog");
            if (JapanStartDialog != null && JapanStartDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(JapanStartDialog, () => JapanStartDialog.ActionType , StartJapanTapTutorial));
            }

            var JapanMargineTradeFinishDialog = UserService.GetUserTutorial("JapanMargineTradeFinishDialog");
            if (JapanMargineTradeFinishDialog != null && JapanMargineTradeFinishDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(JapanMargineTradeFinishDialog, () => JapanMargineTradeFinishDialog.ActionType , StartJapanTapTutorial));
            }

            var spookyStartDialog = UserService.GetUserTutorial("SpookyStartDialog");
            if (spookyStartDialog != null && spookyStartDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(spookyStartDialog, () => spookyStartDialog.ActionType , StartSpookyTutorial));
            }

            var spookyFinishDialog = UserService.GetUserTutorial("SpookyIndexResultDialog");
            if (spookyFinishDialog != null && spookyFinishDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(spookyFinishDialog, () => spookyFinishDialog.ActionType , StartSpookyTutorial));
            }

            var englandStartDialog = UserService.GetUserTutorial("EnglandStartDialog");
            if (englandStartDialog != null && englandStartDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(englandStartDialog, () => englandStartDialog.ActionType , StartEnglandTutorial));
            }

            var englandFinishDialog = UserService.GetUserTutorial("EnglandLendDialog");
            if (englandFinishDialog != null && englandFinishDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(englandFinishDialog, () => englandFinishDialog.ActionType , StartEnglandTutorial));
            }

            // If the Spooky tutorial is already in progress when the HUD starts, its blocking is
            // applied now instead of waiting for a state change.
            if (spookyStartDialog != null && spookyFinishDialog != null)
            {
                if (spookyStartDialog.ActionType == "Started" || (spookyStartDialog.ActionType == "Finished" && spookyFinishDialog.ActionType != "Finished"))
                {
                    StartSpookyTutorial();
                }
            }
            UpdateTutorialBlock();
        }

        /// <summary>
        /// While the Japan tutorial runs (started, or start done but margin-trade end not done),
        /// the world map button is hidden; otherwise it follows WorldMapButtonActive. The Spooky
        /// and England versions below follow the same rule.
        /// </summary>
        public void StartJapanTapTutorial()
        {
            UpdateTutorialBlock();
            if (UserService.IsTutorialStarted("JapanStartDialog") || (UserService.IsTutorialFinished("JapanStartDialog") && !UserService.IsTutorialFinished("JapanMargineTradeFinishDialog")))
            {
                BtnWorldMap.SetActive(false);
            }
            else
            {
                OnWorldMapButtonActiveChange();
            }
        }

        public void StartSpookyTutorial()
        {
            UpdateTutorialBlock();
            if (UserService.IsTutorialStarted("SpookyStartDialog") || (UserService.IsTutorialFinished("SpookyStartDialog") && !UserService.IsTutorialFinished("SpookyIndexResultDialog")))
            {
                BtnWorldMap.SetActive(false);
            }
            else
            {
                OnWorldMapButtonActiveChange();
            }
        }

        public void StartEnglandTutorial()
        {
            UpdateTutorialBlock();
            if (UserService.IsTutorialStarted("EnglandStartDialog") || (UserService.IsTutorialFinished("EnglandStartDialog") && !UserService.IsTutorialFinished("EnglandLendDialog")))
            {
                BtnWorldMap.SetActive(false);
            }
            else
            {
                OnWorldMapButtonActiveChange();
            }
        }

        /// <summary>
        /// Creates one skill button under the skill grid. A skill found in "Active" is set back to
        /// "Idle" with no remaining time first, so a fresh button never starts mid-activation.
        /// </summary>
        public HUDSkillButtonView CreateSkillButtonView(UserSkill userSkill)
        {
            if (userSkill.ActionType == "Active")
            {
                userSkill.ActionRemainTime = 0;
                userSkill.ActionType = "Idle";
            }

            var gameObject = GameObject.Instantiate(this.SkillButtonPrefab);
            gameObject.transform.SetParent(this.SkillButtonGird.transform);
            // Scale is set back to one after reparenting so the button keeps its prefab size
            // inside the layout group.
            gameObject.transform.localScale = Vector3.one;

            var skillButtonView = gameObject.GetComponent<HUDSkillButtonView>();
            skillButtonView.Init(userSkill);
            return skillButtonView;
        }

        public void UpdateFBInviteButton()
        {
            if (UserService.IsTutorialFinished("FinishDialog") && !UserService.IsFinishInvite())
            {
                BtnInvite.SetActive(false);
            }
            else
            {
                BtnInvite.SetActive(false);
            }
        }

        /// <summary>
        /// Works out whether the HUD is in a blocking tutorial phase: the FinishDialog tutorial is
        /// unfinished or any regional tutorial is in progress. While blocked, the achievement,
        /// setting and server-mail blockers are shown and the quest button is hidden.
        /// </summary>
        public void UpdateTutorialBlock()
        {
            var isBlock = FinishDialog.ActionType != "Finished";

            // The bundle button only appears once the FinishDialog tutorial is finished and the
            // button reports it can display.
            NewBundleButton.gameObject.SetActive(NewBundleButton.CanDisplay() && FinishDialog.ActionType == "Finished");
            CheatNewBundleButtonArray.gameObject.SetActive(false);

            if (UserService.IsTutorialStarted("JapanStartDialog") || (UserService.IsTutorialFinished("JapanStartDialog") && !UserService.IsTutorialFinished("JapanMargineTradeFinishDialog")))
            {
                isBlock = true;
            }

            if (UserService.IsTutorialStarted("SpookyStartDialog") || (UserService.IsTutorialFinished("SpookyStartDialog") && !UserService.IsTutorialFinished("SpookyIndexResultDialog")))
            {
                isBlock = true;
            }

            if (UserService.IsTutorialStarted("EnglandStartDialog") || (UserService.IsTutorialFinished("EnglandStartDialog") && !UserService.IsTutorialFinished("EnglandLendDialog")))
            {
                isBlock = true;
            }

            AchievementBlock.SetActive(isBlock);
            SettingBlock.SetActive(isBlock);
            ServerMailBlock.SetActive(isBlock);

            BtnQuest.gameObject.SetActive(!isBlock);

            UpdateFBInviteButton();

            // The first unblocked pass starts the QuestButton tutorial once; the started and
            // finished checks stop it from starting again.
            if (!isBlock && !UserService.IsTutorialFinished("QuestButton") && !UserService.IsTutorialStarted("QuestButton"))
            {
                UserService.CheckStartTutorial("QuestButton");
                TapjoyManager.TrackEvent("tutorial_step_055_quest_open", 1);
            }


        }

        /// <summary>
        /// The coin text is refreshed on every physics step instead of through a subscription. It
        /// waits until Init has set UserData.
        /// </summary>
        public void FixedUpdate()
        {
            if (this.UserData != null)
            {
                CoinText.text = Converters.ShortenNumberText(UserService.GetCurrentCoin());
            }
        }

        void Update()
        {
            // Escape (also the Android back button) is passed to ViewManager's back handling.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                ViewManager.BackButtonClick();
            }
            if (Input.GetKey (KeyCode.M)) {
                if(Input.GetKeyDown (KeyCode.A))
                {
                    UserService.EarnCoin(999999999);
                }
                if (Input.GetKeyDown(KeyCode.B))
                {
                    UserService.EarnLearning(999999999);
                }
            }
        }

        public void OnUserGemChanged()
        {
            GemText.text = Converters.ShortenNumberText(UserData.UserGem);
        }

        public void OnUserLearningChanged()
        {
            LearningText.text = Converters.ShortenNumberText(UserService.GetCurrentLearning());
        }

        public void OnUserPlayerActionTypeChanged()
        {
			UpdatePlayerDisabled ();
        }

        public void OnUserPoliceActionTypeChanged()
        {
            // The police button stays visible through the active state and both bribe outcomes.
            PoliceButton.gameObject.SetActive(UserPolice.ActionType == "Active" || UserPolice.ActionType == "BribeSuccess" || UserPolice.ActionType == "BribeFail");
			UpdatePoliceIcon ();
			UpdatePlayerDisabled ();
        }

		/// <summary>
		/// Greys out and disables the top HUD buttons while the player is busy (action type not
		/// "Idle") or police are active, and restores them when both clear. When disabling,
		/// children named with "Police" are left usable so the player can still deal with the
		/// police.
		/// </summary>
		public void UpdatePlayerDisabled()
		{
			
			if (!_playerDisabled)
			{
				if (UserService.UserPlayer.ActionType != "Idle" || UserService.IsUserPoliceActive())
				{
					_playerDisabled = true;
					// GetComponentsInChildren(true) includes inactive children, so buttons hidden
					// now are also disabled and stay consistent when they appear.
					foreach (var button in TopLeftContainer.GetComponentsInChildren<Button>(true))
					{
						if (!button.gameObject.name.Contains("Police"))
						{
							button.enabled = false;
						}
					}

					foreach (var button in TopRightContainer.GetComponentsInChildren<Button>(true))
					{
						button.enabled = false;
					}

					foreach (var image in TopLeftContainer.GetComponentsInChildren<Image>(true))
					{
						if (!image.gameObject.name.Contains("Police"))
						{
							// The tint goes through canvasRenderer instead of Image.color, so the
							// image's own colour is kept and white restores it.
							image.canvasRenderer.SetColor(Color.grey);
						}
					}

					foreach (var image in TopRightContainer.GetComponentsInChildren<Image>(true))
					{
						image.canvasRenderer.SetColor(Color.grey);
					}

					ViewManager.CloseNoticeButtonPanel();
				}
			}

			// Restoring enables every button and whitens every image in both containers, including
			// the police ones that were never greyed.
			if (_playerDisabled && UserService.UserPlayer.ActionType == "Idle" && !UserService.IsUserPoliceActive())
			{
				_playerDisabled = false;
				foreach (var button in TopLeftContainer.GetComponentsInChildren<Button>(true))
				{
					button.enabled = true;
				}

				foreach (var image in TopLeftContainer.GetComponentsInChildren<Image>(true))
				{
					image.canvasRenderer.SetColor(Color.white);
				}

				foreach (var button in TopRightContainer.GetComponentsInChildren<Button>(true))
				{
					button.enabled = true;
				}

				foreach (var image in TopRightContainer.GetComponentsInChildren<Image>(true))
				{
					image.canvasRenderer.SetColor(Color.white);
				}
			}
		}

		/// <summary>
		/// Shows the buy-recommend button with the face of the trader at the recommended
		/// investment's spot, or hides it when there is no recommendation.
		/// </summary>
		public void OnBuyRecommendInvestmentChanged()
		{
            if (UserData.BuyRecommendInvestment != null)
            {
                TraderBuyButton.gameObject.SetActive(true);
				UserTrader userTrader = UserService.GetUserTraderBySpot (UserData.BuyRecommendInvestment.Spot);
				TraderBuyHead.sprite = ViewManager.GetHeadSprite(userTrader.Trader);
				TraderBuyBody.sprite = ViewManager.GetBodySprite(userTrader.Trader);
				CommonUIFunction.AdjustTraderHeadImage (TraderBuyHead);
				CommonUIFunction.AdjustTraderBodyImage (TraderBuyBody);

				// If either tutorial step can start here, every panel is closed so the highlighted
				// button is reachable. Because of ||, the Japan step is only checked when the
				// first one does not start.
				if (UserService.CheckStartTutorial("BuyRecommendButton") || UserService.CheckStartTutorial("JapanMargineBuyButton"))
                {
                    ViewManager.CloseAllPanel();
					if (UserService.IsTutorialStarted ("BuyRecommendButton")) {
						TapjoyManager.TrackTutorialEventOnce("tutorial_step_031_pointtraderbuy", 1);
					}
                }
            }
            else
            {
                TraderBuyButton.gameObject.SetActive(false);
            }
		}

		public void OnSellRecommendInvestmentChanged()
		{
			if (UserData.SellRecommendInvestment != null)
			{
				TraderSellButton.gameObject.SetActive(true);
				UserTrader userTrader = UserService.GetUserTraderBySpot (UserData.SellRecommendInvestment.Spot);
                TraderSellHead.sprite = ViewManager.GetHeadSprite(userTrader.Trader);
                TraderSellBody.sprite = ViewManager.GetBodySprite(userTrader.Trader);
				CommonUIFunction.AdjustTraderHeadImage (TraderSellHead);
				CommonUIFunction.AdjustTraderBodyImage (TraderSellBody);

				if (UserService.CheckStartTutorial("SellRecommendButton"))
				{
					ViewManager.CloseAllPanel();
					if (UserService.IsTutorialStarted ("BuyRecommendButton")) {
						TapjoyManager.TrackTutorialEventOnce("tutorial_step_037_pointtradersell", 1);
					}
				}
			}
			else
			{
				TraderSellButton.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Hides the decoration offer when the translated decoration name contains any of the
		/// listed substrings; otherwise it shows the offer while the trader is "Active". With no
		/// decoration the name stays empty and only the ActionType check applies.
		/// </summary>
		public void OnDecorationTraderActionTypeChanged()
		{
			string name = "";

			if (UserService != null && UserDecorationTrader != null && UserDecorationTrader.Decoration != null) {
				name = UserService.GetTranslatedNewMessage (UserDecorationTrader.Decoration.Name);
			}

            if (name.Contains("国旗") || name.Contains ("区旗") || name.Contains("意大洛斯") || name.Contains("巨龙之国") || name.Contains("镰刀"))
            {
                DecorationOfferButton.gameObject.SetActive(false);
            }
            else
            {
                DecorationOfferButton.gameObject.SetActive(UserDecorationTrader.ActionType == "Active");
            }
		}

		public void OnRecommendTraderActionTypeChanged()
		{
			RecommendTraderButton.gameObject.SetActive(UserRecommendTrader.ActionType == "Active");

			if (UserRecommendTrader.ActionType == "Active")
			{
				RecommendTraderHead.sprite = ViewManager.GetHeadSprite(UserRecommendTrader.Trader);
				RecommendTraderBody.sprite = ViewManager.GetBodySprite(UserRecommendTrader.Trader);
				CommonUIFunction.AdjustTraderHeadImage (RecommendTraderHead);
				CommonUIFunction.AdjustTraderBodyImage (RecommendTraderBody);
			}
		}

		/// <summary>
		/// When mail is "Present", a mail effect plays at the player's spot, the button shows and
		/// an event is tracked; any other state hides the button.
		/// </summary>
		public void OnMailActionTypeChanged()
		{
			if (UserMail.ActionType == "Present")
			{
				EffectManager.PopMailEffect(ViewManager.CharacterListView.PlayerSpot.transform.position);
			}

			MailButton.gameObject.SetActive(UserMail.ActionType == "Present");

			if (UserMail.ActionType == "Present") {
				TapjoyManager.TrackEvent("mail_show", 1);
			}
		}

		/// <summary>
		/// The vault button only appears when the current map has offline coins to collect.
		/// </summary>
		public void OnOfflineVaultCoinChanged()
		{
			OfflineVaultButton.gameObject.SetActive(UserWorldMap.OfflineCoin > 0);
		}

		public void OnInvestorChange() {
			Debug.Log ("my专属测试log-----------投资人来了");
			OnTapEventActionTypeChanged ();
		}

		/// <summary>
		/// Brings the tap-event UI in line with the investor's state. The old pulse tween is always
		/// killed first. "Active" hands over to the paused investor view and returns; "Complete"
		/// shows success or failure; "LeaveTransition" fades the result out; no investor or any
		/// other state hides both containers and empties the bar.
		/// </summary>
		public void OnTapEventActionTypeChanged()
		{
			if (_tapEventTweener != null) {
				_tapEventTweener.Kill ();
				_tapEventTweener = null;
			}

			UserInvestor userTapEvent = CurrentUserInvestor.UserInvestor;

			if (userTapEvent == null)
			{	TapEventActiveContainer.SetActive(false);
				TapEventCompleteContainer.SetActive(false);
				TapEventProgress.fillAmount = 0;
				return;
			}

			switch (userTapEvent.ActionType)
			{
			case "Active":
                ShowInvestorChangeView ();
				return;

			case "Complete":

                UserService.CheckFinishTutorial("TapEventHint");
                if (UserService.IsTutorialStarted("JapanTapEvent"))
                {
                    UserService.CheckFinishTutorial("JapanTapEvent");
                }

				// Fades to 0.01 alpha in 0.2 seconds before deactivating, so the bar fades out
				// instead of vanishing.
				TapEventActiveContainer.GetComponent<CanvasGroup>().DOFade(0.01f, 0.2f).OnComplete(() =>
	                {
		                TapEventActiveContainer.SetActive(false);
	                });

				TapEventCompleteContainer.SetActive(true);
				TapEventCompleteContainer.GetComponent<CanvasGroup>().alpha = 1f;
					
				SoundManager.StopMusic ();
				
                // Falling short of RequireAmount is a failure. For example, 80 of 100 plays the
                // fail sound and drops the fail text from 40 units above into place with a bounce.
                if (userTapEvent.Amount < userTapEvent.RequireAmount)
                {
                    // failed
					SoundManager.Play ("sfx_investor_fail");
					SuccessText.gameObject.SetActive (false);
					FailText.gameObject.SetActive (true);

					var rectTransform = FailText.GetComponent<RectTransform>();
	                rectTransform.anchoredPosition = new Vector2(0, 40);
	                var s = DOTween.Sequence();
	                s.AppendInterval(0.1f);
	                s.Append(rectTransform.DOAnchorPos(Vector2.zero, 0.6f).SetEase(Ease.OutBounce, 5));
	                s.Play();
                }
                else
                {
                    // succeed
					SoundManager.Play ("sfx_investor_success");
					SuccessText.gameObject.SetActive (true);
					FailText.gameObject.SetActive (false);

					// The success text starts at one tenth of its size and grows to 0.8 and then
					// 1.0, each step taking 0.3 seconds after a 0.1-second delay.
					SuccessText.transform.localScale = Vector3.one * 0.1f;
					var s = DOTween.Sequence();
	                s.AppendInterval(0.1f);
	                s.Append(SuccessText.transform.DOScale(0.8f, 0.3f).SetEase(Ease.OutBack, 10));
	                s.Append(SuccessText.transform.DOScale(1.0f, 0.3f).SetEase(Ease.OutBack, 5));
	                s.Play();
                }
				break;
			case "LeaveTransition":
                TapEventCompleteContainer.GetComponent<CanvasGroup>().DOFade(0.01f, 0.2f).OnComplete(() =>
	            {
		            TapEventCompleteContainer.SetActive(false);
	            });
				break;
			default:
				TapEventActiveContainer.SetActive(false);
				TapEventCompleteContainer.SetActive(false);
				TapEventProgress.fillAmount = 0;
				break;
            }
            
            OnTapEventActionRemainTimeChanged ();
			OnTapEventAmountChanged ();
		}

		/// <summary>
		/// The countdown text is only updated while the active container is shown, so changes
		/// during the paused investor view or after completion do nothing.
		/// </summary>
		public void OnTapEventActionRemainTimeChanged()
		{
			UserInvestor userTapEvent = CurrentUserInvestor.UserInvestor;
			if (TapEventActiveContainer.activeSelf && userTapEvent != null)
			{
				TapEventText.text = userTapEvent.ActionRemainTime.ToString() + "s";
			}
		}

		/// <summary>
		/// Fills the bar with Amount over RequireAmount; 30 of 120 gives 0.25. The float cast
		/// matters, because integer division would give 0 until the target is reached.
		/// </summary>
		public void OnTapEventAmountChanged()
		{
			UserInvestor userTapEvent = CurrentUserInvestor.UserInvestor;
			if (userTapEvent == null)
			{
				return;
			}

			TapEventProgress.fillAmount = (float)userTapEvent.Amount/ userTapEvent.RequireAmount;
		}

		public void OnHasAchievementRewardChanged()
		{
			AchievementNotice.SetActive(UserData.HasAchievementReward);
		}
		/// <summary>
		/// 领取每日奖励
		/// </summary>
		public void OnDailyBonusReceive ()
		{
			DateTime nextShowDate =  Convert.ToDateTime( PlayerPrefs.GetString ("NextRewardDay", DateTime.Now.ToString ()));
			if (DateTime.Now.Date >= nextShowDate.Date) {
				m_DailyNotice.SetActive (true);	
			} else {
				m_DailyNotice.SetActive (false);
			}
		}

		/// <summary>
		/// Extra distance the headline travels beyond its own width, so it fully leaves the view
		/// before the next one starts.
		/// </summary>
		private float HEADLINE_OFFSET_X = 200;
		/// <summary>
		/// Builds the current news headline and scrolls it right to left. A record for another
		/// world map is cleared at once. The finished tween clears the record and assigns the next
		/// one, which raises this handler again and keeps headlines cycling.
		/// </summary>
		public void OnCurrentNewsRecordChanged()
		{
			if (UserData.CurrentNewsRecord != null)
			{
				if (_tweener != null)
				{
					_tweener.Kill();
					_tweener = null;
				}

				if (!UserService.IsCorrectWorldMapNew(UserData.CurrentNewsRecord.News))
				{
					UserService.ClearCurrentNewsRecord();
					return;
				}

				var text = UserService.GetTranslatedNewMessage(UserData.CurrentNewsRecord.News.Description);
				// Placeholders are filled one at a time; a trader, decoration or investment that
				// is not found leaves its placeholder text unchanged.
				text = text.Replace("[PLAYER_NAME]", UserService.UserData.PlayerName);

				var trader = UserService.GetTrader(UserData.CurrentNewsRecord.TraderId);
				if (trader != null)
				{
					text = text.Replace("[TRADER_NAME]", UserService.GetTranslatedNewMessage(trader.Name));
				}

				var decoration = UserService.GetDecoration(UserData.CurrentNewsRecord.DecorationId);
				if (decoration != null)
				{
					text = text.Replace("[DECORATION_NAME]", UserService.GetTranslatedNewMessage(decoration.Name));
				}

				var playerInvestment = UserService.GetPlayerInvestment(UserData.CurrentNewsRecord.InvestmentId);
				if (playerInvestment != null)
				{
					text = text.Replace("[INVESTMENT_NAME]", UserService.GetTranslatedNewMessage(playerInvestment.InvestmentName));
				}
				text = text.Replace("[INVESTMENT_AMOUNT]", UserData.CurrentNewsRecord.InvestmentAmount.ToString());

				// Neutral news (no investment, or a price factor of 0) is wrapped in a cyan
				// rich-text tag, negative news in red, and positive news is left uncoloured here.
				if (playerInvestment == null || UserData.CurrentNewsRecord.News.PriceChangeFactor == 0)
				{
					text = "<color=#35ddff>" + text + "</color>" ;
				}else if(UserData.CurrentNewsRecord.News.PriceChangeFactor < 0)
				{
					text = "<color=#f63f2b>" + text + "</color>" ;
				}

				text = text.Replace("[INDEXPRICE]", UserData.CurrentNewsRecord.IndexPrice.ToString());
				// The forecast time is one point past IndexPredictPoint times the chart refresh
				// interval; point 2 with a 30-second interval gives 90 seconds.
				text = text.Replace("[FUTUREPOINT]", Converters.UnitTimerText((UserData.CurrentNewsRecord.IndexPredictPoint + 1)*UserService.GeneralConfig.IndexChartRefreshInterval, true, 1));

				if (UserData.CurrentNewsRecord.IndexPrice > 0)
				{
					if (UserData.CurrentNewsRecord.IndexPrice >= UserData.CurrentNewsRecord.IndexPrice)
					{
						text = "<color=lime>"  + text + "</color>" ;
					}else
					{
						text = "<color=#f63f2b>"  + text + "</color>" ;
					}
				}

				HeadlineText.text = text;

				// The canvas is rebuilt first so GetWidth returns the width of the new text, not
				// the previous headline.
				Canvas.ForceUpdateCanvases();
				HeadlineText.rectTransform.localPosition = new Vector3(0, -12, 0);

				// Moves from x 0 to minus (width + 200) at 20 units per second; a 600-wide
				// headline travels 800 units over 40 seconds.
				_tweener = DOTween.To(() => HeadlineText.rectTransform.localPosition, x => HeadlineText.rectTransform.localPosition = x, new Vector3(-(HeadlineText.rectTransform.GetWidth() + HEADLINE_OFFSET_X), -12, 0), (HeadlineText.rectTransform.GetWidth() + HEADLINE_OFFSET_X) / 20).SetEase(Ease.Linear).OnComplete(() =>
	                {
		                UserService.ClearCurrentNewsRecord();
		                UserService.AssignCurrentNewsRecord();
	                });
			}
		}

		/// <summary>
		/// Runs when the trillionaire flag changes and replaces any open panel with the
		/// trillionaire panel.
		/// </summary>
		public void OnBecomeTrillionaireChanged()
		{
			ViewManager.CloseAllPanel();
			ViewManager.TrillionairePanelView.Show(true);
			ViewManager.TrillionairePanelView.Init();
		}

		public void OnEarnedKey()
		{
			ViewManager.CloseAllPanel();
			ViewManager.EarnKeyPanelView.Show(true);
			ViewManager.EarnKeyPanelView.Init(UserService.GetEarnKeyTarget(), () => {});
		}

		/// <summary>
		/// Shows the world map button and starts its dialog tutorial once the button becomes
		/// active.
		/// </summary>
		public void OnWorldMapActive()
		{
			OnWorldMapButtonActiveChange();
			ViewManager.CloseAllPanel();
			UserService.CheckStartTutorial("WorldMapDialog");
		}

        #endregion

        #region Click events

        public void OnSettingButtonClick()
        {
			SoundManager.PlayButtonGeneral();
            ViewManager.SettingPanelView.Show(true);
            ViewManager.SettingPanelView.Init();
        }

        public void OnAchievementButtonClick()
        {
			SoundManager.PlayButtonGeneral();
            ViewManager.AchievementMenuPanelView.Show(true);
            ViewManager.AchievementMenuPanelView.Init();
			UnityCallSDK.Instance.OpenAchievement ();
        }

        public void OnServerMailButtonClick()
        {
			SoundManager.PlayButtonGeneral();
            ViewManager.ServerMailPanelView.Show(true);
            ViewManager.ServerMailPanelView.Init();
        }

        public void OnNewsButtonClick()
        {
			SoundManager.PlayButtonGeneral();
            // The news menu stays closed until the FinishDialog tutorial is finished.
            if (UserService.IsTutorialFinished("FinishDialog"))
            {
                ViewManager.NewsMenuPanelView.Show(true);
                ViewManager.NewsMenuPanelView.Init();
            }
        }

		public void OnGiveUpButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			UserService.GiveUpUserInvestor ();
		}

		public void OnPoliceButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ViewManager.PolicePanelView.Show (true);
			ViewManager.PolicePanelView.Init ();
		}

        /// <summary>
        /// During the buy-recommend or Japan margin-buy tutorial, a click only moves the tutorial
        /// forward and opens no panel. Otherwise the investment type picks the panel: IndexForcast,
        /// Normal, or the marginal panel for any other type.
        /// </summary>
        public void OnTraderBuyRecommendButtonClick()
        {
			SoundManager.PlayButtonGeneral();
			if(UserService.IsTutorialStarted("BuyRecommendButton"))
            {
				UserService.CheckFinishTutorial("BuyRecommendButton");
				UserService.CheckStartTutorial("TraderInvestmentDialog");
				TapjoyManager.TrackTutorialEventOnce("tutorial_step_032_taptraderbuy", 1);
				return;
            }
            else if (UserService.IsTutorialStarted("JapanMargineBuyButton"))
            {
				UserService.CheckFinishTutorial("JapanMargineBuyButton");
				UserService.CheckStartTutorial("JapanMargineTradeDialog");
				return;
            }            

            if (UserData.BuyRecommendInvestment.InvestmentType == TraderInvestmentType.IndexForcast)
            {
                ViewManager.IndexForcastPanelView.Show(true);
                ViewManager.IndexForcastPanelView.Init(UserData.BuyRecommendInvestment);
            }
            else if (UserData.BuyRecommendInvestment.InvestmentType == TraderInvestmentType.Normal)
            {
                ViewManager.TraderInvestmentPanelView.Show(true);
                ViewManager.TraderInvestmentPanelView.Init(UserData.BuyRecommendInvestment);
            }
            else
            {
                ViewManager.TraderInvestmentMarginalPanelView.Show(true);
                ViewManager.TraderInvestmentMarginalPanelView.Init(UserData.BuyRecommendInvestment);
            }
        }

        public void OnTraderSellRecommendButtonClick()
        {
			SoundManager.PlayButtonGeneral();
			// Unlike the buy button, the tutorial step here does not return, so the investment
			// panel still opens on the same click.
			if (UserService.IsTutorialStarted ("SellRecommendButton"))
            {
				UserService.CheckFinishTutorial ("SellRecommendButton");
				TapjoyManager.TrackTutorialEventOnce("tutorial_step_038_taptradersell", 1);
            }
			if (UserData.SellRecommendInvestment.InvestmentType == TraderInvestmentType.Normal)
			{
				ViewManager.TraderInvestmentPanelView.Show (true);
				ViewManager.TraderInvestmentPanelView.Init(UserData.SellRecommendInvestment);
			}
			else
			{
				ViewManager.TraderInvestmentMarginalPanelView.Show (true);
				ViewManager.TraderInvestmentMarginalPanelView.Init(UserData.SellRecommendInvestment);
			}
        }

		public void OnDecorationOfferButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ViewManager.BuyDecorationPanelView.Show(true);
			ViewManager.BuyDecorationPanelView.Init(UserDecorationTrader.Decoration);
		}

		public void OnRecommendTraderButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ViewManager.RecommendTraderPanelView.Show(true);
			ViewManager.RecommendTraderPanelView.Init(UserRecommendTrader.Trader);
		}

		public void OnMailButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			if (UserMail.ActionType == "Present")
			{
				ViewManager.MailRewardPanelView.Show(true);
				ViewManager.MailRewardPanelView.Init(true);
			}
		}

		/// <summary>
		/// The earn panel gets the vault amount read before CollectOfflineVaultCoin runs, then the
		/// coin effect plays.
		/// </summary>
		public void OnOfflineVaultButtonClick()
		{
			ViewManager.EarnCurrencyPanelView.Show(true);
			ViewManager.EarnCurrencyPanelView.Init("Coin", UserWorldMap.OfflineCoin, EarnType.Others, null);
			UserService.CollectOfflineVaultCoin();
			EffectManager.MassiveCoinEffect();
		}

		public void OnBundleButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			ViewManager.StoreProductBundlePanelView.Show (true);
			ViewManager.StoreProductBundlePanelView.Init (UserStoreProductBundle);
		}

		/// <summary>
		/// The world map only opens after the WorldMapDialog tutorial is finished; the click also
		/// finishes the WorldMapButton step.
		/// </summary>
		public void OnBtnWorldMapClick() {
			if (UserService.IsTutorialFinished("WorldMapDialog"))
			{
				UserService.CheckFinishTutorial("WorldMapButton");
				ViewManager.WorldMapView.Show(true);
				ViewManager.WorldMapView.Init();
				UnityCallSDK.Instance.OpenWordPannel ();

				UnityCallSDK.U3dCallSDKGameProgress("Game_UnLockMap");
			}
		}

		public void OnBtnQuestClick() {
			UserQuest userQuest = UserService.GetCurrentQuest (true);
			SoundManager.PlayButtonGeneral();
			ViewManager.QuestPanelView.Show (true);
			ViewManager.QuestPanelView.Init (userQuest);
		}
		/// <summary>
		/// Handles a tap press. At 100 or more counted taps it shows the gold-pack offer and skips
		/// the tap entirely. Taps only count after the BuyPlayerInvestmentButton tutorial is
		/// finished and when bCalculate is true, so auto-taps never count.
		/// </summary>
		public void OnTapButtonPointerDown(bool bCalculate = true)
		{
			if (UnityCallSDK.m_ClickTimes >= 100) {
				ShowGoldPackView ();
				return;
			}
			UserService.UpdateFingerDown(true);
			// Each tap activates the coin-tap skill and then moves the learning, gem and token tap
			// counters forward.
			UserService.ActivePlayerSkill(UserService.CoinTap);

            UserService.UpdateLearningTapCount();
            UserService.UpdateGemTapCount();
            UserService.UpdateTokenTapCount();

			if (UserService.IsTutorialFinished ("BuyPlayerInvestmentButton")) {
				if (bCalculate) {
					UnityCallSDK.m_ClickTimes += 1;
					Debug.Log ("my专属测试log--------" + UnityCallSDK.m_ClickTimes);
				}
			}
		}

		/// <summary>
		/// Ends the held-finger state that OnTapButtonPointerDown started.
		/// </summary>
		public void OnTapButtonPointerUp()
		{
			UserService.UpdateFingerDown(false);
		}

		public void ToggleBgOverlay(bool flag)
		{
			BgOverlay.SetActive(flag);
		}

        public void OnBtnInviteClick()
        {
            ViewManager.FBInviteFriendPanelView.Show(true);
            ViewManager.FBInviteFriendPanelView.Init();
        }

		/// <summary>
		/// 初始化sdk
		/// </summary>
		public void InitSDK()
		{
			Melsatra.AdsService.IAdsService adsService;
			SC.TryResolve(out adsService);
			adsService.RequestAds();
		}

		/// <summary>
		/// Registers purchase callbacks when an IAPService can be resolved; without one, no
		/// purchase handling is set up.
		/// </summary>
		public void InitIAP()
		{
			IAPService iapService = null;
			SC.TryResolve(out iapService);

			if (iapService != null)
			{
				iapService.AddPurchaseSuccessAction(productId =>
                {
                    System.Action continuePromoCB = null;

                    // Purchases that complete before the FinishDialog tutorial is finished are
                    // ignored here.
                    if(UserService == null || !UserService.IsTutorialFinished("FinishDialog"))
                    {
                        return;
                    }

                    var storeProduct = UserService.GetStoreProductByProductId(productId);

					if (storeProduct.RemoveAds)
                    {
	                    UserService.RemoveAds ();
                    }

					// The purchasing flag is cleared so the store can take another purchase.
					SC.Resolve<IAPService> ().IsPurchasing = false;

					if (storeProduct.IsNonConsumable())
                    {
						// A non-consumable that was bought before is granted again with the second
						// argument true, and an alert is shown. A first purchase is granted
						// through the bundle animation path instead.
						if (UserService.HasBoughtStarterPack(storeProduct.StoreProductId))
                        {
                            ViewManager.CloseAllPanel();
                            ViewManager.AlertPanelView.Show (true);
                            ViewManager.AlertPanelView.Init ("Your already restored the packer", continuePromoCB);
							UserService.EarnUserStoreProductBundle(storeProduct.StoreProductId, true);
                        }
                        else
                        {
							ViewManager.CloseAllPanel();

							EarnAndPlayBundleAnimation(storeProduct.StoreProductId);

                            UserService.UpdateStatsAction("StarterPack");
                        }
                    }
					else if (storeProduct.ProductType == "ConsumableBundle" || storeProduct.ProductType == "PackageBundle")
                    {
						UserService.EarnUserStoreProductConsumableBundle(storeProduct.StoreProductId);

						if (storeProduct.ProductType == "ConsumableBundle")
                        {
							UserService.SetConsumableBundleCooldown(storeProduct.StoreProductId);
                        }

						ViewManager.EarnCurrencyPanelView.Show (true);
						ViewManager.EarnCurrencyPanelView.Init (storeProduct.StoreProductId, continuePromoCB);

						PlayConsumableBundleAnimation(storeProduct.StoreProductId);
                    }
                    else
                    {
						// Any other product type is granted as currency; types other than Token
						// and Key get the gem effect and are tracked as gems.
						UserService.EarnCurrency(storeProduct.ProductType, storeProduct.Amount);

						if (storeProduct.ProductType == "Token")
						{
							EffectManager.MassiveTokenEffect();
                            UserService.UpdateStatsAction("TokenBought", storeProduct.Amount);
                        }
						else if (storeProduct.ProductType == "Key")
						{
							EffectManager.MassiveKeyEffect();
                            UserService.UpdateStatsAction("KeysBought", storeProduct.Amount);
                        }
                        else
                        {
                            EffectManager.MassiveGemEffect();
                            UserService.UpdateStatsAction("GemsBought", storeProduct.Amount);
                        }

						ViewManager.EarnCurrencyPanelView.Show (true);
						ViewManager.EarnCurrencyPanelView.Init (storeProduct.ProductType, storeProduct.Amount, EarnType.IAP, continuePromoCB);
                    }
				});



				// A failed purchase shows the translated failure text, with [NEW_LINE] turned into
				// line breaks, passes on the callback it was given, and clears the purchasing
				// flag.
				iapService.AddPurchaseFailAction((productId, reason, continuePromoCB) => 
						{
							Debug.Log ("purchase fail reason: " + reason);
							ViewManager.AlertPanelView.Show (true);
							ViewManager.AlertPanelView.Init (UserService.GetTranslatedNewMessage("UI_Purchase_Fail").Replace("[NEW_LINE]", "\n"), continuePromoCB);
							SC.Resolve<IAPService>().IsPurchasing = false;
						});

				// Sends revenue for the purchased product to AppsFlyerService: the store product's
				// cost in USD, a quantity of 1, and its Sku. The tutorial gate matches the success
				// handler.
				iapService.AddPurchaseSuccessDetailAction (product => {

					if(UserService == null || !UserService.IsTutorialFinished("FinishDialog"))
						return;
					
					var storeProduct = UserService.GetStoreProductByProductId(product.definition.id);
					AppsFlyerService service = SC.Resolve<AppsFlyerService> ();
					if (service != null && storeProduct != null) {

                        service.ValidateIap(new AppsFlyerService.TrackIapEventParams() {

                            Product = product,
                            Currency = "USD",
                            Quantity = "1",
                            Revenue = storeProduct.PurchaseCost.ToString(),
                            Sku = storeProduct.Sku
                        });
					}

				});

			}
		}

        #endregion
    
		#region bundle animation
		/// <summary>
		/// Contents of the last bundle, set by the two methods below and read by BundleAnimation to
		/// choose which effects to play.
		/// </summary>
		private int _bundleTraderId = 0;
		private bool _duplicatedTrader = false;
		private bool _bundleWithGem = false;
		private bool _bundleWithLearning = false;
		private bool _bundleWithCoin = false;
		private bool _bundleWithToken = false;
		private bool _bundleWithKey = false;

		/// <summary>
		/// Records which currencies and which trader the bundle holds, then grants it and starts
		/// the animation. The trader's IsOwned is read before the grant, so it tells whether the
		/// trader was already owned and therefore a duplicate.
		/// </summary>
		public void EarnAndPlayBundleAnimation(int storeProductId)
		{
			_bundleTraderId = 0;
			_bundleWithGem = false;
			_bundleWithLearning = false;
			_bundleWithCoin = false;
			_bundleWithToken = false;
			_bundleWithKey = false;

			foreach (var storeProductBundle in UserService.GetStoreProductBundleList(storeProductId))
			{
				if (storeProductBundle.CurrencyType == "Gem")
				{
					_bundleWithGem = true;
				}
				else if (storeProductBundle.CurrencyType == "Coin")
				{
					_bundleWithCoin = true;
				}
				else if (storeProductBundle.CurrencyType == "Learning")
				{
					_bundleWithLearning = true;
				}
				else if (storeProductBundle.CurrencyType == "Token")
				{
					_bundleWithToken = true;
				}
				else if (storeProductBundle.CurrencyType == "Key")
				{
					_bundleWithKey = true;
				}
				else if (storeProductBundle.TraderId > 0)
				{
					var userTrader = UserService.GetUserTraderByTraderId(storeProductBundle.TraderId);
					if (userTrader != null)
					{
						_bundleTraderId = storeProductBundle.TraderId;
						_duplicatedTrader = (userTrader.IsOwned);
					}
				}
			}

			UserService.EarnUserStoreProductBundle(storeProductId);
			StartCoroutine(BundleAnimation());
		}

		/// <summary>
		/// Same scan as EarnAndPlayBundleAnimation but without traders or granting, because
		/// consumable contents are granted by the caller. _bundleTraderId stays 0, so no trader
		/// overlay appears.
		/// </summary>
		public void PlayConsumableBundleAnimation(int storeProductId)
		{
			_bundleTraderId = 0;
			_bundleWithGem = false;
			_bundleWithLearning = false;
			_bundleWithCoin = false;
			_bundleWithToken = false;
			_bundleWithKey = false;

			foreach (var storeProductBundle in UserService.GetStoreProductBundleList(storeProductId))
			{
				if (storeProductBundle.CurrencyType == "Gem")
				{
					_bundleWithGem = true;
				}
				else if (storeProductBundle.CurrencyType == "Coin")
				{
					_bundleWithCoin = true;
				}
				else if (storeProductBundle.CurrencyType == "Learning")
				{
					_bundleWithLearning = true;
				}
				else if (storeProductBundle.CurrencyType == "Token")
				{
					_bundleWithToken = true;
				}
				else if (storeProductBundle.CurrencyType == "Key")
				{
					_bundleWithKey = true;
				}
			}

			StartCoroutine(BundleAnimation());
		}

		/// <summary>
		/// Plays one mass effect per included currency, 0.3 seconds apart. Gem, coin and key start
		/// at 0, 0.3 and 0.6 seconds, and a trader overlay follows at 0.9.
		/// </summary>
		public IEnumerator BundleAnimation()
		{
			if (_bundleWithGem)
			{
				EffectManager.MassiveGemEffect();
				yield return new WaitForSeconds(0.3f);
			}

			if (_bundleWithCoin)
			{
				EffectManager.MassiveCoinEffect();
				yield return new WaitForSeconds(0.3f);
			}

			if (_bundleWithLearning)
			{
				EffectManager.MassiveLearningEffect();
				yield return new WaitForSeconds(0.3f);
			}

			if (_bundleWithToken)
			{
				EffectManager.MassiveTokenEffect();
				yield return new WaitForSeconds(0.3f);
			}

			if (_bundleWithKey)
			{
				EffectManager.MassiveKeyEffect();
				yield return new WaitForSeconds(0.3f);
			}

			if (_bundleTraderId > 0)
			{
				var userTrader = UserService.GetUserTraderByTraderId(_bundleTraderId);
				ViewManager.EarnTraderOverlayView.Show(true);
				// A duplicated trader shows the GemGetchaDuplicateLearning amount, and a new
				// trader shows 0.
				ViewManager.EarnTraderOverlayView.Init(userTrader.Trader, !_duplicatedTrader ? 0 : UserService.GeneralConfig.GemGetchaDuplicateLearning, 0, 0 , true);
			}
		}
		#endregion
		/// <summary>
		/// Refreshes the police face from ViewManager's current police sprites; it is called again
		/// after a world-map change and on police state changes.
		/// </summary>
		public void UpdatePoliceIcon()
		{
			PoliceHead.sprite = ViewManager.GetPoliceHeadSprite();
			PoliceBody.sprite = ViewManager.GetPoliceBodySprite();
			CommonUIFunction.AdjustTraderHeadImage (PoliceHead);
			CommonUIFunction.AdjustTraderBodyImage (PoliceBody);
		}
	}
}
