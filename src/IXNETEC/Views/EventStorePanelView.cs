/*
 * Runs an event-store panel. Init shows a loading screen and starts a coroutine that asks the
 * event service for the active events. The coroutine picks one event and fills a grid with pooled
 * element views, one for each of that event's gacha entries. Once the panel is open, Update reads
 * server time every frame to show a start-in or expire-in countdown, switches the gacha button,
 * and closes the panel when the event ends. The token-paid and video-ad gacha clicks handle their
 * results the same way, and Close stops the looping tweens, parks the element views for reuse and
 * drops the token subscription.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using System;
using Melsatra;
using Melsatra.EventService;
using UnityEngine;
using IXNETEC.Business;

namespace IXNETEC.Views
{
    public class EventStorePanelView : BasePanelView
    {
        public GameObject EventStoreElementPrefab;
        public GameObject NoWifiPanel;
        public GameObject MainPanel;
        public GameObject Grid;
        /// <summary>
        /// Hidden parent that holds element views between openings; CacheElement parks views here
        /// and GetCacheElement detaches them again.
        /// </summary>
        public RectTransform CacheElemenetObject;

        public Image ImageCollectionRewardBg;
        public Image ImageCollectionReward;
        public Image ImageCollectionRewardTraderHead;
        public Image ImageCollectionRewardTraderBody;
        public Image ImageCollectionRewardGlow;

        public Sprite BonusNormalBg;
        public Sprite BonusCanRewardBg;

        public Image ImageTap;

        public Text TextCollectionReward;
        public Button BtnCollectionReward;
        public Button BtnCollectionRewardDetail;

        public Image ImageTheme;
        public Text TextThemeName;
        public Text TextExpireCountDown;

        public EventStoreTapAnimationPanel EventStoreTapAnimationPanel;
        public Text TextEventGachaAmount;
        public Text TextLockEventGachaAmount;
        public Text TextExpiresOrPrepare;
        public Button BtnEventGacha;
        public Image ImageLockEventGacha;

        public Text UserTokenText;

        /// <summary>
        /// Set only after the grid is built in the event callback, and cleared first thing in
        /// Close. Update does nothing while this is false, so _activeEventData is never read by
        /// Update before an event has been chosen.
        /// </summary>
        bool _openedEventStorePanel;

        IEventService _eventService;
        EventData _activeEventData;

        IDisposable _userTokenSubscription;
        /// <summary>
        /// 0 means take the first listed event that has local EventData; any other value limits the
        /// choice to that event id.
        /// </summary>
        int _targetEventId;

        /// <summary>
        /// Both tweens loop forever. They are kept here so each is started only once and can be
        /// killed; null means not running.
        /// </summary>
        Tweener _tapAnimation;
        Tweener _rewardGlowAnimation;

        /// <summary>
        /// Element views currently in Grid, in the order of CanGachaList; Close moves every one of
        /// them to the cache queue and empties the list.
        /// </summary>
        List<EventStoreElementView> _esevList;
        List<EventStoreElementView> EsevList
        {
            get
            {
                if (_esevList == null)
                {
                    _esevList = new List<EventStoreElementView>();
                }
                return _esevList;
            }
        }

        /// <summary>
        /// First-in first-out pool of parked element views, filled by CacheElement and drained by
        /// GetCacheElement.
        /// </summary>
        Queue<EventStoreElementView> _cacheElementViewQueue;
        Queue<EventStoreElementView> CacheElementViewQueue
        {
            get
            {
                if (_cacheElementViewQueue == null)
                {
                    _cacheElementViewQueue = new Queue<EventStoreElementView>();
                }
                return _cacheElementViewQueue;
            }
        }

        /// <summary>
        /// Must be called before the panel is shown. MainPanel stays hidden until the asynchronous
        /// event request answers. Setting _lastRemainTime to 0 makes the first Update after loading
        /// write the countdown at once through its "_lastRemainTime == 0" clause.
        /// </summary>
        public void Init(IEventService eventService, int targetEventId = 0)
        {
            EventStoreTapAnimationPanel.Init();

            NoWifiPanel.gameObject.SetActive(false);
            MainPanel.gameObject.SetActive(false);

            ViewManager.AnimatedLoadingScreen.Show();
            EventStoreTapAnimationPanel.gameObject.SetActive(false);

            // Both the unlocked and the locked gacha buttons show the same configured token cost.
            TextLockEventGachaAmount.text = TextEventGachaAmount.text = UserService.GeneralConfig.EventStartGachaRequirement.ToString();

            _eventService = eventService;
            _targetEventId = targetEventId;
            _lastRemainTime = 0;
            StartCoroutine(StartGetEvent());

            Resubscribe();

            TextExpiresOrPrepare.text = UserService.GetTranslatedNewMessage("UI_EventStore_ExpireIn");
            UnityCallSDK.Instance.Ad_LuckDraw();
            UnityCallSDK.U3dCallSDKGameProgress("Game_ChouJiangPage");
        }

        private const int OneDayInSecond = 1 * 24 * 60 * 60; //one day
        private long _lastRemainTime;
        /// <summary>
        /// Waits until the end of the frame before making the request. A null list means the
        /// request failed: only NoWifiPanel is shown and the panel stays open. An empty list shows
        /// an alert and closes the panel.
        /// </summary>
        IEnumerator StartGetEvent()
        {
            yield return new WaitForEndOfFrame();
            _eventService.GetActiveEventInfo((eventInfoList) =>
                {
                    ViewManager.AnimatedLoadingScreen.Show(false);

                    if (eventInfoList == null)
                    {
                        NoWifiPanel.gameObject.SetActive(true);
                        return;
                    }

                    if (eventInfoList.Count == 0)
                    {
                        ViewManager.AlertPanelView.Show();
                        ViewManager.AlertPanelView.Init(UserService.GetTranslatedNewMessage(
                                "UI_EventStore_NoEvent"));
                        Close();
                        return;
                    }

                    if (eventInfoList.Count > 0)
                    {
                        _activeEventData = null;
                        // Events without local EventData are skipped even when their id matches.
                        // For example, with target 0 and infos for events 5 and 7, where 5 has no
                        // data, event 7 is chosen. The server's start-buy and end times are
                        // written onto the EventData object itself.
                        for (int i = 0; i < eventInfoList.Count; i++)
                        {
                            var eventData = UserService.GetEventData(eventInfoList[i].EventId);
                            if (eventData != null)
                            {
                                if (eventInfoList[i].EventId == _targetEventId || _targetEventId == 0)
                                {
                                    _activeEventData = eventData;
                                    _activeEventData.EventStartBuyTime = eventInfoList[i].StartBuyTime;
                                    _activeEventData.EventEndTime = eventInfoList[i].EndTime;
                                    break;
                                }
                            }
                        }

                        // Also reached when the target id was not in the list, or when the chosen
                        // event has no gacha entries.
                        if (_activeEventData == null || _activeEventData.EventGachaList.Count == 0)
                        {
                            ViewManager.AlertPanelView.Show();
                            ViewManager.AlertPanelView.Init(UserService.GetTranslatedNewMessage(
                                    "UI_EventStore_NoEvent"));
                            Debug.Log("fuck you no event maybe version not equal");
                            Close();
                            return;
                        }

                        ImageTheme.sprite = ViewManager.UIAtlas.GetSprite(_activeEventData.BannerStr);
                        TextThemeName.text = UserService.GetTranslatedNewMessage(_activeEventData.EventName) + " " + UserService.GetTranslatedNewMessage("UI_EventStore_Theme");
                        // Runs before the grid loop, which reads CanGachaList from the same event
                        // data.
                        UserService.MakeEventGachaList(_activeEventData);

                        MainPanel.gameObject.SetActive(true);
                        for (int i = 0; i < _activeEventData.CanGachaList.Count; i++)
                        {
                            // Reuses a parked view if there is one, otherwise instantiates the
                            // prefab; reparenting with false keeps the grid's own layout values.
                            EventStoreElementView eslem = GetCacheElement();
                            eslem.Init(_activeEventData.CanGachaList[i], DisplayItemDetailsPanel);
                            eslem.transform.SetParent(Grid.transform, false);
                            EsevList.Add(eslem);
                        }
                        // Set only now, so the countdown in Update starts once the event data and
                        // grid are ready.
                        _openedEventStorePanel = true;
                        UpdateBounsItem(_activeEventData);
                    }
                });
        }

        /// <summary>
        /// Click handler passed to each grid element; opens the plain detail view rather than an
        /// earned-item view.
        /// </summary>
        void DisplayItemDetailsPanel(EventGacha eg)
        {
            DisplayDetailsPanel(eg, false);
        }

        void OnUserTokenChanged()
        {
            UserTokenText.text = Converters.ShortenNumberText(UserService.UserData.UserToken);
        }

        /// <summary>
        /// Chooses a detail panel by item type. Item types other than the three handled here, and
        /// items that the lookup returns as null, show nothing. For traders, isEarn chooses between
        /// the earned-trader panel and the trader detail panel. Both trader panels open only when
        /// GetUserTraderByTraderId finds the trader, although the earned panel is given GetTrader's
        /// result instead.
        /// </summary>
        void DisplayDetailsPanel(EventGacha eg, bool isEarn)
        {
            switch (eg.ItemType)
            {
                case CurrencyType.PlayerCustom:
                    var pc = UserService.GetPlayerCustom(eg.ItemId);
                    if (pc != null)
                    {
                        ViewManager.PlayerCustomDetailPanelView.Show();
                        ViewManager.PlayerCustomDetailPanelView.Init(pc, true);
                    }
                    break;
                case CurrencyType.Decoration:
                    var d = UserService.GetDecoration(eg.ItemId);
                    if (d != null)
                    {
                        ViewManager.DecorationDetailPanelView.Show();
                        ViewManager.DecorationDetailPanelView.Init(d, true);
                    }
                    break;
                case CurrencyType.Trader:
                    var ut = UserService.GetUserTraderByTraderId(eg.ItemId);
                    if (ut != null)
                    {
                        if (isEarn)
                        {
                            ViewManager.EarnTraderPanelView.Show();
                            ViewManager.EarnTraderPanelView.Init(UserService.GetTrader(eg.ItemId), false);
                        }
                        else
                        {
                            ViewManager.TraderDetailPanelView.Show();
                            ViewManager.TraderDetailPanelView.Init(ut, TraderDetail.None);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the event's bonus item: decorations and player customs use the single image,
        /// traders use a head and body pair, and any other type leaves the images as they were. The
        /// method then refreshes the claim state.
        /// </summary>
        void UpdateBounsItem(EventData data)
        {
            string type = data.BonusItem.ItemType;
            int itemId = data.BonusItem.ItemId;

            if (type == CurrencyType.Decoration || type == CurrencyType.PlayerCustom)
            {
                ImageCollectionReward.gameObject.SetActive(true);
                ImageCollectionRewardTraderHead.gameObject.SetActive(false);
                ImageCollectionRewardTraderBody.gameObject.SetActive(false);
                
                if (type == CurrencyType.Decoration)
                {
                    Decoration d = UserService.GetDecoration(itemId);
                    Sprite sprite = ViewManager.MapAtlas.GetSprite(d.GetDisplayImageName());
                    // Falls back to the name GetDisplayImageName(true) returns when the first
                    // sprite is not in the atlas.
                    if (sprite == null)
                    {
                        sprite = ViewManager.MapAtlas.GetSprite(d.GetDisplayImageName(true));
                    }
                    
                    ImageCollectionReward.sprite = sprite;
                }
                else if (type == CurrencyType.PlayerCustom)
                {
                    PlayerCustom pc = UserService.GetPlayerCustom(itemId);
                    ImageCollectionReward.sprite = ViewManager.MapAtlas.GetSprite(pc.GetDisplaySpriteName());
                }
                ImageCollectionReward.SetNativeSize();
                // Scales from native size so the longer side becomes 40 while keeping the aspect
                // ratio. For example, 80x20 gives a scale of 40/80 = 0.5 and a size of 40x10;
                // 30x60 gives 40/60 and a size of 20x40.
                var scale = ImageCollectionReward.rectTransform.GetWidth() <= ImageCollectionReward.rectTransform.GetHeight() ? 40 / ImageCollectionReward.rectTransform.GetHeight() : 40 / ImageCollectionReward.rectTransform.GetWidth();
                ImageCollectionReward.rectTransform.SetWidth(ImageCollectionReward.rectTransform.GetWidth() * scale);
                ImageCollectionReward.rectTransform.SetHeight(ImageCollectionReward.rectTransform.GetHeight() * scale);
            }
            else if (type == CurrencyType.Trader)
            {
                ImageCollectionReward.gameObject.SetActive(false);
                ImageCollectionRewardTraderHead.gameObject.SetActive(true);
                ImageCollectionRewardTraderBody.gameObject.SetActive(true);

                Trader t = UserService.GetTrader(itemId);
                if (t != null)
                {
                    ImageCollectionRewardTraderHead.sprite = ViewManager.GetHeadSprite(t);
                    ImageCollectionRewardTraderBody.sprite = ViewManager.GetBodySprite(t);
                    CommonUIFunction.AdjustTraderHeadImage(ImageCollectionRewardTraderHead, 0);
                    CommonUIFunction.AdjustTraderBodyImage(ImageCollectionRewardTraderBody, 0);
                }
            }
            UpdateCollectionRewardLayout(data);
        }

        /// <summary>
        /// Sets one of three states. When the bonus can't be claimed yet, it shows the detail
        /// button and the normal background and stops both tweens. When it can be claimed but is
        /// already owned, the glow spins, the detail button and "collected" text show, and the
        /// early return starts no tap tween. When it can be claimed and isn't owned, the reward
        /// button shows with a pulsing tap hint. Called after every gacha and claim so the area
        /// follows the player's progress.
        /// </summary>
        void UpdateCollectionRewardLayout(EventData data)
        {
            bool canGetReward = UserService.CanGetBonusItem(data);
            BtnCollectionReward.gameObject.SetActive(canGetReward);
            BtnCollectionRewardDetail.gameObject.SetActive(!canGetReward);
            ImageTap.gameObject.SetActive(canGetReward);
            ImageCollectionRewardGlow.gameObject.SetActive(canGetReward);
            if (!canGetReward)
            {
                ImageCollectionRewardBg.sprite = BonusNormalBg;
                if (_tapAnimation != null)
                {
                    _tapAnimation.Kill();
                    _tapAnimation = null;
                }

                if (_rewardGlowAnimation != null)
                {
                    _rewardGlowAnimation.Kill();
                    _rewardGlowAnimation = null;
                }


                TextCollectionReward.text = UserService.GetTranslatedNewMessage("UI_EventStore_CollectionReward");
            }
            else
            {
                ImageCollectionRewardBg.sprite = BonusCanRewardBg;
                // The null check stops repeated calls from stacking tweens. The glow turns 90° in
                // 2 s, and Incremental loops keep adding 90°, so it spins without pause.
                if (_rewardGlowAnimation == null)
                {
                    ImageCollectionRewardGlow.rectTransform.localRotation = Quaternion.identity;
                    _rewardGlowAnimation = ImageCollectionRewardGlow.rectTransform.DOLocalRotate(
                        new Vector3(0, 0, 90), 2.0f).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
                }
                   
                if (UserService.IsOwnedGachaItem(data.BonusItem))
                {
                    ImageTap.gameObject.SetActive(false);
                    BtnCollectionRewardDetail.gameObject.SetActive(true);
                    BtnCollectionReward.gameObject.SetActive(false);
                    TextCollectionReward.text = UserService.GetTranslatedNewMessage("UI_EventStore_Collected");
                    return;
                }
                else
                {
                    TextCollectionReward.text = UserService.GetTranslatedNewMessage("UI_EventStore_CollectionReward");
                }
                if (_tapAnimation == null)
                {
                    ImageTap.rectTransform.localScale = Vector3.one;
                    // Pulses between full size and 0.8, half a second each way, because Yoyo
                    // reverses every loop.
                    _tapAnimation = ImageTap.rectTransform.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.5f)
                        .SetLoops(-1, LoopType.Yoyo);
                }
            }
        }

        /// <summary>
        /// Checks CanGetBonusItem again before granting. The layout is refreshed right after the
        /// grant and before the earned panel opens, so the area already shows the owned state. For
        /// traders, the trader menu count is updated. The achievement update runs last, after the
        /// grant.
        /// </summary>
        public void OnBtnCollectionRewardClick()
        {
            if (UserService.CanGetBonusItem(_activeEventData))
            {
                UserService.GetBonusItem(_activeEventData);
                UpdateCollectionRewardLayout(_activeEventData);

                if (_activeEventData.BonusItem.ItemType == CurrencyType.Trader)
                {
                    ViewManager.EarnTraderOverlayView.Show();
                    ViewManager.EarnTraderOverlayView.Init(UserService.GetTrader(_activeEventData.BonusItem.ItemId), 0, 0, 0, true);
                    ViewManager.TraderMenuPanelView.UpdateTraderCount();
                }
                else if (_activeEventData.BonusItem.ItemType == CurrencyType.Decoration ||
                        _activeEventData.BonusItem.ItemType == CurrencyType.PlayerCustom)
                {
                    DisplayDetailsPanel(_activeEventData.BonusItem, true);
                }

                UserService.UpdateEventAchievement(_activeEventData);
            }
        }

        /// <summary>
        /// Parking uses worldPositionStays false, like the grid placement, so a view keeps its
        /// local layout values when it moves between the two parents.
        /// </summary>
        void CacheElement(EventStoreElementView smev)
        {
            smev.transform.SetParent(CacheElemenetObject.transform, false);
            CacheElementViewQueue.Enqueue(smev);
        }

        /// <summary>
        /// A pooled view comes back detached with no parent, so the caller must reparent it, as
        /// StartGetEvent does into Grid. A new instance is forced to scale 1; the prefab needs an
        /// EventStoreElementView component for the returned value to be non-null.
        /// </summary>
        EventStoreElementView GetCacheElement()
        {
            if (CacheElementViewQueue.Count > 0)
            {
                var smv = CacheElementViewQueue.Dequeue();
                smv.transform.SetParent(null, false);
                return smv;
            }
            GameObject target = Instantiate(EventStoreElementPrefab);
            target.transform.localScale = Vector3.one;
            return target.GetComponent<EventStoreElementView>();
        }

        /// <summary>
        /// Token-paid gacha, allowed only when the player can spend the same configured cost the
        /// button lock checks. When existed is true, a gem reward panel is shown for the duplicate.
        /// Otherwise the new item is shown: traders open the earned-trader panel and also update
        /// the trader count.
        /// </summary>
        public void OnGetChaBtnClick()
        {
            if (_activeEventData != null && UserService.CanSpendToken(UserService.GeneralConfig.EventStartGachaRequirement))
            {
                bool existed;
                var eg = UserService.EventDoGacha(_activeEventData, out existed);
                if (existed)
                {
                    ViewManager.EarnCurrencyPanelView.Show();
                    ViewManager.EarnCurrencyPanelView.Init(CurrencyType.Gem, UserService.GeneralConfig.TokenGachaDuplicateGem, EarnType.DuplicatedEventItem);
                }
                else
                {
                    if (eg.ItemType == CurrencyType.Trader)
                    {
                        ViewManager.EarnTraderPanelView.Show();
                        ViewManager.EarnTraderPanelView.Init(UserService.GetTrader(eg.ItemId), false);
                        ViewManager.TraderMenuPanelView.UpdateTraderCount();
                    }
                    else if (eg.ItemType == CurrencyType.Decoration ||
                             eg.ItemType == CurrencyType.PlayerCustom)
                    {
                        DisplayDetailsPanel(eg, true);
                    }
                }
                // Linear search that stops at the first element whose EventGachaId matches, so
                // only that one element redraws as owned.
                for (int i = 0; i < EsevList.Count; i++)
                {
                    if (EsevList[i].EventGachaId == eg.EventGachaId)
                    {
                        EsevList[i].UpdateOwnedLayout();
                        break;
                    }
                }
                // The bonus state is refreshed after each roll, because a new item can make the
                // collection bonus claimable.
                UpdateCollectionRewardLayout(_activeEventData);

                EventStoreTapAnimationPanel.StartAnimation();

                UserService.UpdateEventAchievement(_activeEventData);
            }
        }

        /// <summary>
        /// Video-ad gacha. There is no token check here, and the roll runs only when Vd_LuckDraw
        /// invokes the callback, with false as EventDoGacha's third argument. The result handling
        /// matches OnGetChaBtnClick step by step.
        /// </summary>
        public void OnVdGetChaBtnClick()
        {
            if (_activeEventData != null)
            {
                UnityCallSDK.Instance.Vd_LuckDraw(() =>
                {
                    bool existed;
                    var eg = UserService.EventDoGacha(_activeEventData, out existed, false);
                    if (existed)
                    {
                        ViewManager.EarnCurrencyPanelView.Show();
                        ViewManager.EarnCurrencyPanelView.Init(CurrencyType.Gem, UserService.GeneralConfig.TokenGachaDuplicateGem, EarnType.DuplicatedEventItem);
                    }
                    else
                    {
                        if (eg.ItemType == CurrencyType.Trader)
                        {
                            ViewManager.EarnTraderPanelView.Show();
                            ViewManager.EarnTraderPanelView.Init(UserService.GetTrader(eg.ItemId), false);
                            ViewManager.TraderMenuPanelView.UpdateTraderCount();
                        }
                        else if (eg.ItemType == CurrencyType.Decoration ||
                                 eg.ItemType == CurrencyType.PlayerCustom)
                        {
                            DisplayDetailsPanel(eg, true);
                        }
                    }
                    for (int i = 0; i < EsevList.Count; i++)
                    {
                        if (EsevList[i].EventGachaId == eg.EventGachaId)
                        {
                            EsevList[i].UpdateOwnedLayout();
                            break;
                        }
                    }
                    UpdateCollectionRewardLayout(_activeEventData);

                    EventStoreTapAnimationPanel.StartAnimation();

                    UserService.UpdateEventAchievement(_activeEventData);
                });              
            }
        }

        /// <summary>
        /// Opens the bonus item in plain detail mode; does nothing before an event has been chosen.
        /// </summary>
        public void OnBtnCollectionRewardDetailClick()
        {
            if (_activeEventData != null && _activeEventData.BonusItem != null)
            {
                DisplayDetailsPanel(_activeEventData.BonusItem, false);
            }
        }

        /// <summary>
        /// Runs every frame while the panel is open. When the event has ended, Close waits until
        /// the tap animation panel is inactive, retrying each frame, so a running gacha animation
        /// is not cut short.
        /// </summary>
        public void Update()
        {
            if (_openedEventStorePanel)
            {
                var nowServerTime = _eventService.GetNowServerTime();
                //check event expire
                var remainTime = _activeEventData.EventEndTime - nowServerTime;
                if (remainTime <= 0)
                {
                    if (!EventStoreTapAnimationPanel.gameObject.activeSelf)
                    {
                        Close();
                    }
                }
                else
                {
                    // Before buying starts, the gacha button is hidden and the text counts down to
                    // the start instead of the end.
                    if (_activeEventData.EventStartBuyTime > nowServerTime)
                    {
                        long remainStartTime = _activeEventData.EventStartBuyTime - nowServerTime;
                        // Throttles text updates. With a day or more left, the text is rewritten
                        // only after the remaining time has dropped 60 s below the last written
                        // value; under a day, it is rewritten whenever the second changes. For
                        // example, with 90000 last written, 89950 is skipped and 89940 is written.
                        if ((remainStartTime >= OneDayInSecond && (_lastRemainTime - remainStartTime >= 60)) ||
                            (remainStartTime < OneDayInSecond && remainStartTime != _lastRemainTime) || _lastRemainTime == 0)
                        {
                            if (BtnEventGacha.IsActive())
                            {
                                BtnEventGacha.gameObject.SetActive(false);
                            }
                            TextExpiresOrPrepare.text = UserService.GetTranslatedNewMessage("UI_EventStore_StartIn");
                            _lastRemainTime = remainStartTime;
                            TextExpireCountDown.text = Converters.UnitTimerText((int)remainStartTime, true, 3);
                        }
                    }
                    else
                    {
                        // Same throttling for the expiry countdown. It also rewrites when the
                        // remaining time is above the last written value, for instance when that
                        // value came from a start-in countdown shorter than the time to expiry.
                        if ((remainTime >= OneDayInSecond && (_lastRemainTime - remainTime >= 60)) || remainTime > _lastRemainTime ||
                            (remainTime < OneDayInSecond && remainTime != _lastRemainTime) || _lastRemainTime == 0)
                        {
                            if (!BtnEventGacha.IsActive())
                            {
                                BtnEventGacha.gameObject.SetActive(true);
                            }
                            TextExpiresOrPrepare.text = UserService.GetTranslatedNewMessage("UI_EventStore_ExpireIn");
                            _lastRemainTime = remainTime;
                            TextExpireCountDown.text = Converters.UnitTimerText((int)remainTime, true, 3);
                        }
                    }

                    // Checked every frame: too few tokens hides the button. Only the throttled
                    // block above shows it again, and the lock image follows whatever state the
                    // button is in.
                    if (BtnEventGacha.IsActive() && UserService.UserData.UserToken < UserService.GeneralConfig.EventStartGachaRequirement)
                    {
                        BtnEventGacha.gameObject.SetActive(false);
                    }
                    ImageLockEventGacha.gameObject.SetActive(!BtnEventGacha.IsActive());
                }
            }
        }

        public void OnCloseBtnClick()
        {
            Close();
        }

        /// <summary>
        /// Links the token label to UserToken changes. The subscription is registered with the base
        /// class as a disposable, and the label and translated texts are refreshed at once instead
        /// of waiting for the first change.
        /// </summary>
        public void Resubscribe()
        {
            _userTokenSubscription = UserService.UserData.Subscribe(() => UserService.UserData.UserToken, OnUserTokenChanged);
            AddDisposable(_userTokenSubscription);
            OnUserTokenChanged();
            UpdateTranslateText();
        }

        /// <summary>
        /// The open flag is cleared first so Update stops reading event data. Then the tweens are
        /// killed, the element views go back to the cache, and the subscription is removed.
        /// base.Close runs last.
        /// </summary>
        public override void Close(bool transition = true)
        {
            _openedEventStorePanel = false;

            if (_tapAnimation != null)
            {
                _tapAnimation.Kill();
                _tapAnimation = null;
            }

            if (_rewardGlowAnimation != null)
            {
                _rewardGlowAnimation.Kill();
                _rewardGlowAnimation = null;
            }

            for (int i = 0; i < EsevList.Count; i++)
            {
                CacheElement(EsevList[i]);
            }
            EsevList.Clear();

            if (_userTokenSubscription != null)
            {
                RemoveDisposable(_userTokenSubscription);
            }

            base.Close(transition);
        }
    }
}
