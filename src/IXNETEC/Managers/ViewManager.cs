/*
 * Keeps Inspector references to the scene's atlases, world views, UI panels, loading screen and
 * canvas, and coordinates how panels open and close. Init asks EventService for active events,
 * prepares daily-bonus and bundle state in the callback, then schedules LoadOthers half a second
 * later to finish view setup and destroy panels that are no longer needed. Two structures track
 * what is open: one current bottom toggle panel, and a list used as a stack, whose last element is
 * the top and is what the back button acts on. Helper methods build atlas sprite names from entity
 * ids, and the rate-us and FB login flows chain panels through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using Melsatra.EventService;
using IXNETEC.Services;
using IXNETEC.Views;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Managers
{
    /// <summary>
    /// 用于管理UI的manager，一些UI的引用
    /// </summary>
    public class ViewManager : MonoBehaviour
    {
        /// <summary>
        /// Cached on the first read of UserService, which resolves it from SC.
        /// </summary>
        private UserService _UserService;

        public UserService UserService
        {
            get
            {
                if (_UserService == null)
                {
                    // Resolve is used here, unlike FacebookService, so this getter does not expect
                    // a null result.
                    _UserService = SC.Resolve<UserService>();
                }
                return _UserService;
            }
        }

        private IXNETECFacebookService _facebookService;

        private IXNETECFacebookService FacebookService
        {
            get
            {
                if (_facebookService == null)
                {
                    // TryResolve is used, so this may stay null; because the cache check is a null
                    // test, a later read tries again.
                    SC.TryResolve(out _facebookService);
                }
                return _facebookService;
            }
        }

        #region Atlas

        [Header("Atlas")]
        public Atlas UIAtlas;

        public Atlas IconAtlas;

        /// <summary>
        /// Every sprite getter below looks up names in this atlas.
        /// </summary>
        public SpriteAtlas MapAtlas;

        public Atlas OverlayAtlas;

        #endregion

        #region World Views

        [Header("World Views")]
        public DecorationListView DecorationListView;

        public CharacterListView CharacterListView;

        #endregion

        #region UI Views

        [Header("UI Views")]
        public HUDView HUDView;

        public PlayerSkillMenuPanelView PlayerSkillMenuPanelView;

        public TraderMenuPanelView TraderMenuPanelView;

        public PlayerInvestmentMenuPanelView PlayerInvestmentMenuPanelView;

        public DecorationMenuPanelView DecorationMenuPanelView;

        public NewStorePanelView StorePanelView;

        public MenuButtonView MenuButtonView;

        public NewsMenuPanelView NewsMenuPanelView;

        public SettingPanelView SettingPanelView;

        public AchievementMenuPanelView AchievementMenuPanelView;

        public BuyPlayerInvestmentPanelView BuyPlayerInvestmentPanelView;

        public PlayerInvestmentPanelView PlayerInvestmentPanelView;

        public TraderCollectionPanelView TraderCollectionPanelView;

        public TraderDetailPanelView TraderDetailPanelView;

        public TraderInvestmentPanelView TraderInvestmentPanelView;

        public TraderInvestmentMarginalPanelView TraderInvestmentMarginalPanelView;

        public SwitchTraderMenuPanelView SwitchTraderMenuPanelView;

        public EarnTraderPanelView EarnTraderPanelView;

        public StoreProductBundlePanelView StoreProductBundlePanelView;

        public NewStoreProductBundleView NewStoreProductBundleView;

        public BuyDecorationPanelView BuyDecorationPanelView;

        public PolicePanelView PolicePanelView;

        public RecommendTraderPanelView RecommendTraderPanelView;

        public SwitchDecorationMenuPanelView SwitchDecorationMenuPanelView;

        public CurrencyStorePanelView CurrencyStorePanelView;

        public MailRewardPanelView MailRewardPanelView;

        public EarnCurrencyPanelView EarnCurrencyPanelView;

        public InitGamePanelView InitGamePanelView;

        public TrillionairePanelView TrillionairePanelView;

        public EarnKeyPanelView EarnKeyPanelView;

        public AlertPanelView AlertPanelView;

        public EarnTraderOverlayView EarnTraderOverlayView;

        public PoliceOverlayView PoliceOverlayView;

        public QuitGamePanelView QuitGamePanelView;

        public WhatsNewPanelView WhatsNewPanelView;

        public PlayerCustomPanelView PlayerCustomPanelView;

        public WorldMapView WorldMapView;

        public ServerMailPanelView ServerMailPanelView;

        public EventStorePanelView EventStorePanelView;

        public DecorationDetailPanelView DecorationDetailPanelView;

        public PlayerCustomDetailPanelView PlayerCustomDetailPanelView;

        public DailyBonusPanelView DailyBonusPanelView;

        public AnimatedLoadingScreen AnimatedLoadingScreen;

        public SkillRewardPanelView SkillRewardPanelView;

        public iCloudBackupRestorePanelView iCloudBackupRestorePanelView;

        public IndexChartMenuPanelView IndexChartMenuPanelView;

        public IndexChartPanelView IndexChartPanelView;

        public IndexForcastPanelView IndexForcastPanelView;
        
        public LoanMenuPanelView LoanMenuPanelView;

        public LoanPanelView LoanPanelView;

        public WorldInfoPanelView WorldInfoPanelView;

        public ConfirmLendPanelView ConfirmLendPanelView;

        public LendResultPanelView LendResultPanelView;

        public ConfirmDebtPanelView ConfirmDebtPanelView;

        public EventMenuPanelView EventMenuPanelView;

        public QuestPanelView QuestPanelView;

        public iCloudAskToBackupPanelView iCloudAskToBackupPanelView;

        public ThankForRatingPanelView ThankForRatingPanelView;

        public RateUsPanelView RateUsPanelView;

        public FBLoginPanelView FBLoginPanelView;

        public FBLoginSuccessPanelView FBLoginSuccessPanelView;

        public FBSaveFoundPanelView FBSaveFoundPanelView;

        public FBRestoreSavePanelView FBRestoreSavePanelView;

        public YesNoAlertPanelView YesNoAlertPanelView;

        public FBInviteFriendPanelView FBInviteFriendPanelView;

        #endregion

        #region Loading

        [Header("Loading")]
        public GameObject LoadingScreen;

        public Text LoadingMessage;

        #endregion

        #region Font

        [Header("Font")]
        public Font DefaultFont;

        public Font OtherLanguageFont;

        #endregion

        #region Tutorial

        [Header("Tutorial")]
        public TutorialListView TutorialListView;

        #endregion

        #region Canvas

        [Header("Canvas")]
        
        public Canvas CanvasUI;

        #endregion

        #region Safe Region

        [Header("Safe Region")]
        public RectTransform SafeRegion;

        public GameObject ImageIphoneXTopBlock;

        public GameObject ImageIphoneXBottomBlock;

        /// <summary>
        /// Starts as an all-zero rect, so the first UpdateToSafeRegion call applies anchors unless
        /// the screen reports zero size.
        /// </summary>
        private Rect _lastSafeArea = new Rect(0, 0, 0, 0);

        #endregion

        private void Start()
        {
            // Sends a fixed code through UnityCallSDK once, when the component starts.
            UnityCallSDK.U3dCallSDK("905");
        }
        
        public IsoSortingManager IsoSortingManager
        {
            get
            {
                if (_IsoSortingManager == null)
                {
                    _IsoSortingManager = SC.Resolve<IsoSortingManager>();
                }
                return _IsoSortingManager;
            }
        }

        private IsoSortingManager _IsoSortingManager;

        protected IAPService IapService
        {
            get
            {
                if (_iapService == null)
                {
                    _iapService = SC.Resolve<IAPService>();
                }
                return _iapService;
            }
        }

        private IAPService _iapService;

        /// <summary>
        /// Created on demand by StackDisplayPanel. Plain list: duplicates are allowed, and the last
        /// element counts as the top of the stack.
        /// </summary>
        private List<BasePanelView> _stackDisplayPanel;

        /// <summary>
        /// The single bottom panel opened by ToggleShow. It is cleared by ToggleClose,
        /// CloseAllPanel and the back button, and each of them closes it first.
        /// </summary>
        private BaseBottomPanelView _currentTogglePanel;

        /// <summary>
        /// Set by Init and read later by LoadOthers, which runs after a delay.
        /// </summary>
        private bool _showWhatsNew;

        /// <summary>
        /// 打开关闭的时候（Action参数为true打开，参数为false关闭）都应该加入到栈中去
        /// </summary>
        private List<BasePanelView> StackDisplayPanel
        {
            get
            {
                if (_stackDisplayPanel == null)
                {
                    _stackDisplayPanel = new List<BasePanelView>();
                }
                return _stackDisplayPanel;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init(bool showWhatsNew = false)
        {
            // Saved in a field because LoadOthers runs through Invoke and takes no arguments.
            _showWhatsNew = showWhatsNew;
            DecorationListView.Init();

            ImageIphoneXTopBlock.SetActive(false);
            ImageIphoneXBottomBlock.SetActive(false);
            
            // The rest of setup waits for the server reply, so LoadOthers is only scheduled once
            // the event list has arrived.
            EventService.Instance.GetActiveEventInfo(delegate(List<ServerEventInfo> eventList)
            {
                // Server time is used rather than device time, so the daily-bonus timestamp
                // follows the server clock.
                UserService.InitDailyBonusTimestamp(EventService.Instance.GetNowServerTime());
                // Ends as the smallest EventId among events with Iap set; 0 means none was found.
                // Example: Iap events 7 and 3 plus a non-Iap event 1 give 3.
                int num = 0;
                if (eventList != null)
                {
                    foreach (ServerEventInfo serverEventInfo in eventList)
                    {
                        if (serverEventInfo.Iap && (num == 0 || num > serverEventInfo.EventId))
                        {
                            num = serverEventInfo.EventId;
                        }
                    }
                }
                UserService.InitStartBundleOrEventBundle(num);
                // The call is made by method-name string, so renaming LoadOthers would silently
                // stop it from running.
                Invoke("LoadOthers", 0.5f);
            }, true);
        }

        /// <summary>
        /// Returns the whole screen from the origin. Example: on a 1125x2436 screen
        /// UpdateToSafeRegion turns this into anchors (0,0) and (1,1).
        /// </summary>
        private Rect GetSafeArea()
        {
            float x = 0;
            float y = 0;
            float width = Screen.width;
            float height = Screen.height;

            return new Rect(x, y, width, height);
        }

        /// <summary>
        /// 转到安全区域 iPhoneX
        /// </summary>
        public void UpdateToSafeRegion()
        {
            var safeArea = GetSafeArea();

            // Anchors are reassigned only when the area changes, so calling this often costs
            // little.
            if(_lastSafeArea != safeArea)
            {
                Vector2 anchorMin = safeArea.position;
                Vector2 anchorMax = safeArea.position + safeArea.size;
            
                // Dividing by the screen size turns pixel positions into the 0–1 anchor fractions
                // that RectTransform uses.
                anchorMin.x /= Screen.width;
                anchorMin.y /= Screen.height;
                anchorMax.x /= Screen.width;
                anchorMax.y /= Screen.height;

                SafeRegion.anchorMin = anchorMin;
                SafeRegion.anchorMax = anchorMax;

                _lastSafeArea = safeArea;
            }
        }
        
        /// <summary>
        /// Each world-dependent view is told about the map change first. CloseAllPanel then closes
        /// open panels and empties the display stack, so no panel from the old map stays on it.
        /// </summary>
        public void ChangeWorldMap()
        {
            DecorationListView.OnWorldMapChanged();
            CharacterListView.OnWorldMapChanged();
            HUDView.OnWorldMapChanged();
            BuyPlayerInvestmentPanelView.OnWorldMapChanged();
            DecorationMenuPanelView.OnWorldMapChanged();
            PlayerSkillMenuPanelView.OnWorldMapChanged();

            CloseAllPanel();
        }

        /// <summary>
        /// 因为loading的时候这次创建经常报错，移动到下一帧，并加大一点缓冲时间
        /// </summary>
        public void LoadOthers()
        {
            // These views are set up only now, after the server callback and the 0.5 s delay,
            // rather than inside Init.
            CharacterListView.Init();
            HUDView.Init();
            MenuButtonView.Init();
            TutorialListView.Init();
            // Coroutines on the loading animator are stopped before the loading screen is
            // destroyed.
            LoadingScreen.GetComponentInChildren<ImageAnimator>().GetComponent<MonoBehaviour>().StopAllCoroutines();
            // Once destroyed, LoadingScreen compares equal to null under Unity's object equality,
            // so the loading check in BackButtonClick stops blocking.
            Destroy(LoadingScreen.gameObject);

            if (UserService.UserData.Inited)
            {
                // A player who is already initialized never needs the first-run panel, so it is
                // removed.
                Destroy(InitGamePanelView.gameObject);
            }

            if (UserService.UserData.BecomeTrillionaire)
            {
                Destroy(TrillionairePanelView.gameObject);
            }

            if (!UserService.IsAnyTutorialActive())
            {
                // During a tutorial the background overlay is left alone; otherwise it is synced
                // to the panels now open.
                UpdateBgOverlay();
            }

            // Destroyed on every load, whatever the user data says.
            Destroy(iCloudBackupRestorePanelView.gameObject);

            if (_showWhatsNew)
            {
                // Show is called before Init here.
                WhatsNewPanelView.Show();
                WhatsNewPanelView.Init();
            }

            // Set last, so the flag is only true after every step above has run.
            UserService.UserData.LoadUIFinish = true;
        }

        public void TryShowDailyBonus()
        {
            // Daily bonus never pops up while any tutorial is active.
            if (UserService.IsAnyTutorialActive())
            {
                return;
            }

            var nextClaimableDailyBonus = UserService.GetNextClaimableDailyBonus();
            // A null result means nothing can be claimed, and no panel is shown.
            if (nextClaimableDailyBonus != null)
            {
                DailyBonusPanelView.Show(true);
                DailyBonusPanelView.Init(nextClaimableDailyBonus, true);
            }
        }

        /// <summary>
        /// 点击底部按钮toggle打开
        /// </summary>
        public bool ToggleShow(BaseBottomPanelView targetPanel)
        {
            // Returns false and does nothing when the panel is already current, so a repeated tap
            // does not reopen it. Otherwise the previous panel is closed before the new one is
            // shown, which keeps only one bottom panel open.
            if (_currentTogglePanel == targetPanel)
            {
                return false;
            }

            if (_currentTogglePanel != null)
            {
                _currentTogglePanel.Close(true);
            }
            targetPanel.Show(true);
            _currentTogglePanel = targetPanel;
            return true;
        }

        /// <summary>
        /// 点击底部的toggle面板关闭面板
        /// </summary>
        public void ToggleClose(BaseBottomPanelView targetPanel)
        {
            // A null target closes whatever bottom panel is current; a non-null target closes only
            // if it matches. The tutorial check runs only when something was actually closed.
            if (_currentTogglePanel != null && (_currentTogglePanel == targetPanel || targetPanel == null))
            {
                _currentTogglePanel.Close(true);
                _currentTogglePanel = null;
                //为了新手引导而写
                if (!UserService.IsTutorialFinished("KatchingMomentButton")&&!UserService.IsTutorialStarted("KatchingMomentButton"))
                {
                    // The tutorial is started only when it has neither finished nor started and
                    // IsKatchingReady reports true.
                    if (UserService.IsKatchingReady())
                        UserService.CheckStartTutorial("KatchingMomentButton");
                }
            }
        }

        public void CloseNoticeButtonPanel()
        {
            // GetComponentsInChildren without includeInactive returns only active objects, so only
            // panels open now are closed.
            var components = CanvasUI.GetComponentsInChildren<BasePanelView>();
            foreach (var view in components)
            {
                // Only these notice-style panel types are closed; every other open panel stays as
                // it is.
                if (view is TraderInvestmentPanelView ||
                    view is BuyDecorationPanelView ||
                    view is RecommendTraderPanelView ||
                    view is PolicePanelView ||
                    view is MailRewardPanelView)
                {
                    view.Close(true);
                }
            }
        }

        /// <summary>
        /// 关闭所有的面板
        /// 顺便将MenuButton设置成最初
        /// </summary>
        public void CloseAllPanel()
        {
            if (_currentTogglePanel != null)
            {
                _currentTogglePanel.Close(true);
                _currentTogglePanel = null;
                // Passing null resets the menu button highlight, since no bottom panel remains
                // selected.
                MenuButtonView.ToggleHighlight(null);
            }

            // Only panels active in the hierarchy are found, so hidden ones are not closed again.
            var childs = CanvasUI.GetComponentsInChildren<BasePanelView>();
            foreach (var child in childs)
            {
                child.Close(true);
            }

            // The stack is cleared after the closes, so it ends empty whatever each Close did to
            // it.
            StackDisplayPanel.Clear();
        }

        /// <summary>
        /// 更新UI剩余是否有置为遮挡层的判断，当前是否需要显示。
        /// </summary>
        public void UpdateBgOverlay()
        {
            // True if any panel under the canvas is active. The same flag is passed to both HUD
            // and menu button, so their overlays always match.
            var activeUI =
                CanvasUI.GetComponentsInChildren<BasePanelView>().Any(x => x.gameObject.activeSelf);
            HUDView.ToggleBgOverlay(activeUI);
            MenuButtonView.ToggleBgOverlay(activeUI);
            // After every overlay update, an interrupted promotional purchase gets a chance to
            // resume.
            ContinuePromotionIap();
        }

        /// <summary>
        /// 继续购买过程中断的促销内容。
        /// </summary>
        public void ContinuePromotionIap()
        {
            var activeUI = CanvasUI.GetComponentsInChildren<BasePanelView>().Any(x => x.gameObject.activeSelf);
            // A purchase resumes only when no panel is open, so it never pops up over an open UI.
            if (!activeUI && UserService != null)
            {
                //没有UI界面打开，也不处于新手引导状态的时候检测是否需要进行购买
                if (UserService.IsTutorialFinished("QuestButton"))
                {
                    // Gated on the QuestButton tutorial being finished, so no purchase flow starts
                    // during early tutorials.
                    IapService.ContinuePromotionalPurchases();
                }
            }
        }

        public Sprite GetHeadSprite(IXNETEC.Business.Trader trader)
        {
            // Example: TraderId 12 gives "trader_12_head_front_3".
            return MapAtlas.GetSprite(string.Format("trader_{0}_head_front_3", trader.TraderId));
        }

        public Sprite GetBodySprite(IXNETEC.Business.Trader trader)
        {
            // A non-empty Body overrides the trader id in the body sprite name, so traders can
            // share a body. The fail-body getter below does the same.
            if (!string.IsNullOrEmpty(trader.Body))
                return MapAtlas.GetSprite(string.Format("trader_{0}_stand_body_front_3", trader.Body));
            return MapAtlas.GetSprite(string.Format("trader_{0}_stand_body_front_3", trader.TraderId));
        }

        public Sprite GetFailHeadSprite(IXNETEC.Business.Trader trader)
        {
            return MapAtlas.GetSprite(string.Format("trader_{0}_fail_head_front_1", trader.TraderId));
        }

        public Sprite GetFailBodySprite(IXNETEC.Business.Trader trader)
        {
            if (!string.IsNullOrEmpty(trader.Body))
                return MapAtlas.GetSprite(string.Format("trader_{0}_fail_body_front_1", trader.Body));
            return MapAtlas.GetSprite(string.Format("trader_{0}_fail_body_front_1", trader.TraderId));
        }
        
        public Sprite GetLenderHeadSprite(IXNETEC.Business.Lender l)
        {
            return MapAtlas.GetSprite(string.Format("lend_character_{0}_head_front_3", l.LenderId));
        }

        public Sprite GetLenderBodySprite(IXNETEC.Business.Lender l)
        {
            return MapAtlas.GetSprite(string.Format("lend_character_{0}_stand_body_front_3", l.LenderId));
        }

        public Sprite GetPoliceHeadSprite(int worldMapId = 0)
        {
            // 0 means "use the current map". The format puts a literal 0 before the id, so map 3
            // gives "police_03_head_front_3" and map 12 gives "police_012_head_front_3".
            if (worldMapId == 0)
                worldMapId = UserService.GetCurrentWorldMapId();
            return MapAtlas.GetSprite(string.Format("police_0{0}_head_front_3", worldMapId));
        }

        public Sprite GetPoliceBodySprite(int worldMapId = 0)
        {
            if (worldMapId == 0)
                worldMapId = UserService.GetCurrentWorldMapId();
            return MapAtlas.GetSprite(string.Format("police_0{0}_stand_body_front_3", worldMapId));
        }

        public Sprite GetInvestorHeadSprite(IXNETEC.Business.Investor i)
        {
            // A literal 0 is put before the id here too, so InvestorId 2 gives
            // "investor_02_head_front_3".
            return MapAtlas.GetSprite(string.Format("investor_0{0}_head_front_3", i.InvestorId));
        }

        public Sprite GetInvestorBodySprite(IXNETEC.Business.Investor i)
        {
            return MapAtlas.GetSprite(string.Format("investor_0{0}_stand_body_front_3", i.InvestorId));
        }

        /// <summary>
        /// 开关canvas的射线检测（开关点击的响应）
        /// </summary>
        public void EnableGraphicRaycaster(bool flag)
        {
            // While false, no graphic on CanvasUI receives clicks. GetComponent gives null if the
            // canvas has no GraphicRaycaster, and the assignment would then throw.
            CanvasUI.GetComponent<GraphicRaycaster>().enabled = flag;
        }
        
        /// <summary>
        /// 更换语言的时候更新句柄
        /// </summary>
        public void UpdateTranslation()
        {
            // Only the views listed here are refreshed; a view added to the manager must be added
            // here to follow language changes.
            HUDView.UpdateTranslateText();
            PlayerSkillMenuPanelView.UpdateTranslateText();
            TraderMenuPanelView.UpdateTranslateText();
            PlayerInvestmentMenuPanelView.UpdateTranslateText();
            DecorationMenuPanelView.UpdateTranslateText();
            StorePanelView.UpdateTranslateText();
            EventMenuPanelView.UpdateTranslateText();
            NewsMenuPanelView.UpdateTranslateText();
            SettingPanelView.UpdateTranslateText();
            AchievementMenuPanelView.UpdateTranslateText();
            BuyPlayerInvestmentPanelView.UpdateTranslateText();
            PlayerInvestmentPanelView.UpdateTranslateText();
            TraderCollectionPanelView.UpdateTranslateText();
            TraderInvestmentPanelView.UpdateTranslateText();
            TraderInvestmentMarginalPanelView.UpdateTranslateText();
            SwitchTraderMenuPanelView.UpdateTranslateText();
            EarnTraderPanelView.UpdateTranslateText();
            RecommendTraderPanelView.UpdateTranslateText();
            SwitchDecorationMenuPanelView.UpdateTranslateText();
            MailRewardPanelView.UpdateTranslateText();
            EarnCurrencyPanelView.UpdateTranslateText();
            InitGamePanelView.UpdateTranslateText();
            TrillionairePanelView.UpdateTranslateText();
            AlertPanelView.UpdateTranslateText();
            EarnTraderOverlayView.UpdateTranslateText();
            QuitGamePanelView.UpdateTranslateText();
            WhatsNewPanelView.UpdateTranslateText();
            PlayerCustomPanelView.UpdateTranslateText();
            DecorationDetailPanelView.UpdateTranslateText();
            PlayerCustomDetailPanelView.UpdateTranslateText();
            IndexChartMenuPanelView.UpdateTranslateText();
            LoanMenuPanelView.UpdateTranslateText();
            WorldInfoPanelView.UpdateTranslateText();
            EarnKeyPanelView.UpdateTranslateText();
            LoanPanelView.UpdateTranslateText();
            ConfirmDebtPanelView.UpdateTranslateText();
            QuestPanelView.UpdateTranslateText();

            // The menu button updates its tap message instead of calling UpdateTranslateText.
            MenuButtonView.UpdateTapMessage();
        }

        /// <summary>
        /// Panel打开的时候加入显示栈中
        /// </summary>
        /// <param name="bpv"></param>
        public void AddShowPanelToStack(BasePanelView bpv)
        {
            // Duplicates are not checked; adding the same panel twice puts it on the stack twice.
            StackDisplayPanel.Add(bpv);
        }

        /// <summary>
        /// Panel关闭的时候移除显示栈中数据
        /// </summary>
        /// <param name="bpv"></param>
        public void RemoveShowPanelInStack(BasePanelView bpv)
        {
            // List.Remove takes out only the first match. A panel added twice and removed once
            // stays on the stack.
            StackDisplayPanel.Remove(bpv);
        }
        
        /// <summary>
        /// 安卓返回键点击，关闭当前显示栈顶的Panel
        /// </summary>
        public void BackButtonClick()
        {
            //loading状态，点击返回键不关闭any panel
            if (LoadingScreen != null && LoadingScreen.gameObject.activeSelf)
                return;

            //教学系统不能退出
            if (TutorialListView.transform.childCount > 0)
            {
                // While tutorial objects exist, back only toggles the quit prompt: it closes the
                // prompt if it is on top, and otherwise shows it. Normal panels stay open so the
                // tutorial cannot be escaped.
                if (StackDisplayPanel.Count > 0 && StackDisplayPanel[StackDisplayPanel.Count-1]==QuitGamePanelView)
                    StackDisplayPanel[StackDisplayPanel.Count - 1].Close(true);
                else
                {
                    QuitGamePanelView.Show();
                    QuitGamePanelView.UpdateTranslateText();
                }
                return;
            }

            if (StackDisplayPanel.Count > 0)
            {
                // Only the top panel is handled. The FB panels go through their own button
                // handlers rather than Close, so their callbacks still run.
                var last = StackDisplayPanel.Count - 1;

                if (StackDisplayPanel[last] == FBLoginPanelView)
                {
                    FBLoginPanelView.OnCloseButtonClick();
                }
                else if (StackDisplayPanel[last] == FBLoginSuccessPanelView)
                {
                    FBLoginSuccessPanelView.OnBtnOKClick();
                }
                else if (StackDisplayPanel[last] == FBSaveFoundPanelView)
                {
                }
                else if (StackDisplayPanel[last] == FBRestoreSavePanelView)
                {
                    FBRestoreSavePanelView.OnBtnNoClick();
                }
                else if (StackDisplayPanel[last] == InitGamePanelView)
                {
                    // The first-run panel is never closed by back; it shows the quit prompt
                    // instead.
                    QuitGamePanelView.Show();
                    QuitGamePanelView.UpdateTranslateText();
                }
                //商人现在弹出来的时候不能返回
                else if (StackDisplayPanel[last] == InitGamePanelView || StackDisplayPanel[last] == EarnTraderOverlayView)
                {
                    //什么都不做
                }
                else
                {
                    // Any other top panel is simply closed.
                    StackDisplayPanel[last].Close(true);
                }
            }
            else
            {
                // With no stacked panel, back first closes the bottom toggle panel and resets the
                // highlight. Only when nothing is open does it show the quit prompt.
                if (_currentTogglePanel != null)
                {
                    _currentTogglePanel.Close(true);
                    _currentTogglePanel = null;
                    MenuButtonView.ToggleHighlight(null);
                }
                else
                {
                    QuitGamePanelView.Show();
                    QuitGamePanelView.UpdateTranslateText();
                }
            }
        }

        /// <summary>
        /// 获取建筑物对应的图片，之前有分为不同类型的建筑物有朝向不同的图一说
        /// </summary>
        /// <param name="decoration"></param>
        /// <returns></returns>
        public Sprite GetDecorationSprite(IXNETEC.Business.Decoration decoration)
        {
            // Desk, Computer and Chair use the "_front" variant. Boss Spot tries the plain image
            // name and falls back to "_chair" if that lookup gives null. Example: Image "boss_a"
            // tries "boss_a", then "boss_a_chair".
            switch (decoration.DecorationType)
            {
                case "Desk":
                case "Computer":
                case "Chair":
                    return MapAtlas.GetSprite(decoration.Image + "_front");
                case "Boss Spot":
                    var sprite = this.MapAtlas.GetSprite(decoration.Image + "");

                    if (sprite != null)
                    {
                        return sprite;
                    }
                    return this.MapAtlas.GetSprite(decoration.Image + "_chair");
                default:
                    return MapAtlas.GetSprite(decoration.Image);
            }
        }

        /// <summary>
        /// 是否需要显示icloud备份界面
        /// </summary>
        /// <param name="cb"></param>
        public void ShowAskiCloudPanel(System.Action<bool> cb)
        {
            // The callback is handed to the panel before it is shown; the bool it receives is
            // decided by the panel.
            iCloudAskToBackupPanelView.Init(cb);
            iCloudAskToBackupPanelView.Show(true);
        }

        public void ShowUploadiCloudDataInSetting()
        {
            // Opens settings the way the HUD button does, then triggers cloud save as if the
            // player tapped it.
            HUDView.OnSettingButtonClick();
            SettingPanelView.OnCloudSaveButtonClick();
        }

        #region Rate Us

        /// <summary>
        /// The prompt shows once; a five-star rating is thanked before the callback runs.
        /// </summary>
        public void ShowRateUs(Action cb = null)
        {
            // Once the popup has been shown, the callback runs at once and nothing appears.
            if (UserService.HasShowRateUsPopup())
            {
                cb?.Invoke();
                return;
            }
            // The stat is recorded before the panel opens, so it counts even if the player
            // dismisses it.
            UserService.UpdateStatsAction(Business.StatsAction.ShowRateUsPopup);
            RateUsPanelView.Show();
            RateUsPanelView.Init((rated) =>
            {
                // When rated is false, cb runs directly; when true, cb is handed to the thanks
                // panel instead of being called here.
                if (rated)
                {
                    ThankForRatingPanelView.Show();
                    ThankForRatingPanelView.Init(cb);
                }
                else cb?.Invoke();
            });
        }

        #endregion

        #region FB

        public void FBLoginShotCut(Action cb = null)
        {
            // Opens the login panel with skipSuccessPanel set, then presses its connect button at
            // once, so the player skips the manual tap.
            ShowFBLogin(true, cb);
            FBLoginPanelView.OnBtnConnectNowClick();
        }

        // skipSuccessPanel = true, cb执行玩法之前就推出。
        public void ShowFBLogin(bool skipSuccessPanel = false, Action cb = null)
        {
            FBLoginPanelView.Show(true);
            // Without a login, cb runs right away. After a login, data decides the next step: null
            // means no cloud save and cb runs, otherwise the save-found panel is shown and runs cb
            // when it finishes. With skipSuccessPanel false, the success panel is shown first and
            // this same data check runs after it.
            FBLoginPanelView.Init((logined, data) =>
            {
                // 全部流程执行完以后退出所有窗口。
                if (!logined)
                {
                    cb?.Invoke();
                }
                else
                {
                    // skipSuccessPanel = true, cb执行玩法之前就推出。
                    if (skipSuccessPanel)
                    {
                        // Cloud 无存档
                        if (data == null)
                        {
                            cb?.Invoke();
                        }
                        // Cloud 有存档
                        else
                        {
                            FBSaveFoundPanelView.Show(true);
                            FBSaveFoundPanelView.Init(data, () => { cb?.Invoke(); });
                        }
                    }
                    else
                    {
                        FBLoginSuccessPanelView.Show(true);
                        FBLoginSuccessPanelView.Init(() =>
                        {
                            // Cloud 无存档
                            if (data == null)
                            {
                                cb?.Invoke();
                            }
                            // Cloud 有存档
                            else
                            {
                                FBSaveFoundPanelView.Show(true);
                                FBSaveFoundPanelView.Init(data, () => { cb?.Invoke(); });
                            }
                        });
                    }
                }
            });
        }

        #endregion
    }
}
