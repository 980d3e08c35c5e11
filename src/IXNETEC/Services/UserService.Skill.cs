/*
 * Looks up skill data and keeps the player's skills per world map in WorldUserSkillDictionary,
 * keyed by world map id and then skill id. Skills of type "Player_Unique" are held under key 0,
 * shared by all maps. InitUpdatePlayerSkill builds any missing user skills for owned maps, moves
 * unique ones to key 0 and caches the tap and license skills; CreateUserSkill saves a new skill
 * and registers it. UpgradeUserSkill charges the cost, raises the level, refreshes cached upgrade
 * rows through UpdateSkillInfo, re-evaluates locks of skills that require it and reports task
 * progress.
 */
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        public Skill GetSkill(int skillId)
        {
            // Returns null for an unknown id.
            if (SkillDictionary.ContainsKey(skillId))
            {
                return SkillDictionary[skillId];
            }
            return null;
        }

        public SkillUpgrade GetSkillUpgrade(int skillId, int level)
        {
            // Linear search over every upgrade row. Null means no row exists for that level, which
            // UpdateSkillInfo uses to tell whether the x10 and x100 steps still fit.
            return SkillUpgradeList.FirstOrDefault(x => x.SkillId == skillId && x.Level == level);
        }

        public Dictionary<int, UserSkill> GetUserSkillDictionary(int worldMapId = 0)
        {
            // 0 stands for the current world map; returns null when that map has no skills yet.
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }

            if (WorldUserSkillDictionary.ContainsKey(worldMapId))
            {
                return WorldUserSkillDictionary[worldMapId];
            }
            return null;
        }

        public UserSkill GetUserSkill(int skillId, int worldMapId = 0)
        {
            var skill = GetSkill(skillId);
            // Unique skills are looked up under the given key before 0 is swapped for the current
            // map, so the default worldMapId of 0 finds them in the shared key-0 entry. Other
            // skills with worldMapId 0 resolve to the current map: with current map 2,
            // GetUserSkill(102) reads WorldUserSkillDictionary[2][102].
            if (skill != null && skill.SkillType == "Player_Unique" 
                && WorldUserSkillDictionary.ContainsKey(worldMapId) 
                && WorldUserSkillDictionary[worldMapId].ContainsKey(skillId))
            {
                return WorldUserSkillDictionary[worldMapId][skillId];
            }

            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }

            if (WorldUserSkillDictionary.ContainsKey(worldMapId) && WorldUserSkillDictionary[worldMapId].ContainsKey(skillId))
            {
                return WorldUserSkillDictionary[worldMapId][skillId];
            }
            return null;
        }

        /// <summary>
        /// A null skillType means the player skill type of the current world map.
        /// </summary>
        public List<Skill> GetSkillListByWorldMapSkillType(string skillType = null)
        {
            if (skillType == null)
            {
                skillType = GetWorldMapPlayerSkillType();
            }

            // Each list is built once per skill type and then served from the cache.
            if (_mapSkillListDicitonary == null)
            {
                _mapSkillListDicitonary = new Dictionary<string, List<Skill>>();
            }

            if (!_mapSkillListDicitonary.ContainsKey(skillType))
            {
                _mapSkillListDicitonary[skillType] = SkillDictionary.Values.Where(x => x.SkillType == skillType).ToList();
            }

            return _mapSkillListDicitonary[skillType];
        }

        public List<Skill> GetSkillListByDisplayLocation(string displayLocation)
        {
            if (_mapSkillToDisplayLocationDictionary == null)
            {
                _mapSkillToDisplayLocationDictionary = new Dictionary<string, List<Skill>>();
            }

            // Unlike the per-type cache, this list is rebuilt from SkillDictionary on every call
            // and the stored entry is replaced.
            _mapSkillToDisplayLocationDictionary[displayLocation] = SkillDictionary.Values.Where(x => x.DisplayLocation == displayLocation).ToList();

            return _mapSkillToDisplayLocationDictionary[displayLocation];
        }


        public void InitUpdatePlayerSkill()
        {
            //建立目前解鎖的player skill
            var playerAllSkillList = GetSkillListByWorldMapSkillType("Player_All");
            foreach (var item in UserWorldMapDictionary)
            {
                // For each owned map, creates any missing "Player_All" skills and any missing
                // skills of that map's own skill type. Existing ones are kept, so a rerun adds
                // only what is missing.
                if (item.Value.IsOwned)
                {
                    var worldMapId = item.Key;

                    for (int i = 0; i < playerAllSkillList.Count; i++)
                    {
                        if (GetUserSkill(playerAllSkillList[i].SkillId, worldMapId) == null)
                        {
                            CreateUserSkill(playerAllSkillList[i], worldMapId);
                        }
                    }

                    var worldMapPlayerSkillType = GetWorldMapPlayerSkillType(worldMapId);
                    var skillList = GetSkillListByWorldMapSkillType(worldMapPlayerSkillType);
                    for (int i = 0; i < skillList.Count; i++)
                    {
                        if (GetUserSkill(skillList[i].SkillId, worldMapId) == null)
                        {
                            CreateUserSkill(skillList[i], worldMapId);
                        }
                    }
                }
            }

            //建立player_unique skill
            var playerUniqueList = GetSkillListByWorldMapSkillType("Player_Unique");
            for (int i = 0; i < playerUniqueList.Count; i++)
            {
                var skill = playerUniqueList[i];
                // A unique skill is searched across all user skills by SkillId, whatever map it
                // was stored under, and created under key 0 if missing.
                var userSkill = UserSkillDictionary.Values.Where(x => x.SkillId == skill.SkillId).FirstOrDefault();
                if (userSkill == null)
                {
                    userSkill = CreateUserSkill(skill, 0);
                }

                // A unique skill stored under a map above 0 is moved to key 0 and saved with
                // WorldMapId 0, so later lookups find it there.
                if (userSkill.WorldMapId > 0)
                {
                    if (WorldUserSkillDictionary.ContainsKey(userSkill.WorldMapId))
                    {
                        WorldUserSkillDictionary[userSkill.WorldMapId].Remove(skill.SkillId);
                    }
                    userSkill.WorldMapId = 0;
                    if (!WorldUserSkillDictionary.ContainsKey(0))
                    {
                        WorldUserSkillDictionary[0] = new Dictionary<int, UserSkill>();
                    }
                    WorldUserSkillDictionary[0][skill.SkillId] = userSkill;
                    UserSkillDao.Save(userSkill);
                }                
            }

            // These lookups use the default map, so non-unique skills are taken from the world map
            // that is current when this runs.
            CoinTap = GetUserSkill(PlayerSkillId.BossTap);
            StockTradingLicense = GetUserSkill(102);
            ArtifactTradingLicense = GetUserSkill(103);
            BondTradingLicense = GetUserSkill(104);


            //開始產生首頁的技能
            var indexSkillList = GetSkillListByDisplayLocation("Index");
            // Skills shown at "Index" are ensured under world map 3, and those shown at "Bank"
            // under world map 5.
            for (int j = 0; j < indexSkillList.Count; j++)
            {
                if (GetUserSkill(indexSkillList[j].SkillId, 3) == null)
                {
                    CreateUserSkill(indexSkillList[j], 3);
                }
            }

            var bankSkillList = GetSkillListByDisplayLocation("Bank");
            for (int j = 0; j < bankSkillList.Count; j++)
            {
                if (GetUserSkill(bankSkillList[j].SkillId, 5) == null)
                {
                    CreateUserSkill(bankSkillList[j], 5);
                }
            }
        }

        /// <summary>
        /// Builds a user skill at level 0 or 1, saves it, computes its upgrade rows and lock state,
        /// and registers it both under its map and under its UserSkillId.
        /// </summary>
        public UserSkill CreateUserSkill(Skill skill, int worldMapId) 
        {
            var userSkill = new UserSkill()
            {
                SkillId = skill.SkillId,
                Level = (skill.SkillId == PlayerSkillId.BossTap || skill.SkillId == 126) ? 1 : 0,
                ActionType = "Idle",
                ActionRemainTime = 0,
                WorldMapId = worldMapId,
            };
            // The Skill is attached after saving but before UpdateSkillInfo and the lock checks,
            // which read userSkill.Skill. Registration uses UserSkillId as it stands after
            // UserSkillDao.Create.
            UserSkillDao.Create(userSkill);
            userSkill.Skill = skill;
            UpdateSkillInfo(userSkill);
            if (userSkill.Skill.SkillType == "Player_Unique")
            {
                UpdateUniqueUserSkillLocked(userSkill);
            }
            else
            {
                UpdateUserSkillLocked(userSkill);
            }

            if(!WorldUserSkillDictionary.ContainsKey(userSkill.WorldMapId))
            {
                WorldUserSkillDictionary[userSkill.WorldMapId] = new Dictionary<int, UserSkill>();
            }
            WorldUserSkillDictionary[userSkill.WorldMapId][skill.SkillId] = userSkill;

            UserSkillDictionary[userSkill.UserSkillId] = userSkill;
            return userSkill;
        }

        public void UpgradeUserSkill(UserSkill userSkill, int step = 1)
        {
            int originalLevel = userSkill.Level;

            // Skill 111 at level 0 upgrades for free. Other skills pay only when step is 1, so
            // multi-step upgrades rely on the caller to charge the userSkill.StepUpgradeCost of the step.
            if (!(userSkill.SkillId == PlayerSkillId.HoldingCoin && userSkill.Level == 0))
            {
                if (step == 1)
                {
                    if (CanSpendCurrency(userSkill.NextSkillUpgrade.CurrencyType, userSkill.NextSkillUpgrade.CurrencyCost))
                    {
                        SpendCurrency(userSkill.NextSkillUpgrade.CurrencyType, userSkill.NextSkillUpgrade.CurrencyCost);
                    }
                    else
                    {
                        return;
                    }
                }
            }


            if (step > 0)
            {
                // The cached rows are computed with the step as offset before Level is raised, so
                // they match the new level. From level 4 with step 10, CurrentSkillUpgrade becomes
                // the row for level 14, NextSkillUpgrade the row for 15, and Level becomes 14.
                UpdateSkillInfo(userSkill, step);
                userSkill.Level += step;
                UserSkillDao.Save(userSkill);

                // 檢查其他技能可否解鎖了？
                // PLAYER_UNIQUE
                {
                    // Unique skills (key 0) whose prerequisite is this skill have their lock state
                    // re-evaluated, followed by skills on this skill's own map with the same
                    // prerequisite.
                    var playerUniqueUserSkillList = UserSkillDictionary.Values.Where(x => x.WorldMapId == 0 && x.Skill.RequireSkillId == userSkill.SkillId).ToList();
                    foreach (var item in playerUniqueUserSkillList)
                    {
                        UpdateUniqueUserSkillLocked(item);
                    }
                }

                // WORLD
                {
                    var worldUserSkillList = GetUserSkillDictionary(userSkill.WorldMapId).Values.Where(x => x.Skill.RequireSkillId == userSkill.SkillId).ToList();
                    foreach (var item in worldUserSkillList)
                    {
                        UpdateUserSkillLocked(item);
                    }
                }

                // The unlock news is pushed only for the first upgrade from level 0.
                if (originalLevel == 0)
                {
                    PushNews("UnlockPlayerSkill");
                }

                // The three license skills report their own task types with no type id; every
                // other skill reports its SkillId and new level.
                if (userSkill.SkillId == 102)
                {
                    TaskFullfill(TaskId.UpgradeStockLicense, 0, userSkill.Level);
                }
                else if (userSkill.SkillId == 104)
                {
                    TaskFullfill(TaskId.UpgradeBondLicense, 0, userSkill.Level);
                }
                else if (userSkill.SkillId == 103)
                {
                    TaskFullfill(TaskId.UpgradeArtifactLicense, 0, userSkill.Level);
                }
                else
                {
                    TaskFullfill(TaskId.UpgradePlayerSkill, userSkill.SkillId, userSkill.Level);
                }
            }

            // BossTap refreshes the tap earnings here, which also runs when step is 0 or below.
            if (userSkill.SkillId == PlayerSkillId.BossTap)
            {
                ResetUserInvestorTapId();
                UpdateCurrentEarnCoin();
            }
        }

        long GetStepUpgradeUserSkillCost(UserSkill userSkill, int step, int levelOffset = 0)
        {
            // Sums the costs of levels above Level + levelOffset, up to and including Level +
            // levelOffset + step. From level 5 with step 10 this adds the rows for levels 6
            // through 15.
            return SkillUpgradeList.Where(x => x.SkillId == userSkill.SkillId && x.Level > userSkill.Level + levelOffset && x.Level <= userSkill.Level + levelOffset + step).
                Sum(x => x.CurrencyCost);
        }

        /// <summary>
        /// levelOffset lets the rows be computed for a level the skill has not reached yet, as
        /// UpgradeUserSkill does before raising Level.
        /// </summary>
        void UpdateSkillInfo(UserSkill userSkill, int levelOffset = 0)
        {
            userSkill.CurrentSkillUpgrade = GetSkillUpgrade(userSkill.SkillId, userSkill.Level + levelOffset);
            userSkill.NextSkillUpgrade = GetSkillUpgrade(userSkill.SkillId, userSkill.Level + 1 + levelOffset);
            // The prices of the x10 and x100 upgrades, offered while the skill has that many levels left.
            foreach (var step in new[] { 10, 100 })
            {
                // A step is offered only if a row exists at the level it would reach. At level 95
                // with rows up to 100, the row for 105 is missing and the x10 entry is removed.
                if (GetSkillUpgrade(userSkill.SkillId, userSkill.Level + step + levelOffset) != null)
                {
                    userSkill.StepUpgradeCost[step] = GetStepUpgradeUserSkillCost(userSkill, step, levelOffset);
                }
                else
                {
                    userSkill.StepUpgradeCost.Remove(step);
                }
            }
        }

        void UpdateUserSkillLocked(UserSkill userSkill)
        {
            var pre = GetUserSkill(userSkill.Skill.RequireSkillId, userSkill.WorldMapId);
            // Locked only when the prerequisite exists on the same map and is below the required
            // level; a prerequisite the player lacks leaves the skill unlocked.
            userSkill.Locked = (pre != null && pre.Level < userSkill.Skill.RequireSkillLevel);

            CheckUnlockUserSkillTask(userSkill);
        }

        void UpdateUniqueUserSkillLocked(UserSkill userSkill)
        {
            // A unique skill unlocks when its prerequisite reaches the required level on any world
            // map in WorldMapDictionary; one with RequireSkillId 0 is never locked.
            bool unique = true;
            foreach (var worldMapId in WorldMapDictionary.Keys)
            {
                var pre = GetUserSkill(userSkill.Skill.RequireSkillId, worldMapId);
                if (pre != null && pre.Level >= userSkill.Skill.RequireSkillLevel)
                {
                    unique = false;
                    break;
                }
            }

            userSkill.Locked = (unique && userSkill.Skill.RequireSkillId != 0);

            CheckUnlockUserSkillTask(userSkill);
        }
    }
}
