/*
 * Manages the player's decorations, event gacha draws and index chart for UserService. Buying or
 * gaining a decoration marks its UserDecoration row owned and saves it through the DAO. Equipping
 * a decoration puts it in a slot (a UserDecorationType, one per decoration type per world map) and
 * moves its skill contribution in DecorateSkillIdDictionary. InitUserDecorationType rebuilds that
 * dictionary after creating any missing slots. Event draws use a candidate list built once per
 * EventData, and a per-event PlayerPrefs counter of repeated duplicates switches draws to unowned
 * items when it runs out. The index chart keeps 20 points per world map, advanced by a
 * pattern-driven random walk clamped to IndexChartMin..IndexChartMax.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;
using UnityEngine;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        public DailyBonus GetFirstDailyBonus()
        {
            // Returns the day-1 entry of bonus group 1, or null when there is none; if several
            // match, the first in list order wins.
            return DailyBonusList.Where((x) => { return x.GroupId == 1 && x.Day == 1; }).FirstOrDefault();
        }

        public int GetDecorationCountByThemeId(int themeId)
        {
            // Counts are cached per theme on first request and are not recomputed here, so they
            // reflect DecorationDictionary as it was at that first call.
            if (!DecorationThemeItemCountDictionary.ContainsKey(themeId))
                DecorationThemeItemCountDictionary[themeId] = DecorationDictionary.Values.Where(x => x.ThemeId == themeId).Count();

            return DecorationThemeItemCountDictionary[themeId];
        }

        public int GetOwnedDecorationTheme(int themeId)
        {
            // Counts owned rows whose catalog entry has this theme; rows with no linked Decoration
            // are skipped rather than dereferenced.
            return UserDecorationList.Where((x) => { return x.Decoration != null && x.Decoration.ThemeId == themeId && x.Owned; }).Count();
        }

        public Decoration GetDecoration(int decorationId)
        {
            if (DecorationDictionary.ContainsKey(decorationId))
                return DecorationDictionary[decorationId];

            return null;
        }

        public long GetDecorationDiscountPrice(Decoration decoration)
        {
            // Only trader 0 is consulted; with no such trader the full price applies. Discount is
            // a multiplier and the cast truncates, e.g. 999 * 0.8 = 799.2 becomes 799.
            UserDecorationTrader udt = GetUserDecorationTrader(0);
            if (udt == null)
                return decoration.CurrencyAmount;

            return (long)(decoration.CurrencyAmount * udt.Discount);
        }

        public void BuyDecoration(Decoration decoration, bool fromDecorationTrader = false)
        {
            // Currency is spent before ownership changes; the trader flag only changes the amount
            // charged.
            if (fromDecorationTrader)
                SpendCurrency(decoration.CurrencyType, GetDecorationDiscountPrice(decoration));
            else
                SpendCurrency(decoration.CurrencyType, decoration.CurrencyAmount);

            // Stats record the catalog CurrencyAmount rather than the discounted amount, and
            // currency types other than Coin and Gem record nothing.
            if (decoration.CurrencyType == "Coin")
                UpdateStatsAction("DecorationCoinSpent", decoration.CurrencyAmount);
            else if (decoration.CurrencyType == "Gem")
                UpdateStatsAction("DecorationGemSpent", decoration.CurrencyAmount);
            // The row is null when InitAddAllUserDecoration has not created it; GainDecortaion
            // then does nothing and AssignUserDecoration empties the slot.
            UserDecoration userDecoration = GetUserDecoration(decoration.DecorationId);

            GainDecortaion(userDecoration);

            // The slot comes from the current world map, because the default worldMapId 0 is
            // mapped to GetCurrentWorldMapId.
            UserDecorationType userDecorationType = GetUserDecorationType(decoration.DecorationType);

            // Buying equips the decoration at once, replacing whatever the slot held and moving
            // the skill bonus over.
            AssignUserDecoration(userDecoration, userDecorationType);

            // If a trader is offering the decoration just bought, only the first such trader is
            // sent the leave transition.
            foreach (var dt in UserDecorationTraderDictionary)
            {
                if (userDecoration != null && dt.Value.DecorationId == userDecoration.DecorationId)
                {
                    UpdateDecorationTraderAction("LeaveTransition", dt.Value.UserDecorationTraderId);
                    break;
                }
            }

            PushNews("BuyDecoration", true, 0, 0, 0, decoration.DecorationId);
            UpdateAchievementAmount("CollectDecoration", 1);

            // Each listed ThemeId maps to a fixed achievement name and passes the ThemeId itself
            // as the amount; themes not listed, such as 5, update no theme achievement.
            switch (decoration.ThemeId)
            {
                case 2:
                    UpdateAchievementAmount("CollectTheme01", decoration.ThemeId);
                    break;
                case 3:
                    UpdateAchievementAmount("CollectTheme02", decoration.ThemeId);
                    break;
                case 4:
                    UpdateAchievementAmount("CollectTheme03", decoration.ThemeId);
                    break;
                case 1:
                    UpdateAchievementAmount("CollectTheme04", decoration.ThemeId);
                    break;
                case 6:
                    UpdateAchievementAmount("CollectTheme06", decoration.ThemeId);
                    break;
            }
        }

        /// <summary>
        /// Only an unowned row is flipped to owned, saved and counted for the HaveDecoration task;
        /// null or already-owned rows are left alone, so the task is not fulfilled twice.
        /// </summary>
        private void GainDecortaion(UserDecoration ud)
        {
            if (ud != null && !ud.Owned)
            {
                ud.Owned = true;
                UserDecorationDao.Save(ud);
                TaskFullfill(TaskId.HaveDecoration, ud.DecorationId);
            }
        }

        /// <summary>
        /// Returns true only for a duplicate, which pays TokenGachaDuplicateGem gems instead; an
        /// unknown id returns false and grants nothing, the same result as a fresh gain.
        /// </summary>
        public bool GainDecorationById(int decorationId)
        {
            bool isAlreadyOwned = false;
            UserDecoration ud = GetUserDecoration(decorationId);
            if (ud != null)
            {
                if (ud.Owned == false)
                {
                    GainDecortaion(ud);
                }
                else
                {
                    isAlreadyOwned = true;
                    EarnGem(GeneralConfig.TokenGachaDuplicateGem);
                }
            }
            return isAlreadyOwned;
        }

        public string GetDecorationDescription(Decoration d)
        {
            if (d != null)
            {
                // A skill description takes precedence over an earning description; the absolute
                // value is shown, so an amount of -15 displays as 15.
                if (d.SkillId > 0)
                    return GetTranslatedNewMessage("SkillDescription" + d.SkillId).Replace("[AMOUNT]", Mathf.Abs(d.SkillAmount).ToString()); ;

                if (!string.IsNullOrEmpty(d.EarnCurrencyType))
                {
                    string description = null;
                    // An unrecognised currency type leaves description null and falls through to
                    // the empty string.
                    if (d.EarnCurrencyType == "Coin")
                        description = GetTranslatedNewMessage("DecorationDescriptionCoin");
                    else if (d.EarnCurrencyType == "Gem")
                        description = GetTranslatedNewMessage("DecorationDescriptionGem");
                    else if (d.EarnCurrencyType == "Learning")
                        description = GetTranslatedNewMessage("DecorationDescriptionLearning");
                    else if (d.EarnCurrencyType == "Token")
                        description = GetTranslatedNewMessage("DecorationDescriptionToken");

                    if (description != null)
                    {
                        // Both placeholders are substituted, so a translation may use either or
                        // both; the amount is shortened and the cooldown formatted as a time.
                        description = description.Replace("[AMOUNT]", Converters.ShortenNumberText(d.EarnCurrencyAmount));
                        return description.Replace("[DURATION]", Converters.UnitTimerText(d.EarnCooldownTime));
                    }
                }
            }

            // Null decorations, and those with neither a skill nor earnings, describe as empty.
            return string.Empty;
        }

        public void InitAddAllUserDecoration()
        {
            // Creates a user row for each catalog decoration that has none, so later
            // GetUserDecoration lookups find one; existing rows are kept, which makes the call
            // repeatable.
            foreach (var i in DecorationDictionary)
            {
                Decoration d = i.Value;
                if (!UserDecorationList.Any((x) => { return x.DecorationId == d.DecorationId; }))
                {
                    // Starting ownership goes only to default decorations of world map 0 or 1.
                    UserDecoration ud = new UserDecoration
                    {
                        DecorationId = d.DecorationId,
                        Owned = d.Default && (d.WorldMapId == 0 || d.WorldMapId == 1)
                    };

                    // Each new row is persisted before it joins the in-memory list, and its
                    // Decoration link is then taken from the catalog.
                    UserDecorationDao.Create(ud);
                    UserDecorationList.Add(ud);
                    ud.Decoration = GetDecoration(ud.DecorationId);
                }
            }
        }

        public UserDecoration GetUserDecoration(int decorationId)
        {
            // Linear scan of the list; returns null when no row exists.
            return UserDecorationList.Where((x) => { return x.DecorationId == decorationId; }).FirstOrDefault();
        }

        public List<UserDecorationType> GetUserDecorationTypeList(int worldMapId = 0)
        {
            // 0 stands for the current world map, so map 0 itself cannot be requested.
            if (worldMapId == 0)
                worldMapId = GetCurrentWorldMapId();

            // An unknown map gets a new empty list stored in the dictionary, so items later added
            // to the returned list stay there.
            if (!UserDecorationTypeDictionary.ContainsKey(worldMapId))
                UserDecorationTypeDictionary[worldMapId] = new List<UserDecorationType>();

            return UserDecorationTypeDictionary[worldMapId];            
        }

        public UserDecorationType GetUserDecorationType(string decorationType, int worldMapId = 0)
        {
            // Returns the first slot of the given type or null, and may store an empty list for
            // the map as a side effect.
            return GetUserDecorationTypeList(worldMapId).Where((x) => { return x.DecorationType == decorationType; }).FirstOrDefault();
        }

        public void InitUserDecorationType()
        {            
            // Only owned world maps get slots; each one is given a slot for every entry of
            // DecorationType.DecorationTypeArr.
            foreach (var k in UserWorldMapDictionary)
            {
                int worldMapId = k.Key;
                if (!k.Value.IsOwned)
                    continue;

                if (!UserDecorationTypeDictionary.ContainsKey(worldMapId))
                    UserDecorationTypeDictionary[worldMapId] = new List<UserDecorationType>();

                // The catalog is copied once per map so both default searches below run over the
                // same list.
                List<Decoration> allDecorations = DecorationDictionary.Values.ToList();

                foreach (string decorationType in DecorationType.DecorationTypeArr)
                {
                    UserDecorationType userDecorationType = GetUserDecorationType(decorationType, worldMapId);
                    if (userDecorationType == null)
                    {
                        // A default for this map wins, then a general default with WorldMapId 0,
                        // otherwise the slot starts empty with DecorationId 0.
                        Decoration defaultDecoration = allDecorations.Where(x => x.DecorationType == decorationType && x.Default && x.WorldMapId == worldMapId).FirstOrDefault();

                        //If there is no matching world map id default decoration, then use general default decoration
                        if (defaultDecoration == null)
                            defaultDecoration = allDecorations.Where(x => x.DecorationType == decorationType && x.Default && x.WorldMapId == 0).FirstOrDefault();

                        int decorationId = defaultDecoration == null ? 0 : defaultDecoration.DecorationId;

                        userDecorationType = new UserDecorationType
                        {
                            DecorationId = decorationId,
                            DecorationType = decorationType,
                            WorldMapId = worldMapId
                        };

                        // New slots are persisted and added to the list GetUserDecorationType
                        // searches, so a rerun finds them instead of creating more.
                        UserDecorationTypeDao.Create(userDecorationType);
                        UserDecorationTypeDictionary[worldMapId].Add(userDecorationType);
                    }

                    // Existing slots also have their Decoration link rebuilt from the catalog
                    // here.
                    userDecorationType.Decoration = GetDecoration(userDecorationType.DecorationId);
                    //Edge case fix decoration row deleted
                    if (userDecorationType.Decoration == null && userDecorationType.DecorationId > 0)
                    {
                        // A slot pointing at an id missing from the catalog is reset to empty and
                        // saved.
                        userDecorationType.DecorationId = 0;
                        UserDecorationTypeDao.Save(userDecorationType);
                    }

                    // An empty slot can always be removed; otherwise the decoration's own
                    // CanRemove decides.
                    userDecorationType.CanRemove = userDecorationType.Decoration == null || userDecorationType.Decoration.CanRemove;
                }
            }

            // Skills are rebuilt only after every slot has been linked.
            InitDecorationSkill();
        }

        private void InitDecorationSkill()
        {
            // The dictionary is cleared first so the rebuild does not double count, and only slots
            // of the current world map contribute.
            List<UserDecorationType> userDecorationTypeList = GetUserDecorationTypeList();
            DecorateSkillIdDictionary.Clear();
            for (int i = 0; i < userDecorationTypeList.Count; i++)
            {
                if (userDecorationTypeList[i].Decoration != null && userDecorationTypeList[i].WorldMapId == GetCurrentWorldMapId())
                    SignSkill(userDecorationTypeList[i].Decoration);
            }
        }

        public void AssignUserDecoration(UserDecoration userDecoration, UserDecorationType userDecorationType)
        {
            // The swap runs under _traderInvestmentLock, so it does not interleave with other code
            // holding that lock.
            lock (_traderInvestmentLock)
            {

                if (userDecorationType.Decoration != null)
                {
                    // The old decoration's skill is removed before the new one is added, so the
                    // same slot never counts both.
                    ResignSkill(userDecorationType.Decoration);

                    // Skill 402 also calls UpdateCurrentEarnCoin, both when it is removed and when
                    // it is added.
                    if (userDecorationType.Decoration.SkillId == 402)
                        UpdateCurrentEarnCoin();
                }

                if (userDecoration != null)
                {
                    // userDecoration.Decoration must be set, because the EarnCurrencyAmount read
                    // below dereferences it.
                    userDecorationType.Decoration = userDecoration.Decoration;
                    userDecorationType.DecorationId = userDecoration.DecorationId;

                    // An earning decoration restarts its cooldown at the full EarnCooldownTime
                    // whenever it is assigned.
                    if (userDecorationType.Decoration.EarnCurrencyAmount > 0)
                        userDecorationType.EarnCurrencyRemainTime = userDecorationType.Decoration.EarnCooldownTime;

                    SignSkill(userDecoration.Decoration);

                    if (userDecorationType.Decoration.SkillId == 402)
                        UpdateCurrentEarnCoin();
                }
                else
                {
                    // Passing null empties the slot; the old skill was already removed above.
                    userDecorationType.Decoration = null;
                    userDecorationType.DecorationId = 0;
                }

                // The slot is saved in both branches.
                UserDecorationTypeDao.Save(userDecorationType);
            }
        }

        private void SignSkill(Decoration d)
        {
            // Amounts from every equipped decoration with the same skill id add up in one
            // SkillData, created on first use, and each amount carries its SkillRank.
            if (d != null && d.SkillId > 0)
            {
                if (!DecorateSkillIdDictionary.ContainsKey(d.SkillId))
                    DecorateSkillIdDictionary[d.SkillId] = new SkillData();

                DecorateSkillIdDictionary[d.SkillId].AddAmount(d.SkillAmount, d.SkillRank);

            }
        }

        private void ResignSkill(Decoration d)
        {
            // Nothing is reduced when the skill has no entry or its Count is already zero.
            if (d != null && d.SkillId > 0 && DecorateSkillIdDictionary.ContainsKey(d.SkillId) && DecorateSkillIdDictionary.ContainsKey(d.SkillId) && DecorateSkillIdDictionary[d.SkillId].Count > 0)
            {
                DecorateSkillIdDictionary[d.SkillId].ReduceAmount(d.SkillAmount, d.SkillRank);
            }
        }

        public bool HasDecorationSkill(int skillId)
        {
            // Entries stay in the dictionary after their amounts are reduced, so Count rather than
            // presence decides.
            return DecorateSkillIdDictionary.ContainsKey(skillId) && DecorateSkillIdDictionary[skillId].Count > 0;
        }

        public float GetDecorationSkillAmount(int skillId, int rank = 0)
        {
            // The stored amount is divided by 100, e.g. 25 returns 0.25; a skill with no entry
            // returns 0.
            if (HasDecorationSkill(skillId))
                return DecorateSkillIdDictionary[skillId].GetAmount(rank) / 100f;

            return 0;
        }

        public void CheckAndClaimEasterEgg(string playerName, System.Action<Trader> claimSuccessCallback)
        {
            // The name is lower-cased and trimmed before comparing, so EasterEggNameList entries
            // only match if stored that way; a name listed twice matches nothing, since exactly
            // one match is required.
            string candidate = playerName.ToLower().Trim();
            if (EasterEggNameList.Count(x => x == candidate) == 1)
            {
                UserTrader ut = null;
                // Only EasterEggKingArthur maps to a reward; other listed names match but grant
                // nothing.
                if (candidate == EasterEggKingArthur)
                    ut = GetUserTraderByTraderId(KingArthurRewardTraderId);

                // An owned trader or a missing row skips both the grant and the callback, so the
                // reward is given at most once.
                if (ut != null && !ut.IsOwned)
                {
                    GainTraderById(ut.TraderId);
                    if (claimSuccessCallback != null)
                        claimSuccessCallback(ut.Trader);
                }
            }
        }

        public bool IsEasterEggTrader(int traderId)
        {
            return traderId == KingArthurRewardTraderId;
        }

        public string GetEasterEggTraderLockText(int traderId)
        {
            // Returns null for any trader other than the easter-egg reward.
            if (traderId == KingArthurRewardTraderId)
                return GetTranslatedNewMessage("UI_EaterEgg_KingArthur");

            return null;
        }

        public bool IsEventItem(string type, int itemId)
        {
            // An unknown item type returns false.
            return AllEventItemId.ContainsKey(type) && AllEventItemId[type].Contains(itemId);
        }

        public EventData GetEventData(int eventId)
        {
            if (EventDataDictionary.ContainsKey(eventId))
                return EventDataDictionary[eventId];

            return null;
        }

        private string GetDupEventGachaKey(int eventId)
        {
            // One PlayerPrefs key per event, so the duplicate counters outlive the session and are
            // kept apart per event.
            return string.Format("dup_event_gacha_{0}", eventId);
        }

        private void AddDupEventGacha(int eventId)
        {
            string key = GetDupEventGachaKey(eventId);
            // The first duplicate seeds the counter with Random.Range(EventGachaUniqueMin,
            // EventGachaUniqueMax), whose int form excludes the max, and every duplicate then
            // decrements it; seeded with 3, the third duplicate in a row reaches 0.
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, UnityEngine.Random.Range(GeneralConfig.EventGachaUniqueMin, GeneralConfig.EventGachaUniqueMax));
            }
            int curCount = PlayerPrefs.GetInt(key);
            // The counter stops at 0.
            if (curCount > 0)
            {
                curCount -= 1;
                PlayerPrefs.SetInt(key, curCount);
                PlayerPrefs.Save();
            }
        }

        private void ResetDupEventGacha(int eventId)
        {
            string key = GetDupEventGachaKey(eventId);
            // Deleting the key means the next duplicate seeds a fresh random allowance.
            if (PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.DeleteKey(key);
                PlayerPrefs.Save();
            }
        }

        private bool IsMeetDupLimit(int eventId)
        {
            string key = GetDupEventGachaKey(eventId);

            // No key means no run of duplicates, so the limit is not met.
            if (!PlayerPrefs.HasKey(key))
                return false;

            int curCount = PlayerPrefs.GetInt(key);

            return curCount <= 0;
        }

        public void MakeEventGachaList(EventData currentEventData)
        {
            // Returns early when InitedRandomList is set, so the candidate list is not rebuilt on
            // every draw.
            if (currentEventData.InitedRandomList)
                return;

            float totalChance = 0;
            List<EventGacha> canGachaList = new List<EventGacha>();
            for (int i = 0; i < currentEventData.EventGachaList.Count; i++)
            {
                EventGacha egc = currentEventData.EventGachaList[i];

                // Bonus items never enter the draw pool; GetBonusItem grants them separately.
                if (egc.ItemRareType == "Bonus")
                    continue;

                if (egc.ItemType == "PlayerCustom")
                {
                    // Player-custom items that do not fit the player's gender are left out of the
                    // pool.
                    UserPlayerCustom upc = GetUserPlayerCustom(egc.ItemId);
                    if ((UserPlayer.IsMale() && !upc.PlayerCustom.ForMale()) || (!UserPlayer.IsMale() && !upc.PlayerCustom.ForFemale()))
                        continue;
                }
                totalChance += egc.Chance;
                canGachaList.Add(egc);
            }
            // The pool and its summed Chance weights are stored on the EventData for its own
            // random draw.
            currentEventData.AssignCanGachaListAndTotalChance(canGachaList, totalChance);
        }

        private EventGacha GetEventGacha(EventData currentEventData)
        {
            MakeEventGachaList(currentEventData);

            // Once the duplicate allowance is used up, the draw is limited to items the player
            // does not own yet; otherwise the EventData's ordinary draw is used.
            if (IsMeetDupLimit(currentEventData.EventId))
            {
                List<EventGacha> randomGachaList = new List<EventGacha>();
                float totalChance = 0;
                for (int i = 0; i < currentEventData.CanGachaList.Count; i++)
                {
                    EventGacha egc = currentEventData.CanGachaList[i];
                    if (egc.ItemRareType == "Bonus")
                        continue;
                    
                    if (egc.ItemType == "Decoration")
                    {
                        UserDecoration ud = GetUserDecoration(egc.ItemId);
                        if (ud == null || ud.Owned)
                            continue;
                    }
                    else if (egc.ItemType == "Trader")
                    {
                        UserTrader ut = GetUserTraderByTraderId(egc.ItemId);
                        if (ut == null || ut.IsOwned)
                            continue;
                    }
                    else if (egc.ItemType == "PlayerCustom")
                    {
                        UserPlayerCustom upc = GetUserPlayerCustom(egc.ItemId);
                        if (upc == null || upc.IsOwned() || (UserPlayer.IsMale() && !upc.PlayerCustom.ForMale()) || (!UserPlayer.IsMale() && !upc.PlayerCustom.ForFemale()))
                            continue;
                    }

                    totalChance += egc.Chance;
                    randomGachaList.Add(egc);
                }

                // When every candidate is owned there is nothing new to favour, so the ordinary
                // draw is used.
                if (randomGachaList.Count == 0)
                    return currentEventData.GetRandomEventGacha();

                // Weighted roulette: roll in [0, total] and walk the list subtracting weights.
                // With chances 10, 30, 60 and roll 35, 35 > 10 leaves 25, and 25 <= 30 returns the
                // second item.
                totalChance = UnityEngine.Random.Range(0f, totalChance);
                for (int j = 0; j < randomGachaList.Count; j++)
                {
                    if (totalChance <= randomGachaList[j].Chance)
                    {
                        return randomGachaList[j];
                    }
                    totalChance -= randomGachaList[j].Chance;
                }
                // If the walk ends without a hit, an item is picked uniformly.
                return randomGachaList[UnityEngine.Random.Range(0, randomGachaList.Count)];
            }
            else
                return currentEventData.GetRandomEventGacha();
        }

        public EventGacha EventDoGacha(EventData currentEventData, out bool isAlreadyOwned, bool cost = true)
        {
            // Tokens are paid before the draw; cost false gives a free draw.
            if (cost)
                SpendToken(GeneralConfig.EventStartGachaRequirement);

            EventGacha egc = GetEventGacha(currentEventData);

            // Item types other than the three handled count as not owned and grant nothing.
            isAlreadyOwned = false;

            if (egc.ItemType == "Trader")
            {
                isAlreadyOwned = GainTraderById(egc.ItemId);
            }
            else if (egc.ItemType == "Decoration")
            {
                // For decorations a duplicate pays TokenGachaDuplicateGem gems instead of the
                // item.
                isAlreadyOwned = GainDecorationById(egc.ItemId);
            }
            else if (egc.ItemType == "PlayerCustom")
            {
                isAlreadyOwned = GainPlayerCustomById(egc.ItemId);
            }

            // A duplicate uses up allowance and a new item deletes the counter, so the
            // unowned-only draw starts only after a run of duplicates with no new item between
            // them.
            if (isAlreadyOwned)
                AddDupEventGacha(currentEventData.EventId);
            else
                ResetDupEventGacha(currentEventData.EventId);

            return egc;
        }

        public bool CanGetBonusItem(EventData currentEventData)
        {
            MakeEventGachaList(currentEventData);

            // True when every pool item is owned, and also for an empty pool; bonus and
            // gender-excluded items are not in the pool and do not count.
            bool collectedAll = true;
            for (int i = 0; i < currentEventData.CanGachaList.Count; i++)
            {
                EventGacha egc = currentEventData.CanGachaList[i];

                if (!IsOwnedGachaItem(egc))
                {
                    collectedAll = false;
                    break;
                }
            }

            return collectedAll;
        }

        public void GetBonusItem(EventData currentEventData)
        {
            // No eligibility check is made here; the grant paths match EventDoGacha and the
            // duplicate result is discarded.
            EventGacha egc = currentEventData.BonusItem;

            if (egc.ItemType == "Trader")
            {
                GainTraderById(egc.ItemId);
            }
            else if (egc.ItemType == "Decoration")
            {
                GainDecorationById(egc.ItemId);
            }
            else if (egc.ItemType == "PlayerCustom")
            {
                GainPlayerCustomById(egc.ItemId);
            }
        }

        public bool IsOwnedGachaItem(EventGacha egc)
        {
            // Unknown item types count as not owned.
            if (egc.ItemType == "Trader")
            {
                UserTrader ut = GetUserTraderByTraderId(egc.ItemId);
                return (ut != null && ut.IsOwned);
            }
            else if (egc.ItemType == "Decoration")
            {
                UserDecoration ud = GetUserDecoration(egc.ItemId);
                return (ud != null && ud.Owned);
            }
            else if (egc.ItemType == "PlayerCustom")
            {
                UserPlayerCustom upc = GetUserPlayerCustom(egc.ItemId);
                return (upc != null && upc.IsOwned());
            }

            return false;
        }

        public int GetOwnedEventGachaCount(int eventId)
        {
            // -1 marks an unknown event or a null list. The full list is counted, including bonus
            // and opposite-gender items, unlike the draw pool.
            if (EventDataDictionary.ContainsKey(eventId))
            {
                List<EventGacha> list = EventDataDictionary[eventId].EventGachaList;
                if (list != null)
                {
                    return list.Count(x => IsOwnedGachaItem(x));
                }
            }
            return -1;
        }

        public int GetEventGachaCountByEventId(int eventId)
        {

            // Totals per event are computed once and cached in _eventGachaItemCount, and are not
            // refreshed here.
            if (_eventGachaItemCount == null)
            {
                _eventGachaItemCount = new Dictionary<int, int>();
            }

            if (!_eventGachaItemCount.ContainsKey(eventId))
            {
                if (EventDataDictionary.ContainsKey(eventId))
                {
                    int count = 0;
                    List<EventGacha> list = EventDataDictionary[eventId].EventGachaList;
                    if (list == null)
                    {
                        // A null list returns -1 without caching, so it is checked again on the
                        // next call.
                        return -1;
                    }

                    foreach (var gachaItem in list)
                    {
                        switch (gachaItem.ItemType)
                        {
                            case "PlayerCustom":
                                PlayerCustom pcm = GetPlayerCustom(gachaItem.ItemId);
                                if (pcm != null)
                                {
                                    // A player-custom item counts only if it exists and its gender
                                    // equals PlayerGender; every other type counts.
                                    if (pcm.Gender == PlayerGender)
                                    {
                                        ++count;
                                    }
                                }
                                break;
                            default:
                                ++count;
                                break;
                        }
                    }
                    _eventGachaItemCount[eventId] = count;
                }
            }

            return _eventGachaItemCount[eventId];
        }

        public long GenerateNextIndextPoint(long currentValue, UserIndexChart userIndexChart)
        {
            // The current value must be a price the current pattern defines, because First throws
            // otherwise; the row for that price supplies the odds for the next step.
            IndexChartPattern currentIndexPattern = IndexChartPatternDict[userIndexChart.CurrentPattern].Where((x) =>
            {
                return x.IndexPrice == currentValue;
            }).First();

            // When the pattern's run is used up, a different pattern is picked at random by
            // ordering on Random.value; from a Stable row the new one may not be Stable. The run
            // length comes from the new pattern's row at this price.
            if (userIndexChart.RemainPatternCount <= 0)
            {
                bool isStableTrend = currentIndexPattern.PatternType == "Stable";
                userIndexChart.CurrentPattern = IndexChartPatternDict.Keys.Where((x) => { return x != userIndexChart.CurrentPattern && (!isStableTrend || IndexChartPatternToTypeDict[x] != "Stable"); }).OrderBy((x) => { return UnityEngine.Random.value; }).First();

                currentIndexPattern = IndexChartPatternDict[userIndexChart.CurrentPattern].Where((x) => { return x.IndexPrice == currentValue; }).First();
                userIndexChart.RemainPatternCount = currentIndexPattern.PatternCount;
            }

            // Flat step: with probability PriceFlatChance the value stays, still using up one step
            // of the run.
            if (UnityEngine.Random.Range(0.0f, 1.0f) <= currentIndexPattern.PriceFlatChance)
            {
                userIndexChart.RemainPatternCount--;
                return ClampIndexValue(currentValue);
            }

            // Otherwise it rises with PriceRiseChance and moves by ChangePriceUnit times
            // 1..MaxUnitChange, the +1 because int Range excludes the top; unit 100, max 3 and a
            // rise turn 1200 into 1300, 1400 or 1500 before clamping.
            bool priceRise = UnityEngine.Random.Range(0.0f, 1.0f) <= currentIndexPattern.PriceRiseChance;
            long changedUnit = currentIndexPattern.ChangePriceUnit * UnityEngine.Random.Range(1, currentIndexPattern.MaxUnitChange + 1);

            userIndexChart.RemainPatternCount--;

            long value = currentValue + (priceRise ? changedUnit : -changedUnit);

            return ClampIndexValue(value);
        }

        private long ClampIndexValue(long currentValue)
        {
            // Keeps chart values inside IndexChartMin..IndexChartMax.
            if (currentValue > IndexChartMax)
                return IndexChartMax;
            if (currentValue < IndexChartMin)
                return IndexChartMin;

            return currentValue;
        }

        public UserIndexChart GetUserIndexChart(int worldMapId = 0)
        {
            // 0 stands for the current map. A missing chart is generated with refreshCount 0 and
            // no save, then persisted by Create and given recommendations.
            if (worldMapId == 0)
                worldMapId = GetCurrentWorldMapId();

            if (!UserIndexChartDict.ContainsKey(worldMapId))
            {
                UserIndexChart usic = new UserIndexChart();
                usic.WorldMapId = worldMapId != 0 ? worldMapId : GetCurrentWorldMapId();

                UpdateUserIndexChart(usic, 0, false);

                UserIndexChartDao.Create(usic);
                UserIndexChartDict.Add(worldMapId, usic);

                UpdateUserIndexRecommendations(1, usic);
            }

            return UserIndexChartDict[worldMapId];
        }

        public void UpdateUserIndexChart(UserIndexChart userIndexChart, int refreshCount = 1, bool saveNow = true)
        {
            // CurrentPattern 0 marks a chart never generated: it is seeded with the first stored
            // pattern row's price and walked for 20 points.
            if (userIndexChart.CurrentPattern == 0)
            {
                IndexChartPattern firstIndexValue;
                // The whole 20-point curve is regenerated until ChartIndexCurrent lies at least
                // 5000 inside both bounds, e.g. between 5000 and 95000 for bounds 0..100000.
                do
                {
                    firstIndexValue = IndexChartPatternDao.GetAll().First();
                    userIndexChart.CurrentPattern = firstIndexValue.PatternId;

                    // Point 0 is the seed price; each later point is a random step from the one
                    // before.
                    for (int i = 0; i < 20; i++)
                    {
                        if (i == 0)
                            userIndexChart.SetIndexPointValue(i, firstIndexValue.IndexPrice);
                        else
                        {
                            userIndexChart.SetIndexPointValue(i, GenerateNextIndextPoint(userIndexChart.GetIndexPointValue(i - 1), userIndexChart));
                        }
                    }
                } while (userIndexChart.ChartIndexCurrent > IndexChartMax - 5000 || userIndexChart.ChartIndexCurrent < IndexChartMin + 5000);
            }
            else if (IsTutorialFinished("SpookyIndexBuyHighLowButton") && !IsTutorialFinished("SpookyIndexResultReadyButton"))
            {

                // Between the two tutorial steps the outcome of the first held lot is steered
                // instead of left random.
                UserIndexCompany uic = UserIndexCompanyList.Where((x) => { return x.OwnedLots > 0; }).FirstOrDefault();

                if (uic != null)
                {

                    long lastChartValue = userIndexChart.ChartIndexCurrent;

                    // Points 10..19 are rewritten, at most refreshCount of them and no more than
                    // the lot's RemainRefreshCount, each moving in the direction the lot bet on.
                    for (int i = 1; i <= uic.RemainRefreshCount && (i <= refreshCount) && (i + 9 < 20); i++)
                    {
                        // Each steered point is stepped from the same lastChartValue, the chart's
                        // current index, not from the previous steered point.
                        IndexChartPattern indexChartPattern = IndexChartPatternDict[userIndexChart.CurrentPattern].Where(x => x.IndexPrice == lastChartValue).First();

                        bool buyHigh = uic.OwnedLotType == "High";
                        long changedUnit = indexChartPattern.ChangePriceUnit * UnityEngine.Random.Range(1, indexChartPattern.MaxUnitChange + 1);

                        long value = ClampIndexValue(lastChartValue + (buyHigh ? changedUnit : -changedUnit));

                        // On the lot's final refresh the value is forced to at least the target
                        // when betting high, or to one price unit below it when betting low;
                        // earlier refreshes are recorded on the lot.
                        if (uic.RemainRefreshCount - i == 0)
                        {
                            //The last refresh value will be the money maker
                            if (buyHigh && value < uic.CurrentIndexRecommendation.TargetIndexPrice)
                                value = uic.CurrentIndexRecommendation.TargetIndexPrice;
                            else if (!buyHigh && value >= uic.CurrentIndexRecommendation.TargetIndexPrice)
                                value = uic.CurrentIndexRecommendation.TargetIndexPrice - indexChartPattern.ChangePriceUnit;
                        }
                        else
                        {
                            uic.SetRecordedIndexPrice(i - 1, value);
                        }

                        userIndexChart.SetIndexPointValue(9 + i, value);
                    }

                    // After steering, the chart shifts left by refreshCount and new points past
                    // the end are generated, starting from NextChartIndex10.
                    lastChartValue = userIndexChart.NextChartIndex10;
                    for (int i = 0; i < 20; i++)
                    {
                        int indexPoint = i + refreshCount;
                        if (indexPoint < 20)
                            userIndexChart.SetIndexPointValue(i, userIndexChart.GetIndexPointValue(indexPoint));
                        else
                        {
                            userIndexChart.SetIndexPointValue(i, GenerateNextIndextPoint(lastChartValue, userIndexChart));
                            lastChartValue = userIndexChart.GetIndexPointValue(i);
                        }
                    }

                    // When this refresh uses up the lot's remaining refreshes, the result dialog
                    // tutorial is started.
                    if (uic.RemainRefreshCount - refreshCount <= 0)
                    {                        
                        CheckStartTutorial("SpookyIndexResultReadyDialog");
                    }
                }
                else
                {
                    // With no lot held, both result tutorial steps are finished and the chart is
                    // not shifted.
                    CheckFinishTutorial("SpookyIndexResultReadyButton");
                    CheckFinishTutorial("SpookyIndexResultDialog");
                }
            }
            else
            {
                // Normal refresh: shift the 20 points left by refreshCount and fill the freed tail
                // with random steps, each from the previous new point; with refreshCount 2, points
                // 2..19 move to 0..17 and points 18 and 19 are generated.
                long lastChartValue = userIndexChart.NextChartIndex10;
                for (int i = 0; i < 20; i++)
                {
                    int indexPoint = i + refreshCount;
                    if (indexPoint < 20)
                        userIndexChart.SetIndexPointValue(i, userIndexChart.GetIndexPointValue(indexPoint));
                    else
                    {
                        userIndexChart.SetIndexPointValue(i, GenerateNextIndextPoint(lastChartValue, userIndexChart));

                        lastChartValue = userIndexChart.GetIndexPointValue(i);
                    }
                }
            }
            // The refresh timer restarts after every branch; saveNow false leaves the save to the
            // caller, as GetUserIndexChart does before Create.
            userIndexChart.RemainRefreshTime = GeneralConfig.IndexChartRefreshInterval;

            if (saveNow)
                UserIndexChartDao.Save(userIndexChart);
        }
    }
}
