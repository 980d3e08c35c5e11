/*
 * Manages two kinds of investment for the user: player-held investments whose price moves on a
 * timed chart, and trader investments that traders recommend, the player buys, and that are then
 * held for a set time. Player investment records are built from the PlayerInvestment definitions,
 * their prices roll forward through RefreshPlayerInvestmentPrice, and buy and sell adjust
 * LotCount, the average BuyPrice and OwnedPlayerInvestmentList. Refresh, unlock, buy, sell and the
 * owned-value totals all take _playerInvestmentLock, and trader purchases take
 * _traderInvestmentLock. Trader investments occupy numbered spots per world map; a recommendation
 * fills a spot, moves it to "BuyRecommend" and its trader to "BuyTransition", and
 * BuyTraderInvestment then moves the spot to "Holding" and the trader to "BuyReturn". Every state
 * change is written back through the matching Dao.
 */
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;
using UnityEngine;
using System;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        /// <summary>
        /// The six ref totals are zeroed first, so callers can reuse variables without values
        /// adding up across calls. Holdings whose WorldMapId is 2 are added both to the overall
        /// total for their type and to the matching jp total, so each jp total is a subset of its
        /// overall total.
        /// </summary>
        public void UpdatePlayerInvestmentValue(ref long bondValue, ref long artifactValue, ref long stockValue, ref long jpBondValue, ref long jpArtifactValue, ref long jpStockValue)
        {
            // Shares its lock with refresh, unlock, buy and sell, so OwnedPlayerInvestmentList and
            // the prices do not change while the totals are being summed.
            lock(_playerInvestmentLock) {
                bondValue = 0;
                artifactValue = 0;
                stockValue = 0;
                jpBondValue = 0;
                jpArtifactValue = 0;
                jpStockValue = 0;
                foreach (var i in OwnedPlayerInvestmentList)
                {
                    // Value is price × units per lot × lots, truncated to long. For example, price
                    // 12.5, Lot 100 and LotCount 3 give 3750.
                    long value = (long)(i.CurrentPrice * i.PlayerInvestment.Lot * i.LotCount);
                    // Any InvestmentType other than the three listed adds nothing to any total.
                    switch (i.PlayerInvestment.InvestmentType)
                    {
                        case "Bond":
                            bondValue += value;
                            if (i.PlayerInvestment.WorldMapId == 2) jpBondValue += value;
                            break;
                        case "Artifact":
                            artifactValue += value;
                            if (i.PlayerInvestment.WorldMapId == 2) jpArtifactValue += value;
                            break;
                        case "Stock":
                            if (i.PlayerInvestment.WorldMapId == 2) jpStockValue += value;
                            stockValue += value;
                            break;
                    }
                }
            }
        }

        public UserPlayerInvestment GetUserPlayerInvestment(int investmentId)
        {
            // Returns null when the user has no record for the id, which
            // InitAddAllPlayerInvestment uses to decide whether to create one.
            return UserPlayerInvestmentList.FirstOrDefault(x => x.InvestmentId == investmentId);
        }

        public void InitAddAllPlayerInvestment()
        {
            // Creates a user record only for definitions that have none yet, so existing records
            // and their prices are left untouched on repeated calls.
            foreach (PlayerInvestment investment in PlayerInvestmentList)
            {
                var userPlayerInvestment = GetUserPlayerInvestment(investment.PlayerInvestmentId);
                if (userPlayerInvestment == null)
                {
                    userPlayerInvestment = new UserPlayerInvestment
                    {
                        PlayerInvestment = investment,
                        InvestmentId = investment.PlayerInvestmentId,
                        LotCount = 0,
                        BuyPrice = 0,
                        RemainRefreshTime = investment.InvestmentRefreshTime,
                        PlayerInvestmentPattern = null,
                        CurrentPattern = 0,
                        RemainPatternCount = 0,
                        Unlocked = investment.UnlockCurrencyAmount == 0,
                    };
                    // The record is created in the store before its prices are computed, then
                    // saved again once the chart is filled in.
                    UserPlayerInvestmentDao.Create(userPlayerInvestment);
                    // Seeds the five-point history by chaining GetPlayerInvestmentPrice: the first
                    // point is computed from 0 and each later point from the one before, ending
                    // with CurrentPrice.
                    userPlayerInvestment.ChartPrice1 = GetPlayerInvestmentPrice(userPlayerInvestment, 0);
                    userPlayerInvestment.ChartPrice2 = GetPlayerInvestmentPrice(userPlayerInvestment, userPlayerInvestment.ChartPrice1);
                    userPlayerInvestment.ChartPrice3 = GetPlayerInvestmentPrice(userPlayerInvestment, userPlayerInvestment.ChartPrice2);
                    userPlayerInvestment.ChartPrice4 = GetPlayerInvestmentPrice(userPlayerInvestment, userPlayerInvestment.ChartPrice3);
                    userPlayerInvestment.CurrentPrice = GetPlayerInvestmentPrice(userPlayerInvestment, userPlayerInvestment.ChartPrice4);
                    UserPlayerInvestmentDao.Save(userPlayerInvestment);
                    
                    UserPlayerInvestmentList.Add(userPlayerInvestment);
                }
            }
        }

        /// <summary>
        /// Advances the chart by refreshCount steps so that several missed intervals can be applied
        /// at once. With refreshCount of zero or less the chart is unchanged, but the refresh timer
        /// is still reset and the record saved.
        /// </summary>
        public void RefreshPlayerInvestmentPrice(UserPlayerInvestment userPlayerInvestment, int refreshCount = 1)
        {
            lock(_playerInvestmentLock) {
                while(refreshCount > 0) {
                    refreshCount -= 1;
                    // Shifts the four history points one place older and pushes the old
                    // CurrentPrice into ChartPrice4 before the new price is computed.
                    userPlayerInvestment.ChartPrice1 = userPlayerInvestment.ChartPrice2;
                    userPlayerInvestment.ChartPrice2 = userPlayerInvestment.ChartPrice3;
                    userPlayerInvestment.ChartPrice3 = userPlayerInvestment.ChartPrice4;
                    userPlayerInvestment.ChartPrice4 = userPlayerInvestment.CurrentPrice;
                    // Pending news overrides the normal price step for one step only. The price
                    // moves by PriceChangeFactor × ChangePriceUnit, capped at MaxPrice when rising
                    // and floored at MinPrice otherwise. For example, price 50, factor 2, unit 5
                    // and MaxPrice 55 give min(55, 60) = 55.
                    if (userPlayerInvestment.News != null) {
                        if (userPlayerInvestment.News.PriceChangeFactor > 0) {
                            userPlayerInvestment.CurrentPrice = Mathf.Min(userPlayerInvestment.PlayerInvestment.MaxPrice, userPlayerInvestment.CurrentPrice + userPlayerInvestment.News.PriceChangeFactor * userPlayerInvestment.PlayerInvestment.ChangePriceUnit);
                        }
                        else {
                            userPlayerInvestment.CurrentPrice = Mathf.Max(userPlayerInvestment.PlayerInvestment.MinPrice, userPlayerInvestment.CurrentPrice + userPlayerInvestment.News.PriceChangeFactor * userPlayerInvestment.PlayerInvestment.ChangePriceUnit);
                        }
                        // Clearing the news here means any further steps in the same call, and
                        // later refreshes, use the normal price generator.
                        userPlayerInvestment.News = null;
                        userPlayerInvestment.NewsId = 0;
                    }
                    else {
                        userPlayerInvestment.CurrentPrice = GetPlayerInvestmentPrice(userPlayerInvestment, userPlayerInvestment.ChartPrice4);
                    }
                }

                // The next refresh countdown starts from the definition's refresh time, shortened
                // when the refresh-reduce buff is active.
                int refreshTime = userPlayerInvestment.PlayerInvestment.InvestmentRefreshTime;
                if(IsUserBuffExist("GrpPlayerInvestRefreshReduce")) refreshTime = GetBuffReducedRefreshAmount(refreshTime);
                userPlayerInvestment.RemainRefreshTime = refreshTime;
                UserPlayerInvestmentDao.Save(userPlayerInvestment);
            }
        }

        public bool CanUnlockPlayerInvestment(string investmentType)
        {
            // True when at least one locked investment of the given type on the current world map
            // is affordable in coins.
            return UserPlayerInvestmentList.Any(x => x.PlayerInvestment.InvestmentType == investmentType
                && !x.Unlocked
                && x.PlayerInvestment.WorldMapId == GetCurrentWorldMapId()
                && CanSpendCoin(x.PlayerInvestment.UnlockCurrencyAmount));
        }

        /// <summary>
        /// Does not check the cost or the lock state itself; CanUnlockPlayerInvestment provides the
        /// affordability test. Unlocking also restarts the refresh countdown from the (possibly
        /// buff-reduced) refresh time and pushes an unlock news entry.
        /// </summary>
        public void UnlockPlayerInvestment(UserPlayerInvestment userPlayerInvestment)
        {
            lock(_playerInvestmentLock) {
                SpendCurrency(userPlayerInvestment.PlayerInvestment.UnlockCurrencyType, userPlayerInvestment.PlayerInvestment.UnlockCurrencyAmount);
                userPlayerInvestment.Unlocked = true;
                TaskFullfill(TaskId.UnlockPlayerInvestment, userPlayerInvestment.InvestmentId, 1);
                int refreshTime = userPlayerInvestment.PlayerInvestment.InvestmentRefreshTime;
                if(IsUserBuffExist("GrpPlayerInvestRefreshReduce")) refreshTime = GetBuffReducedRefreshAmount(refreshTime);
                userPlayerInvestment.RemainRefreshTime = refreshTime;
                UserPlayerInvestmentDao.Save(userPlayerInvestment);
                PushNews("UnlockPlayerInvestment", false, 0, userPlayerInvestment.PlayerInvestment.PlayerInvestmentId, 0, 0);
            }
        }

        public void BuyPlayerInvestment(UserPlayerInvestment userPlayerInvestment, int lotCount = 1)
        {
            lock(_playerInvestmentLock) {
                // The purchase is clamped so the holding never goes above GetMaxLot. For example,
                // maxLot 10, LotCount 7 and a request for 5 buy only 3. At the cap, zero lots are
                // bought and nothing is spent.
                int maxLot = GetMaxLot(userPlayerInvestment.PlayerInvestment);
                int lotIncrClamped = (lotCount > (maxLot - userPlayerInvestment.LotCount)) ? (maxLot - userPlayerInvestment.LotCount) : lotCount;
                long buyPrice = (long)(userPlayerInvestment.CurrentPrice * userPlayerInvestment.PlayerInvestment.Lot * lotIncrClamped);
                SpendCoin(buyPrice);
                // BuyPrice is the average cost per unit of the holding. A zero BuyPrice means
                // there is no cost basis yet, so the current price is taken as is.
                if(userPlayerInvestment.BuyPrice == 0f) {
                    userPlayerInvestment.BuyPrice = userPlayerInvestment.CurrentPrice;
                }
                else if(userPlayerInvestment.BuyPrice != userPlayerInvestment.CurrentPrice) {
                    // Weighted average computed before LotCount is increased, so the old count
                    // weights the old price. For example, BuyPrice 10 on 2 lots plus 1 lot at 16
                    // gives (20 + 16) / 3 = 12.
                    userPlayerInvestment.BuyPrice = (userPlayerInvestment.BuyPrice * userPlayerInvestment.LotCount + userPlayerInvestment.CurrentPrice * lotIncrClamped) / (userPlayerInvestment.LotCount + lotIncrClamped);
                }
                userPlayerInvestment.LotCount += lotIncrClamped;
                UserPlayerInvestmentDao.Save(userPlayerInvestment);
                TaskFullfill(TaskId.BuyPlayerInvestment, userPlayerInvestment.InvestmentId, userPlayerInvestment.BuyPrice);
                // Adds the holding to the owned list the first time it has lots, keeping that list
                // free of duplicates; GetTotalPlayerInvestmentValue and
                // UpdatePlayerInvestmentValue rely on this list.
                if(userPlayerInvestment.LotCount > 0 && !OwnedPlayerInvestmentList.Any(x => x.InvestmentId == userPlayerInvestment.InvestmentId)) OwnedPlayerInvestmentList.Add(userPlayerInvestment);
            }
        }

        public void SellPlayerInvestment(UserPlayerInvestment userPlayerInvestment, int lotCount = 1)
        {
            lock(_playerInvestmentLock) {
                // A sale is clamped to the lots held, so asking for 5 while holding 3 sells 3.
                int lotDecrClamped = (lotCount > userPlayerInvestment.LotCount) ? userPlayerInvestment.LotCount : lotCount;
                long sellPrice = (long)(userPlayerInvestment.CurrentPrice * userPlayerInvestment.PlayerInvestment.Lot * lotDecrClamped);
                // The per-type sell statistic is only counted when the sale price differs from the
                // average cost.
                if(userPlayerInvestment.BuyPrice != userPlayerInvestment.CurrentPrice) {
                    switch(userPlayerInvestment.PlayerInvestment.InvestmentType) {
                        case "Bond":
                            UpdateStatsAction("BondSellCount", lotDecrClamped);
                            break;
                        case "Artifact":
                            UpdateStatsAction("ArtifactSellCount", lotDecrClamped);
                            break;
                        case "Stock":
                            UpdateStatsAction("StockSellCount", lotDecrClamped);
                            break;
                    }
                }

                EarnCoin(sellPrice, false);
                // Selling lowers LotCount but leaves BuyPrice unchanged, so any lots that remain
                // keep their average cost.
                userPlayerInvestment.LotCount -= lotDecrClamped;
                UserPlayerInvestmentDao.Save(userPlayerInvestment);
                TaskFullfill(TaskId.SellPlayerInvestment, userPlayerInvestment.InvestmentId, userPlayerInvestment.CurrentPrice);
                // Profit is reported as a fraction of the average cost. For example, BuyPrice 10
                // and CurrentPrice 15 give 0.5.
                if(userPlayerInvestment.BuyPrice < userPlayerInvestment.CurrentPrice) {
                    // From buy price to now, how many percentage the player earn.
                    // 0.5f = 50% profit
                    float profitPercentage = (userPlayerInvestment.CurrentPrice - userPlayerInvestment.BuyPrice) / userPlayerInvestment.BuyPrice;
                    TaskFullfill(TaskId.ProfitPlayerInvestment, 0, profitPercentage);
                }
                CheckUpdateMaxProfit(sellPrice);
                // A holding with no lots left is dropped from the owned list, so it no longer
                // counts towards the owned-value totals.
                if(userPlayerInvestment.LotCount == 0 && OwnedPlayerInvestmentList.Any(x => x.InvestmentId == userPlayerInvestment.InvestmentId)) OwnedPlayerInvestmentList.Remove(userPlayerInvestment);
            }
        }

        /// <summary>
        /// Scans the full user list, not the owned list, counting only records with lots on the
        /// given map. A worldMapId of 0 means the current map. This method does not take the
        /// investment lock.
        /// </summary>
        public long GetTotalPlayerInvestmentValue(int worldMapId = 0)
        {
            long total = 0;
            if(worldMapId == 0) worldMapId = GetCurrentWorldMapId();
            foreach(UserPlayerInvestment upi in UserPlayerInvestmentList)
            {
                if(upi.LotCount > 0 && upi.PlayerInvestment.WorldMapId == worldMapId)
                {
                    total += (long)(upi.CurrentPrice * upi.PlayerInvestment.Lot * upi.LotCount);
                }
            }
            return total;
        }

        /// <summary>
        /// Picks a random pattern for the investment by ordering candidates by a random key. When a
        /// previous pattern is given it is excluded, so the same pattern is not drawn twice in a
        /// row. Returns null when no candidate remains, for example when only the previous pattern
        /// exists.
        /// </summary>
        public PlayerInvestmentPattern GetPlayerInvestmentPattern(PlayerInvestment playerInvestment, PlayerInvestmentPattern prevPattern)
        {
            if (prevPattern != null)
            {
                return PlayerInvestmentPatternList
                    .Where(x => x.InvestmentId == playerInvestment.PlayerInvestmentId && x.PlayerInvestmentPatternId != prevPattern.PlayerInvestmentPatternId)
                    .OrderBy(x => UnityEngine.Random.value)
                    .FirstOrDefault();
            }
            else
            {
                return PlayerInvestmentPatternList
                    .Where(x => x.InvestmentId == playerInvestment.PlayerInvestmentId)
                    .OrderBy(x => UnityEngine.Random.value)
                    .FirstOrDefault();
            }
        }

        public PlayerInvestmentPattern GetPlayerInvestmentPattern(int investmentId, int pattern)
        {
            // Looks up by the pattern number within the investment, not by the pattern's own id.
            return PlayerInvestmentPatternList.FirstOrDefault(x => x.InvestmentId == investmentId && x.Pattern == pattern);
        }

        public UserInvestmentRecord GetUserInvestmentRecord(string investmentType)
        {
            // Creates and stores a zero-count record on first lookup, so this method does not
            // return null for any type string.
            UserInvestmentRecord record = UserInvestmentRecordList.FirstOrDefault(x => x.InvestmentType == investmentType);
            if (record == null)
            {
                record = new UserInvestmentRecord
                {
                    InvestmentType = investmentType,
                    SellCount = 0
                };
                UserInvestmentRecordDao.Create(record);
                UserInvestmentRecordList.Add(record);
            }
            return record;
        }

        public void UpdateUserInvestmentRecord(string investmentType)
        {
            // Each call counts one more sale for the type and saves the record.
            UserInvestmentRecord record = GetUserInvestmentRecord(investmentType);
            if (record != null)
            {
                record.SellCount += 1;
                UserInvestmentRecordDao.Save(record);
            }
        }

        public TraderInvestmentConfig GetTraderInvestmentConfig(int traderInvestmentConfigId)
        {
            return TraderInvestmentConfigList.FirstOrDefault(x => x.TraderInvestmentConfigId == traderInvestmentConfigId);
        }

        /// <summary>
        /// Unlike GetUserTraderInvestmentList, returns null for a map with no entry, so callers
        /// must check the result.
        /// </summary>
        public List<TraderInvestment> GetTraderInvestmentList(int worldMapId = 0) {
            if(worldMapId == 0) worldMapId = GetCurrentWorldMapId();
            if(WorldTraderInvestmentDictionary.ContainsKey(worldMapId)) {
                return WorldTraderInvestmentDictionary[worldMapId];
            }
            return null;
        }

        public TraderInvestment GetTraderInvestment(int traderInvestmentId)
        {
            if (TraderInvestmentDictionary.ContainsKey(traderInvestmentId))
            {
                return TraderInvestmentDictionary[traderInvestmentId];
            }
            return null;
        }

        public bool CanBuyTraderInvestment(TraderInvestment traderInvestment, int worldMapId = 0)
        {
            // Coin offers are judged affordable at Lot × MinPrice and gem offers at Lot ×
            // MaxPrice. Any other currency type returns false.
            if (traderInvestment.CurrencyType == "Coin" && CanSpendCoin((long)(traderInvestment.Lot * traderInvestment.MinPrice)))
            {
                return true;
            }
            else if (traderInvestment.CurrencyType == "Gem" && CanSpendGem((long)(traderInvestment.Lot * traderInvestment.MaxPrice)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns min plus a random whole number of unit steps, never going past max. Unity's
        /// integer Random.Range excludes its upper bound, hence the + 1. For example, min 10, max
        /// 12 and unit 0.5 give (int)(2 / 0.5) + 1 = 5 choices: 10, 10.5, 11, 11.5 and 12. When min
        /// &gt; max the warning is logged but a value is still returned.
        /// </summary>
        public float GetTraderInvestmentPrice(float min, float max, float unit)
        {
            if (min > max)
            {
                Debug.LogWarning("trader investment price min > max!");
            }
            
            return UnityEngine.Random.Range(0, (int)((max - min) / unit) + 1) * unit + min;
        }

        /// <summary>
        /// Creates and stores an empty list for a map with no entry, so the result is never null
        /// and items added to it are kept. A worldMapId of 0 means the current map.
        /// </summary>
        public List<UserTraderInvestment> GetUserTraderInvestmentList(int worldMapId = 0) {
            if(worldMapId == 0) worldMapId = GetCurrentWorldMapId();
            if(!WorldToUserTraderInvestmentDictionary.ContainsKey(worldMapId)) {
                WorldToUserTraderInvestmentDictionary[worldMapId] = new List<UserTraderInvestment>();
            }
            return WorldToUserTraderInvestmentDictionary[worldMapId];
        }

        public void InitAddAllTraderInvestment()
        {
            // Only owned world maps get trader spots. Each gets spots 1 through MaxTraderSpot, and
            // only missing spots are created.
            foreach(KeyValuePair<int, UserWorldMap> pair in UserWorldMapDictionary) {
                if(pair.Value.IsOwned) {
                    int worldMapId = pair.Key;

                    for(int i = 1; i <= GeneralConfig.MaxTraderSpot; i++)
                    {
                        UserTraderInvestment userTraderInvestment = GetUserTraderInvestmentBySpot(i, worldMapId);
                        if (userTraderInvestment == null)
                        {
                            userTraderInvestment = new UserTraderInvestment
                            {
                                Spot = i,
                                ActionType = "None",
                                WorldMapId = worldMapId
                            };
                            UserTraderInvestmentDao.Create(userTraderInvestment);
                            GetUserTraderInvestmentList(worldMapId).Add(userTraderInvestment);
                        }
                        // Existing and new spots alike have their TraderInvestment and config
                        // references re-linked from the stored ids. Only a non-zero id whose
                        // target cannot be found causes a reset.
                        userTraderInvestment.TraderInvestment = GetTraderInvestment(userTraderInvestment.TraderInvestmentId);
                        userTraderInvestment.TraderInvestmentConfig = GetTraderInvestmentConfig(userTraderInvestment.TraderInvestmentConfigId);
                        if (
                            (userTraderInvestment.TraderInvestment == null && userTraderInvestment.TraderInvestmentId > 0)
                            || (userTraderInvestment.TraderInvestmentConfig == null && userTraderInvestment.TraderInvestmentConfigId > 0)
                        ) {
                            // 投資商品找不到時，既當作投資購買不成立論
                            userTraderInvestment.Reset();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches the per-map spot list, which GetUserTraderInvestmentList creates if needed. A
        /// worldMapId of 0 means the current map.
        /// </summary>
        public UserTraderInvestment GetUserTraderInvestmentBySpot(int spot, int worldMapId = 0)
        {
            return GetUserTraderInvestmentList(worldMapId).FirstOrDefault(x => x.Spot == spot);
        }

        public UserTraderInvestment GetUserTraderInvestment(UserTrader userTrader)
        {
            // Maps the trader to its spot and then to the trader investment in that spot on the
            // current map. Returns null when the trader has no spot.
            UserTraderSpot userTraderSpot = GetUserTraderSpot(userTrader);
            if (userTraderSpot != null)
            {
                return GetUserTraderInvestmentBySpot(userTraderSpot.Spot);
            }
            return null;
        }

        public bool IsHoldingTraderInvestment(UserTrader userTrader)
        {
            UserTraderSpot userTraderSpot = GetUserTraderSpot(userTrader);
            if(userTraderSpot != null) {
                UserTraderInvestment userTraderInvestment = GetUserTraderInvestmentBySpot(userTraderSpot.Spot);
                // Only the "Holding" state counts; recommended but unbought investments return
                // false.
                return userTraderInvestment != null && userTraderInvestment.ActionType == "Holding";
            }
            return false;
        }

        public void RemoveUserTraderInvestment(UserTraderInvestment userTraderInvestment)
        {
            // The spot stays in the per-map list; only its contents are reset and saved.
            userTraderInvestment.Reset();
            UserTraderInvestmentDao.Save(userTraderInvestment);
        }

        public UserTraderInvestment RecommendBuyTraderInvestment(TraderInvestment traderInvestment, UserTrader userTrader)
        {
            UserTraderInvestment userTraderInvestment = GetUserTraderInvestment(userTrader);
            // A config is chosen at random from those that match the map, type, currency, trader
            // rank and the trader's accuracy. If none match, no recommendation is made and this
            // returns null.
            userTraderInvestment.TraderInvestmentConfig = TraderInvestmentConfigList.Where(x => 
                x.WorldMapId == traderInvestment.WorldMapId 
                && x.InvestmentType == traderInvestment.InvestmentType
                && x.CurrencyType == traderInvestment.CurrencyType
                && x.TraderRank == userTrader.Trader.TraderRank
                && x.BuyAccuracy <= GetTraderAccuracy(userTrader)
            )
            .OrderBy(x => UnityEngine.Random.value)
            .FirstOrDefault();

            if(userTraderInvestment.TraderInvestmentConfig == null) return null;

            userTraderInvestment.TraderInvestmentConfigId = userTraderInvestment.TraderInvestmentConfig.TraderInvestmentConfigId;

            // BuyPrice is a random stepped unit price between the investment's min and max. Until
            // the "FinishDialog" tutorial is finished, it is pinned to MinPrice.
            userTraderInvestment.BuyPrice = GetTraderInvestmentPrice(traderInvestment.MinPrice, traderInvestment.MaxPrice, traderInvestment.ChangePriceUnit);
            if(!IsTutorialFinished("FinishDialog")) userTraderInvestment.BuyPrice = traderInvestment.MinPrice;
            // The target sits a number of price steps above the buy price, set by the config
            // multiplier. For example, buy 20, multiplier 3 and unit 0.5 give a target of 21.5,
            // which is 7.5%.
            float changePriceUnitForTargetPrice = userTraderInvestment.TraderInvestmentConfig.BuyChangePriceUnitMultiplier * traderInvestment.ChangePriceUnit;
            userTraderInvestment.TargetPrice = userTraderInvestment.BuyPrice + changePriceUnitForTargetPrice;
            // A trader whose skill id is 238 adds the same step again, scaled by the skill Amount.
            if(userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 238) userTraderInvestment.TargetPrice += changePriceUnitForTargetPrice * userTrader.TraderSkill.Amount;
            userTraderInvestment.TargetPercentage = (userTraderInvestment.TargetPrice - userTraderInvestment.BuyPrice) / userTraderInvestment.BuyPrice * 100f;

            if (traderInvestment.CurrencyType == "Coin")
            {
                float minPortion = userTraderInvestment.TraderInvestmentConfig.MinPortion;
                float maxPortion = userTraderInvestment.TraderInvestmentConfig.MaxPortion;
                long traderInvestmentAmount = 0;
                // Stakes a random portion, between the config's MinPortion and MaxPortion, of the
                // current coins.
                traderInvestmentAmount = (long)(GetCurrentCoin() * (UnityEngine.Random.value * (maxPortion - minPortion) + minPortion));
                // When the stake reaches MaxTotalPrice, it is replaced by MaxTotalPrice reduced by
                // a random portion up to MaxTotalPriceReducePortion.
                if (traderInvestmentAmount >= traderInvestment.MaxTotalPrice) traderInvestmentAmount = (long)(traderInvestment.MaxTotalPrice * (1f - UnityEngine.Random.Range(0f, traderInvestment.MaxTotalPriceReducePortion)));
                
                if(!IsTutorialFinished("FinishDialog")) traderInvestmentAmount = (long)(GetCurrentCoin() * minPortion);
                
                // Converts the stake into whole lots at BuyPrice × Lot, with at least one lot. For
                // example, 1000 coins at price 20 with Lot 10 give 5 lots.
                userTraderInvestment.LotCount = Math.Max((int)(traderInvestmentAmount / (long)(userTraderInvestment.BuyPrice * traderInvestment.Lot)), 1);
            }
            else if (traderInvestment.CurrencyType == "Gem")
            {
                userTraderInvestment.LotCount = 1;
            }
            
            userTraderInvestment.TraderInvestmentId = traderInvestment.TraderInvestmentId;
            // The spot now holds a recommendation with a countdown, and the trader moves to
            // "BuyTransition"; TraderArriveBuy moves the trader on to "BuyRecommend".
            userTraderInvestment.ActionType = "BuyRecommend";
            userTraderInvestment.RemainTime = traderInvestment.InvestmentRecommendTime;
            userTraderInvestment.TraderInvestment = traderInvestment;
            UserTraderInvestmentDao.Save(userTraderInvestment);

            userTrader.ActionType = "BuyTransition";
            UserTraderDao.Save(userTrader);
            return userTraderInvestment;
        }

        /// <summary>
        /// Unlike RecommendBuyTraderInvestment, BuyPrice, Debit and TargetPrice here are total
        /// amounts of currency, not per-unit prices. Config selection is the same and returns null
        /// when nothing matches.
        /// </summary>
        public UserTraderInvestment RecommendBuyTraderInvestmentNew(TraderInvestment traderInvestment, UserTrader userTrader)
        {
            UserTraderInvestment userTraderInvestment = GetUserTraderInvestment(userTrader);
            TraderInvestmentConfig traderInvestmentConfig = userTraderInvestment.TraderInvestmentConfig = TraderInvestmentConfigList.Where(x => 
                x.WorldMapId == traderInvestment.WorldMapId 
                && x.InvestmentType == traderInvestment.InvestmentType
                && x.CurrencyType == traderInvestment.CurrencyType
                && x.TraderRank == userTrader.Trader.TraderRank
                && x.BuyAccuracy <= GetTraderAccuracy(userTrader)
            )
            .OrderBy(x => UnityEngine.Random.value)
            .FirstOrDefault();

            if(traderInvestmentConfig == null) {
                Debug.Log("fuck you tic null trader id:" + userTrader.TraderId + " trader investment:" + traderInvestment.TraderInvestmentId);
                return null;
            }

            userTraderInvestment.TraderInvestmentConfigId = traderInvestmentConfig.TraderInvestmentConfigId;

            bool isInstantLoanTradeSkill = userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 237 && GetCurrentWorldMapId() == 3;
            bool isMarginalTrade = userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 228;

            // Marginal traders use the config's marginal portion range instead of the normal one.
            float minPortion = !isMarginalTrade ? traderInvestmentConfig.MinPortion : traderInvestmentConfig.MinMarginalPortion;
            float maxPortion = !isMarginalTrade ? traderInvestmentConfig.MaxPortion : traderInvestmentConfig.MaxMarginalPortion;
            // User's investment amount portion
            float portion = UnityEngine.Random.Range(minPortion, maxPortion);
            // User's investment amount
            float totalInvestmentAmount = 0f;

            WorldMap currentWorldMap = GetWorldMap(userTraderInvestment.WorldMapId); //找到當前物件所屬世界的數值
            
            if (traderInvestment.CurrencyType == "Coin")
            {
                long coin = GetCurrentCoin();
                // For marginal trades, the base amount also includes the value of the player's own
                // holdings on the current map.
                if(isMarginalTrade) coin += GetTotalPlayerInvestmentValue();
                totalInvestmentAmount = portion * coin;
                // An amount above the world's cap is replaced by a random amount between the
                // world's min and max caps, not by the cap itself. "Learning" amounts have no cap.
                if (currentWorldMap != null && totalInvestmentAmount > currentWorldMap.MaxTraderInvestmentCap) { //判斷後如果界限超過，則根據世界的數值進行判斷
                    
                    totalInvestmentAmount = UnityEngine.Random.Range((float)currentWorldMap.MinTraderInvestmentCap,(float)currentWorldMap.MaxTraderInvestmentCap);  //根據世界數值抽數字
                }
            }
            else if (traderInvestment.CurrencyType == "Gem")
            {
                totalInvestmentAmount = portion * UserData.UserGem;
                if (currentWorldMap != null && totalInvestmentAmount > currentWorldMap.MaxGemInvestmentCap) { //判斷後如果界限超過，則根據世界的數值進行判斷
                    totalInvestmentAmount = UnityEngine.Random.Range((float)currentWorldMap.MinGemInvestmentCap,(float)currentWorldMap.MaxGemInvestmentCap); //根據世界數值抽數字
                }
            }
            else if (traderInvestment.CurrencyType == "Learning")
            {
                totalInvestmentAmount = portion * GetCurrentLearning();
            }

            //投資類型: 0:一般, 1:融資, 2:立即
            if(isInstantLoanTradeSkill) userTraderInvestment.InvestmentType = 2; //帶立即特質的交易者投資只分為兩種: 一般, 立即。
            else if(isMarginalTrade && traderInvestment.CurrencyType != "Gem") {//融資只分為兩種: 一般, 融資
                userTraderInvestment.InvestmentType = 1;
                // The borrowed share comes from the skill Amount; values outside (0, 1] fall back
                // to 0.6, and the buff is added after that check.
                float borrowPercentage = userTrader.TraderSkill == null ? 0.6f : userTrader.TraderSkill.Amount;
                if(borrowPercentage > 1f || borrowPercentage <= 0) borrowPercentage = 0.6f; //介於 0~1
                borrowPercentage += GetMarginalTradeBorrowBuffAmount();
                float prevTotalInvestmentAmount = totalInvestmentAmount;
                // The player pays only the unborrowed share, and the rest is recorded as Debit.
                // For example, an amount of 1000 with a borrowed share of 0.6 gives BuyPrice 400
                // and Debit 600. The target and its percentage are measured against the full 1000.
                userTraderInvestment.BuyPrice = totalInvestmentAmount * (1 - borrowPercentage);
                userTraderInvestment.Debit = totalInvestmentAmount * borrowPercentage;
                userTraderInvestment.TargetPrice = totalInvestmentAmount * traderInvestmentConfig.CoinPortionBuyMultiplier;
                userTraderInvestment.TargetPercentage = (userTraderInvestment.TargetPrice - prevTotalInvestmentAmount) / prevTotalInvestmentAmount * 100f;
            }
            else {
                userTraderInvestment.InvestmentType = 0;
                userTraderInvestment.BuyPrice = totalInvestmentAmount;
                // The target is the amount times CoinPortionBuyMultiplier. With skill 238, the
                // gain above the buy price is scaled by the skill Amount and added again. For
                // example, 1000 × 1.2 gives 1200, and Amount 0.5 raises it to 200 × 0.5 + 1200 =
                // 1300, which is 30%.
                userTraderInvestment.TargetPrice = userTraderInvestment.BuyPrice * traderInvestmentConfig.CoinPortionBuyMultiplier;
                
                if(userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 238) {
                    userTraderInvestment.TargetPrice = (userTraderInvestment.TargetPrice - userTraderInvestment.BuyPrice) * userTrader.TraderSkill.Amount + userTraderInvestment.TargetPrice;
                }

                userTraderInvestment.TargetPercentage = (userTraderInvestment.TargetPrice - userTraderInvestment.BuyPrice) / userTraderInvestment.BuyPrice * 100f;
            }

            userTraderInvestment.TraderInvestmentId = traderInvestment.TraderInvestmentId;
            userTraderInvestment.ActionType = "BuyRecommend";

            userTraderInvestment.RemainTime = traderInvestment.InvestmentRecommendTime;
            if(userTraderInvestment.RemainTime <= 0) userTraderInvestment.RemainTime = DefaultPlayerCustomIdBelow;

            userTraderInvestment.TraderInvestment = traderInvestment;
            UserTraderInvestmentDao.Save(userTraderInvestment);

            userTrader.ActionType = "BuyTransition";
            UserTraderDao.Save(userTrader);
            return userTraderInvestment;
        }

        public void TraderArriveBuy(UserTrader userTrader)
        {
            // Marks the trader as presenting its recommendation and stores that spot's investment
            // on UserData as the pending recommendation.
            UserTraderInvestment userTraderInvestment = GetUserTraderInvestment(userTrader);
            userTrader.ActionType = "BuyRecommend";
            UserTraderDao.Save(userTrader);
            UserData.BuyRecommendInvestment = userTraderInvestment;
            UserDataDao.Save(UserData);
        }

        public void BuyTraderInvestment(UserTraderInvestment userTraderInvestment)
        {
            lock(_traderInvestmentLock) {
                // Acts only on a spot still in "BuyRecommend", so a second call after the purchase
                // does not charge again. Coin investments spend coins, and every other currency
                // type spends gems.
                if(userTraderInvestment.ActionType == "BuyRecommend") {
                    if (userTraderInvestment.TraderInvestment.CurrencyType == "Coin")
                    {
                        SpendCoin(userTraderInvestment.TotalBuyPrice);
                    }
                    else
                    {
                        SpendGem(userTraderInvestment.TotalBuyPrice);
                    }

                    UserTrader buyUserTrader = GetUserTraderBySpot(userTraderInvestment.Spot);

                    userTraderInvestment.ActionType = "Holding";
                    // The holding period comes from the config, but stays at a fixed 8 until the
                    // "TraderInvestmentBuyButton" tutorial step is finished.
                    userTraderInvestment.RemainTime = IsTutorialFinished("TraderInvestmentBuyButton") ? userTraderInvestment.TraderInvestmentConfig.InvestmentDuration : 8;
                    UserTraderInvestmentDao.Save(userTraderInvestment);

                    buyUserTrader.ActionType = "BuyReturn";
                    UserTraderDao.Save(buyUserTrader);

                    PushNews("BuyTraderInvestment", false, buyUserTrader.TraderId, userTraderInvestment.TraderInvestmentId, userTraderInvestment.TotalBuyPrice, 0);
                    
                    UpdateBuyRecommendRemainTime();
                    
                    TriggerPlayerBubbleText(GetBubbleText("TraderInvestmentBuyAccept", "Player"));


                    //融資投資需更新交易者cd。
                    if(userTraderInvestment.InvestmentType == TraderInvestmentType.Marginal) {
                        // A marginal purchase restarts the shared marginal cooldown. The cooldown
                        // is taken from the trader config that matches the number of active
                        // traders with skill 228, minus any reduction amount.
                        int marginalTraderCount = GetActiveUserTraderList().Where(x => x.TraderSkill != null && x.TraderSkill.SkillId == 228).Count();
                        if(marginalTraderCount > 0) {
                            TraderConfig traderConfig = GetTraderConfigByTraderCount(marginalTraderCount);
                            float cooldownTime = traderConfig.MarginalTradeCoolDownTime;
                            cooldownTime = cooldownTime - GetMarginalTradingCooldownReduceAmount();
                            UserData.MarginalTraderCoolDownRemainTime = cooldownTime;
                        }
                    }
                    // Every purchase also restarts the trader sleep cooldown from the current
                    // trader config before UserData is saved.
                    UserData.TraderSleepRemainTime = GetCurrentTraderConfig().TraderSleepCooldownTime;
                    UserDataDao.Save(UserData);
                    TaskFullfill(TaskId.InvestTraderInvestment, buyUserTrader.TraderId, 1);
                }
            }
        }

        /// <summary>
        /// A null bubble text is ignored; otherwise the translated message is set on the player for
        /// display.
        /// </summary>
        private void TriggerPlayerBubbleText(BubbleText bt) {
            if(bt != null) UserPlayer.TriggerBubbleText = GetTranslatedNewMessage(bt.BubbleTextKey);
        }
    }
}
