/*
 * Shows the player's invested index companies as element views under a layout grid and keeps them
 * in step with the user service. The first Init builds one view per invested company, sorted by
 * Sequence. Later calls rebuild around the views still in the "CanClaim" state. Each Init adds
 * weak subscriptions to the invested collection and to the chart's refresh properties, and every
 * change is passed on to all element views. Close clears the element and panel subscriptions, so
 * Init must run again before the panel reacts to changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DG.Tweening;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class IndexChartMenuPanelView : BaseBottomPanelView
    {
        /// <summary>
        /// Shared chart state from the user service; its refresh-time and offer properties drive
        /// the element updates.
        /// </summary>
        private UserIndexChart UserIndexChart { get; set; }
        public ObservableCollection<UserIndexCompany> InvestedIndexCompanyList { get; set; }
        /// <summary>
        /// Element views in display order, holding one view per shown company; every fan-out
        /// handler walks this list.
        /// </summary>
        public List<IndexChartElementView> List = new List<IndexChartElementView>();
        public LayoutGroup Grid = null;
        public GameObject IndexChartElementViewPrefab = null;
        public Text TotalValueText;
        public Image InvestmentIcon1;
        public Image InvestmentIcon2;
        public Image InvestmentIcon3;
        public Image TextSprite;
        public Text TextTitle;
        private ToggleScrollRect _scrollRect;
        public Image ImageCoinIcon;
        public IndexTradeWinBar IndexTradewinBar;
        /// <summary>
        /// Guards the one-time setup in Init; later calls take the rebuild branch instead.
        /// </summary>
        private bool _inited;
        public void Init()
        {
            if (!_inited)
            {
                _inited = true;
                UserIndexChart = UserService.GetUserIndexChart();
                InvestedIndexCompanyList = UserService.InvestedIndexCompanyList;
                // Views are created first and then sorted by IndexCompany.Sequence, so List starts
                // in Sequence order.
                List = InvestedIndexCompanyList.Select(x => CreateElementView(x)).OrderBy(x => x.UserIndexCompany.IndexCompany.Sequence).ToList();
                _scrollRect = this.GetComponentInChildren<ToggleScrollRect>();
            }
            else
            {
                // The filtered views are copied into a new list first, because removing from List
                // while enumerating it directly would throw.
                foreach (IndexChartElementView indexChartElementView in new List<IndexChartElementView>(List.Where(x => x.UserIndexCompany.State != "CanClaim")))
                {
                    List.Remove(indexChartElementView);
                    GameObject.Destroy(indexChartElementView.gameObject);
                }

                // Surviving views had their subscriptions cleared by Close, so each one must
                // resubscribe.
                foreach (IndexChartElementView indexChart in this.List)
                {
                    indexChart.Resubscribe();
                }

                foreach (UserIndexCompany item in UserService.InvestedIndexCompanyList.OrderBy(x => x.IndexCompany.Sequence))
                {
                    // The check also requires the service item itself to be "CanClaim", so a view
                    // is added for every item except a "CanClaim" item whose company already has a
                    // kept view.
                    if (!List.Any(x => x.UserIndexCompany.IndexCompanyId == item.IndexCompanyId && item.State == "CanClaim"))
                    {
                        List.Add(CreateElementView(item));
                    }
                }
            }

            ImageCoinIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName(Catalog.DnaTypeCoin));
            // These subscriptions are registered on every Init; Close disposes them, which keeps
            // them from stacking across open/close cycles.
            AddDisposable(CollectionWeakSubscription.Subscribe(InvestedIndexCompanyList, OnUserIndexCompanyChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserIndexChart, () => UserIndexChart.RemainRefreshTime, OnRemainRefreshTimeChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserIndexChart, () => UserIndexChart.TriggerRefreshOffer, OnOfferRefreshChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserIndexChart, () => UserIndexChart.TriggerRefreshOfferRemainTime, OnOfferRemainTimeChanged));
            // The handlers are called once here so the elements show the current values without
            // waiting for the first change.
            OnRemainRefreshTimeChanged();
            OnOfferRefreshChanged();
            RefreshTotalValue();
            AnimatedBuyInvestmentButton();
            
            // Resets the content's anchored y to 0 so the list opens scrolled to the top.
            var rectTransform = GetComponentInChildren<VerticalLayoutGroup>().GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 0);
            // Invoke looks up the method by name, so renaming UpdateEnableScrollRect breaks this
            // one-second delayed call.
            Invoke("UpdateEnableScrollRect", 1);
            IndexTradewinBar.RewardTokenAmountText.text = UserService.GeneralConfig.IndexTradingSuccessTokenReward.ToString();
            AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserData, () => UserService.UserData.IndexTradingSuccessCount, OnIndexChartSuccessCountChanged));
            OnIndexChartSuccessCountChanged();
            UpdateTranslateText();
            this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_050_open_index", 1);
            var spookyResultDialog = UserService.GetUserTutorial("SpookyIndexResultDialog");
            if (spookyResultDialog != null && spookyResultDialog.ActionType != "Finished")
            {
                // Subscribes only while the tutorial is unfinished, so scrolling turns back on
                // when its ActionType changes.
                AddDisposable(PropertyWeakSubscription.Subscribe(spookyResultDialog, () => spookyResultDialog.ActionType, UpdateEnableScrollRect));
            }
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            UpdateTitle();
            for (int i = 0, imax = List.Count; i < imax; i++)
            {
                List[i].UpdateTranslateText();
            }
        }

        /// <summary>
        /// Handles only Add and Remove; any other action, such as Reset, just recomputes the total
        /// value.
        /// </summary>
        public void OnUserIndexCompanyChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        var item = (UserIndexCompany)e.NewItems[i];
                        List.Add(CreateElementView(item));
                    }

                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    foreach (UserIndexCompany userIndexCompany in (System.Collections.IEnumerable)e.OldItems)
                    {
                        // The view is matched by IndexCompanyId rather than by reference, and the
                        // first match is taken.
                        var viewElement = List.FirstOrDefault(x => x.UserIndexCompany.IndexCompanyId == userIndexCompany.IndexCompanyId);
                        if (viewElement != null)
                        {
                            List.Remove(viewElement);
                            // Views are disposed before their GameObject is destroyed, so their
                            // subscriptions stop first.
                            viewElement.Dispose();
                            GameObject.Destroy(viewElement.gameObject);
                        }
                        else
                        {
                            Debug.Log($"investment {userIndexCompany.IndexCompany.CompanyName} can't be removed in investments.");
                        }
                    }

                    break;
            }

            RefreshTotalValue();
        }

        public void RefreshTotalValue()
        {
            this.TotalValueText.text = Converters.ShortenNumberText(UserService.GetTotalIndexInvestmentValue());
        }

        private void OnOfferRefreshChanged()
        {
            foreach (IndexChartElementView element in List)
            {
                element.UpdateElement();
            }
        }

        private void OnOfferRemainTimeChanged()
        {
            foreach (IndexChartElementView element in List)
            {
                element.UpdateRemainTime();
            }
        }

        public void OnRemainRefreshTimeChanged()
        {
            foreach (IndexChartElementView element in List)
            {
                element.UpdateCooldown();
            }
        }

        private void UpdateTitle()
        {
            // Non-English languages show the translated text title; English shows the sprite title
            // instead.
            TextTitle.gameObject.SetActive(!UserService.IsEnglish());
            TextSprite.gameObject.SetActive(UserService.IsEnglish());
        }

        public void UpdateEnableScrollRect()
        {
            // Vertical scrolling stays locked until the "SpookyIndexResultDialog" tutorial is
            // finished.
            _scrollRect.vertical = UserService.IsTutorialFinished("SpookyIndexResultDialog");
        }

        /// <summary>
        /// Picks three random companies, passing the earlier picks into each later call, and
        /// animates their icons up into place.
        /// </summary>
        private void AnimatedBuyInvestmentButton()
        {
            var investment1 = UserService.GetRandomIndexCompany();
            var investment2 = UserService.GetRandomIndexCompany(investment1);
            var investment3 = UserService.GetRandomIndexCompany(investment1, investment2);
            // The first pick goes to the middle icon (InvestmentIcon2).
            InvestmentIcon2.sprite = ViewManager.IconAtlas.GetSprite(investment1.Icon);
            InvestmentIcon1.sprite = ViewManager.IconAtlas.GetSprite(investment2.Icon);
            InvestmentIcon3.sprite = ViewManager.IconAtlas.GetSprite(investment3.Icon);
            // Each icon is moved down 50 (the side icons also shift 6 outward) and then tweened
            // back over 0.2s. The tween target is computed from the shifted position, so the icon
            // returns to where it started: for example, (10,0) goes to (16,-50) and tweens back to
            // (10,0). The delays of 0, 0.1 and 0.2 stagger the icons.
            InvestmentIcon2.rectTransform.anchoredPosition = new Vector2(InvestmentIcon2.rectTransform.anchoredPosition.x, InvestmentIcon2.rectTransform.anchoredPosition.y - 50);
            InvestmentIcon2.rectTransform.DOAnchorPos(new Vector2(InvestmentIcon2.rectTransform.anchoredPosition.x, InvestmentIcon2.rectTransform.anchoredPosition.y + 50), 0.2f);
            InvestmentIcon1.rectTransform.anchoredPosition = new Vector2(InvestmentIcon1.rectTransform.anchoredPosition.x + 6, InvestmentIcon1.rectTransform.anchoredPosition.y - 50);
            InvestmentIcon1.rectTransform.DOAnchorPos(new Vector2(InvestmentIcon1.rectTransform.anchoredPosition.x - 6, InvestmentIcon1.rectTransform.anchoredPosition.y + 50), 0.2f).SetDelay(0.1f);
            InvestmentIcon3.rectTransform.anchoredPosition = new Vector2(InvestmentIcon3.rectTransform.anchoredPosition.x - 6, InvestmentIcon3.rectTransform.anchoredPosition.y - 50);
            InvestmentIcon3.rectTransform.DOAnchorPos(new Vector2(InvestmentIcon3.rectTransform.anchoredPosition.x + 6, InvestmentIcon3.rectTransform.anchoredPosition.y + 50), 0.2f).SetDelay(0.2f);
        }

        #region Button Actions

        /// <summary>
        /// Show runs before Init on the trade panel; then the tutorial moves on from the trade
        /// button to the buy dialog.
        /// </summary>
        public void OnBuyIndexChartInvestmentClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.IndexChartPanelView.Show();
            ViewManager.IndexChartPanelView.Init();
            UserService.CheckFinishTutorial("SpookyIndexTradeButton");
            UserService.CheckStartTutorial("SpookyIndexBuyHighLowDialog");
            UpdateEnableScrollRect();
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Closes through the view manager and clears the menu button highlight.
            ViewManager.ToggleClose(this);
            ViewManager.MenuButtonView.ToggleHighlight(null);
        }

        #endregion Button Actions

        /// <summary>
        /// Called by the trade panel when it closes, so totals and elements reflect any trades made
        /// there.
        /// </summary>
        public void Refresh()
        {
            RefreshTotalValue();
            foreach (IndexChartElementView element in List)
            {
                element.UpdateElement();
            }
        }

        /// <summary>
        /// Instantiates the element prefab, initialises it with the company, and attaches it to the
        /// grid.
        /// </summary>
        public IndexChartElementView CreateElementView(UserIndexCompany userIndexCompany)
        {
            var elementView = GameObject.Instantiate(IndexChartElementViewPrefab).GetComponent<IndexChartElementView>();
            elementView.Init(userIndexCompany);
            elementView.transform.SetParent(Grid.transform);
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // so the view is not distorted under the grid.
            elementView.transform.localScale = Vector3.one;
            return elementView;
        }

        public void OnIndexRewardClaimButtonClicked()
        {
            UserService.ClaimIndexTradeTokenReward();
        }

        /// <summary>
        /// Shows progress such as "3 / 5 Wins" from the user data count and the config target; the
        /// claim button is visible only when the service reports the reward as claimable.
        /// </summary>
        public void OnIndexChartSuccessCountChanged()
        {
            var progressText = UserService.UserData.IndexTradingSuccessCount;
            var targetText = UserService.GeneralConfig.IndexTradingSuccessCount;
            IndexTradewinBar.UpdateBarProgress(progressText, targetText);
            IndexTradewinBar.RewardProcessText.text = $"{progressText} / {targetText} {UserService.GetTranslatedNewMessage("UI_IndexChart_Wins")}";
            IndexTradewinBar.ClaimButton.gameObject.SetActive(UserService.CanClaimIndexTradeTokenReward());
        }

        /// <summary>
        /// Element subscriptions are cleared before the panel's own, and then the base close runs;
        /// Init must be called again afterwards to restore them.
        /// </summary>
        public override void Close(bool transition = true)
        {
            foreach (IndexChartElementView element in List)
            {
                element.ClearDisposables();
            }

            ClearDisposables();
            base.Close(transition);
        }
    }
}
