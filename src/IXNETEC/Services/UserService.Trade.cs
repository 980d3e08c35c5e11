/*
 * Runs the index-trading mini-game and the player-investment price and browsing helpers for
 * UserService. Each company's UserIndexCompany record is created on first request, cached in
 * UserIndexCompanyDict and persisted through UserIndexCompanyDao. A record cycles through states:
 * Idle holds an offer drawn from configs keyed by company and current chart price.
 * BuyIndexCompanyOffer moves it to Bought, UpdateUserIndexRecommendations settles it to CanClaim
 * once its refresh count runs out, and ClaimIndexCompanyOfferResult pays out and starts a
 * Cooldown. UpdateUserIndexRecommendationCooldowns then generates the next offer. The Calculate
 * region derives stakes, profits and skill-scaled bonuses from the record, its offer and its
 * company config.
 */
namespace IXNETEC.Services
{
	using UnityEngine;
	using System.Linq;
	using System.Collections.Generic;
	using IXNETEC.Models;
	using IXNETEC.Business;
	using Random = UnityEngine.Random;
	using IXNETEC;

	public partial class UserService
    {
        /// <summary>
        /// Builds one log line listing both chart arrays. It reads NEWS_RECORD_COUNT entries from
        /// ChartIndexPoints and from NextChartIndexPoints, so both must hold at least that many or
        /// indexing throws.
        /// </summary>
        public void PrintUserIndexChart(UserIndexChart userIndexChart)
        {
            var log = $"\nCurrent: ";
            for(int i = 0; i < NEWS_RECORD_COUNT; i++)
            {
                log += $"{userIndexChart.ChartIndexPoints[i]} ";
            }
            log += $"\nNext: ";
            for(int i = 0; i < NEWS_RECORD_COUNT; i++)
            {
                log += $"{userIndexChart.NextChartIndexPoints[i]} ";
            }
            Debug.LogError($"Updated UserIndexChart ID: {userIndexChart.CheckUniqueId}{log}");
        }

        /// <summary>
        /// Linear scan of IndexCompanyList; returns null when no company has the id.
        /// </summary>
        public IndexCompany GetIndexCompany(int indexCompanyId)
        {
            return IndexCompanyList.Where(x => x.IndexCompanyId == indexCompanyId).FirstOrDefault();
        }

        /// <summary>
        /// Returns null for an unknown config id, and GenerateNextIndexRecommendation stores that
        /// result directly in CurrentIndexRecommendation.
        /// </summary>
        public IndexRecommendationConfig GetIndexRecommendationConfig(int indexCompanyId)
        {
            if (IndexRecommendationConfigDict.ContainsKey(indexCompanyId))
                return IndexRecommendationConfigDict[indexCompanyId];
            return null;
        }

        /// <summary>
        /// On first request for a company, builds a zeroed record, persists it with Create,
        /// attaches the company config and caches it; later calls return the cached instance. The
        /// company config is dereferenced, so the id must exist in IndexCompanyList.
        /// </summary>
        public UserIndexCompany GetUserIndexCompany(int indexCompanyId)
        {
            if(!UserIndexCompanyDict.ContainsKey(indexCompanyId))
            {
                var indexCompany = GetIndexCompany(indexCompanyId);
                var userIndexCompany = new UserIndexCompany()
                    {
                        IndexCompanyId = indexCompanyId, 
                        CurrentIndexRecommendationId = 0, 
                        OwnedLots = 0, 
                        BuyPrice = 0,
                        RemainRefreshCount = 0,
                        IsUnlocked = false
                    };
                // Only companies with a zero unlock amount start unlocked and Idle; others stay
                // locked until UnlockIndexCompany runs.
                if (indexCompany.UnlockAmount == 0)
                {
                    userIndexCompany.IsUnlocked = true;
                    userIndexCompany.State = "Idle";
                }
                UserIndexCompanyDao.Create(userIndexCompany);
                userIndexCompany.IndexCompany = indexCompany;
                UserIndexCompanyDict.Add(indexCompanyId, userIndexCompany);
            }
            return UserIndexCompanyDict[indexCompanyId];
        }

        /// <summary>
        /// Candidate offers are precomputed per company and exact trading price. A missing
        /// combination logs and returns null, which GenerateNextIndexRecommendation handles as
        /// having no offers.
        /// </summary>
        List<IndexRecommendationConfig> GetIndexRecommendationList(int indexCompanyId, long indexTradingPrice)
        {
            var key = GetIndexRecommendationDictKey(indexCompanyId, indexTradingPrice);
            if (IndexPriceToRecommendationDict.ContainsKey(key))
                return IndexPriceToRecommendationDict[key];
            else
            {
                Debug.LogError($"Null Key: {key}");
                return null;
            }
        }

        /// <summary>
        /// Company 3 at price 1200 gives the key "3_1200", so the chart price must match a
        /// configured price exactly.
        /// </summary>
        string GetIndexRecommendationDictKey(int indexCompanyId, long indexTradingPrice)
        {
            return $"{indexCompanyId}_{indexTradingPrice}";
        }

        /// <summary>
        /// Advances every unlocked company by refreshCount chart refreshes. Idle companies get a
        /// fresh offer at the current chart price, and Bought companies count down and settle. The
        /// two flags tell the chart which kind of UI refresh to raise.
        /// </summary>
        public void UpdateUserIndexRecommendations(int refreshCount, UserIndexChart userIndexChart)
        {
            bool offerRefreshed = false;
            bool remainTimeUpdated = false;
            foreach(var indexCompany in IndexCompanyList)
            {
                var userIndexCompany = GetUserIndexCompany(indexCompany.IndexCompanyId);
                if (userIndexCompany.IsUnlocked)
                {
                    switch(userIndexCompany.State)
                    {
                        case "Idle":
                        {
                            // An Idle offer is regenerated on every refresh, so an unbought offer
                            // only lasts until the next one.
                            GenerateNextIndexRecommendation(userIndexCompany, userIndexChart.ChartIndexCurrent);
                            offerRefreshed = true;
                            break;
                        }
                        case "Bought":
                        {
                            // Subtracting several refreshes at once can push the count below zero,
                            // and that overshoot is used below to pick the chart point where the
                            // trade actually ended.
                            if (userIndexCompany.RemainRefreshCount > 0)
                            {
                                userIndexCompany.RemainRefreshCount -= refreshCount;
                                remainTimeUpdated = true;
                            }
                            // A ResultIndexPrice of zero marks the trade as not yet settled, so a
                            // settled record is not settled again.
                            if (userIndexCompany.RemainRefreshCount <= 0 && userIndexCompany.ResultIndexPrice == 0)
                            {
                                // With RemainRefreshCount at -3 after the subtraction, newIndex is
                                // 6. The clamp keeps the index at 0 or above when the overshoot
                                // exceeds 9.
                                var newIndex = Mathf.Max(0, 9 + userIndexCompany.RemainRefreshCount);
                                userIndexCompany.ResultIndexPrice = userIndexChart.ChartIndexPoints[newIndex];
                                userIndexCompany.RemainRefreshCount = 0;
                                userIndexCompany.State = "CanClaim";
                                // Walks backward from the chart point before the result, and from
                                // recorded slot TargetPriceRefreshCount - 2, copying points until
                                // either index drops below 0. For example, newIndex 9 with a
                                // target of 4 stores points 8, 7 and 6 into slots 2, 1 and 0.
                                // CurrentIndexRecommendation must be set here.
                                for(int i = newIndex - 1, j = userIndexCompany.CurrentIndexRecommendation.TargetPriceRefreshCount - 2; i >= 0 && j >= 0; j--, i--)
                                {
                                    userIndexCompany.SetRecordedIndexPrice(j, userIndexChart.ChartIndexPoints[i]);
                                }
                                UserIndexCompanyDao.Save(userIndexCompany);
                                offerRefreshed = true;
                            }
                            break;
                        }
                    }
                }
            }

            // The remaining-time trigger is raised only when no full offer refresh was raised, so
            // the two triggers are never both set by this call.
            if (offerRefreshed)
                userIndexChart.TriggerRefreshOffer = true;
            if (remainTimeUpdated && !offerRefreshed)
                userIndexChart.TriggerRefreshOfferRemainTime = true;
        }

        /// <summary>
        /// Counts Cooldown records down by elapsed game time. Once the time reaches zero or less, a
        /// new Idle offer is generated and the chart is told to refresh. Between those points, the
        /// record is saved only when the remaining time is a multiple of NEWS_RECORD_COUNT, which
        /// thins out writes.
        /// </summary>
        public void UpdateUserIndexRecommendationCooldowns(int elapsedOfflineGameTime, UserIndexChart userIndexChart)
        {
            foreach(var indexCompany in IndexCompanyList)
            {
                var userIndexCompany = GetUserIndexCompany(indexCompany.IndexCompanyId);
                if (userIndexCompany.State == "Cooldown")
                {
                    if (userIndexCompany.CooldownRemainTime > 0)
                        userIndexCompany.CooldownRemainTime -= elapsedOfflineGameTime;

                    // A record that entered this method already at zero or below skips the
                    // subtraction and goes straight to a new offer.
                    if (userIndexCompany.CooldownRemainTime <= 0)
                    {
                        GenerateNextIndexRecommendation(userIndexCompany, userIndexChart.ChartIndexCurrent);
                        userIndexChart.TriggerRefreshOffer = true;
                    }
                    else if(userIndexCompany.CooldownRemainTime % NEWS_RECORD_COUNT == 0)
                    {
                        UserIndexCompanyDao.Save(userIndexCompany);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a weighted-random offer from the candidates for the given price and resets the
        /// record to Idle with no lots, no stake and no result. When there are no candidates, the
        /// record is reset the same way, but its offer id, remaining count and cooldown are zeroed
        /// and its offer is cleared.
        /// </summary>
        void GenerateNextIndexRecommendation(UserIndexCompany userIndexCompany, long indexTradingPrice)
        {
            var candidates = GetIndexRecommendationList(userIndexCompany.IndexCompanyId, indexTradingPrice);
            if(candidates == null || candidates.Count == 0)
            {
                userIndexCompany.CurrentIndexRecommendationId = 0;
                userIndexCompany.RemainRefreshCount = 0;
                userIndexCompany.OwnedLots = 0;
                userIndexCompany.BuyPrice = 0;
                userIndexCompany.IsClaimed = false;
                userIndexCompany.ResultIndexPrice = default(long);
                userIndexCompany.State = "Idle";
                userIndexCompany.CooldownRemainTime = 0;
                UserIndexCompanyDao.Save(userIndexCompany);
                userIndexCompany.CurrentIndexRecommendation = null;
                Debug.LogError($"{userIndexCompany.IndexCompany.CompanyName} has no offers for IndexPrice: {indexTradingPrice}(candidates == null ? {candidates == null}");
                return;
            }
            // Roulette selection works like this: with weights 10, 30 and 60 the total is 100, and
            // a roll of 35 passes 10 and stops at 40, so the second candidate wins.
            var totalAppearChance = candidates.Sum(x => x.AppearChance);
            float randomRange = Random.Range(0, totalAppearChance);
            float accumulateChance = default(float);
            IndexRecommendationConfig newIndexRecommendation = null;
            foreach(var candidate in candidates)
            {
                accumulateChance += candidate.AppearChance;
                if (randomRange <= accumulateChance)
                {
                    newIndexRecommendation = candidate;
                    break;
                }
            }
            // When the loop selects nothing, the fallback shuffles the candidates by Random.value
            // and takes the first one.
            if (newIndexRecommendation == null)
                newIndexRecommendation = candidates.OrderBy(x => Random.value).First();
            
            userIndexCompany.CurrentIndexRecommendationId = newIndexRecommendation.IndexRecommendationConfigId;
            // Starting the count at the full target is what lets CanBuyLot accept extra lots until
            // the first refresh ticks it down.
            userIndexCompany.RemainRefreshCount = newIndexRecommendation.TargetPriceRefreshCount;
            userIndexCompany.OwnedLots = 0;
            userIndexCompany.BuyPrice = 0;
            userIndexCompany.IsClaimed = false;
            userIndexCompany.ResultIndexPrice = default(long);
            userIndexCompany.State = "Idle";
            UserIndexCompanyDao.Save(userIndexCompany);
            // The offer object is resolved by id from IndexRecommendationConfigDict, so it is null
            // if that id has no config.
            userIndexCompany.CurrentIndexRecommendation = GetIndexRecommendationConfig(userIndexCompany.CurrentIndexRecommendationId);
        }

        /// <summary>
        /// Unlocks the company, records task progress, and then generates an offer, which also sets
        /// the state to Idle. If world 0 has no chart, the offer is skipped.
        /// </summary>
        public void UnlockIndexCompany(UserIndexCompany userIndexCompany)
        {
            userIndexCompany.IsUnlocked = true;
            UserIndexCompanyDao.Save(userIndexCompany);

            TaskFullfill(TaskId.UnlockIndexCompany, userIndexCompany.IndexCompanyId, 1);

            var userIndexChart = GetUserIndexChart(0); // default world index chart
            if (userIndexChart != null)
                GenerateNextIndexRecommendation(userIndexCompany, userIndexChart.ChartIndexCurrent);
        }

        /// <summary>
        /// Lots and buy price accumulate across repeated buys, while the lot type is overwritten.
        /// CanBuyLot only permits repeat buys of the same type. The record joins
        /// InvestedIndexCompanyList at most once.
        /// </summary>
        public void BuyIndexCompanyOffer(UserIndexCompany userIndexCompany, string lotType, int amount, long buyPrice)
        {
            userIndexCompany.OwnedLotType = lotType;
            userIndexCompany.OwnedLots += amount;
            userIndexCompany.State = "Bought";
            userIndexCompany.BuyPrice += buyPrice;
            UserIndexCompanyDao.Save(userIndexCompany);

            if (!InvestedIndexCompanyList.Contains(userIndexCompany))
                InvestedIndexCompanyList.Add(userIndexCompany);
        }

        /// <summary>
        /// On a win, pays back stake plus profit in coins, pays any non-coin bonus separately, and
        /// counts the success. Win or lose, it clears the position and enters a cooldown shortened
        /// by the company's upgrade skill. For example, a cooldown of 600 with a reduction of 200
        /// gives 400, and a reduction of 700 is clamped to 1.
        /// </summary>
        public void ClaimIndexCompanyOfferResult(UserIndexCompany userIndexCompany)
        {
            if(userIndexCompany.IsWin)
            {
                var totalClaimCoin = GetTotalClaimCoin(userIndexCompany);
                EarnCoin(totalClaimCoin,false);
                if (userIndexCompany.CurrentIndexRecommendation.BonusCurrencyType != CurrencyType.Coin.ToString())
                {
                    // The non-coin bonus paid is the skill-scaled bonus value itself, truncated
                    // through int. The coin bonus in GetCoinBonusAmount instead multiplies it by
                    // the invested amount. A positive WinBonus takes precedence over the lot-type
                    // bonus.
                    long bonus = 
                        (int)(userIndexCompany.CurrentIndexRecommendation.WinBonus > 0 
                            ? GetWinBonus(userIndexCompany)
                            : (userIndexCompany.OwnedLotType == IndexCompanyOwnedLotType.High.ToString()
                                ? GetHighBonus(userIndexCompany)
                                : GetLowBonus(userIndexCompany)));
                    EarnCurrency(userIndexCompany.CurrentIndexRecommendation.BonusCurrencyType, bonus);
                }

                CountIndexTradeSuccess();
                TaskFullfill(TaskId.ProfitIndexTrading, userIndexCompany.IndexCompanyId, 1);
            }
            
            userIndexCompany.BuyPrice = 0;
            userIndexCompany.OwnedLots = 0;
            userIndexCompany.IsClaimed = true;
            userIndexCompany.OwnedLotType = null;
            userIndexCompany.ResultIndexPrice = default(long);
            int cooldownTime = userIndexCompany.IndexCompany.CooldownTime;
            if (userIndexCompany.IndexCompany.UpgradeSkillId > 0)
            {
                var userSkill = GetUserSkill(userIndexCompany.IndexCompany.UpgradeSkillId);
                if (userSkill != null && userSkill.CurrentSkillUpgrade != null)
                {
                    var timeReduction = userSkill.CurrentSkillUpgrade.Duration;
                    // A negative reduction is treated as zero so it cannot lengthen the cooldown.
                    if (timeReduction < 0)
                        timeReduction = 0;
                    cooldownTime -= timeReduction;
                    // Keeping the cooldown at 1 or more leaves the record in Cooldown until the
                    // next countdown pass generates its offer.
                    if (cooldownTime < 1)
                        cooldownTime = 1;
                }
            }
            userIndexCompany.CooldownRemainTime = cooldownTime;
            userIndexCompany.State = "Cooldown";
            UserIndexCompanyDao.Save(userIndexCompany);

            if (InvestedIndexCompanyList.Contains(userIndexCompany))
                InvestedIndexCompanyList.Remove(userIndexCompany);
        }

        /// <summary>
        /// Buying needs an offer and a company config. In Idle any lot type is allowed. In Bought,
        /// only more of the same type is allowed, below the skill-raised maximum, and only before
        /// any refresh has elapsed.
        /// </summary>
        public bool CanBuyLot(UserIndexCompany userIndexCompany, string lotType)
        {
            if (userIndexCompany.CurrentIndexRecommendation == null || userIndexCompany.IndexCompany == null)
                return false;

            if (userIndexCompany.State == "Idle")
                return true;
            else if (userIndexCompany.State == "Bought")
            {
                if (lotType == userIndexCompany.OwnedLotType && userIndexCompany.OwnedLots < GetMaxLot(userIndexCompany))
                {
                    if (userIndexCompany.CurrentIndexRecommendation.TargetPriceRefreshCount == userIndexCompany.RemainRefreshCount)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rounds up to whole units of 60 before multiplying. A remainTime of 61 costs two units,
        /// 120 costs two, and 0 costs nothing.
        /// </summary>
        public int GetIndexChartRefreshLearningCost(int remainTime)
        {
            return (int)System.Math.Ceiling(remainTime / 60d) * GeneralConfig.IndexTradingRefreshLearningCostPerMinute;
        }

        /// <summary>
        /// Skips the remaining cooldown by generating an offer now from the chosen world's chart.
        /// GetUserIndexChart must return a chart here, since it is dereferenced without a check.
        /// </summary>
        public void RefreshIndexCompanyCooldown(UserIndexCompany userIndexCompany, int worldMapId = 0)
        {
            var userIndexChart = GetUserIndexChart(worldMapId);
            GenerateNextIndexRecommendation(userIndexCompany, userIndexChart.ChartIndexCurrent);
        }

        /// <summary>
        /// Excludes up to two companies, shuffles the rest by Random.value and returns the first,
        /// or null when none remain.
        /// </summary>
        public IndexCompany GetRandomIndexCompany(IndexCompany notThis = null, IndexCompany notThisEither = null)
        {
            return IndexCompanyList.Where(x => (x != notThis && x != notThisEither)).OrderBy(x => Random.value).FirstOrDefault();
        }
        #region  	Calculate
        public long GetTotalIndexInvestmentValue()
        {
            // Records without an offer or company config add 0 to the sum.
            return UserIndexCompanyList.Sum(x => GetInvestedAmount(x));
        }

        /// <summary>
        /// Profit is the absolute gap between offer price and result price, times lots and
        /// multiplier, so direction does not change it. For example, an offer of 100 and a result
        /// of 120 with 3 lots and multiplier 10 gives 600, plus the coin bonus when the bonus
        /// currency is Coin.
        /// </summary>
        public long GetCoinProfit(UserIndexCompany userIndexCompany)
        {
            if (userIndexCompany.CurrentIndexRecommendation == null || userIndexCompany.IndexCompany == null)
                return 0;
            var value = (long)(System.Math.Abs(userIndexCompany.CurrentIndexRecommendation.IndexTradingPrice - userIndexCompany.ResultIndexPrice) * userIndexCompany.OwnedLots * userIndexCompany.IndexCompany.PriceMultiplier);
            if (userIndexCompany.CurrentIndexRecommendation.BonusCurrencyType == CurrencyType.Coin.ToString())
            {
                var bonusAmount = GetCoinBonusAmount(userIndexCompany);
                value += bonusAmount;
            }
            return value;
        }

        public long GetCoinBonusAmount(UserIndexCompany userIndexCompany)
        {
            long value = 0;
            // A positive WinBonus takes precedence; otherwise the bonus follows the High or Low
            // lot type, and any other lot type leaves it at 0.
            if (userIndexCompany.CurrentIndexRecommendation.BonusCurrencyType == CurrencyType.Coin.ToString())
            {
                float bonus = 0;
                if (userIndexCompany.CurrentIndexRecommendation.WinBonus > 0)
                {
                    bonus = GetWinBonus(userIndexCompany);
                }
                else if (userIndexCompany.OwnedLotType == IndexCompanyOwnedLotType.High.ToString())
                {
                    bonus = GetHighBonus(userIndexCompany);
                }
                else if (userIndexCompany.OwnedLotType == IndexCompanyOwnedLotType.Low.ToString())
                {
                    bonus = GetLowBonus(userIndexCompany);
                }
                // The coin bonus scales the invested amount. For example, an investment of 1000
                // with a bonus of 0.5 gives 500. The bonus is the one the Bonus Hunter skill
                // raises (GetWinBonus, GetHighBonus, GetLowBonus).
                value = (long)(GetInvestedAmount(userIndexCompany) * bonus);
            }
            return value;
        }

        public long GetTotalClaimCoin(UserIndexCompany userIndexCompany)
        {
            // Continuing the example above, the stake is 100 × 3 × 10 = 3000, so the claim is 3600
            // plus any coin bonus.
            return GetInvestedAmount(userIndexCompany) + GetCoinProfit(userIndexCompany);
        }

        public long GetInvestedAmount(UserIndexCompany userIndexCompany)
        {
            if (userIndexCompany.CurrentIndexRecommendation == null || userIndexCompany.IndexCompany == null)
                return 0;
            // The stake is priced at the offer's trading price, not the accumulated BuyPrice.
            return (long)(userIndexCompany.OwnedLots * userIndexCompany.CurrentIndexRecommendation.IndexTradingPrice * userIndexCompany.IndexCompany.PriceMultiplier);
        }

        /// <summary>
        /// The skill adds a percentage of the base bonus. A LowBonus of 0.2 with a skill amount of
        /// 50 becomes 0.3.
        /// </summary>
        public float GetLowBonus(UserIndexCompany userIndexCompany)
        {
            if (userIndexCompany.CurrentIndexRecommendation == null)
                return 0;

            var lowBonus = userIndexCompany.CurrentIndexRecommendation.LowBonus;
            var userSkill = GetUserSkill((int)SkillId.TradeBonusIncrease);
            if (userSkill != null && userSkill.CurrentSkillUpgrade != null)
            {
                lowBonus += lowBonus * (userSkill.CurrentSkillUpgrade.Amount / 100.0f);
            }
            return lowBonus;
        }

        /// <summary>
        /// Same percentage scaling as GetLowBonus, applied to HighBonus.
        /// </summary>
        public float GetHighBonus(UserIndexCompany userIndexCompany)
        {
            if (userIndexCompany.CurrentIndexRecommendation == null)
                return 0;

            var highBonus = userIndexCompany.CurrentIndexRecommendation.HighBonus;
            var userSkill = GetUserSkill((int)SkillId.TradeBonusIncrease);
            if (userSkill != null && userSkill.CurrentSkillUpgrade != null)
            {
                highBonus += highBonus * (userSkill.CurrentSkillUpgrade.Amount / 100.0f);
            }
            return highBonus;
        }

        /// <summary>
        /// Same percentage scaling as GetLowBonus, applied to WinBonus.
        /// </summary>
        public float GetWinBonus(UserIndexCompany userIndexCompany)
        {
            if (userIndexCompany.CurrentIndexRecommendation == null)
                return 0;
            var winBonus = userIndexCompany.CurrentIndexRecommendation.WinBonus;
            var userSkill = GetUserSkill((int)SkillId.TradeBonusIncrease);
            if (userSkill != null && userSkill.CurrentSkillUpgrade != null)
            {
                winBonus += winBonus * (userSkill.CurrentSkillUpgrade.Amount / 100.0f);
            }
            return winBonus;
        }

        /// <summary>
        /// A MaxLot of 10 with a skill amount of 25 gives 12.5, which the int cast truncates to 12.
        /// </summary>
        public int GetMaxLot(UserIndexCompany userIndexCompany)
        {
            float baseMaxLot = userIndexCompany.IndexCompany.MaxLot;
            var userSkill = GetUserSkill((int)SkillId.TradeInvestmentIncrease);
            if (userSkill != null && userSkill.CurrentSkillUpgrade != null)
            {
                baseMaxLot += baseMaxLot * (userSkill.CurrentSkillUpgrade.Amount / 100.0f);
            }
            return (int)baseMaxLot;
        }
        #endregion

        /// <summary>
        /// The counter resets to 0 only when the token is actually granted.
        /// </summary>
        public void ClaimIndexTradeTokenReward()
        {
            if(CanClaimIndexTradeTokenReward())
            {
                UserData.IndexTradingSuccessCount = 0;
                EarnToken(GeneralConfig.IndexTradingSuccessTokenReward);
            }
        }

        public bool CanClaimIndexTradeTokenReward()
        {
            return UserData.IndexTradingSuccessCount >= GeneralConfig.IndexTradingSuccessCount;
        }

        /// <summary>
        /// The counter is capped at the threshold, so wins beyond it are not banked toward a later
        /// reward.
        /// </summary>
        public void CountIndexTradeSuccess()
        {
            UserData.IndexTradingSuccessCount += 1;

            if (UserData.IndexTradingSuccessCount > GeneralConfig.IndexTradingSuccessCount)
                UserData.IndexTradingSuccessCount = GeneralConfig.IndexTradingSuccessCount;

            UserDataDao.Save(UserData);
        }

        public void GainIndexChartTutorialCoins()
        {
            // Throws unless at least one record is unlocked, and that record needs an offer for
            // the cost below.
            var userIndexCompany = UserIndexCompanyList.Where(x => x.IsUnlocked).First();
            // The target is the coin cost of one lot of the offer. The current world's coins are
            // topped up to exactly that, and nothing happens if the player already has enough.
            var requiredCoin = (long)(userIndexCompany.IndexCompany.PriceMultiplier * userIndexCompany.CurrentIndexRecommendation.IndexTradingPrice);
            var currentCoin = GetUserCoinByWorldId(GetCurrentWorldMapId());
            var coinGain = requiredCoin - currentCoin;
            if (coinGain > 0)
                EarnCoin(coinGain, false);
        }

        /// <summary>
        /// Spends the gems first, then returns the invested coins.
        /// </summary>
        public void RecoverIndexTrade(long investedCoin, int recoverGemAmount)
        {
            SpendGem(recoverGemAmount);
            EarnCoin(investedCoin, false);
        }
        #region Skill
        /// <summary>
        /// Each investment type's license skill raises MaxLot by its percentage; 20 lots with 15
        /// gives 23. Without an upgrade the base MaxLot is returned, and an unknown type gets 0.
        /// </summary>
        public int GetMaxLot(PlayerInvestment playerInvestment)
        {
            switch(playerInvestment.InvestmentType)
            {
                case nameof(InvestmentType.Stock):
                    if (StockTradingLicense.CurrentSkillUpgrade != null)
                        return (int)(playerInvestment.MaxLot * (1 + (StockTradingLicense.CurrentSkillUpgrade.Amount / 100.0f)));
                    break;
                case nameof(InvestmentType.Artifact):
                    if (ArtifactTradingLicense.CurrentSkillUpgrade != null)
                        return (int)(playerInvestment.MaxLot * (1 + (ArtifactTradingLicense.CurrentSkillUpgrade.Amount / 100.0f)));
                    break;
                case nameof(InvestmentType.Bond):
                    if (BondTradingLicense.CurrentSkillUpgrade != null)
                        return (int)(playerInvestment.MaxLot * (1 + (BondTradingLicense.CurrentSkillUpgrade.Amount / 100.0f)));
                    break;
                default:
                    return 0;
            }
            return playerInvestment.MaxLot;
        }
        #endregion

        public PlayerInvestment GetPlayerInvestment(int playerInvestmentId)
        {
            return PlayerInvestmentList.FirstOrDefault(x => x.PlayerInvestmentId == playerInvestmentId);
        }

        public PlayerInvestment GetRandomPlayerInvestment(string investmentType, int worldMapId)
        {
            // Shuffles matching investments by Random.value; null when the type and world have
            // none.
            return PlayerInvestmentList.Where(x => x.InvestmentType == investmentType && x.WorldMapId == worldMapId).OrderBy(x => Random.value).FirstOrDefault();
        }

        /// <summary>
        /// Produces a price on a grid of ChangePriceUnit steps between MinPrice and MaxPrice. A new
        /// pattern is taken when none is set or its count is used up. With probability Accuracy the
        /// price moves up, otherwise down, by at most ChangePriceBound units, and each move uses up
        /// one pattern step.
        /// </summary>
        public float GetPlayerInvestmentPrice(UserPlayerInvestment userPlayerInvestment, float previousPrice = default(float))
        {
            var playerInvestment = userPlayerInvestment.PlayerInvestment;
            if (playerInvestment.MinPrice > playerInvestment.MaxPrice)
                Debug.LogWarning("player investment price min > max!");
            if (userPlayerInvestment.PlayerInvestmentPattern == null || userPlayerInvestment.RemainPatternCount == 0)
            {
                var pattern = GetPlayerInvestmentPattern(playerInvestment, userPlayerInvestment.PlayerInvestmentPattern);
                if (pattern == null)
                {
                    Debug.Log("null");
                    return 0;
                }
                userPlayerInvestment.PlayerInvestmentPattern = pattern;
                userPlayerInvestment.CurrentPattern = pattern.Pattern;
                userPlayerInvestment.RemainPatternCount = pattern.Count;
            }
            float newPrice = 0.0f;
            var rand = Random.value;

            // A previous price of exactly 0 means there is none, so a uniform grid point is
            // returned and no pattern step is used. For example, a range of 100 to 200 in steps of
            // 10 has 11 points.
            if (previousPrice == default(float))
                return Random.Range(0, (int)((playerInvestment.MaxPrice - playerInvestment.MinPrice) / playerInvestment.ChangePriceUnit) + 1) * playerInvestment.ChangePriceUnit + playerInvestment.MinPrice;
            if (rand <= userPlayerInvestment.PlayerInvestmentPattern.Accuracy)
            {
                // Upward example: previous 180, unit 10, bound 3 gives min(20, 30) = 20, or 2
                // steps, so the move is 0, 10 or 20. At MaxPrice the price holds.
                newPrice = previousPrice != playerInvestment.MaxPrice
                    ? previousPrice + Random.Range(0, (int)(Mathf.Min(playerInvestment.MaxPrice - previousPrice, playerInvestment.ChangePriceUnit * userPlayerInvestment.PlayerInvestmentPattern.ChangePriceBound) / playerInvestment.ChangePriceUnit) + 1) * playerInvestment.ChangePriceUnit // offset 이내로
                    : previousPrice;
                userPlayerInvestment.RemainPatternCount--;
            }
            else
            {
                // The downward range starts at 1, so the price always drops at least one unit
                // unless it is already at MinPrice.
                newPrice = previousPrice != playerInvestment.MinPrice
                    ? previousPrice - Random.Range(1, (int)(Mathf.Min(previousPrice - playerInvestment.MinPrice, playerInvestment.ChangePriceUnit * userPlayerInvestment.PlayerInvestmentPattern.ChangePriceBound) / playerInvestment.ChangePriceUnit) + 1) * playerInvestment.ChangePriceUnit // offset 이내로
                    : previousPrice;
                userPlayerInvestment.RemainPatternCount--;
            }
            return newPrice;
        }

        public UserPlayerInvestment GetPrevUserPlayerInvestment(UserPlayerInvestment userPlayerInvestment)
        {
            // Unlocked investments of the same type in the current world, ordered by unlock cost,
            // form a ring. The first wraps to the last; otherwise the list is reversed and the
            // entry after the match is taken. The argument must be in the list, or First throws.
            var userPlayerInvestmentList = UserPlayerInvestmentList.Where(x => x.Unlocked && x.PlayerInvestment.InvestmentType == userPlayerInvestment.PlayerInvestment.InvestmentType && x.PlayerInvestment.WorldMapId == GetCurrentWorldMapId()).OrderBy(x => x.PlayerInvestment.UnlockCurrencyAmount);
            if (userPlayerInvestment == userPlayerInvestmentList.First())
                return userPlayerInvestmentList.Last();
            return userPlayerInvestmentList
                .Reverse()
                .SkipWhile(x => x.InvestmentId != userPlayerInvestment.InvestmentId)
                .Skip(1).First();
        }

        public UserPlayerInvestment GetNextUserPlayerInvestment(UserPlayerInvestment userPlayerInvestment)
        {
            // Mirror of the previous method: the last entry wraps to the first, otherwise the
            // entry after the match is returned.
            var userPlayerInvestmentList = UserPlayerInvestmentList.Where(x => x.Unlocked && x.PlayerInvestment.InvestmentType == userPlayerInvestment.PlayerInvestment.InvestmentType && x.PlayerInvestment.WorldMapId == GetCurrentWorldMapId()).OrderBy(x => x.PlayerInvestment.UnlockCurrencyAmount);
            if (userPlayerInvestment == userPlayerInvestmentList.Last())
                return userPlayerInvestmentList.First();
            return userPlayerInvestmentList
                .SkipWhile(x => x.InvestmentId != userPlayerInvestment.InvestmentId)
                .Skip(1).First();
        }

        public UserPlayerInvestment GetPrevOwnedPlayerInvestment(UserPlayerInvestment userPlayerInvestment)
        {
            // Owned investments in the current world keep their list order and wrap around the
            // same way; an empty list or an absent argument makes First throw.
            var userPlayerInvestmentList = OwnedPlayerInvestmentList.Where(x => x.PlayerInvestment.WorldMapId == GetCurrentWorldMapId());
            if (userPlayerInvestment == userPlayerInvestmentList.First())
                return userPlayerInvestmentList.Last();
            return userPlayerInvestmentList
                .Reverse()
                .SkipWhile(x => x.InvestmentId != userPlayerInvestment.InvestmentId)
                .Skip(1).First();
        }

        public UserPlayerInvestment GetNextOwnedPlayerInvestment(UserPlayerInvestment userPlayerInvestment)
        {
            // Forward counterpart over the same owned list, wrapping from the last entry to the
            // first.
            var userPlayerInvestmentList = OwnedPlayerInvestmentList.Where(x => x.PlayerInvestment.WorldMapId == GetCurrentWorldMapId());
            if (userPlayerInvestment == userPlayerInvestmentList.Last())
                return userPlayerInvestmentList.First();
            return userPlayerInvestmentList
                .SkipWhile(x => x.InvestmentId != userPlayerInvestment.InvestmentId)
                .Skip(1).First();
        }
    }
}
