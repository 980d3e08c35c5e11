/*
 * Shows the player's server mail as a grid of element views and lets each one be collected for its
 * reward. Init creates a few element views once, then asks the mail service for the list and
 * places one pooled element per mail in the grid, tracking them in SmevList. Each element calls
 * OnSmevCollectCB when collected, which removes the mail on the server, grants the first reward,
 * returns the element to the cache queue and opens the feedback view that matches the reward type.
 * Close returns all listed elements to the cache so the next Init reuses them instead of
 * instantiating new ones.
 */
using System;
using System.Collections.Generic;
using Melsatra.MailService;
using IXNETEC.Business;
using IXNETEC.Services;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class ServerMailPanelView : BasePanelView
    {
        public Text TextReceiveMail;
        public GameObject ServerMailElementViewPrefab;
        public LayoutGroup Grid;
        public RectTransform CacheElementObject;
        public Text TextNoMail;

        /// <summary>
        /// Created on first access; holds the element views that are not shown, parented under
        /// CacheElementObject until GetCacheElement hands them out again.
        /// </summary>
        public Queue<ServerMailElementView> CacheElementViewQueue
        {
            get { return _cacheElementViewQueue ?? (_cacheElementViewQueue = new Queue<ServerMailElementView>()); }
        }
        /// <summary>
        /// Only used as the denominator of the count label; the code here never limits how many
        /// elements are added.
        /// </summary>
        private const int MaxMail = 30;

        /// <summary>
        /// Number of elements instantiated on the first Init; when the queue runs empty,
        /// GetCacheElement instantiates more on demand.
        /// </summary>
        private const int PreCacheCount = 5;
        private Queue<ServerMailElementView> _cacheElementViewQueue;

        /// <summary>
        /// Elements currently placed in the grid; its Count drives both the count label and the
        /// no-mail text.
        /// </summary>
        public List<ServerMailElementView> SmevList
        {
            get { return _smevList ?? (_smevList = new List<ServerMailElementView>()); }
        }
        private List<ServerMailElementView> _smevList;
        /// <summary>
        /// Keeps precaching to a single time per panel instance, while the rest of Init runs on
        /// every call.
        /// </summary>
        private bool _init;

        public void Init()
        {
            if (!_init)
            {
                PreCacheElement();
                _init = true;
            }

            // UpdateMailCount may turn TextNoMail on, so the next lines hide it again until the
            // server response arrives.
            UpdateMailCount();

            ShowLoading(true);

            TextNoMail.gameObject.SetActive(false);

            // The callback fills the grid, then recounts: three mails give the label "3 / 30".
            MailService.Instance.GetMailList(mailInfoList =>
            {
                for (int i = 0; i < mailInfoList.Count; i++)
                {
                    var serverMailElementView = GetCacheElement();
                    // Passing false keeps the element's local layout values, so the layout group
                    // can place it.
                    serverMailElementView.transform.SetParent(Grid.transform, false);
                    serverMailElementView.Init(mailInfoList[i]);
                    SmevList.Add(serverMailElementView);
                }

                ShowLoading(false);
                UpdateMailCount();
            });

            UpdateTranslateText();

        }

        private void UpdateMailCount()
        {
            // With 0 elements this shows "0 / 30" and the next line turns the no-mail text on.
            TextReceiveMail.text = String.Format("{0} / {1}", SmevList.Count, MaxMail);
            TextNoMail.gameObject.SetActive(SmevList.Count == 0);
        }

        private void PreCacheElement()
        {
            for (int i = 0; i < PreCacheCount; i++)
            {
                var go = Instantiate(ServerMailElementViewPrefab);
                go.transform.localScale = Vector3.one;
                var smev = go.GetComponent<ServerMailElementView>();
                // Every element is wired back to this panel, so its collect action comes to
                // OnSmevCollectCB.
                smev.SetCallback(OnSmevCollectCB);
                CacheElement(smev);
            }
        }

        private void CacheElement(ServerMailElementView smev)
        {
            // Parking under CacheElementObject moves the element out of the grid, so it drops out
            // of the layout.
            smev.transform.SetParent(CacheElementObject.transform);
            CacheElementViewQueue.Enqueue(smev);
        }

        private ServerMailElementView GetCacheElement()
        {
            if (CacheElementViewQueue.Count > 0)
            {
                var smev = CacheElementViewQueue.Dequeue();
                // Detaching first leaves the caller free to reparent the element into the grid.
                smev.transform.SetParent(null);
                return smev;
            }

            var go = Instantiate(ServerMailElementViewPrefab);
            go.transform.localScale = Vector3.one;
            var newSmev = go.GetComponent<ServerMailElementView>();
            newSmev.SetCallback(OnSmevCollectCB);
            return newSmev;
        }

        private void ShowLoading(bool show)
        {
            ViewManager.AnimatedLoadingScreen.Show(show);
        }

        public void OnSmevCollectCB(ServerMailElementView smev)
        {
            ShowLoading(true);
            MailService.Instance.RemoveMail(smev.MailId, delegate (MailInfo mailInfo)
            {
                // Stays 0 unless a reward is granted and it is a duplicate.
                int duplicateGem = 0;
                if (mailInfo != null)
                {
                    MailRewardInfo rInfo = null;
                    bool isAlreadyOwned = false;
                    // Only the first reward entry is granted and shown; any later entries are not
                    // handled here.
                    if (mailInfo.RewardList.Count > 0)
                    {
                        rInfo = mailInfo.RewardList[0];
                        UserService.GainRewardFomrMail(rInfo, out isAlreadyOwned, out duplicateGem);
                    }

                    // The element is recycled only when the server returns mail info; on null it
                    // stays in the grid and in SmevList.
                    CacheElement(smev);
                    SmevList.Remove(smev);

                    UpdateMailCount();
                    if (rInfo != null)
                    {
                        DisplayPopupFeedback(rInfo, isAlreadyOwned, duplicateGem);
                    }
                }
                else
                {
                    Debug.Log("mail info is null maybe server problem");
                }

                // Runs in both branches, so the loading screen is always hidden once the server
                // answers.
                ShowLoading(false);
            });
        }

        /// <summary>
        /// Picks the feedback view from the RewardType string; a type that matches none of the
        /// branches shows nothing.
        /// </summary>
        private void DisplayPopupFeedback(MailRewardInfo rInfo, bool isAlreadyOwned, int duplicateGem)
        {
            if (rInfo == null)
                return;
            // The five currency types share EarnCurrencyPanelView and differ only in the label
            // passed to Init.
            if (rInfo.RewardType == "coin")
            {
                ViewManager.EarnCurrencyPanelView.Show(true);
                ViewManager.EarnCurrencyPanelView.Init("Coin", rInfo.RewardValue, EarnType.Others);
            }

            else if (rInfo.RewardType == "gem" || rInfo.RewardType == "gem_no_ads")
            {
                ViewManager.EarnCurrencyPanelView.Show(true);
                ViewManager.EarnCurrencyPanelView.Init("Gem", rInfo.RewardValue, EarnType.Others);
            }

            else if (rInfo.RewardType == "token")
            {
                ViewManager.EarnCurrencyPanelView.Show(true);
                ViewManager.EarnCurrencyPanelView.Init("Token", rInfo.RewardValue, EarnType.Others);
            }

            else if (rInfo.RewardType == "learning")
            {
                ViewManager.EarnCurrencyPanelView.Show(true);
                ViewManager.EarnCurrencyPanelView.Init("Learning", rInfo.RewardValue, EarnType.Others);
            }

            else if (rInfo.RewardType == "key")
            {
                ViewManager.EarnCurrencyPanelView.Show(true);
                ViewManager.EarnCurrencyPanelView.Init("Key", rInfo.RewardValue, EarnType.Others);
            }

            else if (rInfo.RewardType == "ps")
            {
                // For item rewards RewardValue holds an id and is cast to int before the lookup.
                PlayerCustom ps = UserService.GetPlayerCustom((int)rInfo.RewardValue);

                if (ps != null)
                {
                    // An item the player already owns is shown as its gem payout, using the amount
                    // that GainRewardFomrMail reported.
                    if (isAlreadyOwned)
                    {
                        ViewManager.EarnCurrencyPanelView.Show(true);
                        ViewManager.EarnCurrencyPanelView.Init("Gem", duplicateGem, EarnType.DuplicatedEventItem);
                    }

                    else
                    {
                        ViewManager.PlayerCustomDetailPanelView.Show(true);
                        ViewManager.PlayerCustomDetailPanelView.Init(ps);
                    }
                }
            }
            else if (rInfo.RewardType == "trader")
            {
                Trader trader = UserService.GetTrader((int)rInfo.RewardValue);

                // Raycasts stay off while the trader overlay is shown; the last argument is 0 for
                // a new trader and duplicateGem for one already owned.
                ViewManager.EnableGraphicRaycaster(false);
                ViewManager.EarnTraderOverlayView.Show(true);
                ViewManager.EarnTraderOverlayView.Init(trader, 0, 0, !isAlreadyOwned ? 0 : duplicateGem);
                ViewManager.TraderMenuPanelView.UpdateTraderCount();
            }

            else if (rInfo.RewardType == "deco")
            {
                Decoration deco = UserService.GetDecoration((int)rInfo.RewardValue);
                if (deco != null)
                {
                    if (isAlreadyOwned)
                    {
                        ViewManager.EarnCurrencyPanelView.Show(true);
                        ViewManager.EarnCurrencyPanelView.Init("Gem", duplicateGem, EarnType.DuplicatedEventItem);
                    }
                    else
                    {
                        ViewManager.DecorationDetailPanelView.Show(true);
                        ViewManager.DecorationDetailPanelView.Init(deco);
                    }
                }
            }
            else if (rInfo.RewardType == "jail_trader")
            {
                UserTrader ut = UserService.GetUserTraderByTraderId((int)rInfo.RewardValue);
                if (ut != null)
                {
                    ViewManager.AlertPanelView.Show(true);
                    // Both the message template and the trader's name go through translation
                    // before formatting.
                    ViewManager.AlertPanelView.Init(String.Format(UserService.GetTranslatedNewMessage("{0} has been released from jail"), UserService.GetTranslatedNewMessage(ut.Trader.Name)), null);
                }
            }
            else if (rInfo.RewardType == "event")
            {
                Int64 eventId = rInfo.RewardValue;
                EventData eventData = UserService.GetEventData((int)eventId);
                if (eventData != null)
                {
                    ViewManager.AlertPanelView.Show(true);
                    // The event name is translated and inserted into the translated unlock
                    // message.
                    ViewManager.AlertPanelView.Init(String.Format(UserService.GetTranslatedNewMessage("UI_Event_Unlock"), UserService.GetTranslatedNewMessage(eventData.EventName)), null);
                }
            }
        }

        public void OnCloseBtnClick()
        {
            Close();
        }

        public override void Close(bool transition = true)
        {
            // Every element goes back to the cache queue before the panel closes.
            for (int i = 0; i < SmevList.Count; i++)
            {
                CacheElement(SmevList[i]);
            }
            // Clearing after the loop leaves SmevList empty, so the next Init starts from zero.
            SmevList.Clear();
            base.Close(transition);
        }
    }
}
