/*
 * Runs the quest cycle around a single current quest held in _currentQuest. GetCurrentQuest picks
 * one through NextQuest from AvailQuestDictionary, trying general quests before daily (Dynamic)
 * ones, and checks its tasks with CheckTaskFinish at once. GetQuestReward pays a finished current
 * quest and then retires it, puts it on cooldown or returns it to the pool.
 * CheckDynamicQuestCoolDown releases a daily quest once UserData.DynamicQuestCooldown has run out.
 * GainRewardFomrMail grants mail rewards through the same gain methods and the same duplicate-gem
 * rule.
 */
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;
using UnityEngine;
using Melsatra.MailService;

namespace IXNETEC.Services
{
    /* ------------------------------- */
    /* 任務任務  相關             */
    /* ------------------------------- */
    public partial class UserService
    {
        public bool GetQuestReward(int questId, out bool isAlreadyOwned, out int duplicateGem)
        {
            // The completion trigger is cleared first, even if no reward is paid below.
            UserData.CompleteQuestTrigger = false;
            isAlreadyOwned = false;
            duplicateGem = 0;

            var uq = GetUserQuest(questId);
            // Rewards are paid only for the quest that is current and in the Finished state; any
            // other id returns false with both out values at their defaults.
            if (uq != null && _currentQuest == uq && uq.QuestState == QuestState.Finished)
            {
                // Currency rewards go through EarnCurrency, while item rewards report through
                // isAlreadyOwned whether the player already had the item. A reward type matched by
                // none of these branches pays nothing, yet the quest is still retired and true is
                // returned.
                if (uq.Quest.RewardType == "Coin" || uq.Quest.RewardType == "Gem" || uq.Quest.RewardType == "Token" || uq.Quest.RewardType == "Key")
                {
                    EarnCurrency(uq.Quest.RewardType, uq.Quest.RewardAmount);
                }
                else if (uq.Quest.RewardType == "PlayerCustom")
                {
                    // Item rewards keep item ids in the amount fields: male players get the id in
                    // RewardAmount, all others the one in RewardAmount2.
                    var id = UserPlayer.IsMale() ? (int)uq.Quest.RewardAmount : (int)uq.Quest.RewardAmount2;
                    isAlreadyOwned = GainPlayerCustomById(id);
                }
                else if (uq.Quest.RewardType == "Decoration")
                {
                    isAlreadyOwned = GainDecorationById((int)uq.Quest.RewardAmount);
                }
                else if (uq.Quest.RewardType == "Trader")
                {
                    isAlreadyOwned = GainTraderById((int)uq.Quest.RewardAmount);
                }

                if (isAlreadyOwned)
                {
                    // A duplicate item is paid back as a fixed gem amount from GeneralConfig,
                    // handed to the caller through duplicateGem.
                    duplicateGem = GeneralConfig.TokenGachaDuplicateGem;
                }

                // A general quest is marked Rewarded and dropped as current, so the next
                // GetCurrentQuest call picks another quest.
                if (uq.QuestType == QuestType.General)
                {
                    // 一般任務
                    uq.QuestState = QuestState.Rewarded;
                    UserQuestDao.Save(uq);
                    ResetCurrentQuest();
                }
                else if (uq.QuestType == QuestType.Dynamic)
                {
                    // 每日任務
                    if (UserData.DynamicQuestCooldown > 0)
                    {
                        // 讓每日任務冷卻
                        uq.QuestState = QuestState.CoolDown;
                        // The quest stays as _currentQuest during cooldown.
                        // CheckDynamicQuestCoolDown clears it once the cooldown runs out.
                        UserQuestDao.Save(uq);
                    }
                    else
                    {
                        // 放回可用的列表
                        AddToAvailQuestList(uq);
                        ResetCurrentQuest();
                    }
                }

                // The tracking callback fires only when one is set and IsNewUser holds.
                if (TapjoyTrackEventCB != null && IsNewUser())
                {
                    TapjoyTrackEventCB(TapjoyEvent.GetFinishQuestEvent(uq.QuestId), 1);
                }

                // 確認是否有新任務解鎖?
                CheckUnlockQuest();

                // CheckUnlockQuest has run before this return, so quests unlocked by this reward
                // can be picked next.
                return true;
            }
            return false;
        }

        //加入指定類型檢查列表
        void AddToAvailQuestList(UserQuest uq)
        {
            // Sets the quest back to Ready and saves it only when its state differs, then appends
            // its id to the list for its QuestType, creating that list on first use.
            if (uq.QuestState != QuestState.Ready)
            {
                uq.QuestState = QuestState.Ready;
                UserQuestDao.Save(uq);
            }

            if (!AvailQuestDictionary.ContainsKey(uq.QuestType))
            {
                AvailQuestDictionary[uq.QuestType] = new List<int>();
            }
            AvailQuestDictionary[uq.QuestType].Add(uq.QuestId);
        }

        /// <summary>
        /// With nextQuest false this only reads _currentQuest and never starts a new quest, which
        /// HaveTaskStarting relies on.
        /// </summary>
        public UserQuest GetCurrentQuest(bool nextQuest = true)
        {
            if (_currentQuest == null && nextQuest)
            {
                NextQuest();
            }
            return _currentQuest;
        }

        /// <summary>
        /// Tries general quests first (i == 0) and daily quests second, and the break after a pick
        /// means at most one quest is started per call. If neither list offers a candidate,
        /// _currentQuest stays null.
        /// </summary>
        void NextQuest()
        {
            for (int i = 0; i < 2; ++i)
            {
                var questType = (i == 0) ? QuestType.General : QuestType.Dynamic;
                if (AvailQuestDictionary.ContainsKey(questType) && AvailQuestDictionary[questType].Count > 0)
                {
                    int nextQuestId = 0;
                    if (questType == QuestType.General)
                    {
                        // 選出第 1 筆,並從清單移除
                        nextQuestId = AvailQuestDictionary[questType][0];
                    }
                    else
                    {
                        // 每日任務
                        var cnds = AvailQuestDictionary[questType].Where(x => x != UserData.LastQuestId).ToList();
                        // The daily quest is picked at random among available ids other than
                        // UserData.LastQuestId, the quest started most recently. When the only
                        // available id is that one, continue moves to the next pass, which ends
                        // the loop with no quest.
                        if (cnds.Count > 0)
                        {
                            // UnityEngine.Random.Range with int bounds excludes the upper bound,
                            // so the index runs from 0 to Count - 1.
                            nextQuestId = cnds[UnityEngine.Random.Range(0, cnds.Count)];
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // The picked id leaves the available list while it is current;
                    // ResetCurrentQuest or GetQuestReward puts daily quests back.
                    AvailQuestDictionary[questType].Remove(nextQuestId);
                    _currentQuest = GetUserQuest(nextQuestId);
                    _currentQuest.StartQuest();

                    #region 動態更新 持有最多現金 目標數量

                    // Max-coin task targets are recalculated at start. TypeId1 is the multiple
                    // passed to GetPlayerMaxCoin, with 0 treated as 1.
                    if (_currentQuest.TaskIdExist.Contains((int)TaskId.MaxCoin))
                    {
                        var tIds = _currentQuest.GetUserTaskIdByTaskId((int)TaskId.MaxCoin);
                        for (int j = 0; j < tIds.Count; j++)
                        {
                            var ut = _currentQuest.GetUserTask(tIds[j]);
                            if (ut != null)
                            {
                                var orignMultiple = ut.TypeId1;
                                if (orignMultiple == 0)
                                    orignMultiple = 1;
                                long coinLimit = GetPlayerMaxCoin(orignMultiple);
                                ut.TargetAmount = coinLimit;
                                UserTaskDao.Save(ut);
                            }
                        }
                    }

                    #endregion

                    //是否重整時間
                    if (questType == QuestType.Dynamic)
                    {
                        // Starting a daily quest starts the refresh countdown from
                        // GeneralConfig.QuestRefreshTime; a general quest sets it to 0.
                        UserData.DynamicQuestCooldown = GeneralConfig.QuestRefreshTime;
                    }
                    else
                    {
                        UserData.DynamicQuestCooldown = 0;
                    }
                    UserData.LastQuestId = _currentQuest.QuestId;
                    UserDataDao.Save(UserData);

                    // Tasks are checked right after starting, so goals the player already meets
                    // are finished before the unit of work is committed.
                    CheckCurrentQuestFinish();
                    CommitUnitOfWork();

                    UserData.NewQuestTrigger = true;
                    if (TapjoyTrackEventCB != null && IsNewUser())
                    {
                        // Quest 4 sends its start event with a "_1" suffix when the player holds
                        // at least one lot of investment 201.
                        if (_currentQuest.QuestId == 4)
                        {
                            string StartQuestEvent = TapjoyEvent.GetStartQuestEvent(_currentQuest.QuestId);
                            var investment = GetUserPlayerInvestment(201);
                            if (investment != null && investment.LotCount > 0)
                            {
                                StartQuestEvent = StartQuestEvent + "_1";
                            }
                            TapjoyTrackEventCB(StartQuestEvent, 1);
                        }
                        else
                        {
                            TapjoyTrackEventCB(TapjoyEvent.GetStartQuestEvent(_currentQuest.QuestId), 1);
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Each task is checked first so that the quest-level check sees their updated states.
        /// </summary>
        void CheckCurrentQuestFinish()
        {
            if (_currentQuest != null)
            {
                //檢查任務內所有 task 
                foreach (var ut in _currentQuest.AllUserTask)
                {
                    CheckTaskFinish(ut);
                }

                //檢查重新 refresh 此任務是否完成
                _currentQuest.CheckChangeToFinishState();
            }
        }

        void ResetCurrentQuest()
        {
            // A daily quest goes back into the available pool as Ready; a general quest is only
            // dropped and keeps whatever state it has.
            if (_currentQuest != null && _currentQuest.QuestType == QuestType.Dynamic)
            {
                //如果是每日就放回可用的列表
                AddToAvailQuestList(_currentQuest);
            }

            _currentQuest = null;
        }

        void CheckDynamicQuestCoolDown()
        {
            // A countdown that has run out triggers a reset, and it is clamped to 0 so the reset
            // happens once.
            if (UserData.DynamicQuestCooldown <= 0)
            {
                UserData.DynamicQuestCooldown = 0;
                //取得每日任務

                var cq = GetCurrentQuest();
                // GetCurrentQuest may pick a new quest here. A daily quest in any state but
                // Finished is released, including one in CoolDown after its reward, which
                // AddToAvailQuestList sets back to Ready.
                if (cq != null && cq.QuestType == QuestType.Dynamic && cq.QuestState != QuestState.Finished)
                {
                    //重置未完成的每日任務
                    ResetCurrentQuest();
                }

            }
        }

        /// <summary>
        /// True when the current quest, read without picking a new one, holds at least one Started
        /// task of this TaskId.
        /// </summary>
        public bool HaveTaskStarting(TaskId taskId)
        {
            var uq = GetCurrentQuest(false);
            if (uq != null && uq.TaskIdExist.Contains((int)taskId))
            {
                var userTaskIds = uq.GetUserTaskIdByTaskId((int)taskId);
                for (int i = 0; i < userTaskIds.Count; i++)
                {
                    var ut = uq.GetUserTask(userTaskIds[i]);
                    if (ut != null)
                    {
                        if (ut.TaskState == TaskState.Started)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same search, but the task must also name typeId in TypeId1 or TypeId2; a typeId of 0 or
        /// below never matches.
        /// </summary>
        public bool HaveTaskStarting(TaskId taskId, int typeId)
        {
            var uq = GetCurrentQuest(false);
            if (uq != null && uq.TaskIdExist.Contains((int)taskId))
            {
                var userTaskIds = uq.GetUserTaskIdByTaskId((int)taskId);
                for (int i = 0; i < userTaskIds.Count; i++)
                {
                    var ut = uq.GetUserTask(userTaskIds[i]);
                    if (ut != null)
                    {
                        if (ut.TaskState == TaskState.Started)
                        {
                            if (typeId > 0)
                            {
                                if (ut.TypeId1 == typeId || ut.TypeId2 == typeId)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        #region 除錯 Debuger

        /// <summary>
        /// Debug reset. Every known quest is saved as Locked with each task set to Started and zero
        /// progress. The cooldown is then cleared and saved, and InitAndAddQuest runs on the
        /// emptied collections.
        /// </summary>
        public void ResetAllQuest()
        {
            AvailQuestDictionary.Clear();
            LockedQuestList.Clear() ;
            foreach (var uq in UserQuestDictionary.Values)
            {
                uq.QuestState = QuestState.Locked;
                foreach (var ut in uq.AllUserTask)
                {
                    ut.TotalAmount = 0;
                    ut.TaskState = TaskState.Started;
                    UserTaskDao.Save(ut);
                }
                UserQuestDao.Save(uq);
            }

            UserQuestDictionary.Clear();

            ResetCurrentQuest();
            UserData.DynamicQuestCooldown = 0;
            UserDataDao.Save(UserData);

            InitAndAddQuest();
        }

        /// <summary>
        /// Forces the current quest and all its tasks into the finished state so GetQuestReward
        /// will accept it; GetCurrentQuest may pick a quest first.
        /// </summary>
        public void CheatFinishCurrentQuest()
        {
            var uq = GetCurrentQuest();
            uq.QuestState = QuestState.Finished;
            foreach (var ut in uq.AllUserTask)
            {
                ut.ChangeToFinishState();
            }
            UserQuestDao.Save(uq);
        }

        /// <summary>
        /// Drops the current quest, returning it to the pool if it is daily, so the next
        /// GetCurrentQuest call picks again.
        /// </summary>
        public void CheatNextDynamicQuest()
        {
            ResetCurrentQuest();
        }
        #endregion

        /// <summary>
        /// Mail reward types are lowercase strings, unlike quest reward types. Only the item
        /// branches set isAlreadyOwned, and a duplicate pays the same GeneralConfig gem amount as
        /// quest rewards.
        /// </summary>
        public void GainRewardFomrMail(MailRewardInfo rInfo, out bool isAlreadyOwned, out int duplicateGem)
        {
            isAlreadyOwned = false;
            duplicateGem = 0;

            if (rInfo.RewardType == "coin")
            {
                EarnCoin(rInfo.RewardValue);
            }
            else if (rInfo.RewardType == "gem" || rInfo.RewardType == "gem_no_ads")
            {
                EarnGem(rInfo.RewardValue);
                // "gem_no_ads" grants the gems and also calls RemoveAds.
                if (rInfo.RewardType == "gem_no_ads")
                {
                    RemoveAds();
                }
            }
            else if (rInfo.RewardType == "token")
            {
                EarnToken(rInfo.RewardValue);
            }
            else if (rInfo.RewardType == "learning")
            {
                EarnLearning(rInfo.RewardValue);
            }
            else if (rInfo.RewardType == "key")
            {
                EarnKey((int)rInfo.RewardValue);
            }
            else if (rInfo.RewardType == "trader")
            {
                isAlreadyOwned = GainTraderById((int)rInfo.RewardValue);
            }
            else if (rInfo.RewardType == "ps")
            {
                isAlreadyOwned = GainPlayerCustomById((int)rInfo.RewardValue);
            }
            else if (rInfo.RewardType == "deco")
            {
                isAlreadyOwned = GainDecorationById((int)rInfo.RewardValue);
            }
            else if (rInfo.RewardType == "jail_trader")
            {
                var userTrader = GetUserTraderByTraderId((int)rInfo.RewardValue);
                // A jailed trader is rescued only when the player already owns that trader;
                // otherwise the reward does nothing.
                if (userTrader != null && userTrader.IsOwned)
                {
                    // 直接解救犯人
                    RescueUserTrader(userTrader, 0, true);
                }
            }
            else if (rInfo.RewardType == "event")
            {
                int eventId = (int)rInfo.RewardValue;
                var eventData = GetEventData(eventId);
                if (eventData != null)
                {
                    // Every gacha item of the event is granted, but each grant overwrites
                    // isAlreadyOwned, so only the last item handled decides it. A new trader
                    // followed by an owned decoration ends true; the reverse order ends false.
                    for (int i = 0; i < eventData.EventGachaList.Count; i++)
                    {
                        var eventGacha = eventData.EventGachaList[i];
                        if (eventGacha != null)
                        {
                            if (eventGacha.ItemType == "Trader")
                            {
                                isAlreadyOwned = GainTraderById(eventGacha.ItemId);
                            }
                            else if (eventGacha.ItemType == "Decoration")
                            {
                                isAlreadyOwned = GainDecorationById(eventGacha.ItemId);
                            }
                            else if (eventGacha.ItemType == "PlayerCustom")
                            {
                                isAlreadyOwned = GainPlayerCustomById(eventGacha.ItemId);
                            }
                        }
                    }
                }
            }

            if (isAlreadyOwned)
            {
                duplicateGem = GeneralConfig.TokenGachaDuplicateGem;
            }
        }
    }
}
