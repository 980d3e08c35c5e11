/*
 * Shows the detailed lending panel with two tabs: a lend chart with one row per lender class, and
 * power-up skills. The skills listed are those for the current world map whose display location is
 * "Bank". The first Init builds the chart and all rows, and later calls only refresh the rows.
 * Every Init subscribes to lend chart 0's refresh time and update trigger and to the user's lend
 * popularity. It resets the view to the chart tab, draws the current values, and advances the lend
 * tutorial when that step has started. Skill upgrades can change the return period of records
 * still waiting for acceptance.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using IXNETEC.Business;
using IXNETEC.Views;
using UnityEngine;
using UnityEngine.UI;

public class LoanPanelView : IXNETEC.Views.BasePanelView
{
    private enum TabIndex { LendChart, PowerUp }

    public GameObject LendChartTab;

    public GameObject PowerUpTab;

    public Image ImageLendChartTabSelected;

    public Image ImagePowerUpTabSelected;

    public GameObject LendRecordContent;

    public GameObject PowerUpContent;

    public GameObject LendRecordElementPrefab;

    public GameObject LoanPlayerSkillElementViewPrefab;

    public Image[] ImageHeartArr;

    public IndexChart LoanChart;

    public Text RefreshTimeText;

    public Text CurrentInterestRateText;

    private List<LendRecordElementView> _lendRecordElementList;
    private List<LendRecordElementView> LendRecordElementList
    {
        get
        {
            if (_lendRecordElementList == null)
            {
                _lendRecordElementList = new List<LendRecordElementView>();
            }
            return _lendRecordElementList;
        }
    }

    private List<PlayerSkillElementView> _loanPlayerSkillElementList;
    private List<PlayerSkillElementView> LoanPlayerSkillElementList
    {
        get
        {
            if (_loanPlayerSkillElementList == null)
            {
                _loanPlayerSkillElementList = new List<PlayerSkillElementView>();
            }
            return _loanPlayerSkillElementList;
        }
    }

    /// <summary>
    /// Starts at LendChart, the first enum value, so the first ChangeTab call leaves the chart tab
    /// before entering it.
    /// </summary>
    private TabIndex _currentTap;

    private bool _inited = false;

    private UserLendChart UserLendChart { get; set; }

    public void Init()
    {
        // Lend chart 0 is fetched on every Init, and all subscriptions and redraws below read from
        // it.
        UserLendChart = UserService.GetUserLendChart(0);
        if (!_inited)
        {
            LoanChart.Init(10, UserService.MaxInterestPrice,
                UserService.MinInterestPrice, 10);
            List<int> lenderClasses = UserService.GetAllLenderClass();
            for (int i = 0; i < lenderClasses.Count; i++)
            {
                var userLendRecord = UserService.GetUserLendRecord(lenderClasses[i]);
                LendRecordElementView ele = CreateLendRecordElement(userLendRecord);
                LendRecordElementList.Add(ele);
            }
            // Only skills that belong to the current world map and whose DisplayLocation is "Bank"
            // get an element.
            foreach (var userSkill in UserService.UserSkillDictionary.Values.Where(x => x.WorldMapId == UserService.GetCurrentWorldMapId() && x.Skill.DisplayLocation == "Bank"))
            {
                var ele = CreateSkillElementView(userSkill);
                LoanPlayerSkillElementList.Add(ele);
            }
            _inited = true;
        }
        else
        {
            for (int i = 0; i < LendRecordElementList.Count; i++)
            {
                LendRecordElementList[i].Refresh();
            }
        }
        AddDisposable(PropertyWeakSubscription.Subscribe(UserLendChart, () => UserLendChart.RemainRefreshTime, OnRemainRefreshTimeChanged));
        AddDisposable(PropertyWeakSubscription.Subscribe(UserLendChart, () => UserLendChart.UpdateLendChartTrigger, OnUpdateChart));
        AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserData, () => UserService.UserData.LendPopularity, OnLendPopularityChange));
        // Hides both tabs so that ChangeTab starts from a known state. ChangeTab itself only
        // toggles the objects of the tab being left and the tab being entered.
        LendChartTab.gameObject.SetActive(false);
        PowerUpTab.gameObject.SetActive(false);
        ImageLendChartTabSelected.gameObject.SetActive(false);
        ImagePowerUpTabSelected.gameObject.SetActive(false);
        LendRecordContent.gameObject.SetActive(false);
        PowerUpContent.gameObject.SetActive(false);

        ChangeTab(TabIndex.LendChart);
        OnRemainRefreshTimeChanged();
        OnUpdateChart();
        OnLendPopularityChange();
        UpdateTranslateText();
        // When the lend-button tutorial step is running, opening this panel finishes it and starts
        // the lend dialog step.
        if (UserService.IsTutorialStarted("EnglandLendButton"))
        {
            UserService.CheckFinishTutorial("EnglandLendButton");
            UserService.CheckStartTutorial("EnglandLendDialog");
        }
        
    }

    public override void UpdateTranslateText()
    {
        base.UpdateTranslateText();
        foreach (var ele in LoanPlayerSkillElementList)
        {
            ele.UpdateTranslateText();
        }
        for (int i = 0; i < LendRecordElementList.Count; i++)
        {
            LendRecordElementList[i].UpdateTranslateText();
        }
    }

    public PlayerSkillElementView CreateSkillElementView(UserSkill userSkill)
    {
        GameObject obj = Instantiate(LoanPlayerSkillElementViewPrefab);
        obj.transform.SetParent(PowerUpContent.transform);
        obj.transform.localScale = Vector3.one;
        PlayerSkillElementView psev = obj.GetComponent<PlayerSkillElementView>();
        // The listener is added before Init, so every upgrade click on any skill element goes to
        // OnSkillUpgradeClicked.
        psev.UpgradeButton.onClick.AddListener(OnSkillUpgradeClicked);
        psev.Init(userSkill);
        return psev;
    }

    /// <summary>
    /// Every skill element is redrawn first. Then, if the skill returned by GetUserSkill(128, 0)
    /// has a level above zero, its current upgrade amount is applied. It is written as
    /// ReturnPeriodReduceRate into each record still in WaitForAccept, and that record is saved and
    /// redrawn. Records in any other state keep their rate.
    /// </summary>
    public void OnSkillUpgradeClicked()
    {
        foreach (var ele in LoanPlayerSkillElementList)
        {
            ele.OnUserLearningChanged();
        }
        var userSkill = UserService.GetUserSkill(128, 0);
        if (userSkill.Level > 0)
        {
            for (int i = 0; i < LendRecordElementList.Count; i++)
            {
                if (LendRecordElementList[i].UserLendRecord != null && LendRecordElementList[i].UserLendRecord.State == UserLendRecord.LendRecordState.WaitForAccept)
                {
                    LendRecordElementList[i].UserLendRecord.ReturnPeriodReduceRate = userSkill.CurrentSkillUpgrade.Amount;
                    IXNETEC.Models.UserLendRecordDao.Save(LendRecordElementList[i].UserLendRecord);
                    LendRecordElementList[i].Refresh();
                }
            }
        }
    }

    public void OnLendPopularityChange()
    {
        for (int i = 0; i < ImageHeartArr.Length; i++)
        {
            // Shows the first LendPopularity hearts. For example, with a popularity of 2 and five
            // images, only indices 0 and 1 are active.
            ImageHeartArr[i].gameObject.SetActive(i < UserService.UserData.LendPopularity);
        }
    }

    public void OnRemainRefreshTimeChanged()
    {
        // Updates the countdown text and refreshes every row, so row timers move together with it.
        RefreshTimeText.text = Converters.UnitTimerText(UserLendChart.RemainRefreshTime, true);
        for (int i = 0; i < LendRecordElementList.Count; i++)
        {
            LendRecordElementList[i].Refresh();
        }
    }

    public void OnUpdateChart()
    {
        // The chart takes long values, so each index point is converted before drawing. The green
        // line and the percent text both use the current index.
        LoanChart.RefreshChart(System.Array.ConvertAll(UserLendChart.ChartIndexPoints, val => (long)val));
        LoanChart.SetGreenLine(UserLendChart.ChartIndexCurrent);
        CurrentInterestRateText.text = UserLendChart.ChartIndexCurrent.ToString() + "%";
        for (int i = 0; i < LendRecordElementList.Count; i++)
        {
            LendRecordElementList[i].ChartUpdated();
        }
    }

    private LendRecordElementView CreateLendRecordElement(UserLendRecord ulr)
    {
        LendRecordElementView ele = Instantiate(LendRecordElementPrefab).GetComponent<LendRecordElementView>();
        ele.Init(ulr, OnLendRecordElementClickCB);
        ele.transform.SetParent(LendRecordContent.transform);
        ele.transform.localScale = Vector3.one;
        return ele;
    }

    private void OnLendRecordElementClickCB(int btnIndex, LendRecordElementView lrev)
    {
    }

    /// <summary>
    /// Runs the leave step for the current tab and then the enter step for the new one. Picking the
    /// tab that is already active leaves it and enters it again, so it ends up visible.
    /// </summary>
    private void ChangeTab(TabIndex tab)
    {
        switch (_currentTap)
        {
            case TabIndex.LendChart:
                OnLeaveLendChart();
                break;
            case TabIndex.PowerUp:
                OnLeavePowerUp();
                break;
        }
        _currentTap = tab;
        switch (_currentTap)
        {
            case TabIndex.LendChart:
                OnEnterLendChart();
                break;
            case TabIndex.PowerUp:
                OnEnterPowerUp();
                break;
        }
    }

    private void OnEnterLendChart()
    {
        LendChartTab.gameObject.SetActive(true);
        ImageLendChartTabSelected.gameObject.SetActive(true);
        LendRecordContent.gameObject.SetActive(true);
    }

    private void OnLeaveLendChart()
    {
        LendChartTab.gameObject.SetActive(false);
        ImageLendChartTabSelected.gameObject.SetActive(false);
        LendRecordContent.gameObject.SetActive(false);
    }

    private void OnEnterPowerUp()
    {
        PowerUpTab.gameObject.SetActive(true);
        ImagePowerUpTabSelected.gameObject.SetActive(true);
        PowerUpContent.gameObject.SetActive(true);
    }

    private void OnLeavePowerUp()
    {
        PowerUpTab.gameObject.SetActive(false);
        ImagePowerUpTabSelected.gameObject.SetActive(false);
        PowerUpContent.gameObject.SetActive(false);
    }

    public void OnBtnLendChartClick()
    {
        ChangeTab(TabIndex.LendChart);
    }

    public void OnBtnPowerUpClick()
    {
        ChangeTab(TabIndex.PowerUp);
    }

    public void OnCloseButtonClick()
    {
        SoundManager.PlayButtonGeneral();
        // After closing, the menu panel is asked to refresh.
        Close();
        ViewManager.LoanMenuPanelView.Refresh();
    }

    public override void Close(bool transition = true)
    {
        base.Close(transition);
    }
}
