/*
 * Keeps the player's customization items and quest tasks in step with saved user records. At
 * startup, InitAddAllUserPlayerCustom sorts the catalogue lists, creates missing user records,
 * builds the per-gender unlock queues and applies default wear. InitAndAddQuest then loads saved
 * quests and tasks, matches them against the quest and task-group definitions, deletes tasks that
 * no longer belong anywhere, and sorts each quest into locked, available or current. Later calls
 * feed progress in: coin and achievement checks make items claimable, and claim, buy and gain
 * paths mark items owned. Equipping routes through SetWearDictionary, which keeps the worn slots
 * and the summed skill amounts consistent, while TaskFullfill advances only the current quest's
 * tasks.
 */
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;
using UnityEngine;
using Random = UnityEngine.Random;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        public UserPlayerCustom GetUserPlayerCustom(int playerCustomId)
        {
            // Unknown ids return null rather than throwing, and most callers here rely on that to
            // skip silently.
            if (!UserPlayerCustomDictionary.ContainsKey(playerCustomId))
                return null;
            return UserPlayerCustomDictionary[playerCustomId];
        }

        public void InitAddAllUserPlayerCustom()
        {
            foreach (var type in PlayerCustomTypeToGenderDictionary.Keys.ToList())
            {
                foreach (var gender in PlayerCustomTypeToGenderDictionary[type].Keys.ToList())
                {
                    // Every id in these lists must resolve through GetPlayerCustom, since a null
                    // result would throw inside the Sequence key selector.
                    var sortedPlayerCustomIdList = PlayerCustomTypeToGenderDictionary[type][gender]
                        .OrderBy(x => GetPlayerCustom(x).Sequence).ToList();
                    PlayerCustomTypeToGenderDictionary[type][gender] = sortedPlayerCustomIdList;
                }
            }

            // Walks the whole catalogue so that every catalogue item ends up with a user record;
            // existing records are left untouched.
            foreach (var playerCustomDic in PlayerCustomDictionary)
            {
                var upc = GetUserPlayerCustom(playerCustomDic.Key);
                if (upc == null)
                {
                    upc = new UserPlayerCustom
                    {
                        PlayerCustomId = playerCustomDic.Key,
                        Owned = 0,
                        Wear = false
                    };
                    // Items whose id is below DefaultPlayerCustomIdBelow start owned;
                    // GetOwnedPlayerCustom counts only ids above this threshold, so these free
                    // items are not counted.
                    if (upc.PlayerCustomId < DefaultPlayerCustomIdBelow)
                        upc.SetOwned();
                    UserPlayerCustomDao.Create(upc);
                    UserPlayerCustomDictionary[playerCustomDic.Key] = upc;
                    // Only records created in this pass get their catalogue entry linked here.
                    upc.PlayerCustom = playerCustomDic.Value;
                }
            }

            // Queues are built after records exist, because the filter reads IsOwned, CanClaim and
            // PlayerCustom on every record.
            InitUnlockPlayerCustomQueue();
            InitDefaultWear();
        }

        private void InitUnlockPlayerCustomQueue()
        {
            // Candidates are claim-type items that are neither owned nor already claimable, so
            // items unlocked in an earlier session are not queued again.
            var canEquipPlayerCustom = UserPlayerCustomDictionary.Values.Where(x =>
                !x.IsOwned() && !x.CanClaim() && x.PlayerCustom.IsClaimCustom()).ToList();

            // The male and female lists are filtered separately, so an item that passes both
            // predicates is queued for both genders.
            var maleUnlockPlayerCustom = canEquipPlayerCustom.Where(x =>
                x.PlayerCustom.ForMale()).ToList();

            var femaleUnlockPlayerCustom = canEquipPlayerCustom.Where(x =>
                x.PlayerCustom.ForFemale()).ToList();

            // Runs two passes, with i 0 for "Male" and i 1 for "Female". Each call replaces both
            // genders' queue and achievement map rather than adding to them.
            for (var i = 0; i < 2; i++)
            {
                var gender = i == 0 ? "Male" : "Female";
                UnlockMaxCoinPlayerCustom[gender] = new Queue<int>();
                UnlockAchievementPlayerCustomDictionary[gender] = new Dictionary<string, int>();

                var playerCustomList = i == 0 ? maleUnlockPlayerCustom : femaleUnlockPlayerCustom;
                var maxCoinCustomList = new List<UserPlayerCustom>();
                foreach (var playerCustom in playerCustomList)
                {
                    // Only the "Max Coin" and "Achievement" unlock types are collected; any other
                    // unlock type is left out of both structures.
                    if (playerCustom.PlayerCustom.UnlockType == "Max Coin")
                        maxCoinCustomList.Add(playerCustom);
                    else if (playerCustom.PlayerCustom.UnlockType == "Achievement")
                        UnlockAchievementPlayerCustomDictionary[gender][playerCustom.PlayerCustom.UnlockValue] =
                            playerCustom.PlayerCustomId;
                }

                // Sorting ascending puts the lowest threshold at the head of the queue, and
                // CheckMaxCoinUnlock depends on this to stop at the first unmet threshold. For
                // thresholds 2000, 100 and 500, the queue becomes 100, 500, 2000.
                maxCoinCustomList =
                    maxCoinCustomList.OrderBy(x => x.PlayerCustom.GetIntUnlockValue()).ToList();
                for (var j = 0; j < maxCoinCustomList.Count; j++)
                {
                    UnlockMaxCoinPlayerCustom[gender]
                        .Enqueue(maxCoinCustomList[j].PlayerCustomId);
                }
            }
        }

        public void InitDefaultWear(bool force = false)
        {
            // A non-empty wear map means the player already has an outfit, so defaults are applied
            // only on first run or when force is true.
            if (WearedDictionary.Count != 0 && !force)
                return;
            var gender = UserPlayer.IsMale() ? "Male" : "Female";
            foreach (var playerCustomType in PlayerCustomType.PlayerCustomTypeArr)
            {
                if (DefaultPlayerCustom.ContainsKey(playerCustomType)
                    && DefaultPlayerCustom[playerCustomType].ContainsKey(gender)
                    && DefaultPlayerCustom[playerCustomType][gender].Count > 0)
                {
                    // Equips the first default for each type that has one. EquipPlayerCustom does
                    // nothing for unknown or already worn ids, so repeated forced calls do not
                    // double-count skills.
                    EquipPlayerCustom(DefaultPlayerCustom[playerCustomType][gender][0]);
                }
            }
        }

        public int GetPlayerCustomItemTypeCount(string type, string gender)
        {
            if (!PlayerCustomTypeToGenderDictionary.ContainsKey(type)
                || !PlayerCustomTypeToGenderDictionary[type].ContainsKey(gender))
                return 0;
            // Returns 0 rather than throwing for an unknown type or gender.
            return PlayerCustomTypeToGenderDictionary[type][gender].Count;
        }

        public List<int> GetPlayerCustomIdListByType(string type, string gender)
        {
            if (!PlayerCustomTypeToGenderDictionary.ContainsKey(type)
                || !PlayerCustomTypeToGenderDictionary[type].ContainsKey(gender))
                return null;
            // This is the stored list itself, not a copy, so a caller that reorders or edits it
            // changes the order that InitAddAllUserPlayerCustom set up.
            return PlayerCustomTypeToGenderDictionary[type][gender];
        }

        public int GetOwnedPlayerCustom()
        {
            // Owned items at or below DefaultPlayerCustomIdBelow are left out of the count.
            return UserPlayerCustomDictionary.Values
                .Where(x => x.IsOwned() && x.PlayerCustomId > DefaultPlayerCustomIdBelow).Count();
        }

        private void CheckMaxCoinUnlock()
        {
            // Drains the queue from the head while thresholds are met. Ids without a user record
            // are dropped, and the loop breaks at the first threshold still above the max coin,
            // because later entries are higher. With a queue of 100, 500 and 2000 and a max coin
            // of 600, two items become claimable and 2000 stays at the head.
            while (UnlockMaxCoinPlayerCustom[PlayerGender].Count > 0)
            {
                var playerCustomId = UnlockMaxCoinPlayerCustom[PlayerGender].Peek();
                var upc = GetUserPlayerCustom(playerCustomId);
                if (upc == null)
                    UnlockMaxCoinPlayerCustom[PlayerGender].Dequeue();
                else
                {
                    if (GetPlayerMaxCoin(1) < upc.PlayerCustom.GetIntUnlockValue())
                        break;
                    upc.SetCanClaim();
                    UnlockMaxCoinPlayerCustom[PlayerGender].Dequeue();
                }
            }

            // The overall MaxCoin achievement is updated on every call, whether or not anything
            // was unlocked.
            UpdateAchievementAmount("MaxCoin", GetPlayerMaxCoin(1));
            string achievementName = null;
            int currentWorldMap = GetCurrentWorldMapId();

            // Map ids 1, 2, 3 and 5 each have their own achievement. Any other map id, 4 included,
            // leaves achievementName null and updates only the overall one.
            if (currentWorldMap == 1)
                achievementName = "MaxCoinUS";
            else if (currentWorldMap == 2)
                achievementName = "MaxCoinJapan";
            else if (currentWorldMap == 3)
                achievementName = "MaxCoinSpooky";
            else if (currentWorldMap == 5)
                achievementName = "MaxCoinEngland";

            if (achievementName != null)
                UpdateAchievementAmount(achievementName, GetPlayerMaxCoin(0));
        }

        private void CheckAchievementUnlock(string achievementName, int rating)
        {
            // Builds keys such as "Name_3" from the achievement name and rating, to match the
            // UnlockValue keys stored in InitUnlockPlayerCustomQueue.
            var key = string.Format("{0}_{1}", achievementName, rating);
            if (!UnlockAchievementPlayerCustomDictionary[PlayerGender].ContainsKey(key)) return;
            var upc =
                GetUserPlayerCustom(
                    UnlockAchievementPlayerCustomDictionary[PlayerGender][key]);
            if (upc != null)
            {
                upc.SetCanClaim();
                UserPlayerCustomDao.Save(upc);
                // The entry is removed after use, so each achievement unlock fires at most once
                // per session.
                UnlockAchievementPlayerCustomDictionary[PlayerGender].Remove(key);
            }
        }

        public void ClaimPlayerCustom(int playerCustomId, bool wear = true)
        {
            var upc = GetUserPlayerCustom(playerCustomId);
            if (upc == null)
                return;
            // Items that are not yet claimable are ignored, so this cannot grant items that are
            // still locked.
            if (upc.CanClaim())
            {
                SetPlayerCustomOwned(upc);
                if (wear)
                    EquipPlayerCustom(playerCustomId);
            }
        }

        private void SetOwned(int playerCustomId)
        {
            var upc = GetUserPlayerCustom(playerCustomId);
            SetPlayerCustomOwned(upc);
        }

        private void SetPlayerCustomOwned(UserPlayerCustom upc)
        {
            // The IsOwned guard makes ownership idempotent, so the collection achievement and the
            // HavePlayerCustom task are counted only the first time an item is owned.
            if (upc != null && !upc.IsOwned())
            {
                upc.SetOwned();
                UserPlayerCustomDao.Save(upc);
                UpdateAchievementAmount("CollectPlayerCustomization", 1);
                // Passes the item id as typeId, and TaskFullfill matches it against either TypeId1
                // or TypeId2 of HavePlayerCustom tasks.
                TaskFullfill(TaskId.HavePlayerCustom, upc.PlayerCustomId, 1);
            }
        }

        public void BuyPlayerCustom(int playerCustomId, bool wear = true)
        {
            var upc = GetUserPlayerCustom(playerCustomId);
            
            // Claim-type items cannot be bought. For the rest, UnlockType names the currency and
            // GetIntUnlockValue gives the price, which must be affordable before anything is
            // spent.
            if (!upc.PlayerCustom.IsClaimCustom() &&
                CanSpendCurrency(upc.PlayerCustom.UnlockType, upc.PlayerCustom.GetIntUnlockValue()))
            {
                // Currency is spent before ownership is set. SetPlayerCustomOwned does nothing if
                // the item was already owned.
                SpendCurrency(upc.PlayerCustom.UnlockType, upc.PlayerCustom.GetIntUnlockValue());
                SetPlayerCustomOwned(upc);
                if (wear)
                    EquipPlayerCustom(playerCustomId);
            }
        }

        private bool GainPlayerCustomById(int playerCustomId)
        {
            // Returns true only when the item was already owned; in that case
            // GeneralConfig.TokenGachaDuplicateGem gems are granted instead. An unknown id returns
            // false and grants nothing.
            var isDuplicate = false;
            var upc = GetUserPlayerCustom(playerCustomId);
            if (upc != null)
            {
                if (!upc.IsOwned())
                    SetPlayerCustomOwned(upc);
                else
                {
                    isDuplicate = true;
                    EarnGem(GeneralConfig.TokenGachaDuplicateGem);
                }
            }

            return isDuplicate;
        }

        public void EquipPlayerCustom(int playerCustomId)
        {
            var upc = GetUserPlayerCustom(playerCustomId);
            // An item already worn is skipped, which keeps its skill amount from being added
            // twice.
            if (upc != null && !upc.Wear)
            {
                UnequipPlayerCustom(upc.PlayerCustom.Type, false);
                SetWearDictionary(upc.PlayerCustom.Type, playerCustomId);
                upc.Wear = true;
                UserPlayerCustomDao.Save(upc);
                // Toggling an item with skill id 308 requires UpdateCurrentEarnCoin to recompute
                // earnings; the unequip path does the same.
                if (upc.PlayerCustom.SkillId == 308)
                    UpdateCurrentEarnCoin();
                UserPlayer.TriggerEquip = true;
            }
        }

        public void UnequipPlayerCustom(string playerCustomType, bool triggerEq = true)
        {
            // A type with no slot entry has nothing worn, so the call returns without changes.
            if (!WearedDictionary.ContainsKey(playerCustomType))
                return;
            var upc = GetUserPlayerCustom(WearedDictionary[playerCustomType]);
            // Acts only on owned items currently flagged as worn. A stale slot id that fails this
            // test leaves the slot unchanged.
            if (upc != null && upc.IsOwned() && upc.Wear)
            {
                // Writing 0 marks the slot empty and lets SetWearDictionary subtract the old
                // item's skill amount.
                SetWearDictionary(upc.PlayerCustom.Type, 0);
                upc.Wear = false;
                UserPlayerCustomDao.Save(upc);
                if (upc.PlayerCustom.SkillId == 308)
                    UpdateCurrentEarnCoin();
                if (triggerEq)
                    UserPlayer.TriggerEquip = true;
            }
        }

        private void SetWearDictionary(string type, int playerCustomId)
        {
            // Ids of 0 or below mean an empty slot, so there is no previous skill amount to
            // remove.
            if (WearedDictionary.ContainsKey(type) && WearedDictionary[type] > 0)
            {
                var oldUpc = GetUserPlayerCustom(WearedDictionary[type]);
                // The previous item's skill is reduced only when the skill entry exists with a
                // count above 0, so the skill data is never reduced from empty.
                if (oldUpc != null && oldUpc.PlayerCustom != null && oldUpc.PlayerCustom.SkillId > 0 &&
                    WearContainSkillIdSet.ContainsKey(oldUpc.PlayerCustom.SkillId) &&
                    WearContainSkillIdSet[oldUpc.PlayerCustom.SkillId].Count > 0)
                {
                    WearContainSkillIdSet[oldUpc.PlayerCustom.SkillId].ReduceAmount(
                        oldUpc.PlayerCustom.SkillAmount, oldUpc.PlayerCustom.SkillRank);
                }
            }

            // The slot is always overwritten, even with 0, before the new item's skill is added.
            WearedDictionary[type] = playerCustomId;
            if (playerCustomId <= 0)
                return;
            var newUpc = GetUserPlayerCustom(playerCustomId);
            // Adds the new item's amount and rank, creating the skill entry on first use. For
            // example, swapping an item with skill 5 and amount 10 for one with skill 5 and amount
            // 20 first calls ReduceAmount(10, ...) and then AddAmount(20, ...).
            if (newUpc != null && newUpc.PlayerCustom != null && newUpc.PlayerCustom.SkillId > 0)
            {
                if (!WearContainSkillIdSet.ContainsKey(newUpc.PlayerCustom.SkillId))
                    WearContainSkillIdSet[newUpc.PlayerCustom.SkillId] = new SkillData();
                WearContainSkillIdSet[newUpc.PlayerCustom.SkillId].AddAmount(
                    newUpc.PlayerCustom.SkillAmount, newUpc.PlayerCustom.SkillRank);
            }
        }

        public int GetWearedPlayerCustomIdByType(string type)
        {
            if (WearedDictionary.ContainsKey(type))
                return WearedDictionary[type];
            return 0;
        }

        public bool HasPlayerCustomSkill(int skillId)
        {
            // An entry can stay in the map after its amounts are reduced, so the Count test, not
            // just presence, decides whether the skill is active.
            return WearContainSkillIdSet.ContainsKey(skillId) &&
                   WearContainSkillIdSet[skillId].Count > 0;
        }

        public float GetPlayerCustomSkillAmount(int skillId, int rank = 0)
        {
            if (HasPlayerCustomSkill(skillId))
                return WearContainSkillIdSet[skillId].GetAmount(rank) / 100.0f;
            return 0;
        }

        public string[] GetPlayerCustomAnimationSpriteName(int playerCustomId, string animType = "idle",
            bool front = true)
        {
            // Unknown ids and types other than Accessory, Head, Body and Fire return null.
            var playerCustom = GetPlayerCustom(playerCustomId);
            if (playerCustom != null)
            {
                if (playerCustom.Type == "Accessory")
                {
                    // Accessories without an image name have no sprites. Accessories are also
                    // hidden in the "kneefail" animation.
                    if (string.IsNullOrEmpty(playerCustom.ImageName))
                        return null;
                    if (animType == "kneefail")
                        return null;
                    // Names follow "{image}_{part}_{front|back}_{frame}". For an image "hat", a
                    // front-facing "sit" gives "hat_accessory_front_3". Any other animation gives
                    // frames 2 and 3.
                    if (animType == "sit")
                        return new[]
                        {
                            string.Format("{0}_accessory_{1}_3", playerCustom.ImageName, front ? "front" : "back"),
                        };
                    else
                        return new[]
                        {
                            string.Format("{0}_accessory_{1}_2", playerCustom.ImageName, front ? "front" : "back"),
                            string.Format("{0}_accessory_{1}_3", playerCustom.ImageName, front ? "front" : "back")
                        };
                }
                else if (playerCustom.Type == "Head")
                {
                    // Head and Body use a single, non-directional fail sprite for "kneefail"
                    // instead of returning null.
                    if (animType == "kneefail")
                        return new[]
                        {
                            playerCustom.ImageName + "_fail_head"
                        };
                    if (animType == "sit")
                        return new[]
                        {
                            string.Format("{0}_head_{1}_3", playerCustom.ImageName, front ? "front" : "back"),
                        };
                    else
                        return new[]
                        {
                            string.Format("{0}_head_{1}_2", playerCustom.ImageName, front ? "front" : "back"),
                            string.Format("{0}_head_{1}_3", playerCustom.ImageName, front ? "front" : "back")
                        };
                }
                else if (playerCustom.Type == "Body")
                {
                    if (animType == "kneefail")
                        return new[]
                        {
                            playerCustom.ImageName + "_fail"
                        };
                    if (animType == "sit")
                        return new[]
                        {
                            string.Format("{0}_sit_body_{1}_1", playerCustom.ImageName, front ? "front" : "back"),
                            string.Format("{0}_sit_body_{1}_2", playerCustom.ImageName, front ? "front" : "back")
                        };
                    // Body "idle" uses stand frames 2 and 3. Every other animType falls through to
                    // the four-frame sequence below.
                    if (animType == "idle")
                        return new[]
                        {
                            string.Format("{0}_stand_body_{1}_2", playerCustom.ImageName, front ? "front" : "back"),
                            string.Format("{0}_stand_body_{1}_3", playerCustom.ImageName, front ? "front" : "back")
                        };
                    else
                        return new[]
                        {
                            string.Format("{0}_stand_body_{1}_4", playerCustom.ImageName, front ? "front" : "back"),
                            string.Format("{0}_stand_body_{1}_5", playerCustom.ImageName, front ? "front" : "back"),
                            string.Format("{0}_stand_body_{1}_4", playerCustom.ImageName, front ? "front" : "back"),
                            string.Format("{0}_stand_body_{1}_6", playerCustom.ImageName, front ? "front" : "back")
                        };
                }
                else if (playerCustom.Type == "Fire")
                {
                    // Fire sprites ignore both animType and front, and are always frames 1 to 4.
                    return new[]
                    {
                        playerCustom.ImageName + "_1",
                        playerCustom.ImageName + "_2",
                        playerCustom.ImageName + "_3",
                        playerCustom.ImageName + "_4",
                    };
                }
            }

            return null;
        }

        public string GetRandomPlayerCustomDisplayImageName(string gender, string type)
        {
            if (PlayerCustomTypeToGenderDictionary.ContainsKey(type) &&
                PlayerCustomTypeToGenderDictionary[type].ContainsKey(gender))
            {
                var count = PlayerCustomTypeToGenderDictionary[type][gender].Count;
                if (count > 0)
                {
                    // The integer overload of Random.Range excludes its maximum, so index falls in
                    // 0 to count minus 1.
                    var index = Random.Range(0, count);
                    var playerCustom = GetPlayerCustom(PlayerCustomTypeToGenderDictionary[type][gender]
                        [index]);
                    if (playerCustom != null)
                        return playerCustom.GetDisplaySpriteName();
                }
            }

            return null;
        }

        private UserQuest GetUserQuest(int questId)
        {
            // Returns null for quests with no saved record; the callers test for this.
            if (UserQuestDictionary.ContainsKey(questId))
                return UserQuestDictionary[questId];
            return null;
        }

        public void InitAndAddQuest()
        {
            // Saved quest records are loaded first so tasks can be attached to them by QuestId.
            foreach (var userData in UserQuestDao.GetAll())
            {
                UserQuestDictionary[userData.QuestId] = userData;
            }

            var unreferenceTaskList = new List<UserTask>();
            // Tasks whose quest has no record are collected for deletion rather than attached.
            foreach (var userTask in UserTaskDao.GetAll())
            {
                var uQuest = GetUserQuest(userTask.QuestId);
                if (uQuest == null)
                    unreferenceTaskList.Add(userTask);
                else
                    uQuest.AddUserTask(userTask);
            }

            var taskGroupList = TaskGroupDao.GetAll();
            var questList = QuestDao.GetAll();
            // Collects the task group ids referenced by quest definitions while the loop runs, so
            // that stale task references can be found afterwards.
            var addedTaskGroupId = new HashSet<int>();
            foreach (var quest in questList)
            {
                var uQuest = GetUserQuest(quest.QuestId);
                // A defined quest with no saved record is created as Locked and stored before its
                // tasks are built.
                if (uQuest == null)
                {
                    uQuest = new UserQuest();
                    uQuest.QuestId = quest.QuestId;
                    uQuest.QuestType = quest.QuestType;
                    uQuest.QuestState = QuestState.Locked;
                    UserQuestDao.Create(uQuest);
                    UserQuestDictionary[uQuest.QuestId] = uQuest;
                }

                uQuest.Quest = quest;
                // Task groups are matched to the quest by GroupId equal to the quest's
                // TaskGroupId.
                foreach (var taskGroup in taskGroupList.Where(x => x.GroupId == quest.TaskGroupId))
                {
                    addedTaskGroupId.Add(taskGroup.TaskGroupId);
                    var uTask = uQuest.GetUserTaskByTaskGroupId(taskGroup.TaskGroupId);
                    if (uTask == null)
                    {
                        uTask = new UserTask();
                        uTask.TaskId = taskGroup.TaskId;
                        uTask.QuestType = quest.QuestType;
                        uTask.QuestId = quest.QuestId;
                        uTask.TaskState = TaskState.Started;
                        uTask.TotalAmount = 0;
                        uTask.TypeId1 = taskGroup.TypeId1;
                        uTask.TypeId2 = taskGroup.TypeId2;
                        uTask.TaskAmount = taskGroup.TaskAmount;
                        // New tasks start in the Started state with zero progress and TargetAmount
                        // 1, and keep RefTaskGroupId so they can be found again on the next load.
                        uTask.TargetAmount = 1;
                        uTask.RefTaskGroupId = taskGroup.TaskGroupId;

                        UserTaskDao.Create(uTask);
                        uQuest.AddUserTask(uTask);
                    }
                    else
                    {
                        // Reconciles an existing task with its definition. A new TaskAmount keeps
                        // the progress made so far. A new TaskId resets both progress and target,
                        // and new type ids reset progress.
                        var needSave = false;
                        if (uTask.TaskAmount != taskGroup.TaskAmount)
                        {
                            uTask.TaskAmount = taskGroup.TaskAmount;
                            needSave = true;
                        }

                        if (uTask.TaskId != taskGroup.TaskId)
                        {
                            uTask.TaskId =
                                taskGroup.TaskId;
                            uTask.TotalAmount = 0;
                            uTask.TargetAmount = 1;
                            needSave = true;
                        }

                        if (uTask.TypeId1 != taskGroup.TypeId1 || uTask.TypeId2 != taskGroup.TypeId2)
                        {
                            uTask.TypeId1 = taskGroup.TypeId1;
                            uTask.TypeId2 = taskGroup.TypeId2;
                            uTask.TotalAmount = 0;
                            needSave = true;
                        }

                        // A negative progress value is clamped to zero.
                        if (uTask.TotalAmount < 0)
                        {
                            uTask.TotalAmount = 0;
                            needSave = true;
                        }

                        // Changes are saved, and finish is rechecked, only when the quest is
                        // Started; for quests in any other state the edits stay in memory.
                        if (needSave && uQuest.QuestState == QuestState.Started)
                        {
                            CheckTaskFinish(uTask);
                            UserTaskDao.Save(uTask);
                        }
                    }
                }

                // A task whose group id has not been collected into addedTaskGroupId has its
                // reference removed and is queued for deletion along with the orphaned tasks.
                foreach (var taskGroupId in uQuest.GetTaskGroupIdList())
                {
                    if (!addedTaskGroupId.Contains(taskGroupId))
                    {
                        var uTask = uQuest.GetUserTaskByTaskGroupId(taskGroupId);
                        uQuest.RemoveTaskRef(taskGroupId);
                        unreferenceTaskList.Add(uTask);
                    }
                }

                if (uQuest.QuestState == QuestState.Locked)
                {
                    LockedQuestList.Add(uQuest.QuestId);
                }
                else if (uQuest.QuestState == QuestState.Ready)
                {
                    // Ready quests are grouped by quest type, and the list for a type is created
                    // on first use.
                    if (!AvailQuestDictionary.ContainsKey(uQuest.QuestType))
                    {
                        AvailQuestDictionary[uQuest.QuestType] = new List<int>();
                    }

                    AvailQuestDictionary[uQuest.QuestType].Add(uQuest.QuestId);
                }
                else if (uQuest.QuestState == QuestState.Started || uQuest.QuestState == QuestState.Finished)
                {
                    if (uQuest.QuestState == QuestState.Started)
                    {
                        // A started quest may already meet its goals, so its state is rechecked
                        // before the current quest is chosen.
                        uQuest.CheckChangeToFinishState();
                        if (UserData.DynamicQuestCooldown <= 0 && uQuest.QuestType == QuestType.Dynamic &&
                            uQuest.QuestState == QuestState.Started)
                        {
                            AddToAvailQuestList(uQuest);
                        }
                    }

                    // During a dynamic cooldown a dynamic quest becomes current; otherwise a
                    // tutorial quest does. If several match, the last one processed wins.
                    if ((UserData.DynamicQuestCooldown > 0 && uQuest.QuestType == QuestType.Dynamic) ||
                        (UserData.DynamicQuestCooldown <= 0 && uQuest.QuestType == QuestType.Tutorial))
                    {
                        _currentQuest = uQuest;
                        CheckCurrentQuestFinish();
                    }
                }
                else if (uQuest.QuestState == QuestState.CoolDown)
                {
                    // A quest in cooldown stays current while the cooldown lasts; once the
                    // cooldown is over it returns to the available list.
                    if (UserData.DynamicQuestCooldown > 0)
                        _currentQuest = uQuest;
                    else
                        AddToAvailQuestList(uQuest);
                }
            }

            // Deletion waits until the loop ends, so every quest has had a chance to drop its
            // references first.
            foreach (var userTask in unreferenceTaskList)
            {
                UserTaskDao.Remove(userTask);
            }

            unreferenceTaskList.Clear();

            // Runs last, because unlocking reads the states of prerequisite quests, which are
            // complete only after the loop.
            CheckUnlockQuest();
        }

        private void CheckUnlockQuest()
        {
            // Ids are collected first and removed in a second pass, so that LockedQuestList is not
            // changed while it is being indexed.
            var unlockIndexList = new List<int>();
            for (var i = 0; i < LockedQuestList.Count; i++)
            {
                if (IsQuestCanUnlock(LockedQuestList[i]))
                    unlockIndexList.Add(LockedQuestList[i]);
            }

            for (var i = 0; i < unlockIndexList.Count; i++)
            {
                LockedQuestList.Remove(unlockIndexList[i]);
                var q = GetUserQuest(unlockIndexList[i]);
                AddToAvailQuestList(q);
            }
        }

        private bool IsQuestCanUnlock(int questId)
        {
            var q = GetUserQuest(questId);
            if (q == null || q.Quest == null)
                return false;
            // A prerequisite with no user record counts as met. An existing one must be Finished
            // or Rewarded.
            var prerequisiteQuest = GetUserQuest(q.Quest.PrerequisiteQuestId);

            if (prerequisiteQuest != null && prerequisiteQuest.QuestState != QuestState.Finished &&
                prerequisiteQuest.QuestState != QuestState.Rewarded)
            return false;
            // A Location of 0 means there is no world requirement. Otherwise the world must be
            // unlocked and its office value must reach CoinUnlock.
            if (q.Quest.Location != 0 && (!IsUnlockedWorldMap(q.Quest.Location) || GetOfficeValue(q.Quest.Location) <
                                          q.Quest.CoinUnlock))
            {
                return false;
            }

            return true;
        }

        public void TaskFullfill(TaskId task, int typeId = 0, double amount = 1)
        {
            // Only the current quest receives progress, so events are dropped when no quest is
            // current.
            var quest = GetCurrentQuest(false);
            if (quest == null)
                return;
            // TaskIdExist lets the method return before any task lookup when the quest has no task
            // of this kind.
            if (!quest.TaskIdExist.Contains((int)task))
                return;
            foreach (var uTaskIndex in quest.GetUserTaskIdByTaskId((int)task))
            {
                var uTask = quest.GetUserTask(uTaskIndex);
                if (uTask == null || uTask.TaskState == TaskState.Finished)
                    continue;

                switch (task)
                {
                    case TaskId.GetBossTap:
                    case TaskId.HireNewTrader:
                    case TaskId.HirePremiumTrader:
                    case TaskId.ProfitAllTraderInvestment:
                    case TaskId.RecoverTraderInvestment:
                    case TaskId.ProfitIndexTrading:
                    case TaskId.MakeCoinsPercentage:
                    {
                        // Cumulative tasks with no type filter. For example, progress 7 plus an
                        // amount of 3 against a FinalReachAmount of 10 finishes the task; a lower
                        // total is saved instead.
                        uTask.TotalAmount += amount;
                        if (uTask.TotalAmount >= uTask.FinalReachAmount)
                            uTask.ChangeToFinishState();
                        else
                            UserTaskDao.Save(uTask);
                        break;
                    }
                    case TaskId.GetInvestor:
                    case TaskId.GetInvestorPlayerSkill:
                    case TaskId.UsePlayerSkill:
                    case TaskId.HaveCoins:
                    {
                        // Cumulative tasks that count only events whose typeId equals TypeId1.
                        if (uTask.TypeId1 != typeId)
                            break;

                        uTask.TotalAmount += amount;
                        if (uTask.TotalAmount >= uTask.FinalReachAmount)
                            uTask.ChangeToFinishState();
                        else
                            UserTaskDao.Save(uTask);
                        break;
                    }
                    case TaskId.InvestTraderInvestment:
                    case TaskId.ProfitTraderInvestmentByRank:
                    {
                        // A TypeId1 of 0 acts as a wildcard, so such tasks accept events of every
                        // type.
                        if (uTask.TypeId1 != typeId && uTask.TypeId1 != 0)
                            break;

                        uTask.TotalAmount += amount;
                        if (uTask.TotalAmount >= uTask.FinalReachAmount)
                            uTask.ChangeToFinishState();
                        else
                            UserTaskDao.Save(uTask);
                        break;
                    }
                    case TaskId.SellPlayerInvestment:
                    case TaskId.UpgradeTrader:
                    case TaskId.UpgradePlayerSkill:
                    {
                        if (uTask.TypeId1 != typeId)
                            break;

                        // Typed tasks that track the highest value seen. The task finishes once a
                        // single reported amount reaches FinalReachAmount; otherwise progress is
                        // raised only when the new amount beats it.
                        if (uTask.FinalReachAmount <= amount)
                            uTask.ChangeToFinishState();
                        else if (uTask.TotalAmount < amount)
                        {
                            uTask.TotalAmount = amount;
                            UserTaskDao.Save(uTask);
                        }

                        break;
                    }
                    case TaskId.BuyPlayerInvestment:
                    {
                        if (uTask.TypeId1 != typeId)
                            break;

                        // Here the task finishes when FinalReachAmount is at least the reported
                        // amount, and no partial progress is stored.
                        if (uTask.FinalReachAmount >= amount)
                            uTask.ChangeToFinishState();
                        break;
                    }
                    case TaskId.ProfitPlayerInvestment:
                    case TaskId.UpgradeBondLicense:
                    case TaskId.UpgradeStockLicense:
                    case TaskId.UpgradeArtifactLicense:
                    case TaskId.UpgradeAnyTrader:
                    case TaskId.UpgradeMaxTrader:
                    case TaskId.ProfitMarginalTrading:
                    {
                        // Same highest-value tracking as the typed case above, but with no type
                        // filter.
                        if (uTask.FinalReachAmount <= amount)
                            uTask.ChangeToFinishState();
                        else if (uTask.TotalAmount < amount)
                        {
                            uTask.TotalAmount = amount;
                            UserTaskDao.Save(uTask);
                        }

                        break;
                    }
                    case TaskId.UnlockPlayerInvestment:
                    case TaskId.UnlockPlayerSkill:
                    case TaskId.HaveDecoration:
                    case TaskId.UnlockWorld:
                    case TaskId.UnlockIndexCompany:
                    {
                        if (uTask.TypeId1 != typeId)
                            break;

                        // One-shot tasks that finish on the first matching event.
                        uTask.ChangeToFinishState();
                        break;
                    }
                    case TaskId.HavePlayerCustom:
                    {
                        // Matches if the item id equals either TypeId1 or TypeId2.
                        if (uTask.TypeId1 != typeId && uTask.TypeId2 != typeId)
                            break;
                        uTask.ChangeToFinishState();
                        break;
                    }
                    case TaskId.HaveLevelTraders10:
                    case TaskId.HaveLevelTraders20:
                    case TaskId.HaveLevelTraders30:
                    case TaskId.HaveLevelTraders40:
                    case TaskId.HaveLevelTraders50:
                        var targetLevel = 0;
                        switch (task)
                        {
                            case TaskId.HaveLevelTraders10:
                                targetLevel = 10;
                                break;
                            case TaskId.HaveLevelTraders20:
                                targetLevel = 20;
                                break;
                            case TaskId.HaveLevelTraders30:
                                targetLevel = 30;
                                break;
                            case TaskId.HaveLevelTraders40:
                                targetLevel = 40;
                                break;
                            case TaskId.HaveLevelTraders50:
                                targetLevel = 50;
                                break;
                        }

                        // amount is the level just reached. Below the target, nothing is checked.
                        // Otherwise the owned traders whose max level meets the target are
                        // counted. For example, a target of 20 with 3 such traders and a
                        // FinalReachAmount of 5 stores 3 as progress.
                        if (amount >= targetLevel)
                        {
                            var totalUnlocked = UserTraderList.Count(x => x.IsOwned && x.GetMaxLevel() >= targetLevel);
                            if (uTask.FinalReachAmount <= totalUnlocked)
                                uTask.ChangeToFinishState();
                            else if (uTask.TotalAmount < totalUnlocked)
                            {
                                uTask.TotalAmount = totalUnlocked;
                                UserTaskDao.Save(uTask);
                            }
                        }

                        break;
                }
            }

            // After the tasks are updated the quest's own state is rechecked, and a newly finished
            // quest raises CompleteQuestTrigger.
            quest.CheckChangeToFinishState();
            if (quest.QuestState == QuestState.Finished)
                UserData.CompleteQuestTrigger = true;
        }
    }
}
