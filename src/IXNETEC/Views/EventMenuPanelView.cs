/*
 * Fills the bottom event menu with one element per active server event, keeps their countdowns
 * ticking, and opens the event store for the element the user taps. Unless a fetch is already
 * running, Init shows the loading screen and starts a coroutine that asks EventService for active
 * events. That request's callback copies start and end times into the local event data and places
 * elements in the grid. Update feeds the server time to every element and moves ended ones into a
 * reuse queue, and Close returns all remaining elements to the same queue, which GetElement draws
 * from before instantiating the prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Melsatra;
using Melsatra.EventService;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class EventMenuPanelView : BaseBottomPanelView
    {
        public Text TextUserToken;

        public LayoutGroup EventMenuElementGrid;
        public GameObject EventMenuElementPrefab;
        /// <summary>
        /// Elements currently shown in the grid, in the order the server listed their events.
        /// </summary>
        private List<EventMenuElementView> _list;

        private List<EventMenuElementView> List
        {
            get
            {
                if (_list == null)
                {
                    _list = new List<EventMenuElementView>();
                }

                return _list;
            }
        }

        /// <summary>
        /// Detached elements kept for reuse by GetElement instead of instantiating the prefab
        /// again.
        /// </summary>
        private Queue<EventMenuElementView> _cacheElementQueue;

        private Queue<EventMenuElementView> CacheElementQueue
        {
            get
            {
                if (_cacheElementQueue == null)
                {
                    _cacheElementQueue = new Queue<EventMenuElementView>();
                }

                return _cacheElementQueue;
            }
        }

        /// <summary>
        /// Set while a fetch is in flight, so a second Init before the callback does not start
        /// another request.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Scratch list for ended elements, filled during the Update loop and emptied after they
        /// are removed, since removing from List inside its own index loop would skip the following
        /// element.
        /// </summary>
        private List<EventMenuElementView> _eventEndList;

        private List<EventMenuElementView> EventEndList
        {
            get
            {
                if (_eventEndList == null)
                {
                    _eventEndList = new List<EventMenuElementView>();
                }

                return _eventEndList;
            }
        }

        public void Init()
        {
            AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserData, () => UserService.UserData.UserToken, OnUserTokenChanged));
            // Setting the label right after subscribing shows the current token without waiting
            // for a change.
            OnUserTokenChanged();

            if (!_loading)
            {

                Debug.LogError("my专属测试log-----------");
                _loading = true;
                ViewManager.AnimatedLoadingScreen.Show(true);

                StartCoroutine(StartGetEvent());

            }
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            for (int i = 0; i < List.Count; i++)
            {
                List[i].UpdateTranslateText();
            }
        }

        private void OnUserTokenChanged()
        {
            TextUserToken.text = Converters.ShortenNumberText(UserService.UserData.UserToken);
        }

        private IEnumerator StartGetEvent()
        {
            // Defers the request to the end of the frame in which the loading screen was shown.
            yield return new WaitForEndOfFrame();
            EventService.Instance.GetActiveEventInfo((List<ServerEventInfo> eventInfoList) =>
            {
                ViewManager.AnimatedLoadingScreen.Show(false);
                _loading = false;
                if (eventInfoList != null && eventInfoList.Count > 0)
                {
                    for (int i = 0; i < eventInfoList.Count; i++)
                    {
                        EventData ed = UserService.GetEventData(eventInfoList[i].EventId);
                        // Events with no local data or no banner sprite in the UI atlas are
                        // skipped, so every shown element has a banner.
                        if (ed != null && ViewManager.UIAtlas.GetSprite(ed.SmallBannerStr) != null)
                        {
                            ed.EventStartBuyTime = eventInfoList[i].StartBuyTime;
                            ed.EventEndTime = eventInfoList[i].EndTime;
                            var ev = GetElement();
                            ev.transform.SetParent(EventMenuElementGrid.transform, false);
                            ev.gameObject.SetActive(true);
                            // The new marker is shown only for the event whose id matches the
                            // configured NewEvent.
                            ev.Init(ed, EventElementClickedCB, ed.EventId == UserService.GeneralConfig.NewEvent);
                            List.Add(ev);
                        }
                    }
                }

                // If no event survived the filtering, the user gets a no-event alert and the panel
                // closes itself.
                if (List.Count == 0)
                {
                    ViewManager.AlertPanelView.Show(true);
                    ViewManager.AlertPanelView.Init(UserService.GetTranslatedNewMessage("UI_EventStore_NoEvent"), null);
                    OnCloseButtonClick();
                }
            }, false);
        }

        void Update()
        {
            if (List.Count > 0)
            {
                var serverTime = EventService.Instance.GetNowServerTime();
                for (int i = 0; i < List.Count; i++)
                {
                    var res = List[i].UpdateText(serverTime);
                    if (!res)
                    {
                        EventEndList.Add(List[i]);
                    }
                }

                if (EventEndList.Count > 0)
                {
                    for (int i = 0; i < EventEndList.Count; i++)
                    {
                        List.Remove(EventEndList[i]);
                        EventEndList[i].ClearDisposables();
                        // Ended elements are moved out of the grid onto the panel before being
                        // queued, and GetElement's caller parents them back into the grid on
                        // reuse.
                        EventEndList[i].transform.SetParent(transform, false);
                        CacheElementQueue.Enqueue(EventEndList[i]);
                    }

                    EventEndList.Clear();
                }
            }
        }

        EventMenuElementView GetElement()
        {
            if (CacheElementQueue.Count > 0)
            {
                return CacheElementQueue.Dequeue();
            }

            var go = Instantiate(EventMenuElementPrefab);
            return go.GetComponent<EventMenuElementView>();
        }

        private void EventElementClickedCB(EventMenuElementView emev)
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.EventStorePanelView.Show(true);
            ViewManager.EventStorePanelView.Init(EventService.Instance, emev.EventId);
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            ViewManager.ToggleClose(this);
            ViewManager.MenuButtonView.ToggleHighlight(null);
        }

        public override void Close(bool transition = true)
        {
            foreach (var e in List)
            {
                e.ClearDisposables();
                e.transform.SetParent(transform, false);
                e.gameObject.SetActive(false);
                CacheElementQueue.Enqueue(e);
            }

            List.Clear();
            base.Close(transition);
        }
    }
}
