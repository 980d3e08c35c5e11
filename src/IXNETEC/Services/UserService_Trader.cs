/*
 * Manages a player's traders: hiring them through a weighted random draw, creating and upgrading
 * their records, placing them on or removing them from spots on a world map, and stepping their
 * per-trader action timers through idle, sleep, frenzy and jail states. Ownership is a flag on an
 * existing record looked up by trader id, and placement is a link between a record and a spot, so
 * hiring and assigning both go through CreateUserTrader and AssignUserTrader. Those methods keep
 * AllActiveUserTraderList, the per-map active cache and each spot's UserTraderId in step, then
 * recompute skill totals, coin rate and the never-sleep flag. Methods that change placement or
 * ownership hold _traderInvestmentLock, which is re-entered when CreateUserTrader calls
 * AssignUserTrader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXNETEC;
using IXNETEC.Business;
using UnityEngine;
using IXNETEC.Models;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        public UserTrader GetPrevDismissUserTrader(UserTrader userTrader)
        {
            // Candidates are owned traders not currently placed on any map. The given trader must
            // be in this sequence, and the sequence must not be empty, or First throws.
            var resultList =
                OwnedUserTraderList.Except(AllActiveUserTraderList);

            // Wraps around: the first entry's previous one is the last.
            if (userTrader == resultList.First())
            {
                return resultList.Last();
            }

            // Reversing turns "previous" into "next in reversed order". For A,B,C with B given:
            // reversed C,B,A, skip until B gives B,A, Skip(1) gives A.
            return resultList.Reverse().SkipWhile(x => x.TraderId != userTrader.TraderId).Skip(1).First();
        }

        public UserTrader GetNextDismissUserTrader(UserTrader userTrader)
        {
            var resultList =
                OwnedUserTraderList.Except(AllActiveUserTraderList);

            // Wraps around: the last entry's next one is the first.
            if (userTrader == resultList.Last())
            {
                return resultList.First();
            }

            // Skips up to the matching trader id, drops it, and returns the one after it. For
            // A,B,C with B given this yields C.
            return resultList.SkipWhile(x => x.TraderId != userTrader.TraderId).Skip(1).First();
        }

        // 取得本世界地圖上啟用的旅人
        private List<UserTrader> GetActiveUserTraderList(int worldMapId = 0, bool changeWorld = false)
        {
            // A map id of 0 stands for the current map here and in the spot helpers below.
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }

            if (_activeUserTraderByWorldMapDictionary == null)
            {
                _activeUserTraderByWorldMapDictionary = new Dictionary<int, List<UserTrader>>();
            }

            // The cache is built once per map. It is rebuilt only when the map has no entry yet,
            // or when changeWorld is set and the cached list is empty. The returned list is the
            // cached instance, so Add and Remove by Assign and Dismiss change the cache directly.
            if (!_activeUserTraderByWorldMapDictionary.ContainsKey(worldMapId) || changeWorld && _activeUserTraderByWorldMapDictionary[worldMapId].Count == 0)
            {
                // Spot lookup searches every map (allTheWorld true), so a trader counts for this
                // map only if the spot holding it has this WorldMapId.
                var list = AllActiveUserTraderList.Where(x => GetUserTraderSpot(x, true) != null && GetUserTraderSpot(x, true).WorldMapId == worldMapId).ToList();
                if (list != null)
                {
                    _activeUserTraderByWorldMapDictionary[worldMapId] = list;
                }
                else
                {
                    _activeUserTraderByWorldMapDictionary[worldMapId] = new List<UserTrader>();
                }
            }

            // Always present at this point, because the branch above fills any missing key.
            return _activeUserTraderByWorldMapDictionary[worldMapId];
        }

        public UserTrader GetPrevActiveUserTrader(UserTrader userTrader)
        {
            // Active traders on the current map ordered by spot index. The lookup here is
            // current-map only, so a trader without a spot on this map would make .Spot throw. The
            // query is deferred and enumerated again by First, Last and Reverse.
            var resultList =
                GetActiveUserTraderList().OrderBy(x => GetUserTraderSpot(x).Spot);

            if (userTrader == resultList.First())
            {
                return resultList.Last();
            }

            // Same reverse-and-skip trick as GetPrevDismissUserTrader, but over spot order.
            return resultList.Reverse().SkipWhile(x => x.TraderId != userTrader.TraderId).Skip(1).First();
        }


        
        public UserTrader GetNextActiveUserTrader(UserTrader userTrader)
        {
            var resultList =
                GetActiveUserTraderList().OrderBy(x => GetUserTraderSpot(x).Spot);

            if (userTrader == resultList.Last())
            {
                return resultList.First();
            }

            // For spots ordered 1,3,5 holding A,B,C with A given, the result is B.
            return resultList.SkipWhile(x => x.TraderId != userTrader.TraderId).Skip(1).First();
        }

        public UserTrader GetUserTrader(int userTraderId)
        {
            // Returns null when no record exists for the id rather than throwing.
            if (UserTraderDictionary.ContainsKey(userTraderId))
            {
                return UserTraderDictionary[userTraderId];
            }
            return null;
        }

        public float GetTraderAccuracy(UserTrader userTrader)
        {
            // Accuracy buff is additive: base 0.6 plus a buff of 0.1 gives 0.7.
            var trial = userTrader.Accuracy + TraderAccuracyBuff(userTrader);
            return trial;
        }

        public float GetTraderEarnCoin(UserTrader userTrader, bool withBuff = true)
        {
            if (withBuff)
            {
                // Coin buff is a fractional multiplier: EarnCoin 100 with a buff of 0.25 gives
                // 125. Pass withBuff false to get the base value.
                return userTrader.EarnCoin * (1 + TraderEarnCoinBuff(userTrader));
            }
            
            return userTrader.EarnCoin;
        }

        public UserTrader GetUserTraderByTraderId(int traderId)
        {
            // Maps a trader definition id to the player's record id, then resolves the record, so
            // a missing entry at either step yields null.
            if (TraderIdToUserTraderIdDictionary.ContainsKey(traderId))
            {
                return GetUserTrader(TraderIdToUserTraderIdDictionary[traderId]);
            }
            return null;
        }

        public UserTrader GetUserTraderBySpot(int spot)
        {
            // GetUserTraderSpot returns null when the current map has no spot with this index, so
            // the spot must exist before calling.
            var ut = GetUserTraderSpot(spot);
            return GetUserTrader(ut.UserTraderId);
        }

        public UserTrader CreateUserTrader(Trader trader)
        {
            lock (_traderInvestmentLock)
            {
                // The free spot is chosen before the record changes. If there is none, the trader
                // becomes owned but is not placed.
                var userTraderSpot = GetFreshTraderSpot();
                // Records exist before ownership. Hiring flips IsOwned on the record found by
                // trader id rather than creating a new one.
                var ut = GetUserTraderByTraderId(trader.TraderId);

                ut.ActionType = "Idle";
                // Idle lasts 6 or 7 units, see GetTraderAnimationTime.
                ut.ActionRemainTime = GetTraderAnimationTime(ut.ActionType);
                ut.Level = 1;

                // Both earning timers restart from the full period of the trader definition.
                ut.EarnCoinRemainTime = trader.EarnCoinPeriod; //完成旅人入住後才開始算取幣總時間
                ut.EarnLearningRemainTime = trader.EarnLearningPeriod;

                ut.IsNew = true;
                ut.IsOwned = true;
                ut.CurrentWorldMapId = GetCurrentWorldMapId();
                // Upgrade rows must be resolved before saving, since UserTraderLevel is saved
                // right after.
                UpdateTraderInfo(ut, ut.Level); //補上正確的資訊
                UserTraderDao.Save(ut);
                UserTraderLevelDao.Save(ut.UserTraderLevel);
                //如果UT已存在，依然建ResetOwnedList不會浪費時間
                ResetOwnedList();
                // Resolved again after ResetOwnedList rebuilds the owned data.
                UpdateTraderInfo(ut, ut.Level); //刷新列表後再更新一次
                UpdateTraderSkill(ut);
                // Show is set before assigning. This spot was picked because it was hidden and
                // empty, and it becomes visible only once occupied.
                if (userTraderSpot != null)
                {
                    userTraderSpot.Show = true;
                    AssignUserTrader(ut, userTraderSpot);
                }

                // Hiring restarts the shared sleep cooldown, so no trader falls asleep straight
                // after a hire.
                UserData.TraderSleepRemainTime = GetCurrentTraderConfig().TraderSleepCooldownTime;
                UserDataDao.Save(UserData);

                // Grades other than Normal and Premium push no news but still count toward
                // HireNewTrader.
                if(trader.TraderGrade == "Normal")
                    PushNews("EarnNormalTrader", false, trader.TraderId, 0, 0, 0);
                else if(trader.TraderGrade == "Premium")
                {
                    PushNews("EarnPremiumTrader", false, trader.TraderId, 0, 0, 0);
                    TaskFullfill(TaskId.HirePremiumTrader, 0);
                }
                TaskFullfill(TaskId.HireNewTrader, 0);
                // At most one recommendation entry for this trader is put on cooldown; break stops
                // at the first match.
                foreach(var urt in UserRecommendTraderDictionary)
                {
                    if(trader.TraderId == urt.Value.TraderId)
                    {
                        UpdateRecommendTraderAction("Cooldown", urt.Value.UserRecommendTraderId);
                        break;
                    }
                }
                
                var up = GetUserPolice();
                // Police counts are refreshed only when the police record is idle in Cooldown with
                // no time left and no required count. A hire can then restart it.
                if (up.RequireActiveCount == 0 && up.ActionRemainTime == 0 && up.ActionType == "Cooldown")
                {
                    RefreshPoliceCount(up.UserPoliceId);
                }

                // All saves above are committed together after the state changes are done.
                CommitUnitOfWork();

                return ut;
            }
        }

        public bool GainTraderById(int traderId)
        {
            //抓取不到返回false，已抓到返回true
            bool success = false;

            //判斷上限的操作寫在呼叫這個fn的地方，這裏直接執行指派程序
            UserTrader ut = GetUserTraderByTraderId(traderId);
            // An unknown trader id leaves success false and does nothing.
            if (ut != null)
            {
                //還沒抓到，建立旅人
                if (!ut.IsOwned)
                {
                    CreateUserTrader(ut.Trader);
                }
                else
                {
                    //重複時把代幣退還玩家
                    success = true;
                    // The duplicate branch reports true and pays TokenGachaDuplicateGem gems; a
                    // fresh hire reports false.
                    EarnGem(GeneralConfig.TokenGachaDuplicateGem);
                }
            }

            return success;
        }


        public long GetTraderNextUpgradeCost(UserTrader ut)
        {
            // MaxValue acts as "cannot afford" for callers such as UpgradeUserTrader, which check
            // CanSpendCurrency. This covers a null trader and a trader with no next upgrade row,
            // such as one at its top level.
            if (ut == null || ut.NextTraderUpgrade == null)
            {
                return long.MaxValue;
            }

            float buff = GetTraderUpgradeReduceBuff(ut);

            // The buff is a cost multiplier and the cast truncates. Cost 1000 with buff 0.85 gives
            // 850; cost 3 with 0.3 gives 0.9, which becomes 0.
            long cost = (long)(ut.NextTraderUpgrade.UpgradeCurrencyCost * buff);

            // Costs are floored at 1, so a discount never makes an upgrade free.
            if (cost <= 0)
            {
                cost = 1;
            }

            return cost;
        }

        public void UpgradeUserTrader(UserTrader userTrader, int step = 1)
        {
            var money = GetTraderNextUpgradeCost(userTrader);
            // Only a single-step upgrade checks and charges currency. Larger steps apply levels
            // without any charge.
            if (step == 1)
            {
                if (!CanSpendCurrency(userTrader.NextTraderUpgrade.UpgradeCurrencyType, money))
                {
                    return;
                }
                SpendCurrency(userTrader.NextTraderUpgrade.UpgradeCurrencyType, money);
                UpdateStatsAction("TraderUpgradeCoinSpent", money);
            }

            if (step > 0)
            {
                // Upgrade rows are resolved for the target level first. Level is then read back
                // from CurrentTraderUpgrade, so the stored level is whatever level the returned
                // row carries.
                UpdateTraderInfo(userTrader, userTrader.Level + step);
                UpdateAchievementAmount("TraderLevelUpCount", step);
                UpdateAchievementAmount("TraderLevelUpCount2", step);
                userTrader.Level = userTrader.CurrentTraderUpgrade.Level;

                UserTraderDao.Save(userTrader);
                UserTraderLevelDao.Save(userTrader.UserTraderLevel);

                TaskFullfill(TaskId.UpgradeTrader, userTrader.TraderId, userTrader.Level);
                TaskFullfill(TaskId.UpgradeAnyTrader, 0, userTrader.Level);
                //強化過的旅人達到數量要求，如「擁有10個 Lv.50 的旅人」以userTrader.level來判斷（前提：已經強化
                TaskFullfill(TaskId.HaveLevelTraders10, 0, userTrader.Level);
                TaskFullfill(TaskId.HaveLevelTraders20, 0, userTrader.Level);
                TaskFullfill(TaskId.HaveLevelTraders30, 0, userTrader.Level);
                TaskFullfill(TaskId.HaveLevelTraders40, 0, userTrader.Level);
                TaskFullfill(TaskId.HaveLevelTraders50, 0, userTrader.Level);

                if(userTrader.Level >= userTrader.Trader.MaxLevel)
                {
                    // Reports how many owned traders have reached their MaxLevel, not just this
                    // one.
                    TaskFullfill(TaskId.UpgradeMaxTrader, 0,  UserTraderList.Where(x => x.IsOwned == true && x.Trader != null && x.Trader.MaxLevel <= x.GetMaxLevel()).Count());
                }
            }
        }

        private void UpdateTraderInfo(UserTrader userTrader, int level)
        {
            // Levels of 0 or below are treated as level 1.
            int revisedLevel = level <= 0 ? 1 : level;
            if(userTrader.Trader == null)
            {
                Debug.Log("trader id:"+userTrader.TraderId);
            }
            // Both rows depend on rank and level, so they must be refreshed whenever either
            // changes.
            userTrader.CurrentTraderUpgrade = GetTraderUpgrade(userTrader.Trader.TraderRank, revisedLevel);
            userTrader.NextTraderUpgrade = GetNextTraderUpgrade(userTrader.Trader.TraderRank, revisedLevel);
        }

        public void ReadUserTrader(UserTrader userTrader)
        {
            // Saves only when the flag actually changes, so repeat views write nothing.
            if (userTrader.IsNew)
            {
                userTrader.IsNew = false;
                UserTraderDao.Save(userTrader);
            }
        }

        public void DismissUserTrader(UserTrader userTrader, bool active = true, bool allTheWorld = false)
        {
            lock (_traderInvestmentLock)
            {
                // With allTheWorld true, the spot holding the trader is found on any map.
                // Otherwise only the current map is searched, and a trader placed elsewhere is
                // left untouched.
                UserTraderSpot userTraderSpot = GetUserTraderSpot(userTrader, allTheWorld);
                if (userTraderSpot != null)
                {
                    // Clearing both the reference and the id frees the spot; GetFreshTraderSpot
                    // also requires Show false before reusing it.
                    userTraderSpot.UserTrader = null;
                    userTraderSpot.UserTraderId = 0;
                    UserTraderSpotDao.Save(userTraderSpot);
                    AllActiveUserTraderList.Remove(userTrader);
                    // This removes from the current map's cached list. For a trader on another
                    // map, this Remove finds nothing.
                    GetActiveUserTraderList().Remove(userTrader);
                    // Totals are recomputed after the lists change, because they are derived from
                    // the active traders.
                    UpdateTraderSkillAmount();
                    UpdateCurrentEarnCoin();
                    UpdateTraderNeverSleep();
                    // active false removes the trader silently, with no news and no
                    // NoPayLeaveCount stat.
                    if (active)
                    {
                        PushNews("SendOnVacation", false, userTrader.Trader.TraderId, 0, 0, 0);
                        UpdateStatsAction("NoPayLeaveCount", 1);
                    }
                }
            }
        }

        public void AssignUserTrader(UserTrader userTrader, UserTraderSpot userTraderSpot)
        {
            lock (_traderInvestmentLock)
            {
                // Assignment resets the action to Idle and moves the trader to the current map,
                // whatever map it had before. It does not reset ActionRemainTime.
                userTrader.ActionType = "Idle";
                userTrader.CurrentWorldMapId = GetCurrentWorldMapId();
                UpdateTraderInfo(userTrader, userTrader.Level);
                UserTraderDao.Save(userTrader);
                userTraderSpot.UserTrader = userTrader;
                userTraderSpot.UserTraderId = userTrader.UserTraderId;
                UserTraderSpotDao.Save(userTraderSpot);
                // The same record can be added twice if it is assigned while already active, since
                // neither list is checked first.
                AllActiveUserTraderList.Add(userTrader);
                GetActiveUserTraderList().Add(userTrader);
                UpdateTraderSkillAmount();
                UpdateCurrentEarnCoin();
                UpdateTraderNeverSleep();

                // Skill 218 wakes every sleeping active trader on the current map when this trader
                // is placed.
                if (userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 218)
                {
                    //listCount取得後加入，TraderSkillAmount才有算，下次再呼叫此fn才是算完的值
                    foreach (var ut in GetActiveUserTraderList().Where(x => x.ActionType == "IdleSleep"))
                    {
                        WakeUpTrader(ut);
                    }
                }
            }
        }

        public float GetBuffJailTimeReduce(int targetTraderId)
        {
            //防呆
            UserTrader ut = GetUserTraderByTraderId(targetTraderId);
            // An id with no record passes null, which falls back to the group buff alone.
            return GetBuffJailTimeReduce(ut);
        }

        public float GetBuffJailTimeReduce(UserTrader userTrader)
        {
            float buff = GetGroupTraderJailTimeReduceSkillAmount();
            if(userTrader != null && userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 226) //出獄V字
            {
                // The skill amount is given in percent and added as a fraction of the multiplier.
                buff += userTrader.TraderSkill.Amount / 100;
            }
            // Turns the summed reductions into a time multiplier: group -0.3 with no skill gives
            // 0.7. A negative result is raised to 0.01, while exactly 0 is kept.
            buff += 1;
            if(buff < 0)
            {
                buff = 0.01f;
            }

            return buff;
        }

        public void JailUserTrader(UserTrader userTrader, int period)
        {
            float buff = GetBuffJailTimeReduce(userTrader);
            //做220昏睡的才會有用，其他情況在treasureRepository.cs的JailTargetTrader來模擬現實世界已過的時間
            userTrader.ActionRemainTime = (int)Math.Ceiling(period * buff);
            userTrader.ActionType = "Jail";
            UserTraderDao.Save(userTrader);
        }
        
        public void RescueUserTrader(UserTrader userTrader, int rescueGem, bool force = false)
        {
            // force lets the rescue, and the gem cost, run for traders not in Jail.
            if(userTrader.ActionType == "Jail" || force)
            {
                // Gems are spent without an affordability check here, so callers must verify the
                // balance first.
                SpendGem(rescueGem);
                userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                userTrader.ActionType = "Idle";
                UserTraderDao.Save(userTrader);
            }
        }

        public void UpdateUserTraderAction(UserTrader userTrader)
        {
            // Runs only once the current action's timer has run out. A null trader or a running
            // timer does nothing and saves nothing.
            if (userTrader != null && userTrader.ActionRemainTime <= 0)
            {
                lock (_traderInvestmentLock)
                {
                    switch (userTrader.ActionType)
                    {
                        case "Disabled":
                            userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                            userTrader.ActionType = "Idle";
                            break;
                        case "Idle":
                            // A trader falls asleep only when never-sleep is off, the shared sleep
                            // cooldown is exactly 0, and the trader is on the current map.
                            if (!_TraderNeverSleep && UserData.TraderSleepRemainTime == 0 && IsUserTraderInWorldMap(userTrader, 0))
                            {
                                lock (_traderSleepLock)
                                {
                                    // Restarting the shared cooldown lets only one trader fall
                                    // asleep per cooldown period.
                                    UserData.TraderSleepRemainTime =
                                        GetCurrentTraderConfig().TraderSleepCooldownTime;
                                    UserDataDao.Save(UserData);
                                    userTrader.ActionRemainTime = 0;
                                    userTrader.ActionType = "IdleSleep";
                                    UserPlayer.WalkUpFlag = false;
                                    // This break leaves the switch, skipping the frenzy roll.
                                    // IdleSleep has no case below, so a sleeping trader stays
                                    // asleep until WakeUpTrader.
                                    break;
                                }
                            }

                            float chance = userTrader.Trader.TraderGrade == "Premium"
                                ? GetCurrentTraderConfig().PremiumFrenzyChance
                                : GetCurrentTraderConfig().NormalFrenzyChance;

                            // Bonuses add up first and then scale the base chance: base 0.1 with
                            // group 0.3 and skill 216 at 20 gives 0.1 × 1.5 = 0.15.
                            float additionalAmount = GetGroupFrenzyChanceAmount();
                            if (userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 216)
                            {
                                additionalAmount += (userTrader.TraderSkill.Amount / 100);
                            }

                            if (additionalAmount > 0)
                            {
                                chance = chance * (1 + additionalAmount);
                            }

                            // Random.value lies in 0 to 1 inclusive, so a chance of 1 or more
                            // always triggers a frenzy and a chance of 0 triggers it only on an
                            // exact 0 roll.
                            if (UnityEngine.Random.value <= chance)
                            {
                                int originTime = GetTraderAnimationTime("IdleFrenzy");
                                if (userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 215)
                                {
                                    // Skill 215 lengthens the frenzy by its percent: 5 with Amount
                                    // 20 gives (int)(5 × 1.2) = 6.
                                    userTrader.ActionRemainTime =
                                        (int) (originTime * (1 + (userTrader.TraderSkill.Amount / 100f)));
                                }
                                else
                                {
                                    userTrader.ActionRemainTime = originTime;
                                }

                                userTrader.ActionType = "IdleFrenzy";
                            }
                            else
                            {
                                userTrader.ActionRemainTime = GetTraderAnimationTime("IdleStop");
                                userTrader.ActionType = "IdleStop";
                            }

                            break;
                        case "IdleAwake":
                        case "IdleStop":
                            userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                            userTrader.ActionType = "Idle";
                            break;
                        case "IdleFrenzy":
                            // The end-of-frenzy bubble is set only when a FrenzyEnd text exists
                            // for this trader.
                            TriggerTraderBubbleText(userTrader, GetBubbleText("FrenzyEnd", "Trader", userTrader.TraderId));
                            userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                            userTrader.ActionType = "Idle";
                            break;
                        case "PoliceSuccess":
                            userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                            userTrader.ActionType = "Idle";
                            break;
                        case "Jail":
                            userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                            userTrader.ActionType = "Idle";
                            break;
                    }

                    // Saved for every action type, including types without a case, which keep
                    // their values.
                    UserTraderDao.Save(userTrader);
                }
            }
        }

        private void TriggerTraderBubbleText(UserTrader ut, BubbleText bt)
        {
            // Does nothing if either argument is null.
            if (bt != null && ut != null)
            {
                //根據語系取得繁簡文字
                ut.TriggerBubbleText = GetTranslatedNewMessage(bt.BubbleTextKey);
            }
        }
        
        public int GetTraderAnimationTime(string actionType)
        {
            switch (actionType)
            {
                case "Idle":
                    // Random.Range with ints excludes the upper bound, so Idle lasts 6 or 7.
                    return UnityEngine.Random.Range(6, 8);
                case "IdleStop":
                    // The excluded upper bound makes IdleStop 3.
                    return UnityEngine.Random.Range(3, 4);
                case "IdleFrenzy":
                    return 5;
                // Types without a duration, such as Jail or Disabled, get 0 and expire on the next
                // update.
                default:
                    return 0;
            }
        }

        public void WakeUpTrader(UserTrader userTrader)
        {
            // Only a sleeping trader changes state, moving to IdleAwake for 2 units, after which
            // UpdateUserTraderAction returns it to Idle.
            if (userTrader.ActionType == "IdleSleep")
            {
                userTrader.ActionType = "IdleAwake";
                userTrader.ActionRemainTime = 2;
                UserTraderDao.Save(userTrader);
            }

            // The shared sleep cooldown restarts even when this trader was not asleep.
            UserData.TraderSleepRemainTime = GetCurrentTraderConfig().TraderSleepCooldownTime;
            UserDataDao.Save(UserData);
        }

        public Trader HireTrader(string currencyType, long currencyAmount, ref int duplicateLearning, ref int duplicateToken, int specificTraderId = 0)
        {
            // Currency is spent before any branch runs, including the specific-trader warnings and
            // a draw that returns null.
            SpendCurrency(currencyType, currencyAmount);
            Trader trader = null;

            //主角第一次扭蛋，沒顧人直接自動給固定初心者
            if (OwnedTraderCount == 0)
            {
                trader = GetTrader(InitialConfig.FirstGetchaTraderId);
                CreateUserTrader(trader);
                UpdateStatsAction("TraderCoinGetchaCount", 1);
                return trader;
            }

            // 攤位商品
            if (specificTraderId > 0)
            {
                trader = GetTrader(specificTraderId);
                // Requires a record to exist for the id; an owned trader is returned unchanged
                // after only a warning.
                if (trader != null && !GetUserTraderByTraderId(specificTraderId).IsOwned)
                {
                    UpdateStatsAction("RecommendTraderGemCount", currencyAmount);
                    CreateUserTrader(trader);
                }
                else if (trader == null)
                {
                    Debug.LogWarning("specific trader with id "+specificTraderId+" does not exist");
                }
                else
                {
                    Debug.LogWarning("already owned trader with id "+specificTraderId);
                }

                return trader;
            }

            float chance = UnityEngine.Random.value;
            // The second coin draw, where TraderCoinGetchaCount equals 1, leaves rank-5 entries
            // out of the table.
            foreach (var item in currencyType == "Coin" && UserStats.TraderCoinGetchaCount == 1 ? TraderGetchaList.Where(x=> x.IsRank5() == false) : TraderGetchaList.Where(x=> true))
            {
                // Entries form a cumulative distribution by subtracting each entry's chance from
                // the roll. Roll 0.35 over chances 0.05, 0.15, 0.8 leaves 0.30, then 0.15, and
                // picks the third entry.
                float threshold = item.Chance;
                //5star gem gacha buff
                if (item.IsRank5() && currencyType == "Gem")
                {
                    float amount = TraderChanceAddAmount;
                    if (HasPlayerCustomSkill(302))
                    {
                        amount += GetPlayerCustomSkillAmount(302, item.TraderRank);
                    }
                    if (HasDecorationSkill(407))
                    {
                        amount += GetDecorationSkillAmount(407, item.TraderRank);
                    }
                    if (amount > 0)
                    {
                        threshold = threshold * (1 + amount);
                    }
                }
                
                if (chance <= threshold)
                {
                    // The second argument is true while the player owns fewer traders than
                    // DistinctTraderCount.
                    trader = GetGetchaTrader(item.TraderRank, OwnedTraderCount < GeneralConfig.DistinctTraderCount);
                    // Duplicates pay a consolation prize instead of a record. Coin draws pay
                    // Learning, gem draws pay tokens for ranks 4 and 5 and Learning for others;
                    // the matching ref argument is set.
                    if (UserTraderList.Any(x => x.TraderId == trader.TraderId && x.IsOwned))
                    {
                        if (currencyType == "Coin")
                        {
                            EarnCurrency("Learning", GeneralConfig.CoinGetchaDuplicateLearning);
                            duplicateLearning = GeneralConfig.CoinGetchaDuplicateLearning;
                            UpdateStatsAction("TraderCoinDuplicateCount", 1);
                        }
                        else if (currencyType == "Gem")
                        {
                            if (trader.TraderRank == 5)
                            {
                                EarnToken(GeneralConfig.FiveStarGemGachaDuplicateToken);
                                duplicateToken = GeneralConfig.FiveStarGemGachaDuplicateToken;
                            }
                            else if (trader.TraderRank == 4)
                            {
                                EarnToken(GeneralConfig.FourStarGemGachaDuplicateToken);
                                duplicateToken = GeneralConfig.FourStarGemGachaDuplicateToken;
                            }
                            else
                            {
                                EarnCurrency("Learning", GeneralConfig.GemGetchaDuplicateLearning);
                                duplicateLearning = GeneralConfig.GemGetchaDuplicateLearning;
                            }

                            UpdateStatsAction("TraderGemDuplicateCount", 1);
                        }

                        // Duplicates still count toward the hire tasks.
                        if (trader.TraderGrade == "Premium")
                        {
                            TaskFullfill(TaskId.HirePremiumTrader, 0);
                        }

                        TaskFullfill(TaskId.HireNewTrader, 0);
                        return trader;
                    }

                    if (currencyType == "Coin")
                    {
                        UpdateStatsAction("TraderCoinGetchaCount", 1);
                    }
                    else if (currencyType == "Gem")
                    {
                        UpdateStatsAction("TraderGemGetchaCount", 1);
                    }

                    // A new trader is counted in the coin or gem hire stats before being created
                    // and placed.
                    CreateUserTrader(trader);


                    return trader;
                }

                // The draw returns null when the roll exceeds the sum of all chances; the ref
                // arguments are then left unchanged.
                chance -= item.Chance;
            }

            return null;
        }

        public TraderDialog GetTraderDialog(int traderId, string traderDialogType)
        {
            // Random ordering picks one matching dialog uniformly; null when none match.
            return TraderDialogList.Where(x => x.TraderId == traderId && x.TraderDialogType == traderDialogType).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
        }

        public List<UserTraderSpot> GetUserTraderSpotList(int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }

            // Returns the live stored list, so changes by callers persist in the dictionary; null
            // when the map has no spots yet.
            if (WorldUserTraderSpotDictionary.ContainsKey(worldMapId))
            {
                return WorldUserTraderSpotDictionary[worldMapId];
            }
            return null;
        }

        private bool IsCurrentUserTraderSpotListExist()
        {
            return WorldUserTraderSpotDictionary.ContainsKey(GetCurrentWorldMapId());
        }

        public UserTraderSpot GetFreshTraderSpot()
        {
            if (IsCurrentUserTraderSpotListExist())
            {
                // A spot is free only if it holds no trader and is hidden. CreateUserTrader sets
                // Show on the spot it uses.
                return GetUserTraderSpotList().FirstOrDefault(x=> x.UserTraderId == 0 && x.Show == false);
            }

            return null;
        }


        public UserTraderSpot GetUserTraderSpot(int spot, int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            if (WorldUserTraderSpotDictionary.ContainsKey(worldMapId))
            {
                // Returns the first spot with this index; null when none match or the map has no
                // spots.
                return GetUserTraderSpotList(worldMapId).FirstOrDefault(x=> x.Spot == spot);
            }
            return null;
        }

        public UserTraderSpot GetUserTraderSpot(UserTrader userTrader, bool allTheWorld = false)
        {
            if (userTrader == null)
            {
                return null;
            }
            
            //為了不影響結果，這段使用邊界條件不能兼容allTheWorld
            if (allTheWorld)
            {
                // Searches maps in dictionary order and returns the first spot holding this
                // record.
                foreach (var worldUserTraderSpotDictionary in WorldUserTraderSpotDictionary)
                {
                    var userTs = worldUserTraderSpotDictionary.Value.FirstOrDefault(x => x.UserTraderId == userTrader.UserTraderId);
                    if (userTs != null)
                    {
                        return userTs;
                    }
                }
            }
            else
            {
                if (IsCurrentUserTraderSpotListExist())
                {
                    // Only the current map is searched, so traders placed elsewhere give null.
                    return GetUserTraderSpotList().FirstOrDefault(x => x.UserTraderId == userTrader.UserTraderId);
                }
            }
            
            return null;
        }

        public void CreateUserTraderSpot(int spotIndex, int worldMapId)
        {
            // Creates the map's list on first use, so the spot lookups above start finding it.
            if (!WorldUserTraderSpotDictionary.ContainsKey(worldMapId))
            {
                WorldUserTraderSpotDictionary[worldMapId] = new List<UserTraderSpot>();
            }

            // New spots start empty and hidden, which is the state GetFreshTraderSpot looks for.
            // The index is not checked against existing spots.
            UserTraderSpot userTraderSpot = new UserTraderSpot{ UserTraderId = 0, Spot = spotIndex, Show = false, WorldMapId = worldMapId};
            UserTraderSpotDao.Create(userTraderSpot);
            WorldUserTraderSpotDictionary[worldMapId].Add(userTraderSpot);
        }

        public void ShowAllSpot(int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            if (WorldUserTraderSpotDictionary.ContainsKey(worldMapId))
            {
                // Every spot on the map is shown and saved, occupied or not. Spots shown this way
                // no longer qualify as fresh.
                for (int i = 0; i < WorldUserTraderSpotDictionary[worldMapId].Count; i++)
                {
                    WorldUserTraderSpotDictionary[worldMapId][i].Show = true;
                    UserTraderSpotDao.Save(WorldUserTraderSpotDictionary[worldMapId][i]);
                }
            }
        }
    }
}
