/*
 * Runs a panel with three tabs of investments, Stock, Bond and Artifact, where each tab has a
 * scroll area, a grid of element views and a skill the player can level up. Init builds the
 * element views for the current world map once, then selects a tab. ToggleSelectType swaps the
 * visible scroll, the tab art and the tracked UserSkill, and moves live subscriptions from the old
 * tab's elements to the new tab's elements. A coroutine repeats every 0.2 seconds to refresh the
 * upgrade button, element backgrounds and unlock notices. As an IForceTouchController, the panel
 * lets only one element drive the shared chart at a time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    /// <summary>
    /// Most methods branch on _selectedType and read UserSkill, so they expect ToggleSelectType to
    /// have run at least once, which Init guarantees.
    /// </summary>
    public class BuyPlayerInvestmentPanelView : BasePanelView, IForceTouchController
    {
        /// <summary>
        /// This field is replaced on every tab switch by UserService.GetUserSkill. OnLevelChanged,
        /// UpdateUpgradeButton, UpdateShowUpgradeButton and OnUpgradeButtonClick all dereference
        /// it.
        /// </summary>
        public UserSkill UserSkill;
        private ToggleScrollRect _scrollRect;
        public Image SkillIcon;
        public Image SkillBanner;
        public Image SkillBackground;
        public Text SkillNameText;
        public Text SkillLevelText;
        public Text SkillDescriptionText;
        public Button UpgradeButton;
        public Text UpgradeText;
        public Image UpgradeBg;
        public Text UpgradeCoinText;
        public GameObject LockedContainer;
        public GameObject StockScroll;
        public GameObject BondScroll;
        public GameObject ArtifactScroll;
        public LayoutGroup StockInvestmentElementGrid;
        public LayoutGroup BondInvestmentElementGrid;
        public LayoutGroup ArtifactInvestmentElementGrid;
        public GameObject BuyPlayerInvestmentElementPrefab;
        public Button StockButton;
        public Button BondButton;
        public Button ArtifactButton;
        public Image StockTab;
        public Image BondTab;
        public Image ArtifactTab;
        public GameObject StockNotice;
        public GameObject BondNotice;
        public GameObject ArtifactNotice;
        public Text StockText;
        public Text BondText;
        public Text ArtifactText;
        public Image ImageUpgradeCoinIcon;

        /// <summary>
        /// These are sprite names in ViewManager.UIAtlas for the front tab and the tabs behind it.
        /// </summary>
        private const string SelectedTab = "tab_panel";
        private const string BackTab = "tab_panel_back";

        /// <summary>
        /// Each list holds one view per investment of its type on the current world map. Init fills
        /// the lists and OnWorldMapChanged destroys and empties them.
        /// </summary>
        public List<BuyPlayerInvestmentElementView> StockList = new List<BuyPlayerInvestmentElementView>();
        public List<BuyPlayerInvestmentElementView> BondList = new List<BuyPlayerInvestmentElementView>();
        public List<BuyPlayerInvestmentElementView> ArtifactList = new List<BuyPlayerInvestmentElementView>();
        /// <summary>
        /// After Init this is "Stock", "Bond" or "Artifact". Any other value matches no branch in
        /// the type switches, so element updates are skipped.
        /// </summary>
        private string _selectedType = string.Empty;
        /// <summary>
        /// These are recomputed on every UpdateInfo tick and compared with the notice objects'
        /// active state.
        /// </summary>
        private bool _showStockNotice;
        private bool _showBondNotice;
        private bool _showArtifactNotice;
        /// <summary>
        /// One chart and background are shared by every element through its
        /// ForceTouchChartDisplayer.
        /// </summary>
        public Chart Chart;
        public Image ChartBackgroundImage;

        /// <summary>
        /// The first call builds the three lists and selects Stock; after OnWorldMapChanged resets
        /// _inited, the next call rebuilds them the same way. Later calls reselect the last tab,
        /// which resubscribes that tab's elements after Close has cleared them.
        /// </summary>
        public void Init()
        {
            if (!_inited)
            {
                _inited = true;
                // CreateElementView runs inside select, so ToList instantiates one object per
                // matching investment. Investments of another type or another world map get no
                // view.
                StockList = (from x in UserService.UserPlayerInvestmentList
                             where x.PlayerInvestment.InvestmentType == "Stock" && x.PlayerInvestment.WorldMapId == UserService.GetCurrentWorldMapId()
                             select CreateElementView(x)).ToList();
                BondList = (from x in UserService.UserPlayerInvestmentList
                            where x.PlayerInvestment.InvestmentType == "Bond" && x.PlayerInvestment.WorldMapId == UserService.GetCurrentWorldMapId()
                            select CreateElementView(x)).ToList();
                ArtifactList = (from x in UserService.UserPlayerInvestmentList
                                where x.PlayerInvestment.InvestmentType == "Artifact" && x.PlayerInvestment.WorldMapId == UserService.GetCurrentWorldMapId()
                                select CreateElementView(x)).ToList();
                // Stock must be selected after the lists exist, because ToggleSelectType
                // resubscribes the elements of the chosen list.
                ToggleSelectType("Stock");
                // By default, GetComponentInChildren searches only active objects, so this lookup
                // runs after ToggleSelectType has decided which scroll is active.
                _scrollRect = GetComponentInChildren<ToggleScrollRect>();
            }
            else
            {
                ToggleSelectType(_selectedType);
            }
            // The icon is always taken from GetCoinIconName(0).
            ImageUpgradeCoinIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName(0));

            // Invoke looks the method up by its name string, so renaming UpdateEnableScrollRect
            // would stop this call without a compile error. The call is delayed by one second.
            Invoke("UpdateEnableScrollRect", 1f);
            // The loop in UpdateInfo runs until the coroutine is stopped or the GameObject is
            // deactivated.
            StartCoroutine(UpdateInfo());
            UpdateTranslateText();
            UnityCallSDK.Instance.Ad_SharesPage();
        }

        /// <summary>
        /// This clears _inited and destroys every element view, so the next Init rebuilds the lists
        /// for the new world map. Loop indices 0, 1 and 2 select the Stock, Bond and Artifact
        /// lists.
        /// </summary>
        public void OnWorldMapChanged()
        {
            _inited = false;
            for (int i = 0; i < 3; i++)
            {
                List<BuyPlayerInvestmentElementView> elementViewList = null;
                switch (i)
                {
                    case 0:
                        elementViewList = StockList;
                        break;
                    case 1:
                        elementViewList = BondList;
                        break;
                    case 2:
                        elementViewList = ArtifactList;
                        break;
                    default:
                        break;
                }
                if (elementViewList != null)
                {
                    for (int j = 0; j < elementViewList.Count; j++)
                    {
                        // Subscriptions are dropped before destruction. SetParent(null) detaches
                        // the object at once because Destroy only takes effect at the end of the
                        // frame, so the layout groups stop laying it out immediately.
                        elementViewList[j].ClearDisposables();
                        elementViewList[j].gameObject.transform.SetParent(null);
                        Destroy(elementViewList[j].gameObject);
                    }
                    elementViewList.Clear();
                }
            }
        }

        /// <summary>
        /// Elements of all three tabs are retranslated, not only the visible tab. OnLevelChanged is
        /// skipped while UserSkill is null because it dereferences the skill.
        /// </summary>
        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            int count = StockList.Count;
            for (int i = 0; i < count; i++)
            {
                StockList[i].UpdateTranslateText();
            }
            count = BondList.Count;
            for (int i = 0; i < count; i++)
            {
                BondList[i].UpdateTranslateText();
            }
            count = ArtifactList.Count;
            for (int i = 0; i < count; i++)
            {
                ArtifactList[i].UpdateTranslateText();
            }
            if (UserSkill != null)
            {
                OnLevelChanged();
            }
        }

        /// <summary>
        /// On each tick this refreshes the upgrade button and backgrounds for the selected tab
        /// only. It checks unlock notices for all three types.
        /// </summary>
        private IEnumerator UpdateInfo()
        {
            while (true)
            {
                UpdateShowUpgradeButton();
                UpdateButtonBackground();
                _showStockNotice = UserService.CanUnlockPlayerInvestment("Stock");
                _showBondNotice = UserService.CanUnlockPlayerInvestment("Bond");
                _showArtifactNotice = UserService.CanUnlockPlayerInvestment("Artifact");
                // Each notice is toggled only when its state differs, which avoids calling
                // SetActive on every tick.
                if (StockNotice.activeSelf != _showStockNotice)
                {
                    StockNotice.SetActive(_showStockNotice);
                }
                if (BondNotice.activeSelf != _showBondNotice)
                {
                    BondNotice.SetActive(_showBondNotice);
                }
                if (ArtifactNotice.activeSelf != _showArtifactNotice)
                {
                    ArtifactNotice.SetActive(_showArtifactNotice);
                }
                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// Scrolling stays disabled until the "PlayerInvestmentDetail" tutorial is finished. This
        /// runs once, one second after each Init.
        /// </summary>
        public void UpdateEnableScrollRect()
        {
            _scrollRect.enabled = UserService.IsTutorialFinished("PlayerInvestmentDetail");
         }

        /// <summary>
        /// The new object is parented to the grid that matches its type. A null or unknown type
        /// leaves it at the scene root.
        /// </summary>
        public BuyPlayerInvestmentElementView CreateElementView(UserPlayerInvestment userPlayerInvestment)
        {
            GameObject elementObject = Instantiate(BuyPlayerInvestmentElementPrefab);
            string investmentType = userPlayerInvestment.PlayerInvestment.InvestmentType;
            if (investmentType != null)
            {
                if (!(investmentType == "Stock"))
                {
                    if (!(investmentType == "Bond"))
                    {
                        if (investmentType == "Artifact")
                        {
                            elementObject.transform.SetParent(ArtifactInvestmentElementGrid.transform);
                        }
                    }
                    else
                    {
                        elementObject.transform.SetParent(BondInvestmentElementGrid.transform);
                    }
                }
                else
                {
                    elementObject.transform.SetParent(StockInvestmentElementGrid.transform);
                }
            }
            // SetParent keeps world scale by default, so local scale is reset to one to avoid
            // inheriting a distorted scale under the canvas.
            elementObject.transform.localScale = UnityEngine.Vector3.one;
            BuyPlayerInvestmentElementView elementView = elementObject.GetComponent<BuyPlayerInvestmentElementView>();
            elementView.Init(userPlayerInvestment);
            // The chart hookup is optional. When present, the displayer gets the shared chart, the
            // element's data and click callbacks, and this panel as controller.
            ForceTouchChartDisplayer fcd = elementObject.GetComponent<ForceTouchChartDisplayer>();
            if (fcd != null)
            {
                fcd.Init(this.Chart, this.ChartBackgroundImage, elementView.GetChartData, elementView.OnInvestmentButtonClick, this);
            }
            return elementView;
        }

        /// <summary>
        /// The upgrade button appears only when at least one investment in the selected tab is
        /// unlocked and the skill has a next upgrade. Otherwise LockedContainer shows instead. For
        /// example, an empty list or a tab whose investments are all locked gives Any false, so the
        /// button is hidden and the locked container is shown.
        /// </summary>
        public void UpdateShowUpgradeButton()
        {
            bool showUnlock = false;
            string selectedType = _selectedType;
            if (selectedType != null)
            {
                if (!(selectedType == "Stock"))
                {
                    if (!(selectedType == "Bond"))
                    {
                        if (selectedType == "Artifact")
                        {
                            showUnlock = ArtifactList.Any((BuyPlayerInvestmentElementView x) => x.UserPlayerInvestment.Unlocked);
                        }
                    }
                    else
                    {
                        showUnlock = BondList.Any((BuyPlayerInvestmentElementView x) => x.UserPlayerInvestment.Unlocked);
                    }
                }
                else
                {
                    showUnlock = StockList.Any((BuyPlayerInvestmentElementView x) => x.UserPlayerInvestment.Unlocked);
                }
            }
            UpgradeButton.gameObject.SetActive(showUnlock && UserSkill.NextSkillUpgrade != null);
            LockedContainer.SetActive(!showUnlock);
        }

        /// <summary>
        /// Only the visible tab's elements are refreshed. The upgrade button's affordability state
        /// is then refreshed as well.
        /// </summary>
        public void UpdateButtonBackground()
        {
            if (_selectedType == "Stock")
            {
                foreach (BuyPlayerInvestmentElementView buyPlayerInvestmentElementView in StockList)
                {
                    buyPlayerInvestmentElementView.UpdateButtonBackground();
                }
            }
            if (_selectedType == "Bond")
            {
                foreach (BuyPlayerInvestmentElementView elementView in BondList)
                {
                    elementView.UpdateButtonBackground();
                }
            }
            if (_selectedType == "Artifact")
            {
                foreach (BuyPlayerInvestmentElementView elementView in ArtifactList)
                {
                    elementView.UpdateButtonBackground();
                }
            }
            UpdateUpgradeButton();
        }

        /// <summary>
        /// Sprite names are built from the lowercased tab name, so "Bond" gives
        /// "icon_license_bond", "panel_banner_bond" and "panel_bond_bg".
        /// </summary>
        public void OnLevelChanged()
        {
            SkillIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_license_" + _selectedType.ToLower());
            SkillBanner.sprite = ViewManager.UIAtlas.GetSprite("panel_banner_" + _selectedType.ToLower());
            SkillBackground.sprite = ViewManager.UIAtlas.GetSprite("panel_" + _selectedType.ToLower() + "_bg");
            SkillNameText.text = UserService.GetTranslatedNewMessage(UserSkill.Skill.Name);
            string levelUpToMaxText = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_LevelUpToMax");
            string levelLabel = UserService.GetTranslatedNewMessage("UI_Common_LV");
            string maxLabel = UserService.GetTranslatedNewMessage("UI_Common_Max");
            // Level 0 shows the level-up-to-max message, and a skill with no next upgrade shows
            // the LV label with Max. Any other level shows the LV label with the number, so level
            // 3 gives the white LV label followed by " 3".
            SkillLevelText.text = ((UserSkill.Level == 0) 
                ? string.Format("<color=white>{0}</color>", levelUpToMaxText) 
                : ((UserSkill.NextSkillUpgrade == null)
                    ? string.Format("<color=white>{0}</color> {1}", levelLabel, maxLabel)
                    : "<color=white>" + levelLabel + "</color> " + UserSkill.Level.ToString()
                    )
                    );
            // The translated template has "%<color=white> " inserted at {0}, and a closing color
            // tag is appended. With an amount of 5, the text starts "+5%" and the rest of the
            // template is shown in white.
            string maxSharesSuffix = string.Format(UserService.GetTranslatedNewMessage("UI_PlayerInvestment_MaxStockShares"), "%<color=white> ") + "</color>";
            // A missing current upgrade shows "+0". The line is hidden entirely while the level is
            // 0.
            SkillDescriptionText.text = "+" + ((UserSkill.CurrentSkillUpgrade == null) ? 0f : UserSkill.CurrentSkillUpgrade.Amount).ToString() + maxSharesSuffix;
            SkillDescriptionText.gameObject.SetActive(UserSkill.Level > 0);
            // The cost text is empty once the skill has no next upgrade.
            UpgradeCoinText.text = ((UserSkill.NextSkillUpgrade == null) ? string.Empty : Converters.ShortenNumberText(UserSkill.NextSkillUpgrade.CurrencyCost));
            UpdateShowUpgradeButton();
            UpdateUpgradeButton();
        }

        /// <summary>
        /// When there is no next upgrade, this does nothing and the button keeps its previous look.
        /// Otherwise, an unaffordable cost greys the label with #666666, swaps the sprite to grey
        /// and disables the Button component so it ignores clicks.
        /// </summary>
        public void UpdateUpgradeButton()
        {
            if (UserSkill.NextSkillUpgrade != null)
            {
                string translatedNewMessage = UserService.GetTranslatedNewMessage("UI_Btn_LevelUp");
                UpgradeText.text = (UserService.CanSpendCurrency(UserSkill.NextSkillUpgrade.CurrencyType, UserSkill.NextSkillUpgrade.CurrencyCost)) ? translatedNewMessage : "<color=#666666>" + translatedNewMessage + "</color>";
                bool canAfford = UserService.CanSpendCurrency(UserSkill.NextSkillUpgrade.CurrencyType, UserSkill.NextSkillUpgrade.CurrencyCost);
                UpgradeBg.sprite = (canAfford) ? ViewManager.UIAtlas.GetSprite("button_menu_blue") : ViewManager.UIAtlas.GetSprite("button_menu_grey");
                UpgradeButton.enabled = canAfford;
            }
        }

        /// <summary>
        /// The three tab handlers differ only in the type they pass to ToggleSelectType.
        /// </summary>
        public void OnStockButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ToggleSelectType("Stock");
        }

        public void OnBondButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ToggleSelectType("Bond");
        }

        public void OnArtifactButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ToggleSelectType("Artifact");
        }

        /// <summary>
        /// The order of steps matters. First the panel's own level subscription is cleared, then
        /// the old tab's element subscriptions are cleared, then the type switches and the new
        /// tab's elements resubscribe. As a result, only the visible tab's elements hold live
        /// subscriptions.
        /// </summary>
        private void ToggleSelectType(string selectType)
        {
            ClearDisposables();
            if (!string.IsNullOrEmpty(_selectedType))
            {
                ElementUpdateDisposables(_selectedType, true);
            }
            _selectedType = selectType;
            ElementUpdateDisposables(_selectedType);
            StockScroll.SetActive(_selectedType == "Stock");
            BondScroll.SetActive(_selectedType == "Bond");
            ArtifactScroll.SetActive(_selectedType == "Artifact");
            string stockLabel = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_Stock");
            string bondLabel = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_Bond");
            string artifactLabel = UserService.GetTranslatedNewMessage("UI_PlayerInvestment_Artifact");
            string selectedType = _selectedType;
            if (selectedType != null)
            {
                if (!(selectedType == "Stock"))
                {
                    if (!(selectedType == "Bond"))
                    {
                        if (selectedType == "Artifact")
                        {
                            // The selected tab button becomes the last sibling so it draws on top
                            // of the other two. Its label has no white color wrap, unlike the tabs
                            // behind it.
                            UserSkill = UserService.GetUserSkill(103, 0);
                            StockButton.transform.SetAsFirstSibling();
                            BondButton.transform.SetAsFirstSibling();
                            ArtifactButton.transform.SetAsLastSibling();
                            StockTab.sprite = ViewManager.UIAtlas.GetSprite(BackTab);
                            BondTab.sprite = ViewManager.UIAtlas.GetSprite(BackTab);
                            ArtifactTab.sprite = ViewManager.UIAtlas.GetSprite(SelectedTab);
                            StockText.text = "<color=white>" + stockLabel + "</color>";
                            BondText.text = "<color=white>" + bondLabel + "</color>";
                            ArtifactText.text = artifactLabel;
                        }
                    }
                    else
                    {
                        UserSkill = UserService.GetUserSkill(104, 0);
                        StockButton.transform.SetAsFirstSibling();
                        BondButton.transform.SetAsLastSibling();
                        ArtifactButton.transform.SetAsFirstSibling();
                        StockTab.sprite = ViewManager.UIAtlas.GetSprite(BackTab);
                        BondTab.sprite = ViewManager.UIAtlas.GetSprite(SelectedTab);
                        ArtifactTab.sprite = ViewManager.UIAtlas.GetSprite(BackTab);
                        StockText.text = "<color=white>" + stockLabel + "</color>";
                        BondText.text = bondLabel;
                        ArtifactText.text = "<color=white>" + artifactLabel + "</color>";
                    }
                }
                else
                {
                    UserSkill = UserService.GetUserSkill(102, 0);
                    StockButton.transform.SetAsLastSibling();
                    BondButton.transform.SetAsFirstSibling();
                    ArtifactButton.transform.SetAsFirstSibling();
                    StockTab.sprite = ViewManager.UIAtlas.GetSprite(SelectedTab);
                    BondTab.sprite = ViewManager.UIAtlas.GetSprite(BackTab);
                    ArtifactTab.sprite = ViewManager.UIAtlas.GetSprite(BackTab);
                    StockText.text = stockLabel;
                    BondText.text = "<color=white>" + bondLabel + "</color>";
                    ArtifactText.text = "<color=white>" + artifactLabel + "</color>";
                }
            }
            // The subscription must follow the UserSkill reassignment above, so that level-ups of
            // the new skill re-run OnLevelChanged. The ClearDisposables call at the top removes
            // the previous skill's subscription.
            AddDisposable(PropertyWeakSubscription.Subscribe<UserSkill, int>(UserSkill, () => UserSkill.Level, OnLevelChanged));
            // The initial state is painted directly because the subscription only reacts to later
            // Level changes.
            OnLevelChanged();
            UpdateShowUpgradeButton();
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close(true);
        }

        /// <summary>
        /// Affordability is checked again before spending. NextSkillUpgrade is assumed to be set,
        /// because UpdateShowUpgradeButton hides the button when it is null.
        /// </summary>
        public void OnUpgradeButtonClick()
        {
            if (UserService.CanSpendCurrency(UserSkill.NextSkillUpgrade.CurrencyType, UserSkill.NextSkillUpgrade.CurrencyCost))
            {
                SoundManager.PlayButtonBuy();
                // After upgrading by one level, only the selected tab's elements are told through
                // OnLotCountChanged. The header refreshes through the Level subscription.
                UserService.UpgradeUserSkill(UserSkill, 1);
                string selectedType = _selectedType;
                if (selectedType != null)
                {
                    if (!(selectedType == "Stock"))
                    {
                        if (!(selectedType == "Bond"))
                        {
                            if (selectedType == "Artifact")
                            {
                                foreach (BuyPlayerInvestmentElementView buyPlayerInvestmentElementView in ArtifactList)
                                {
                                    buyPlayerInvestmentElementView.OnLotCountChanged();
                                }
                            }
                        }
                        else
                        {
                            foreach (BuyPlayerInvestmentElementView elementView in BondList)
                            {
                                elementView.OnLotCountChanged();
                            }
                        }
                    }
                    else
                    {
                        foreach (BuyPlayerInvestmentElementView elementView in StockList)
                        {
                            elementView.OnLotCountChanged();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The branch uses the field _selectedType and ignores selectType. ToggleSelectType
        /// therefore calls this once before reassigning the field, to clear the old tab, and once
        /// after, to resubscribe the new tab. When clear is true it clears subscriptions; otherwise
        /// it calls Resubscribe.
        /// </summary>
        public void ElementUpdateDisposables(string selectType, bool clear = false)
        {
            if (clear)
            {
                string selectedType = _selectedType;
                if (selectedType != null)
                {
                    if (!(selectedType == "Stock"))
                    {
                        if (!(selectedType == "Bond"))
                        {
                            if (selectedType == "Artifact")
                            {
                                foreach (BuyPlayerInvestmentElementView buyPlayerInvestmentElementView in ArtifactList)
                                {
                                    buyPlayerInvestmentElementView.ClearDisposables();
                                }
                            }
                        }
                        else
                        {
                            foreach (BuyPlayerInvestmentElementView elementView in BondList)
                            {
                                elementView.ClearDisposables();
                            }
                        }
                    }
                    else
                    {
                        foreach (BuyPlayerInvestmentElementView elementView in StockList)
                        {
                            elementView.ClearDisposables();
                        }
                    }
                }
            }
            else
            {
                string selectedType = _selectedType;
                if (selectedType != null)
                {
                    if (!(selectedType == "Stock"))
                    {
                        if (!(selectedType == "Bond"))
                        {
                            if (selectedType == "Artifact")
                            {
                                foreach (BuyPlayerInvestmentElementView elementView in ArtifactList)
                                {
                                    elementView.Resubscribe();
                                }
                            }
                        }
                        else
                        {
                            foreach (BuyPlayerInvestmentElementView elementView in BondList)
                            {
                                elementView.Resubscribe();
                            }
                        }
                    }
                    else
                    {
                        foreach (BuyPlayerInvestmentElementView elementView in StockList)
                        {
                            elementView.Resubscribe();
                        }
                    }
                }
            }
        }

        public override void Close(bool transition = true)
        {
            // The visible tab's element subscriptions are cleared before closing, and Init
            // restores them when it reselects the tab.
            ElementUpdateDisposables(_selectedType, true);
            base.Close(transition);
           // If the "FinishDialog" tutorial is unfinished, every panel is closed and that tutorial
           // is started.
           if (!UserService.IsTutorialFinished("FinishDialog"))
            {
                ViewManager.CloseAllPanel();
                UserService.CheckStartTutorial("FinishDialog");
            }
        }

        /// <summary>
        /// While a target is recorded, CanStartTorchTouch refuses every other sender.
        /// </summary>
        public void OnForceTouchStarted(ForceTouchChartDisplayer sender)
        {
            _currentForceTouchTarget = sender;
        }

        /// <summary>
        /// Clearing the target lets the next touch start its own chart display.
        /// </summary>
        public void OnForceTouchFinished(ForceTouchChartDisplayer sender)
        {
            _currentForceTouchTarget = null;
        }
        private ForceTouchChartDisplayer _currentForceTouchTarget = null;
        private bool _inited = false;

        /// <summary>
        /// A touch may start only when no other target is active and the sender's investment is
        /// unlocked. A sender with no BuyPlayerInvestmentElementView counts as unlocked.
        /// </summary>
        public bool CanStartTorchTouch(ForceTouchChartDisplayer sender)
        {
            bool unlocked = true;

            var elementView = sender.gameObject.GetComponent<BuyPlayerInvestmentElementView>();
            if (elementView != null)
            {
                unlocked = elementView.UserPlayerInvestment.Unlocked;
            }
            return (null == _currentForceTouchTarget) && (unlocked);
        }
    }
}
