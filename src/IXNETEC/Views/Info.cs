/*
 * Unity UI views for traders: a panel of owned traders that can be sent to a seat spot, a
 * thank-you dialog shown after rating, a sleep button placed over a seat, and a collection grid
 * grouped by rank with coin and gem hire buttons. Views bind to model objects through Subscribe
 * calls whose disposables are stored with AddDisposable. Those subscriptions are released by
 * ClearDisposables, which the panels' Close overrides call on each element view they hold. Panels
 * instantiate element views from a prefab and keep them in lists, so a later Init call updates the
 * existing views instead of building new ones. Displays refresh through subscription callbacks, a
 * half-second coroutine or FixedUpdate polling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using IXNETEC.Business;
using Melsatra;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Specialized;
using System;

namespace IXNETEC.Views
{
    /********** SwitchTraderMenuPanelView ********/

    public class SwitchTraderMenuPanelView : BasePanelView
    {
        /// <summary>
        /// Element views persist across Init calls and are matched by UserTraderId, so each owned
        /// trader gets at most one view however often the panel is opened.
        /// </summary>
        public List<SwitchTraderElementView> List = new List<SwitchTraderElementView>();
        public LayoutGroup SwitchTraderElementGrid;
        public GameObject SwitchTraderElementPrefab;

        /// <summary>
        /// Walks owned traders from highest TraderRank down, creating a view for a trader seen for
        /// the first time and re-initialising an existing one. List keeps creation order, not rank
        /// order, once traders are added on later calls.
        /// </summary>
        public void Init(UserTraderSpot targetUserTraderSpot)
        {
            foreach (UserTrader userTrader in UserService.OwnedUserTraderList.OrderByDescending(x => x.Trader.TraderRank))
            {
                SwitchTraderElementView elementView = List.FirstOrDefault(x => x.UserTrader.UserTraderId == userTrader.UserTraderId);
                if (elementView == null)
                {
                    elementView = CreateElementView(userTrader, targetUserTraderSpot);
                    List.Add(elementView);
                }
                else elementView.Init(userTrader, targetUserTraderSpot);
                // Traders already on the current world map are hidden. For example, with current
                // map 2, a trader on map 2 is hidden and one on map 1 is shown.
                elementView.gameObject.SetActive(UserService.GetWordlMapIdByUserTrader(userTrader) != UserService.GetCurrentWorldMapId());
            }

            StartCoroutine(UpdateInfo());
            UpdateTranslateText();
        }

        /// <summary>
        /// Runs until Unity stops the coroutine, which happens when this GameObject is deactivated
        /// or destroyed. Every 0.5 seconds it refreshes every view in List.
        /// </summary>
        IEnumerator UpdateInfo()
        {
            while (true)
            {
                foreach (SwitchTraderElementView view in List) view.UpdateTraderInfo();
                yield return new WaitForSeconds(0.5f);
            }
        }

        public SwitchTraderElementView CreateElementView(UserTrader userTrader, UserTraderSpot targetUserTraderSpot)
        {
            GameObject elementObject = GameObject.Instantiate(SwitchTraderElementPrefab);
            // SetParent keeps world scale by default, so localScale is reset to one to keep the
            // prefab's size inside the grid.
            elementObject.transform.SetParent(SwitchTraderElementGrid.transform);
            elementObject.transform.localScale = Vector3.one;
            SwitchTraderElementView elementView = elementObject.GetComponent<SwitchTraderElementView>();
            elementView.Init(userTrader, targetUserTraderSpot);
            return elementView;
        }

        public void RemoveElementView(UserTrader userTrader)
        {
            // Matches by TraderId rather than UserTraderId and only drops the view from List; its
            // GameObject stays in the grid. If nothing matches, Remove receives null and the list
            // is unchanged.
            List.Remove(List.FirstOrDefault(x => x.UserTrader.TraderId == userTrader.TraderId));
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        public override void Close(bool transition = true)
        {
            // Releases each element's subscriptions before the base close so they stop updating a
            // closed panel.
            foreach (SwitchTraderElementView elementView in List) elementView.ClearDisposables();
            base.Close(transition);
        }
    }

    /********** ThankForRatingPanelView ********/

    public class ThankForRatingPanelView : BasePanelView
    {
        /// <summary>
        /// Optional callback, run after the dialog closes; null means nothing runs.
        /// </summary>
        Action _cb;

        public void Init(Action cb = null)
        {
            _cb = cb;
            UpdateTranslateText();
        }

        public void OnBtnOKClick()
        {
            SoundManager.PlayButtonGeneral();
            // Closes before invoking the callback, so the callback runs with this panel already
            // closing.
            Close();
            if (_cb != null) _cb.Invoke();
        }

        public void OnBtnCloseClick()
        {
            // The close button behaves exactly like OK, so the callback still runs.
            OnBtnOKClick();
        }

        public void OnBtnSendFeedbackClick()
        {
            // Goes through OK first, so the panel closes and the callback runs before the feedback
            // URL opens.
            OnBtnOKClick();
            Application.OpenURL(CommonUIFunction.GetFeedbackText());
        }

    }

    /********** TraderButtonView ********/

    public class TraderButtonView : BaseView
    {

        public UserTraderSpot UserTraderSpot { get; set; }
        public UserTrader UserTrader { get; set; }

        /// <summary>
        /// Places the button over the seat's world position. The position is converted to screen
        /// pixels and then into a 240x426 anchored space centred on the origin. Example: on a
        /// 1080x1920 screen, point (540,960) gives 540*240/1080-120 = 0 and 960*426/1920-213 = 0,
        /// the centre.
        /// </summary>
        public void Init(UserTraderSpot userTraderSpot)
        {
            UserTraderSpot = userTraderSpot;
            IsoSpot isoSpot = ViewManager.CharacterListView.SeatSpotDictionary[UserTraderSpot.Spot];
            Vector3 screenPoint = Camera.main.WorldToScreenPoint(isoSpot.transform.position);
            var wsPoint = GetComponent<RectTransform>();
            // 240 * 426 : base resolution of Anchored UI
            wsPoint.localPosition = new Vector3(screenPoint.x * 240f / Screen.width - 120f, screenPoint.y * 426f / Screen.height - 213f, 0);
            Resubscribe();
        }

        public void Resubscribe()
        {
            // Old subscriptions are cleared first; otherwise every rebuild would stack another
            // callback on the spot and on the previous trader.
            ClearDisposables();

            // UserTrader
            AddDisposable(UserTraderSpot.Subscribe(() => UserTraderSpot.UserTraderId, Resubscribe));

            if (UserTraderSpot.UserTrader != null)
            {
                UserTrader = UserTraderSpot.UserTrader;
                AddDisposable(UserTrader.Subscribe(
                    () => UserTrader.ActionType,
                    OnActionTypeChanged
                ));
            }
            else
            {
                UserTrader = null;
            }

            // Applies visibility at once rather than waiting for the first ActionType change.
            OnActionTypeChanged();
        }

        public void OnActionTypeChanged()
        {
            // Shown only while a trader occupies the spot and its ActionType is "IdleSleep"; an
            // empty spot hides the button.
            gameObject.SetActive(UserTrader != null && UserTrader.ActionType == "IdleSleep");
        }

        public void OnTraderButtonClick()
        {
            UserService.WakeUpTrader(UserTrader);
        }
    }

    /********** TraderCollectionElementView ********/

    public class TraderCollectionElementView : BaseElementView
    {
        public UserTrader UserTrader { get; set; }

        public Image TraderHead;
        public Image TraderBody;
        public Image TraderGradeBg;
        public Image TraderGradeFrame;
        public GameObject TraderMask;
        public Image NewIcon;
        public Image WorldLockedIcon;

        /// <summary>
        /// Looping scale pulse on the new icon, kept so it is created only once and can be killed
        /// when IsNew clears.
        /// </summary>
        Tweener _tweener;

        public void Init(UserTrader userTrader)
        {
            UpdateScrollRect();

            UserTrader = userTrader;

            TraderHead.sprite = ViewManager.GetHeadSprite(UserTrader.Trader);
            TraderBody.sprite = ViewManager.GetBodySprite(UserTrader.Trader);
            CommonUIFunction.AdjustTraderHeadImage(TraderHead, 0);
            CommonUIFunction.AdjustTraderBodyImage(TraderBody, 0);

            // Grade "Normal" gets the normal background and silver frame; any other grade string
            // gets the premium background and gold frame.
            TraderGradeBg.sprite = ViewManager.UIAtlas.GetSprite(UserTrader.Trader.TraderGrade == "Normal" ? "button_frame_bg_normal" : "button_frame_bg_premium");
            TraderGradeFrame.sprite = ViewManager.UIAtlas.GetSprite(UserTrader.Trader.TraderGrade == "Normal" ? "button_frame_silver" : "button_frame_gold");

            // Initial binding never scrolls; only the panel's later Init passes a scroll request.
            Resubscribe(false);
        }

        /// <summary>
        /// Adds an IsNew subscription on every call without clearing earlier ones here;
        /// TraderCollectionPanelView.Close is where ClearDisposables releases them.
        /// </summary>
        public void Resubscribe(bool scrollTo = false)
        {
            OnIsOwnedChanged(scrollTo);
            AddDisposable(UserTrader.Subscribe(() => UserTrader.IsNew, OnIsNewChanged));
            OnIsNewChanged();
            OnIsWorldLockChanged();

            UpdateTranslateText();
        }

        public void OnIsOwnedChanged(bool scrollTo)
        {
            bool isOwned = UserTrader.IsOwned;

            TraderMask.SetActive(!isOwned);

            // Unowned traders are dimmed to half grey, and the mask is shown over them.
            TraderHead.color = isOwned ? Color.white : new Color(0.5f, 0.5f, 0.5f);
            TraderBody.color = isOwned ? Color.white : new Color(0.5f, 0.5f, 0.5f);

            if (scrollTo)
            {
                // Layout groups position children lazily, so the canvases are rebuilt before
                // positions are read.
                Canvas.ForceUpdateCanvases();
                RectTransform contents = GetComponentInParent<VerticalLayoutGroup>().GetComponent<RectTransform>();
                ScrollRect scrollRect = GetComponentInParent<ScrollRect>();
                // Stops inertia that would otherwise keep moving the content after it is set.
                scrollRect.StopMovement();
                // Offset from the content's pivot to this element, both in scroll-rect space,
                // minus 4 units of margin. It does not depend on the current scroll, because both
                // points move together. Example: an element 300 units below the content pivot
                // gives y = 296.
                float y = scrollRect.transform.InverseTransformPoint(contents.position).y - scrollRect.transform.InverseTransformPoint(transform.position).y - 4f;
                contents.anchoredPosition = new Vector2(contents.anchoredPosition.x, y);
            }
        }

        public void OnIsNewChanged()
        {
            if (UserTrader.IsNew)
            {
                NewIcon.gameObject.SetActive(true);
                if (_tweener == null)
                {
                    // Scales the icon to 1.1 over 0.4 seconds and back, looping forever with -1
                    // loops.
                    _tweener = NewIcon.transform.DOScale(Vector3.one * 1.1f, 0.4f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                }
            }
            else
            {
                if (_tweener != null)
                {
                    // The tween is killed as well as the icon hidden; otherwise the infinite loop
                    // would keep running.
                    _tweener.Kill();
                    _tweener = null;
                }
                NewIcon.gameObject.SetActive(false);
            }
        }

        public void OnIsWorldLockChanged()
        {
            // Owned traders never show the lock icon. An unowned one shows it if any check below
            // matches, and the first match wins.
            if (!UserTrader.IsOwned)
            {
                // A positive UnlockWorldMapId that differs from the current map locks the trader.
                // For example, id 3 with current map 1 shows the icon, while id 0 falls through to
                // the event, daily-bonus and easter-egg checks.
                if (UserTrader.Trader.UnlockWorldMapId > 0 && UserTrader.Trader.UnlockWorldMapId != UserService.GetCurrentWorldMapId())
                {
                    WorldLockedIcon.gameObject.SetActive(true);
                    return;
                }
                if (UserService.IsEventItem("Trader", UserTrader.Trader.TraderId))
                {
                    WorldLockedIcon.gameObject.SetActive(true);
                    return;
                }
                if (UserService.IsDailyBonusTrader(UserTrader.Trader.TraderId))
                {
                    WorldLockedIcon.gameObject.SetActive(true);
                    return;
                }
                if (UserService.IsEasterEggTrader(UserTrader.Trader.TraderId))
                {
                    WorldLockedIcon.gameObject.SetActive(true);
                    return;
                }

                WorldLockedIcon.gameObject.SetActive(false);
                return;
            }
            WorldLockedIcon.gameObject.SetActive(false);
        }

        public void OnTraderButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Show is called before Init, so the detail panel is active when it is filled.
            ViewManager.TraderDetailPanelView.Show();
            ViewManager.TraderDetailPanelView.Init(UserTrader, TraderDetail.None);
        }
    }

    /********** TraderCollectionPanelView ********/

    public class TraderCollectionPanelView : BasePanelView
    {
        public List<TraderCollectionElementView> Rank5List = new List<TraderCollectionElementView>();
        public List<TraderCollectionElementView> Rank4List = new List<TraderCollectionElementView>();
        public List<TraderCollectionElementView> Rank3List = new List<TraderCollectionElementView>();
        public List<TraderCollectionElementView> Rank2List = new List<TraderCollectionElementView>();
        public List<TraderCollectionElementView> Rank1List = new List<TraderCollectionElementView>();

        public LayoutGroup Rank5TraderElementGrid;
        public LayoutGroup Rank4TraderElementGrid;
        public LayoutGroup Rank3TraderElementGrid;
        public LayoutGroup Rank2TraderElementGrid;
        public LayoutGroup Rank1TraderElementGrid;
        public GameObject BuyPlayerInvestmentElementPrefab;

        public Image GetchaCoinBg;
        public Image GetchaGemBg;
        public Image ImageGetchaCoinIcon;
        public Text GetchaCoinAmountText;
        public Text GetchaGemAmountText;
        public Button GetchaCoinButton;

        /// <summary>
        /// Set by the first Init so the rank lists and their GameObjects are built once; later
        /// calls only rebind.
        /// </summary>
        bool _inited = false;

        /// <summary>
        /// scrollTraderId is used only on later calls: only the element whose TraderId equals it
        /// scrolls into view, and the first, building call ignores it.
        /// </summary>
        public void Init(int scrollTraderId = 0)
        {

            if (!_inited)
            {
                _inited = true;

                // Each rank list filters the full UserTraderList, so a trader whose rank is
                // outside 1 to 5 gets no element view.
                Rank5List = UserService.UserTraderList
                .Where(x => x.Trader.TraderRank == 5).Select(x => CreateElementView(x))
                .ToList();
                Rank4List = UserService.UserTraderList
                    .Where(x => x.Trader.TraderRank == 4).Select(x => CreateElementView(x))
                    .ToList();
                Rank3List = UserService.UserTraderList
                    .Where(x => x.Trader.TraderRank == 3).Select(x => CreateElementView(x))
                    .ToList();
                Rank2List = UserService.UserTraderList
                    .Where(x => x.Trader.TraderRank == 2).Select(x => CreateElementView(x))
                    .ToList();
                Rank1List = UserService.UserTraderList
                    .Where(x => x.Trader.TraderRank == 1).Select(x => CreateElementView(x))
                    .ToList();

                GetchaGemAmountText.text = UserService.GeneralConfig.GetchaGemAmount.ToString();
            }
            else
            {
                // Ranks are visited from 5 down to 1, matching the grid order. Each visit re-binds
                // every element and reapplies visibility.
                for (int i = 5; i >= 1; i--)
                {
                    List<TraderCollectionElementView> list = null;
                    switch (i)
                    {
                        case 1:
                            list = Rank1List;
                            break;
                        case 2:
                            list = Rank2List;
                            break;
                        case 3:
                            list = Rank3List;
                            break;
                        case 4:
                            list = Rank4List;
                            break;
                        case 5:
                            list = Rank5List;
                            break;
                    }

                    foreach (TraderCollectionElementView elementView in list)
                    {
                        elementView.Resubscribe(elementView.UserTrader.TraderId == scrollTraderId);
                        // A negative UnlockWorldMapId hides an unowned trader. For example, -1 and
                        // unowned is hidden, while -1 and owned is shown. This is the same rule
                        // CreateElementView applies.
                        elementView.gameObject.SetActive(elementView.UserTrader.Trader.UnlockWorldMapId >= 0 || elementView.UserTrader.IsOwned);
                    }
                }
            }
            // The gem button background stays grey until the "FinishDialog" tutorial step is done,
            // matching the guard in OnGetchaGemButtonClick.
            GetchaGemBg.color = UserService.IsTutorialFinished("FinishDialog") ? Color.white : Color.grey;
            ImageGetchaCoinIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName(0));

            // Refreshes the coin cost text whenever the trader list changes, because the current
            // hire config's coin cost can differ after a hire.
            AddDisposable(UserService.UserTraderList.Subscribe(OnUserTraderListChanged));

            UpdateTranslateText();
            Canvas.ForceUpdateCanvases();
        }


        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            // cost
            OnUserTraderListChanged(this, null);
        }

        public TraderCollectionElementView CreateElementView(UserTrader userTrader)
        {
            GameObject elementObject = GameObject.Instantiate(BuyPlayerInvestmentElementPrefab);
            // Ranks 1 to 5 each map to their own grid; the element is parented there before its
            // scale is reset.
            switch (userTrader.Trader.TraderRank)
            {
                case 1:
                    elementObject.transform.SetParent(Rank1TraderElementGrid.transform);
                    break;
                case 2:
                    elementObject.transform.SetParent(Rank2TraderElementGrid.transform);
                    break;
                case 3:
                    elementObject.transform.SetParent(Rank3TraderElementGrid.transform);
                    break;
                case 4:
                    elementObject.transform.SetParent(Rank4TraderElementGrid.transform);
                    break;
                case 5:
                    elementObject.transform.SetParent(Rank5TraderElementGrid.transform);
                    break;
            }
            elementObject.transform.localScale = Vector3.one;
            TraderCollectionElementView elementView = elementObject.GetComponent<TraderCollectionElementView>();
            elementView.Init(userTrader);

            elementView.gameObject.SetActive(
                userTrader.IsOwned || userTrader.Trader.UnlockWorldMapId >= 0);

            return elementView;
        }

        public void FixedUpdate()
        {
            // Polled every physics step, so the coin button and its background follow the coin
            // balance without a subscription.
            bool isCanSpendCoin = UserService.CanSpendCurrency("Coin", UserService.GetCurrentTraderGetchaConfig().TraderGetchaCoin);

            GetchaCoinBg.color = isCanSpendCoin ? Color.white : Color.grey;

            GetchaCoinButton.enabled = isCanSpendCoin;
        }

        public void OnUserTraderListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A cost of 0 shows the translated free label; any other cost is shown through
            // ShortenNumberText.
            GetchaCoinAmountText.text = UserService.GetCurrentTraderGetchaConfig().TraderGetchaCoin == 0 ? UserService.GetTranslatedNewMessage("UI_Trader_Free") : Converters.ShortenNumberText(UserService.GetCurrentTraderGetchaConfig().TraderGetchaCoin);
        }

        public void OnGetchaCoinButtonClick()
        {
            long amount = UserService.GetCurrentTraderGetchaConfig().TraderGetchaCoin;

            // Affordability is checked again here, because the button state from FixedUpdate can
            // lag behind the balance.
            if (UserService.CanSpendCurrency("Coin", amount))
            {
                SoundManager.PlayButtonBuy();
                Close();
                int fragmentAmount = 0;
                int obtainedType = 0;
                // HireTrader returns the hired trader and fills fragmentAmount and obtainedType
                // through ref; both values are passed straight to the overlay.
                Trader trader = UserService.HireTrader("Coin", amount, ref fragmentAmount, ref obtainedType);

                // UI raycasts are switched off while the earn-trader overlay is shown.
                ViewManager.EnableGraphicRaycaster(false);
                ViewManager.EarnTraderOverlayView.Show();
                ViewManager.EarnTraderOverlayView.Init(trader, fragmentAmount, obtainedType, 0);
                ViewManager.TraderMenuPanelView.UpdateTraderCount();
                // Records the tutorial step, and then the analytics events, only after a
                // successful coin hire.
                UserService.CheckFinishTutorial("GetchaCoinButton");
                TapjoyManager.TrackTutorialEventOnce("tutorial_step_026_tapopendoor");

                TapjoyManager.TrackEvent("get_trader_coin");
            }
        }

        public void OnGetchaGemButtonClick()
        {
            // 투토리얼동안 Gem으로 Trader고용할 수 없음
            if (!UserService.IsTutorialFinished("FinishDialog"))
            {
                return;
            }

            if (UserService.CanSpendCurrency("Gem", UserService.GeneralConfig.GetchaGemAmount))
            {
                SoundManager.PlayButtonGem();
                Close();
                int fragmentAmount = 0;
                int obtainedType = 0;
                Trader trader = UserService.HireTrader("Gem", UserService.GeneralConfig.GetchaGemAmount, ref fragmentAmount, ref obtainedType);

                ViewManager.EnableGraphicRaycaster(false);
                ViewManager.EarnTraderOverlayView.Show();
                ViewManager.EarnTraderOverlayView.Init(trader, fragmentAmount, obtainedType, 0);
                ViewManager.TraderMenuPanelView.UpdateTraderCount();
                TapjoyManager.TrackEvent("get_trader_gem");
            }
            else
            {
                SoundManager.PlayButtonGeneral();
                ViewManager.CurrencyStorePanelView.Show();
                // With too few gems, the currency store opens with the gem amount the hire needs.
                ViewManager.CurrencyStorePanelView.Init("Gem", UserService.GeneralConfig.GetchaGemAmount);
            }
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        public override void Close(bool transition = true)
        {
            // Every element in all five rank lists has its subscriptions cleared, including those
            // added by each Resubscribe call, before the base close.
            foreach (TraderCollectionElementView collectionElementView in Rank5List) collectionElementView.ClearDisposables();
            foreach (TraderCollectionElementView collectionElementView in Rank4List) collectionElementView.ClearDisposables();
            foreach (TraderCollectionElementView collectionElementView in Rank3List) collectionElementView.ClearDisposables();
            foreach (TraderCollectionElementView collectionElementView in Rank2List) collectionElementView.ClearDisposables();
            foreach (TraderCollectionElementView collectionElementView in Rank1List) collectionElementView.ClearDisposables();
            base.Close(transition);
        }
    }
}
