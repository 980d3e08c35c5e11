/*
 * Runs a tabbed trading panel: one tab holds an index price chart with one element per user index
 * company, and the other holds a list of skill elements. Init builds the elements and seeds the
 * chart only once, then calls Resubscribe on every open; Resubscribe re-adds the property
 * subscriptions that Close disposes and resets the selection. Each change of the refresh timer
 * updates the timer text, and when the timer reaches zero or a refresh is forced, the chart is
 * redrawn one frame later by a coroutine. An element's selection callback sets the chosen company,
 * which drives the chart's green line and shading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class IndexChartPanelView : BasePanelView
    {
        /// <summary>
        /// Tab identifiers are compared as strings in ShowTab and in the tab click handlers.
        /// </summary>
        private class TabType
        {
            public const string IndexChartTab = "IndexChartTab";
            public const string LicenseTab = "LicenseTab";
        }

        private UserIndexChart UserIndexChart { get; set; }
        public List<IndexChartElementView> IndexChartElementList = new List<IndexChartElementView>();
        public List<PlayerSkillElementView> PlayerSkillElementList = new List<PlayerSkillElementView>();

        public Button IndexTradeTabButton;
        public Button LicensesTabButton;
        public Image IndexTradeTabSelectedImage;
        public Image LicensesTabSelectedImage;
        public GameObject IndexTradePanel = null;
        public GameObject LicensePanel = null;
        public GameObject IndexChartElementViewPrefab;
        public IndexChart IndexChart;
        public Text CurrentIndexPriceText;
        public Image CurrentIndexPriceCurrencyTypeIcon;
        public Text RefreshTimeText;
        public GameObject IndexChartGrid;
        public GameObject IndexPlayerSkillElementViewPrefab;
        public GameObject IndexPlayerSkillGrid;
        /// <summary>
        /// Guards the one-time creation of elements and chart setup in Init.
        /// </summary>
        private bool _isInit = false;
        private string _currentTab;
        public ToggleScrollRect ScrollRect;
        // Selection
        private UserIndexCompany _selectedIndexCompany;

        public void Init()
        {
            UserIndexChart = UserService.GetUserIndexChart();
            if (!_isInit)
            {
                _isInit = true;
                // The chart is set up once, with the service's maximum and minimum index values as
                // bounds.
                IndexChart.Init(10, UserService.IndexChartMax, UserService.IndexChartMin, 1000);
                IndexChartElementList = UserService.UserIndexCompanyList.OrderBy(x => x.IndexCompany.Sequence).Select(x => CreateElementView(x)).ToList();
                // Only skills for the current world map whose DisplayLocation is "Index" get an
                // element.
                var skillList = UserService.UserSkillDictionary.Values.Where(x => x.WorldMapId == UserService.GetCurrentWorldMapId() && x.Skill.DisplayLocation == "Index");
                PlayerSkillElementList = skillList.Select(x => CreateSkillElementView(x)).ToList();
                // Tutorial coins are granted only before that tutorial step is finished, and
                // because this sits in the one-time block, at most once per panel instance.
                if (!UserService.IsTutorialFinished("SpookyIndexBuyHighLowButton"))
                {
                    UserService.GainIndexChartTutorialCoins();
                }
            }

            Resubscribe();
            ShowTab(TabType.IndexChartTab);
        }

        public void Resubscribe()
        {
            //Refresh
            AddDisposable(PropertyWeakSubscription.Subscribe(UserIndexChart, () => UserIndexChart.RemainRefreshTime, OnRemainRefreshTimeChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserIndexChart, () => UserIndexChart.TriggerRefreshOffer, OnOfferRefreshChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserIndexChart, () => UserIndexChart.TriggerRefreshOfferRemainTime, OnOfferRemainTimeChanged));

            var spookyResultDialog = UserService.GetUserTutorial("SpookyIndexResultDialog");
            if (spookyResultDialog != null && spookyResultDialog.ActionType != "Finished")
            {
                AddDisposable(PropertyWeakSubscription.Subscribe(spookyResultDialog, () => spookyResultDialog.ActionType, UpdateEnableScrollRect));
            }

            // Passes true so the chart redraws on every open, whatever the timer value.
            OnRemainRefreshTimeChanged(true);
            OnOfferRefreshChanged();
            // Reuses the upgrade handler to refresh every skill element's state.
            OnSkillUpgradeClicked();
            UpdateTranslateText();
            IndexChart.YellowLineMessage = UserService.GetTranslatedNewMessage("UI_IndexChart_CurrentIndex");
            UpdateEnableScrollRect();
            foreach (IndexChartElementView element in IndexChartElementList)
            {
                element.UpdateTranslateText();
            }

            foreach (PlayerSkillElementView element in PlayerSkillElementList)
            {
                element.UpdateTranslateText();
            }

            // Clears any earlier selection so the panel opens with the green line and shading
            // hidden.
            _selectedIndexCompany = null;
            OnSelectedIndexCompanyChanged();
        }

        private void OnOfferRefreshChanged()
        {
            foreach (IndexChartElementView element in IndexChartElementList)
            {
                element.UpdateElement();
            }
        }

        private void OnOfferRemainTimeChanged()
        {
            foreach (IndexChartElementView element in IndexChartElementList)
            {
                element.UpdateRemainTime();
            }
        }

        public void OnRemainRefreshTimeChanged()
        {
            OnRemainRefreshTimeChanged(false);
        }

        /// <summary>
        /// Waits until the end of the frame, then redraws the chart points and current price.
        /// </summary>
        public IEnumerator DelayedChartUpdate()
        {
            yield return new WaitForEndOfFrame();
            IndexChart.RefreshChart(UserIndexChart.ChartIndexPoints, 0, "white");
            // This sets the green line to the current index; the selection call at the end then
            // overrides it with the selected company's target price, or hides it.
            IndexChart.SetGreenLine(UserIndexChart.ChartIndexCurrent);
            CurrentIndexPriceText.text = UserIndexChart.ChartIndexCurrent.ToString();
            foreach (IndexChartElementView element in IndexChartElementList)
            {
                element.UpdateElement();
            }

            OnSelectedIndexCompanyChanged();
        }

        public void OnRemainRefreshTimeChanged(bool forceRefresh)
        {
            RefreshTimeText.text = Converters.UnitTimerText(UserIndexChart.RemainRefreshTime, true);
            // Example: when RemainRefreshTime drops to 0, a redraw is scheduled; when it is
            // positive, a redraw happens only if forceRefresh is set.
            if (UserIndexChart.RemainRefreshTime <= 0 | forceRefresh)
            {
                StartCoroutine(DelayedChartUpdate());
            }

            foreach (IndexChartElementView element in IndexChartElementList)
            {
                element.UpdateCooldown();
            }
        }

        #region Button Actions

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
            // Refreshes the menu panel so its total and elements reflect trades made here.
            ViewManager.IndexChartMenuPanelView.Refresh();
        }

        public IndexChartElementView CreateElementView(UserIndexCompany userIndexCompany)
        {
            var elementView = GameObject.Instantiate(IndexChartElementViewPrefab).GetComponent<IndexChartElementView>();
            elementView.Init(userIndexCompany);
            elementView.transform.SetParent(IndexChartGrid.transform);
            elementView.transform.localScale = Vector3.one;
            // Element views report clicks through this callback, which routes them to
            // SelectElement.
            elementView.OnElementSelected = SelectElement;
            return elementView;
        }

        public PlayerSkillElementView CreateSkillElementView(UserSkill userSkill)
        {
            var go = GameObject.Instantiate(IndexPlayerSkillElementViewPrefab);
            go.transform.SetParent(IndexPlayerSkillGrid.transform);
            go.transform.localScale = Vector3.one;
            var elementView = go.GetComponent<PlayerSkillElementView>();
            // The upgrade listener refreshes all skill elements, not just the one that was
            // clicked.
            elementView.UpgradeButton.onClick.AddListener(OnSkillUpgradeClicked);
            elementView.Init(userSkill);
            return elementView;
        }

        public void OnIndexTradeTabClick()
        {
            // Clicking the tab that is already shown does nothing.
            if (_currentTab == TabType.IndexChartTab)
            {
                return;
            }

            ShowTab(TabType.IndexChartTab);
        }

        public void OnLicensesTabClick()
        {
            if (_currentTab == TabType.LicenseTab)
            {
                return;
            }

            ShowTab(TabType.LicenseTab);
        }

        #endregion Button Actions

        public void OnSkillUpgradeClicked()
        {
            foreach (PlayerSkillElementView element in PlayerSkillElementList)
            {
                element.OnUserLearningChanged();
            }
        }

        public void ShowTab(string tab)
        {
            IndexTradeTabSelectedImage.gameObject.SetActive(tab == TabType.IndexChartTab);
            IndexTradePanel.gameObject.SetActive(tab == TabType.IndexChartTab);
            LicensesTabSelectedImage.gameObject.SetActive(tab == TabType.LicenseTab);
            LicensePanel.gameObject.SetActive(tab == TabType.LicenseTab);
            _currentTab = tab;
        }

        /// <summary>
        /// After the base close, subscriptions are disposed and the selection is cleared, which
        /// hides the chart's green line and shade.
        /// </summary>
        public override void Close(bool transition = true)
        {
            base.Close(transition);
            ClearDisposables();
            SelectElement(null);
        }

        public void UpdateEnableScrollRect()
        {
            ScrollRect.vertical = UserService.IsTutorialFinished("SpookyIndexResultDialog");
        }

        #region Select

        public void OnSelectedIndexCompanyChanged()
        {
            // A selection stays only while the company is "Idle" or "Bought" and has a
            // recommendation; otherwise it is reset to null here.
            if (_selectedIndexCompany != null && (_selectedIndexCompany.State == "Idle" || _selectedIndexCompany.State == "Bought") && _selectedIndexCompany.CurrentIndexRecommendation != null)
            {
                // set IndexChart
                IndexChart.GreenLineImage.gameObject.SetActive(true);
                IndexChart.SetGreenLine(_selectedIndexCompany.CurrentIndexRecommendation.TargetIndexPrice);
                // No shade is shown when the company owns no lots or has no refreshes left; for
                // example, OwnedLots 2 with RemainRefreshCount 0 gives no shade. Otherwise the
                // shade follows OwnedLotType.
                IndexChart.SetShade(_selectedIndexCompany.OwnedLots <= 0 || _selectedIndexCompany.RemainRefreshCount <= 0 ? null : _selectedIndexCompany.OwnedLotType);
            }
            else
            {
                IndexChart.GreenLineImage.gameObject.SetActive(false);
                IndexChart.SetShade(null);
                _selectedIndexCompany = null;
            }

            // Update selectors
            foreach (IndexChartElementView element in IndexChartElementList)
            {
                // Compares by reference, so only the view holding that exact company object is
                // marked as selected.
                element.SetSelected(_selectedIndexCompany == element.UserIndexCompany);
            }
        }

        /// <summary>
        /// Passing null deselects everything and hides the green line and shade.
        /// </summary>
        public void SelectElement(UserIndexCompany userIndexCompany)
        {
            _selectedIndexCompany = userIndexCompany;

            OnSelectedIndexCompanyChanged();
        }

        #endregion Select
    }
}
