/*
 * Shows the player's current quest: either its task rows and one reward, or, when there is no
 * quest or it is cooling down, a waiting message with an optional live countdown. Init picks which
 * of the two content blocks to show, and AssignUserQuest fills the task and reward grids from
 * pooled element views that ClearElementList returns to a hidden cache object before each refill
 * and on close. Each task row gets GoShortCut as its callback, which closes the panel and opens
 * the menu screens matching the task's id. OnBtnCollectClick claims the reward, shows the matching
 * reward popup, then loads the next quest or closes.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using IXNETEC.Business;

public class QuestPanelView : IXNETEC.Views.BasePanelView
{
    public UnityEngine.UI.Text TextQuestTitle;
    public UnityEngine.GameObject TaskElementViewPrefab;
    public UnityEngine.UI.LayoutGroup Grid;

    //Reward
    public UnityEngine.GameObject QuestRewardElementViewPrefab;
    public UnityEngine.UI.LayoutGroup RewardGrid;

    public UnityEngine.UI.Image ImageCountDown;
    public UnityEngine.UI.Text TextCountDown;
    
    public UnityEngine.GameObject Content;
    public UnityEngine.GameObject NoWaitQuestContent;

    /// <summary>
    /// Hidden parent for pooled element views; released views are moved under it so they leave the
    /// visible grids.
    /// </summary>
    public UnityEngine.RectTransform CacheElementObject;

    public UnityEngine.UI.Text TextNoQuestDetail;

    public UnityEngine.GameObject ImageDisableCollect;
    public UnityEngine.GameObject BtnCollect;
    
    /// <summary>
    /// Pools of released views, filled by ClearElementList and drained by the GetCache methods
    /// before any new prefab instance is made.
    /// </summary>
    private Queue<TaskElementView> _cacheElementViewQueue;
    private Queue<QuestRewardElementView> _cacheQuestRewardElementViewQueue;
    /// <summary>
    /// Task rows currently shown in Grid; the reward views shown in RewardGrid are kept in
    /// QrevList.
    /// </summary>
    private List<TaskElementView> _tevList;

    private List<QuestRewardElementView> _qrevList;
    /// <summary>
    /// Lazily created, so ClearElementList can run before any reward view was ever added.
    /// </summary>
    private List<QuestRewardElementView> QrevList { get { if(_qrevList == null) { _qrevList = new List<QuestRewardElementView>(); } return _qrevList; } }

    public Queue<TaskElementView> CacheElementViewQueue { get { if(_cacheElementViewQueue == null) { _cacheElementViewQueue = new Queue<TaskElementView>(); } return _cacheElementViewQueue; } }
    public Queue<QuestRewardElementView> CacheQuestRewardElementViewQueue { get { if(_cacheQuestRewardElementViewQueue == null) { _cacheQuestRewardElementViewQueue = new Queue<QuestRewardElementView>(); } return _cacheQuestRewardElementViewQueue; } }
    public List<TaskElementView> TevList { get { if(_tevList == null) { _tevList = new List<TaskElementView>(); } return _tevList; } }

    /// <summary>
    /// Set in Init when the "QuestButton" tutorial was in progress as the panel opened.
    /// </summary>
    private bool _inTut = false;

    /// <summary>
    /// Resets the row, moves it under CacheElementObject keeping its local transform values
    /// (worldPositionStays false), and queues it for reuse.
    /// </summary>
    private void CacheElement(TaskElementView smev)
    {
        smev.ResetElement();
        smev.transform.SetParent(CacheElementObject.transform, false);
        CacheElementViewQueue.Enqueue(smev);
    }

    private void CacheQuestRewardElement(QuestRewardElementView qrev)
    {
        qrev.ResetElement();
        qrev.transform.SetParent(CacheElementObject.transform, false);
        CacheQuestRewardElementViewQueue.Enqueue(qrev);
    }

    /// <summary>
    /// Reuses the oldest queued row if there is one, detaching it to the scene root; otherwise
    /// instantiates TaskElementViewPrefab at unit scale. The caller must parent the result.
    /// </summary>
    private TaskElementView GetCacheElement()
    {
        if (CacheElementViewQueue.Count > 0)
        {
            TaskElementView smev = CacheElementViewQueue.Dequeue();
            smev.transform.SetParent(null, false);
            return smev;
        }
        
        GameObject elementObject = UnityEngine.Object.Instantiate(TaskElementViewPrefab);

        elementObject.transform.localScale = Vector3.one;

        return elementObject.GetComponent<TaskElementView>();
    }

    /// <summary>
    /// Same pooling rule as GetCacheElement, applied to reward views.
    /// </summary>
    private QuestRewardElementView GetCacheQuestRewardElement()
    {
        if (CacheQuestRewardElementViewQueue.Count > 0)
        {
            QuestRewardElementView qrev = CacheQuestRewardElementViewQueue.Dequeue();
            qrev.transform.SetParent(null, false);
            return qrev;
        }
        
        GameObject elementObject = UnityEngine.Object.Instantiate(QuestRewardElementViewPrefab);

        elementObject.transform.localScale = Vector3.one;

        return elementObject.GetComponent<QuestRewardElementView>();
    }

    /// <summary>
    /// Entry point when the panel opens with the quest to show, which may be null.
    /// </summary>
    public void Init(IXNETEC.Business.UserQuest uq)
    {
        _inTut = false;
        // If the quest-button tutorial is in progress, it is finished here and a one-off analytics
        // event marks this open as that tutorial step.
        if (UserService.IsTutorialStarted("QuestButton"))
        {
            UserService.CheckFinishTutorial("QuestButton");
            TapjoyManager.TrackEvent("tutorial_step_056_questcomplete_open", 1);
            _inTut = true;
        }

        // Both blocks are hidden first so that exactly one is turned on below.
        Content.SetActive(false);
        NoWaitQuestContent.SetActive(false);

        // No quest, or a quest in cooldown, shows the waiting block; the countdown runs only when
        // a quest exists, so with null the text stays the static no-quest message set by
        // UpdateTranslateText.
        if (uq == null || uq.QuestState == QuestState.CoolDown)
        {
            // Stops a countdown left from an earlier open before a new one may start.
            StopAllCoroutines();
            NoWaitQuestContent.SetActive(true);
            
            UpdateTranslateText();

            if (uq != null)
            {
                StartCoroutine(UpdateDynamicCountDown());
            }
        }
        else
        {
            Content.SetActive(true);
            // Opening the panel on an active quest clears the new-quest flag.
            UserService.UserData.NewQuestTrigger = false;
            AssignUserQuest(uq);
        }
    }

    private UserQuest _userQuest;
    /// <summary>
    /// Fills the panel for one quest; called from Init and again after a successful collect.
    /// Stopping coroutines and pooling old rows first makes repeat calls replace the grids rather
    /// than append to them.
    /// </summary>
    private void AssignUserQuest(UserQuest uq)
    {
        StopAllCoroutines();
        ClearElementList();

        _userQuest = uq;

        // Only dynamic quests show the countdown image; the coroutine writes to TextCountDown
        // while Content is active.
        if (_userQuest.QuestType == QuestType.Dynamic)
        {
            ImageCountDown.gameObject.SetActive(true);
            StartCoroutine(UpdateDynamicCountDown());
        }
        else { ImageCountDown.gameObject.SetActive(false); }
        // One pooled row per task, parented to Grid before Init so the layout group places it,
        // each wired to GoShortCut.
        foreach (UserTask ut in _userQuest.AllUserTask)
        {
            TevList.Add(GetCacheElement());
            _tevList[_tevList.Count - 1].transform.SetParent(Grid.transform, false);
            _tevList[_tevList.Count - 1].Init(ut, GoShortCut);
        }

        // A single reward view is shown per quest.
        QuestRewardElementView qrev = GetCacheQuestRewardElement();
        qrev.transform.SetParent(RewardGrid.transform, false);

        long amount = _userQuest.Quest.RewardAmount;

        // PlayerCustom rewards use RewardAmount for male players and RewardAmount2 otherwise; with
        // a non-male player, RewardAmount2 is what reaches the reward view.
        if (_userQuest.Quest.RewardType == "PlayerCustom")
        {
            if (!UserService.UserPlayer.IsMale())
            {
                amount = _userQuest.Quest.RewardAmount2;
            }

        }

        qrev.Init(_userQuest.Quest.RewardType, amount);

        QrevList.Add(qrev);

        // Collect is clickable only when the quest is Finished; the disabled image shows in every
        // other state.
        BtnCollect.gameObject.SetActive(_userQuest.QuestState == IXNETEC.Business.QuestState.Finished);

        ImageDisableCollect.gameObject.SetActive(!BtnCollect.activeSelf);

        // Refreshes the title now that _userQuest is set.
        UpdateTranslateText();
    }

    /// <summary>
    /// Shortcut callback from a task row: closes this panel, then opens the screens where the task
    /// can be done, chosen by the task's TaskId.
    /// </summary>
    private void GoShortCut(UserTask ut)
    {
        if (ut == null)
        {
            return;
        }

        // For new users on quest 4, a "_go" analytics event is sent at most once per device,
        // remembered under a PlayerPrefs key prefixed "event_".
        if (UserService.IsNewUser() && ut.QuestId == 4)
        {
            string eventId = TapjoyEvent.GetStartQuestEvent(ut.QuestId);
            eventId += "_go";

            if (!PlayerPrefs.HasKey("event_" + eventId))
            {
                TapjoyManager.TrackEvent(eventId, 1);
                PlayerPrefs.SetInt("event_" + eventId, 1);
            }
        }

        // Closing first pools the rows and stops the countdown before other panels open.
        OnBtnCloseClick();

        switch (ut.TaskId)
        {
            // Task ids 4, 5 and 7 open the investment purchase screen and switch to the tab for
            // the type of the investment looked up from TypeId1; an unmatched type leaves the
            // screen's current tab.
            case 4:
            case 5:
            case 7:
                ViewManager.MenuButtonView.OnPlayerInvestmentButtonClick();
                ViewManager.PlayerInvestmentMenuPanelView.OnBuyPlayerInvestmentButtonClick();

                switch (UserService.GetPlayerInvestment(ut.TypeId1).InvestmentType)
                {
                    case "Stock":
                        ViewManager.BuyPlayerInvestmentPanelView.OnStockButtonClick();
                        break;

                    case "Bond":
                        ViewManager.BuyPlayerInvestmentPanelView.OnBondButtonClick();
                        break;

                    case "Artifact":
                        ViewManager.BuyPlayerInvestmentPanelView.OnArtifactButtonClick();
                        break;

                    default:
                        break;
                }

                break;

            case 11:
            case 12:
                ViewManager.MenuButtonView.OnTraderButtonClick();
                ViewManager.TraderMenuPanelView.OnHireTraderButtonClick();
                break;

            case 17:
            case 18:
                ViewManager.MenuButtonView.OnPlayerButtonClick();
                break;

            // Opens the decoration menu, then the switch panel for the decoration's type (second
            // argument 0) only when both lookups return a value.
            case 19:
                ViewManager.MenuButtonView.OnDecorationButtonClick();

                Decoration decoration = UserService.GetDecoration(ut.TypeId1);

                if (decoration != null)
                {
                    UserDecorationType udt = UserService.GetUserDecorationType(decoration.DecorationType, 0);

                    if (udt != null)
                    {
                        ViewManager.SwitchDecorationMenuPanelView.Show(true);
                        ViewManager.SwitchDecorationMenuPanelView.Init(udt);
                    }
                }
                break;

            case 20:
                ViewManager.MenuButtonView.OnPlayerButtonClick();
                ViewManager.PlayerSkillMenuPanelView.OnPlayerCustomButtonClick();

                {
                    // As with the reward, TypeId1 is used for male players and TypeId2 otherwise;
                    // the item's Type picks customisation tab 0 to 3, and any other type leaves
                    // the tab unchanged.
                    int playerCustomID = UserService.UserPlayer.IsMale() ? ut.TypeId1 : ut.TypeId2;
                    PlayerCustom playerCustom = UserService.GetPlayerCustom(playerCustomID);

                    if (playerCustom != null)
                    {
                        if (playerCustom.Type == "Accessory")
                        {
                            ViewManager.PlayerCustomPanelView.OnBtnTapClick(0);
                        }
                        else if (playerCustom.Type == "Head")
                        {
                            ViewManager.PlayerCustomPanelView.OnBtnTapClick(1);
                        }
                        else if (playerCustom.Type == "Body")
                        {
                            ViewManager.PlayerCustomPanelView.OnBtnTapClick(2);
                        }
                        else if (playerCustom.Type == "Fire")
                        {
                            ViewManager.PlayerCustomPanelView.OnBtnTapClick(3);
                        }
                    }
                }
                break;

            case 25:
                ViewManager.HUDView.OnBtnWorldMapClick();
                break;
            case 28:
                ViewManager.MenuButtonView.OnPlayerInvestmentButtonClick();
                break;

            // Any other task id only closes the panel.
            default:
                break;
        }
    }

    /// <summary>
    /// With a quest, the title comes from its title key; without one, the no-quest message is
    /// written instead, which a running countdown overwrites each second.
    /// </summary>
    public override void UpdateTranslateText()
    {
        base.UpdateTranslateText();

        if (_userQuest != null)
        {
            TextQuestTitle.text = UserService.GetTranslatedNewMessage(_userQuest.QuestTitleKey);
        }
        else
        {
            TextNoQuestDetail.text = UserService.GetTranslatedNewMessage("UI_Quest_NoQuest");
        }
    }

    /// <summary>
    /// Runs until stopped, updating once per second from DynamicQuestCooldown cast to int: in the
    /// quest view only the timer text, in the waiting view the "next quest in" message followed by
    /// the timer. In the quest view a null timer text is shown as empty.
    /// </summary>
    IEnumerator UpdateDynamicCountDown()
    {
        while (true)
        {
            if (Content.activeSelf)
            {
                TextCountDown.text = Converters.UnitTimerText((int)UserService.UserData.DynamicQuestCooldown, true, 3) ?? "";
            }
            else if (NoWaitQuestContent.activeSelf)
            {
                TextNoQuestDetail.text = UserService.GetTranslatedNewMessage("UI_Quest_NextQuestIn") + Converters.UnitTimerText((int)UserService.UserData.DynamicQuestCooldown, true, 3);
            }
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Stops the countdown and pools the rows before closing, so a reopen starts from empty grids.
    /// </summary>
    public void OnBtnCloseClick()
    {
        StopAllCoroutines();
        ClearElementList();
        SoundManager.PlayButtonGeneral();
        Close(true);
    }

    /// <summary>
    /// Pools every shown row and reward view, then empties both lists; with empty lists it changes
    /// nothing.
    /// </summary>
    private void ClearElementList()
    {
        for (int i = 0; i < TevList.Count; i++)
        {
            CacheElement(TevList[i]);
        }

        TevList.Clear();

        for (int i = 0; i < QrevList.Count; i++)
        {
            CacheQuestRewardElement(QrevList[i]);
        }

        QrevList.Clear();
    }

    /// <summary>
    /// Collects the shown quest's reward, shows a popup for it, reports progress, then moves to the
    /// next quest.
    /// </summary>
    public void OnBtnCollectClick()
    {
        // Returns unless a Finished quest is shown.
        if (_userQuest == null || _userQuest.QuestState != QuestState.Finished)
        {
            return;
        }

        // Clearing _userQuest at once makes further collect taps return at the guard above until
        // AssignUserQuest sets a new quest.
        UserQuest thisQuest = _userQuest;
        _userQuest = null;

        bool award100Percent;
        int gemAdd;

        // When award100Percent comes back true, a trader reward's overlay receives gemAdd and any
        // other reward is shown as gemAdd gems with the duplicated-item earn type; otherwise the
        // decoration, custom item or currency popup is chosen by RewardType.
        if (UserService.GetQuestReward(thisQuest.QuestId, out award100Percent, out gemAdd))
        {
            if (thisQuest.Quest.RewardType == "Trader")
            {
                Trader trader = UserService.GetTrader((int)thisQuest.Quest.RewardAmount);

                ViewManager.EnableGraphicRaycaster(false);

                ViewManager.EarnTraderOverlayView.Show(true);
                ViewManager.EarnTraderOverlayView.Init(trader, 0, 0, (award100Percent ? gemAdd : 0), false);
                    
                // update UI
                ViewManager.TraderMenuPanelView.UpdateTraderCount();
            }
            else if (award100Percent)
            {
                ViewManager.EarnCurrencyPanelView.Show(true);
                ViewManager.EarnCurrencyPanelView.Init("Gem", gemAdd, IXNETEC.Views.EarnType.DuplicatedEventItem);
            }
            else if (thisQuest.Quest.RewardType == "Decoration")
            {
                Decoration dec = UserService.GetDecoration((int)thisQuest.Quest.RewardAmount);
                if (dec != null)
                {
                    ViewManager.DecorationDetailPanelView.Show(true);
                    ViewManager.DecorationDetailPanelView.Init(dec, false /*isLocked*/);
                }
            }
            else if (thisQuest.Quest.RewardType == "PlayerCustom")
            {
                // Same male/RewardAmount2 rule as in AssignUserQuest.
                PlayerCustom playerCustom;
                if (UserService.UserPlayer.IsMale())
                {
                    playerCustom = UserService.GetPlayerCustom((int)thisQuest.Quest.RewardAmount);
                }
                else
                {
                    playerCustom = UserService.GetPlayerCustom((int)thisQuest.Quest.RewardAmount2);
                }

                if (playerCustom != null)
                {
                    ViewManager.PlayerCustomDetailPanelView.Show(true);
                    ViewManager.PlayerCustomDetailPanelView.Init(playerCustom, false);
                }
            }
            else
            {
                ViewManager.EarnCurrencyPanelView.Show(true);
                ViewManager.EarnCurrencyPanelView.Init(thisQuest.Quest.RewardType, thisQuest.Quest.RewardAmount, IXNETEC.Views.EarnType.Others);
            }


            // Key is the quest id and translated title joined by a dash, so it changes with the
            // language; the first-time report is sent once per key via PlayerPrefs, the times
            // report on every successful collect.
            string taskTitle = string.Format("{0}-{1}", thisQuest.QuestId, UserService.GetTranslatedNewMessage(thisQuest.QuestTitleKey));
            if (PlayerPrefs.GetInt(taskTitle) == 0)
            {
                PlayerPrefs.SetInt(taskTitle, 1);
                UnityCallSDK.U3dCallSDKGameProgress("Game_FinishCEOTaskNumber", taskTitle, null, null, null);
            }
            UnityCallSDK.U3dCallSDKGameProgress("Game_FinishCEOTaskTimes", taskTitle, null, null, null);
        }
        else
        {
            Debug.LogError("fuck you can't get reward in quest:" + thisQuest.QuestId);
        }

        // Runs whether or not the claim succeeded: no next quest, or one in cooldown, closes the
        // panel; otherwise the panel refills in place.
        UserQuest uq = UserService.GetCurrentQuest(true);
        if (uq == null || uq.QuestState == QuestState.CoolDown)
        {
            OnBtnCloseClick();
            return;
        }

        SoundManager.PlayButtonGeneral();
        AssignUserQuest(uq);
    }
}
