/*
 * Keeps the player's stat counters, currencies, tap rewards, offline vault coin and daily bonus
 * state in the shared UserData, UserStats, UserPlayer and world map records, writing each change
 * through the matching Dao Save call. UpdateStatsAction turns named stat events into UserStats
 * increments, and the currency helpers route string currency names to per-currency checks, spends
 * and earns; coin, gem and learning changes run under _currencyLock. Idle taps count toward a
 * threshold, and when it is reached the matching UserPlayer trigger field is set for the reward
 * pop. Offline vault coin is accrued per owned world map from trader earn rates, capped, and later
 * collected into coin. Daily bonus selection needs InitDailyBonusTimestamp to have received a
 * positive timestamp, after which ClaimDailyBonus grants the reward and records the claimed day,
 * group and timestamp.
 */
using System;
using System.Linq;
using UnityEngine;
using Melsatra;
using TraderInvestment = IXNETEC.Business.UserTraderInvestment;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        /// <summary>
        /// Adds amount to the UserStats counter named by action under _statsLock, then saves
        /// UserStats once after the switch, so an unrecognised action string still causes a save
        /// with nothing changed. Where the code casts amount to int, that counter gets the narrowed
        /// value; the flag actions ignore amount and only set their bool to true. For example,
        /// UpdateStatsAction("BondSellCount", 3) while the current world map id is 2 adds 3 to both
        /// BondSellCount and JapanBondSellCount.
        /// </summary>
        public void UpdateStatsAction(string action, long amount = 1)
        {
            // The lock serialises callers of this method, so two read-modify-write additions on
            // the same counter cannot interleave.
            lock (_statsLock)
            {
                switch (action)
                {
                    case "SuccessTrade":
                        UserStats.SuccessTrade += (int) amount;
                        break;
                    case "FBFollowGem":
                        if (!UserStats.FBFollowGem)
                            UserStats.FBFollowGem = true;
                        break;
                    case "ShowRateUsPopup":
                        if (!UserStats.ShowRateUsPopup)
                            UserStats.ShowRateUsPopup = true;
                        break;
                    case "StarterPack":
                        if (!UserStats.StarterPack)
                            UserStats.StarterPack = true;
                        break;
                    // Each purchase action also marks the user as Paid besides its own counter;
                    // KeysBought only sets the flag.
                    case "TokenBought":
                        if (UserStats.Paid == false)
                            UserStats.Paid = true;
                        UserStats.TokenBought += amount;
                        break;
                    case "GemsBought":
                        if (UserStats.Paid == false)
                            UserStats.Paid = true;
                        UserStats.GemsBought += (int) amount;
                        break;
                    case "KeysBought":
                        if (!UserStats.Paid)
                            UserStats.Paid = true;
                        break;
                    case "MailWithVideoGems":
                        UserStats.MailWithVideoGems += (int) amount;
                        break;
                    case "MailWithoutVideoGems":
                        UserStats.MailWithoutVideoGems += (int) amount;
                        break;
                    case "InvestorGems":
                        UserStats.InvestorGems += (int) amount;
                        // The Japan-prefixed counters are fed only while GetCurrentWorldMapId
                        // returns 2, while the general counter always gets the amount; the same
                        // pattern repeats in the cases below.
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanInvestorGems += (int) amount;
                        }

                        break;
                    case "AchievementGems":
                        UserStats.AchievementGems += (int) amount;
                        break;
                    case "MakeItRainGemSpent":
                        UserStats.MakeItRainGemSpent += (int) amount;
                        break;
                    case "PowerOfHoldingGemSpent":
                        UserStats.PowerOfHoldingGemSpent += (int) amount;
                        break;
                    case "SkillRefreshGemSpent":
                        UserStats.SkillRefreshGemSpent += (int) amount;
                        break;
                    case "DecorationCoinSpent":
                        UserStats.DecorationCoinSpent += amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanDecorationCoinSpent += amount;
                        }

                        break;
                    case "DecorationGemSpent":
                        UserStats.DecorationGemSpent += (int) amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanDecorationGemSpent += (int) amount;
                        }

                        break;
                    case "TraderCoinProfit":
                        UserStats.TraderCoinProfit += amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanTraderCoinProfit += amount;
                        }

                        break;
                    case "TraderCoinLoss":
                        UserStats.TraderCoinLoss += amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanTraderCoinLoss += amount;
                        }

                        break;
                    case "TraderGemProfit":
                        UserStats.TraderGemProfit += (int) amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanTraderGemProfit += (int) amount;
                        }

                        break;
                    case "TraderGemLoss":
                        UserStats.TraderGemLoss += (int) amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanTraderGemLoss += (int) amount;
                        }

                        break;
                    case "TraderUpgradeCoinSpent":
                        UserStats.TraderUpgradeCoinsSpent += amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanTraderUpgradeCoinsSpent += amount;
                        }

                        break;
                    case "InvestorSuccessCount":
                        UserStats.InvestorSuccessCount += (int) amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanInvestorSuccessCount += (int) amount;
                        }

                        break;
                    case "InvestorFailCount":
                        UserStats.InvestorFailCount += (int) amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanInvestorFailCount += (int) amount;
                        }

                        break;
                    case "BondSellCount":
                        UserStats.BondSellCount += (int) amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanBondSellCount += (int) amount;
                        }

                        break;
                    case "ArtifactSellCount":
                        UserStats.ArtifactSellCount += (int) amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanArtifactSellCount += (int) amount;
                        }

                        break;
                    case "StockSellCount":
                        UserStats.StockSellCount += (int) amount;
                        if (GetCurrentWorldMapId() == 2)
                        {
                            UserStats.JapanStockSellCount += (int) amount;
                        }

                        break;
                    case "TraderCoinGetchaCount":
                        UserStats.TraderCoinGetchaCount += (int) amount;
                        break;
                    case "TraderGemGetchaCount":
                        UserStats.TraderGemGetchaCount += (int) amount;
                        break;
                    case "TraderCoinDuplicateCount":
                        UserStats.TraderCoinDuplicateCount += (int) amount;
                        break;
                    case "TraderGemDuplicateCount":
                        UserStats.TraderGemDuplicateCount += (int) amount;
                        break;
                    case "VideoViews":
                        UserStats.VideoViews += (int) amount;
                        break;
                    case "NoPayLeaveCount":
                        UserStats.NoPayLeaveCount += (int) amount;
                        break;
                    case "RecoverGemCount":
                        UserStats.RecoverGemCount += (int) amount;
                        break;
                    case "RecommendTraderGemCount":
                        UserStats.RecommendTraderGemCount += (int) amount;
                        break;
                    case "JapanMarginalTradeProfit":
                        UserStats.JapanMarginalTradeProfit += amount;
                        break;
                    case "JapanMarginalTradeLoss":
                        UserStats.JapanMarginalTradeLoss += amount;
                        break;
                    // EarnToken reports every earned amount here, so TokenCount totals all tokens
                    // earned.
                    case "TokenCount":
                        UserStats.TokenCount += amount;
                        break;
                }

                // This single save covers whichever counter the switch changed.
                Models.UserStatsDao.Save(UserStats);
            }
        }

        /// <summary>
        /// Restores the cached buy and sell recommend investments from stored trader investments.
        /// An investment is kept only if the trader at its Spot still has the same ActionType;
        /// otherwise the cache is set to null. Finally a fresh learning tap cycle starts, which
        /// also saves UserData.
        /// </summary>
        public void InitUserData()
        {
            // FirstOrDefault takes the first match, so if several investments carry BuyRecommend
            // only the first is checked.
            TraderInvestment buyRecommendInvestment = GetUserTraderInvestmentList().FirstOrDefault(x => x.ActionType == "BuyRecommend");
            if (buyRecommendInvestment != null)
            {
                Business.UserTrader recommendTrader = GetUserTraderBySpot(buyRecommendInvestment.Spot);
                // The cross-check drops an investment whose trader at that spot is no longer doing
                // BuyRecommend, or whose spot has no trader.
                if (recommendTrader != null && recommendTrader.ActionType == "BuyRecommend")
                {
                    UserData.BuyRecommendInvestment = buyRecommendInvestment;
                }
                else
                {
                    UserData.BuyRecommendInvestment = null;
                }
            }
            else
            {
                UserData.BuyRecommendInvestment = null;
            }

            // The sell recommend cache is validated the same way as the buy one.
            TraderInvestment sellRecommendInvestment = GetUserTraderInvestmentList().FirstOrDefault(x => x.ActionType == "SellRecommend");
            if (sellRecommendInvestment != null)
            {
                Business.UserTrader recommendTrader = GetUserTraderBySpot(sellRecommendInvestment.Spot);
                if (recommendTrader != null && recommendTrader.ActionType == "SellRecommend")
                {
                    UserData.SellRecommendInvestment = sellRecommendInvestment;
                }
                else
                {
                    UserData.SellRecommendInvestment = null;
                }
            }
            else
            {
                UserData.SellRecommendInvestment = null;
            }

            ResetLearningTapCount();
        }

        /// <summary>
        /// Returns true while UserData.Inited is false, which lasts until InitGame sets it, so each
        /// launch before then rewrites launch time, sign-out time and launch version and resets the
        /// audio and notification prefs to 1. Once initialised it returns false and marks retention
        /// when enough time has passed.
        /// </summary>
        public bool CheckFirstLaunch()
        {
            if (!UserData.Inited)
            {
                UserData.LaunchTime = DateTime.Now;
                UserData.SignOutTime = DateTime.Now;
                UserData.LaunchVersion = ApplicationDetails.CurrentDetails.ApplicationVersion;
                Models.UserDataDao.Save(UserData);

                // PlayerPrefs.Save writes the three defaults to disk right away instead of waiting
                // for Unity's own preference save.
                PlayerPrefs.SetFloat("music_volume", 1);
                PlayerPrefs.SetFloat("sound_volume", 1);
                PlayerPrefs.SetFloat("notification_enabled", 1);
                PlayerPrefs.Save();

                return true;
            }
            else
            {
                // Example: LaunchTime 13 hours ago gives TotalHours 13, which is at least 12, so
                // Retained becomes true and is saved; later calls skip the save because Retained
                // is already true.
                if (DateTime.Now.Subtract(UserData.LaunchTime).TotalHours >= 12 && !UserStats.Retained)
                {
                    UserStats.Retained = true;
                    Models.UserStatsDao.Save(UserStats);
                }

                return false;
            }
        }

        /// <summary>
        /// Completes first-time setup: stores the chosen character id and player name, sets Inited
        /// so CheckFirstLaunch returns false from then on, equips default wear and raises
        /// TriggerEquip, then calls CommitDatabase and logs the event.
        /// </summary>
        public void InitGame(string playerName, int playerCharacterId)
        {
            UserPlayer.PlayerCharacterId = playerCharacterId;
            Models.UserPlayerDao.Save(UserPlayer);

            UserData.PlayerName = playerName;
            UserData.Inited = true;
            Models.UserDataDao.Save(UserData);

            InitDefaultWear(true);
            UserPlayer.TriggerEquip = true;

            // CommitDatabase comes after every Dao save and flag change in this method.
            CommitDatabase();

            StatisticsService.LogInitGame();
        }

        /// <summary>
        /// Stores the wall-clock sign-out time together with GameTime.CurrentGameTime and persists
        /// both in one UserData save.
        /// </summary>
        public void UpdateSignOutTime()
        {
            UserData.SignOutTime = DateTime.Now;
            UserData.GameTime = GameTime.CurrentGameTime;
            Models.UserDataDao.Save(UserData);
        }

        /// <summary>
        /// Dispatches on the currency name; an unrecognised name returns false, so it counts as
        /// unaffordable. Key amounts are narrowed to int before the check.
        /// </summary>
        public bool CanSpendCurrency(string currencyType, long amount)
        {
            switch (currencyType)
            {
                case "Coin":
                    return CanSpendCoin(amount);
                case "Gem":
                    return CanSpendGem(amount);
                case "Learning":
                    return CanSpendLearning(amount);
                case "Token":
                    return CanSpendToken(amount);
                case "Key":
                    return CanSpendKey((int) amount);
            }

            return false;
        }

        /// <summary>
        /// No affordability check happens here; CanSpendCurrency is the separate check. An
        /// unrecognised currency name spends nothing.
        /// </summary>
        public void SpendCurrency(string currencyType, long amount)
        {
            switch (currencyType)
            {
                case "Coin":
                    SpendCoin(amount);
                    break;
                case "Gem":
                    SpendGem(amount);
                    break;
                case "Learning":
                    SpendLearning(amount);
                    break;
                case "Token":
                    SpendToken(amount);
                    break;
                case "Key":
                    SpendKey((int) amount);
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as SpendCurrency; earning Token also adds to the TokenCount stat through
        /// EarnToken, and an unrecognised name earns nothing.
        /// </summary>
        public void EarnCurrency(string currencyType, long amount)
        {
            switch (currencyType)
            {
                case "Coin":
                    EarnCoin(amount);
                    break;
                case "Gem":
                    EarnGem(amount);
                    break;
                case "Learning":
                    EarnLearning(amount);
                    break;
                case "Token":
                    EarnToken(amount);
                    break;
                case "Key":
                    EarnKey((int) amount);
                    break;
            }
        }

        /// <summary>
        /// A worldMapId of 0 means the current world's coin; any other id reads that world's own
        /// balance. Example: amount 500 against a balance of 500 returns true, because the
        /// comparison is &gt;=.
        /// </summary>
        public bool CanSpendCoin(long amount, int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                return GetCurrentCoin() >= amount;
            }
            else
            {
                return GetUserCoinByWorldId(worldMapId) >= amount;
            }
        }

        /// <summary>
        /// A spend is a negative update to UpdateCurrentCoin for the same world id, taken under
        /// _currencyLock so it cannot interleave with EarnCoin.
        /// </summary>
        public void SpendCoin(long amount, int worldMapId = 0)
        {
            lock (_currencyLock)
            {
                UpdateCurrentCoin(-amount, worldMapId);
            }
        }

        /// <summary>
        /// Adds coin to the current world. With updateTapEvent true and an active investor, the
        /// same amount is also credited to the investor amount. Every earn, including offline vault
        /// and daily bonus coin, is added to _achievementCollectCoin.
        /// </summary>
        public void EarnCoin(long amount, bool updateTapEvent = false)
        {
            lock (_currencyLock)
            {
                UpdateCurrentCoin(amount);
                if (updateTapEvent && HasActiveInvestor())
                {
                    UpdateUserInvestorAmount(amount);
                }

                _achievementCollectCoin += amount;
            }
        }

        /// <summary>
        /// Passes straight to EarnCoin with no tap event; CollectOfflineVaultCoin uses it for the
        /// lump-sum vault payout.
        /// </summary>
        public void AddMassiveEarnCoin(long amount)
        {
            EarnCoin(amount);
        }

        /// <summary>
        /// Gems are a single balance on UserData.UserGem, not split per world map.
        /// </summary>
        public bool CanSpendGem(long amount)
        {
            return UserData.UserGem >= amount;
        }

        /// <summary>
        /// Subtracts and saves under _currencyLock, so the balance change and its save are not
        /// split by another coin, gem or learning update.
        /// </summary>
        public void SpendGem(long amount)
        {
            lock (_currencyLock)
            {
                UserData.UserGem -= amount;
                Models.UserDataDao.Save(UserData);
            }
        }

        public void EarnGem(long amount)
        {
            lock (_currencyLock)
            {
                UserData.UserGem += amount;
                Models.UserDataDao.Save(UserData);
            }
        }

        public bool CanSpendToken(long amount)
        {
            return UserData.UserToken >= amount;
        }

        /// <summary>
        /// Records the amount in the TokenCount stat first, which saves UserStats, then adds it to
        /// UserData.UserToken and saves UserData.
        /// </summary>
        public void EarnToken(long amount)
        {
            UpdateStatsAction("TokenCount", amount);
            UserData.UserToken += amount;
            Models.UserDataDao.Save(UserData);
        }

        public void SpendToken(long amount)
        {
            UserData.UserToken -= amount;
            Models.UserDataDao.Save(UserData);
        }

        /// <summary>
        /// Keys are counted as an int on UserData.UserKey, which is why the currency helpers narrow
        /// key amounts to int.
        /// </summary>
        public bool CanSpendKey(int key)
        {
            return UserData.UserKey >= key;
        }

        public void EarnKey(int key)
        {
            UserData.UserKey += key;
            Models.UserDataDao.Save(UserData);
        }

        public void SpendKey(int key)
        {
            UserData.UserKey -= key;
            Models.UserDataDao.Save(UserData);
        }

        /// <summary>
        /// The learning balance comes from GetCurrentLearning, and changes go through
        /// UpdateCurrentLearning with a signed amount under _currencyLock.
        /// </summary>
        public bool CanSpendLearning(long amount)
        {
            return GetCurrentLearning() >= amount;
        }

        public void SpendLearning(long amount)
        {
            lock (_currencyLock)
            {
                UpdateCurrentLearning(-amount);
            }
        }

        public void EarnLearning(long amount)
        {
            lock (_currencyLock)
            {
                UpdateCurrentLearning(amount);
            }
        }

        /// <summary>
        /// Starts a new learning tap cycle: the counter returns to 0 and the reward threshold is
        /// drawn between the configured min and max, both included, because
        /// UnityEngine.Random.Range with int arguments excludes its upper bound and the code adds
        /// 1. Example: min 20 and max 30 give a threshold from 20 to 30.
        /// </summary>
        public void ResetLearningTapCount()
        {
            UserData.CurrentLearningTapCount = 0;
            UserData.RewardLearningTapCount = UnityEngine.Random.Range(GeneralConfig.LearningTapCountMin,
                GeneralConfig.LearningTapCountMax + 1);
            Models.UserDataDao.Save(UserData);
        }

        /// <summary>
        /// Counts a tap only while the player is Idle. When the count reaches the threshold, the
        /// cycle is reset and TriggerPopLearning is set: with skill 306 it is the ceiling of 1 plus
        /// the skill amount, so an amount of 1.5 gives ceil(2.5) = 3; without the skill it is 1.
        /// </summary>
        public void UpdateLearningTapCount()
        {
            if (UserPlayer.ActionType != "Idle")
            {
                return;
            }

            UserData.CurrentLearningTapCount++;
            if (UserData.CurrentLearningTapCount >= UserData.RewardLearningTapCount)
            {
                // The reset runs before the trigger is set, and it saves UserData with the zero
                // count and the new threshold.
                ResetLearningTapCount();
                if (HasPlayerCustomSkill(306))
                {
                    UserPlayer.TriggerPopLearning =
                        (int) Math.Ceiling(1 + GetPlayerCustomSkillAmount(306));
                }
                else
                {
                    UserPlayer.TriggerPopLearning = 1;
                }
            }
        }

        /// <summary>
        /// Gem taps follow the same idle-only counting, but the reward amount comes from the tap
        /// sequence entry for RewardGemSeq, with 1 as the fallback when no entry is found.
        /// </summary>
        public void UpdateGemTapCount()
        {
            if (UserPlayer.ActionType != "Idle")
            {
                return;
            }

            UserData.CurrentGemTapCount++;
            if (UserData.CurrentGemTapCount >= UserData.RewardGemTapCount)
            {
                // The sequence is looked up with the current RewardGemSeq before ResetGemTapCount
                // is called.
                var rewardTapSequence = GetTapSequence(UserData.RewardGemSeq);
                ResetGemTapCount();
                if (rewardTapSequence != null)
                {
                    UserPlayer.TriggerPopGem = rewardTapSequence.GemRewardAmount;
                }
                else
                {
                    UserPlayer.TriggerPopGem = 1;
                }

                SoundManager.Play("sfx_character_gem_appear");
            }
            else
            {
                // Between rewards, UserData is saved only on every 30th tap, so up to 29 taps
                // since the last save exist only in memory.
                if (UserData.CurrentGemTapCount % 30 == 0)
                {
                    Models.UserDataDao.Save(UserData);
                }
            }
        }

        /// <summary>
        /// Token taps use the gem tap flow with RewardTokenSeq, TokenRewardAmount and
        /// ResetTokenTapCount, and play the same sound.
        /// </summary>
        public void UpdateTokenTapCount()
        {
            if (UserPlayer.ActionType != "Idle")
            {
                return;
            }

            UserData.CurrentTokenTapCount++;
            if (UserData.CurrentTokenTapCount >= UserData.RewardTokenTapCount)
            {
                var rewardTapSequence = GetTapSequence(UserData.RewardTokenSeq);
                ResetTokenTapCount();

                if (rewardTapSequence != null)
                {
                    UserPlayer.TriggerPopToken = rewardTapSequence.TokenRewardAmount;
                }
                else
                {
                    UserPlayer.TriggerPopToken = 1;
                }

                SoundManager.Play("sfx_character_gem_appear");
            }
            else
            {
                if (UserData.CurrentTokenTapCount % 30 == 0)
                {
                    Models.UserDataDao.Save(UserData);
                }
            }
        }

        /// <summary>
        /// Moves the current world's stored OfflineCoin into the coin balance, then zeroes it and
        /// saves the world map; a missing map or a balance of zero does nothing.
        /// </summary>
        public void CollectOfflineVaultCoin()
        {
            var offlineWorldMap = GetUserWorldMap(GetCurrentWorldMapId());
            if (offlineWorldMap != null && offlineWorldMap.OfflineCoin > 0)
            {
                AddMassiveEarnCoin(offlineWorldMap.OfflineCoin);
                // Zeroing and saving right after the earn keeps the same vault amount from being
                // collected twice.
                offlineWorldMap.OfflineCoin = 0;
                Models.UserWorldMapDao.Save(offlineWorldMap);
            }
        }

        /// <summary>
        /// Only a strictly higher amount replaces MaxProfit, saves UserData and pushes the
        /// NewMaxProfit news item; an equal or lower amount changes nothing.
        /// </summary>
        public void CheckUpdateMaxProfit(long amount)
        {
            if (UserData.MaxProfit < amount)
            {
                UserData.MaxProfit = amount;
                Models.UserDataDao.Save(UserData);
                PushNews("NewMaxProfit");
            }
        }

        /// <summary>
        /// Creates and stores an Idle UserPlayer with zero remaining action time only when the
        /// backing field is null; an existing player is left untouched.
        /// </summary>
        public void InitUserPlayer()
        {
            if (_UserPlayer == null)
            {
                _UserPlayer = new Business.UserPlayer()
                {
                    ActionType = "Idle",
                    ActionRemainTime = 0,
                };
                Models.UserPlayerDao.Create(_UserPlayer);
            }
        }

        /// <summary>
        /// Under _npcLock, sets the action and saves UserPlayer. Disabled also sets
        /// ActionRemainTime to GeneralConfig.PlayerDisablePeriod, while Idle and any other string
        /// set only ActionType and leave ActionRemainTime as it was.
        /// </summary>
        public void UpdatePlayerAction(string actionType)
        {
            lock (_npcLock)
            {
                switch (actionType)
                {
                    case "Idle":
                        UserPlayer.ActionType = "Idle";
                        Models.UserPlayerDao.Save(UserPlayer);
                        break;
                    case "Disabled":
                        UserPlayer.ActionRemainTime = GeneralConfig.PlayerDisablePeriod;
                        UserPlayer.ActionType = "Disabled";
                        Models.UserPlayerDao.Save(UserPlayer);
                        break;
                    default:
                        UserPlayer.ActionType = actionType;
                        Models.UserPlayerDao.Save(UserPlayer);
                        break;
                }
            }
        }

        public void UpdateFingerDown(bool flag)
        {
            _fingerDown = flag;
        }

        /// <summary>
        /// Accrues offline coin for every owned world map once at least 300 units of elapsed
        /// offline game time have passed; shorter absences add nothing. Each map adds its unbuffed
        /// trader earn rate times the elapsed time to its existing OfflineCoin, capped at
        /// PlayerMaxCoin times the configured cap percentage times that map's offline buff.
        /// </summary>
        public void UpdateOfflineVaultCoin(float elapsedOfflineGameTime)
        {
            if (elapsedOfflineGameTime >= 300f)
            {
                foreach (var pair in UserWorldMapDictionary)
                {
                    var key = pair.Key;
                    var value = pair.Value;
                    if (value.IsOwned)
                    {
                        var amountPerSecond = GetTotalTraderEarnCoinPerSecond(false, key);
                        // Example: PlayerMaxCoin 10000, cap percentage 20 and offline buff 1.1
                        // give a cap of 10000 * 20 * 0.01 * 1.1 = 2200.
                        var capAmount = value.PlayerMaxCoin * GeneralConfig.OfflineVaultCapPercentage * 0.01f *
                                        GetTraderOfflineBuff(key);
                        var elapsedAmount = amountPerSecond * elapsedOfflineGameTime;
                        // Example: a rate of 2 per second over 600 seconds plus an existing 1000
                        // gives 2200, which stays under the cap of 2200; over 900 seconds it would
                        // be 2800, clipped to 2200. The cast to long drops any fraction.
                        var elapsedOfflineCoin = (long) Math.Min(capAmount, value.OfflineCoin + elapsedAmount);
                        // A result of 0 or less writes nothing, so the stored OfflineCoin is left
                        // as it is.
                        if (elapsedOfflineCoin > 0)
                        {
                            value.OfflineCoin = elapsedOfflineCoin;
                            Models.UserWorldMapDao.Save(value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums GetEarnCoinPerSecond over the active traders of the given world; the offline vault
        /// path passes withBuff false.
        /// </summary>
        public float GetTotalTraderEarnCoinPerSecond(bool withBuff = true, int worldMapId = 0)
        {
            return GetActiveUserTraderList(worldMapId).Sum(x => GetEarnCoinPerSecond(x, withBuff));
        }

        /// <summary>
        /// Returns 1 plus one percent for each point of Amount on the active traders in that world
        /// whose skill has SkillId 211. Example: two such traders with amounts 10 and 15 give 1 +
        /// 25 * 0.01 = 1.25; with none the result is 1.
        /// </summary>
        public float GetTraderOfflineBuff(int worldMapId = 0)
        {
            return 1f + GetActiveUserTraderList(worldMapId).Where(x =>
                x.TraderSkill != null && x.TraderSkill.SkillId == 211).Sum(x => x.TraderSkill.Amount) * 0.01f;
        }

        /// <summary>
        /// Divides a trader's earn per cycle by its EarnCoinPeriod to get a per-second rate; for
        /// example, 100 coin over a period of 4 gives 25.
        /// </summary>
        public float GetEarnCoinPerSecond(Business.UserTrader userTrader, bool withBuff = true)
        {
            return GetTraderEarnCoin(userTrader, withBuff) / userTrader.Trader.EarnCoinPeriod;
        }

        /// <summary>
        /// These preference flags are tested with HasKey, so only the key's presence matters and
        /// the stored value is not read; the Unset methods clear a flag with DeleteKey.
        /// </summary>
        public bool HasCheated()
        {
            return PlayerPrefs.HasKey("has_cheated");
        }

        /// <summary>
        /// No PlayerPrefs.Save follows here, so the flag reaches disk with Unity's normal
        /// preference saves, such as on quit.
        /// </summary>
        public void SetHasCheated()
        {
            PlayerPrefs.SetInt("has_cheated", 1);
        }

        public static void SetIsOldUserBefore1_3_0()
        {
            PlayerPrefs.SetInt("old_user_before_1_3_0", 1);
        }

        public static void SetNewUser()
        {
            PlayerPrefs.SetInt("new_user", 1);
        }

        public bool IsNewUser()
        {
            return PlayerPrefs.HasKey("new_user");
        }

        public bool IsOldUserBefore1_3_0()
        {
            return PlayerPrefs.HasKey("old_user_before_1_3_0");
        }

        public bool IsDontShowMarginalAlert()
        {
            return PlayerPrefs.HasKey("dont_show_marginal_alert_key");
        }

        public void SetDontShowMarginalAlert()
        {
            PlayerPrefs.SetInt("dont_show_marginal_alert_key", 1);
        }

        /// <summary>
        /// Deleting the key makes IsDontShowMarginalAlert false again, and Save writes that to disk
        /// right away.
        /// </summary>
        public void UnsetDontShowMarginalAlert()
        {
            PlayerPrefs.DeleteKey("dont_show_marginal_alert_key");
            PlayerPrefs.Save();
        }

        public bool IsStorePanelFacebookShareCompleted()
        {
            return PlayerPrefs.HasKey("store_panel_facebook_share_completed");
        }

        public void SetStorePanelFacebookShareCompleted()
        {
            PlayerPrefs.SetInt("store_panel_facebook_share_completed", 1);
            PlayerPrefs.Save();
        }

        public void UnsetStorePanelFacebookShareCompleted()
        {
            PlayerPrefs.DeleteKey("store_panel_facebook_share_completed");
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Sets RemoveAds once; if it is already true, nothing is saved.
        /// </summary>
        public void RemoveAds()
        {
            if (!UserData.RemoveAds)
            {
                UserData.RemoveAds = true;
                Models.UserDataDao.Save(UserData);
            }
        }

        #region Daily Bonus

        /// <summary>
        /// Zero or negative timestamps are ignored and GotDailyBonusTimestamp is left unchanged. A
        /// positive one is stored as the reference time for bonus selection, the countdown and the
        /// claim record.
        /// </summary>
        public void InitDailyBonusTimestamp(long timestamp)
        {
            if (timestamp <= 0)
            {
                return;
            }

            _dailyBonustimestamp = timestamp;
            GotDailyBonusTimestamp = true;
        }

        /// <summary>
        /// Returns null until a timestamp has been supplied; otherwise it calls the private
        /// overload with the stored timestamp.
        /// </summary>
        public Business.DailyBonus GetNextClaimableDailyBonus()
        {
            if (!GotDailyBonusTimestamp)
            {
                return null;
            }

            return GetNextClaimableDailyBonus(_dailyBonustimestamp);
        }

        /// <summary>
        /// True when no bonus entries exist for the group after the current one. Example: current
        /// group 3 with no group 4 entries returns true, even though GetNextDailyBonusGroup would
        /// wrap back to group 1.
        /// </summary>
        public bool IsMeetDailyBonusMax()
        {
            var dailyBonus = DailyBonusList.Where(x => x.GroupId == (UserData.DailyBonusCurrentGroupId + 1)).Count();
            return dailyBonus <= 0;
        }

        /// <summary>
        /// Picks the bonus to offer. Group 0 means nothing has been claimed and yields the first
        /// bonus. Otherwise a bonus is offered only when the calendar date of currentTimestamp is
        /// at least one day after the last claim date, both in local time: the next day of the
        /// current group, or day 1 of the next group when the current group has no such day.
        /// </summary>
        private Business.DailyBonus GetNextClaimableDailyBonus(long currentTimestamp)
        {
            var currentClaimDate = UnixTimeStampToDateTime(currentTimestamp);
            var lastClaimDate = UnixTimeStampToDateTime(UserData.DailyBonusLastCollectTimestamp);
            // Comparing .Date drops the time of day, so a claim at 23:50 and a timestamp at 00:10
            // the next day give an interval of 1.
            var interval = (int) currentClaimDate.Date.Subtract(lastClaimDate.Date).TotalDays;

            bool isRestart = false;

            Business.DailyBonus result = null;

            if (UserData.DailyBonusCurrentGroupId == 0)
            {
                result = GetFirstDailyBonus();
                if (result == null)
                {
                    Debug.LogError("First time load daily bonus can not find group 1");
                }
            }
            else
            {
                if (interval >= 1)
                {
                    // Example: a last collected day of 6 in group 2 looks for group 2, day 7.
                    var dailyBonus = DailyBonusList.Where(x =>
                        x.GroupId == UserData.DailyBonusCurrentGroupId &&
                        x.Day == UserData.DailyBonusLastCollectDay + 1)
                        .FirstOrDefault();

                    if (dailyBonus != null)
                    {
                        if (!isRestart)
                        {
                            result = dailyBonus;
                        }
                        else
                        {
                            result = DailyBonusList.Where(x =>
                                    x.GroupId == UserData.DailyBonusCurrentGroupId && x.Day == 1)
                                .FirstOrDefault();
                            if (result == null)
                            {
                                Debug.LogError(
                                    "Non Sequential log in daily bonus but can not find the current bonus group day 1");
                            }
                        }
                    }
                    else
                    {
                        // A finished group advances through GetNextDailyBonusGroup, which wraps to
                        // group 1 after the last one.
                        var nextGroup = GetNextDailyBonusGroup(UserData.DailyBonusCurrentGroupId);
                        result = DailyBonusList.Where(x => x.GroupId == nextGroup && x.Day == 1).FirstOrDefault();
                        if (result == null)
                        {
                            Debug.LogError("Start next daily bonus group but can not find day 1");
                        }
                    }
                }
            }

            // Null means nothing is claimable now, including when a bonus was already claimed on
            // the same calendar day.
            return result;
        }

        /// <summary>
        /// Returns groupId + 1 if any bonus uses that group, otherwise 1. Example: with groups 1 to
        /// 3, groupId 3 returns 1.
        /// </summary>
        public int GetNextDailyBonusGroup(int groupId)
        {
            if (DailyBonusList.Select(x => x.GroupId).Contains(groupId + 1))
            {
                return groupId + 1;
            }

            return 1;
        }

        /// <summary>
        /// Grants the bonus according to RewardType and fills a result with the granted currency,
        /// amount or reward id. Success starts true and turns false only when a PlayCustom or
        /// Trader reward cannot be found. The claim is recorded afterwards in every case, including
        /// an unrecognised RewardType that grants nothing.
        /// </summary>
        public Business.DailyBonusClaimResult ClaimDailyBonus(Business.DailyBonus dailyBonus)
        {
            var claimDailyBonus = new Business.DailyBonusClaimResult();
            claimDailyBonus.DailyBonus = dailyBonus;
            claimDailyBonus.Success = true;

            switch (dailyBonus.RewardType)
            {
                case "Gem":
                    EarnGem(dailyBonus.RewardAmount);
                    claimDailyBonus.RewardAmount = dailyBonus.RewardAmount;
                    claimDailyBonus.CurrencyType = "Gem";
                    break;
                case "MaxCoin":
                    // MaxCoin pays one percent of the player's max coin, at least 1 and at most
                    // MailCoinCap. Example: max coin 250000 gives 2500; max coin 50 gives 0 by
                    // integer division, raised to 1.
                    var coinReward = GetPlayerMaxCoin() / 100;
                    if (coinReward <= 0)
                    {
                        coinReward = 1;
                    }

                    if (coinReward > GeneralConfig.MailCoinCap)
                    {
                        coinReward = GeneralConfig.MailCoinCap;
                    }

                    EarnCoin(coinReward);
                    claimDailyBonus.RewardAmount = coinReward;
                    claimDailyBonus.CurrencyType = "Coin";
                    break;
                case "Learning":
                    EarnLearning(dailyBonus.RewardAmount);
                    claimDailyBonus.CurrencyType = "Learning";
                    claimDailyBonus.RewardAmount = dailyBonus.RewardAmount;
                    break;
                case "PlayCustom":
                    // Players for whom IsMale is false get RewardIdFemale and the rest get
                    // RewardId; an item already owned becomes the configured duplicate token
                    // amount instead of a second copy.
                    var playerCustomId = !UserPlayer.IsMale() ? dailyBonus.RewardIdFemale : dailyBonus.RewardId;
                    var playerCustom = GetPlayerCustom(playerCustomId);
                    if (playerCustom != null)
                    {
                        var userPlayerCustom = GetUserPlayerCustom(playerCustom.PlayerCustomId);
                        if (userPlayerCustom != null && userPlayerCustom.IsOwned())
                        {
                            var tokenReward = GeneralConfig.DailyBonusPlayerCustomDuplicateToken;
                            EarnToken(tokenReward);
                            claimDailyBonus.RewardAmount = tokenReward;
                            claimDailyBonus.CurrencyType = "Token";
                            claimDailyBonus.IsOwned = true;
                        }
                        else
                        {
                            GainPlayerCustomById(playerCustomId);
                            claimDailyBonus.RewardId = playerCustomId;
                        }
                    }
                    else
                    {
                        claimDailyBonus.Success = false;
                        Debug.LogError($"Player Custom not found, ID: {dailyBonus.RewardId}");
                    }

                    break;
                case "Skill":
                    // Skill rewards are passed whole to AddUserBuff; the result carries only the
                    // reward id, with no currency or amount.
                    AddUserBuff(dailyBonus);
                    claimDailyBonus.RewardId = dailyBonus.RewardId;

                    break;
                case "Token":
                    EarnToken(dailyBonus.RewardAmount);
                    claimDailyBonus.CurrencyType = "Token";
                    claimDailyBonus.RewardAmount = dailyBonus.RewardAmount;
                    break;
                case "Trader":
                    var trader = GetTrader(dailyBonus.RewardId);
                    if (trader != null)
                    {
                        // A duplicate trader pays tokens by rank: ranks 5 and 4 use their
                        // configured amounts, and any other rank leaves rewardToken at 0, so
                        // EarnToken runs with 0.
                        var rewardToken = 0;
                        var userTrader = GetUserTraderByTraderId(trader.TraderId);
                        if (userTrader != null && userTrader.IsOwned)
                        {
                            if (trader.TraderRank == 5)
                            {
                                rewardToken = GeneralConfig.FiveStarGemGachaDuplicateToken;
                            }
                            else if (trader.TraderRank == 4)
                            {
                                rewardToken = GeneralConfig.FourStarGemGachaDuplicateToken;
                            }

                            EarnToken(rewardToken);

                            claimDailyBonus.RewardAmount = rewardToken;
                            claimDailyBonus.CurrencyType = "Token";
                            claimDailyBonus.IsOwned = true;
                        }
                        else
                        {
                            GainTraderById(trader.TraderId);
                            claimDailyBonus.RewardId = trader.TraderId;
                        }
                    }
                    else
                    {
                        claimDailyBonus.Success = false;
                        Debug.LogError($"Trader not found, ID: {dailyBonus.RewardId}");
                    }

                    break;
            }

            // Day and group are recorded even when Success is false, so the next selection moves
            // past a reward that could not be granted.
            UserData.DailyBonusLastCollectDay = dailyBonus.Day;
            UserData.DailyBonusCurrentGroupId = dailyBonus.GroupId;
            // The stored bonus timestamp, not the device clock, becomes the last-collect time that
            // the next GetNextClaimableDailyBonus compares against.
            UserData.DailyBonusLastCollectTimestamp = _dailyBonustimestamp;

            // NextRewardDay is the local time plus one day, written with DateTime.ToString, so its
            // format follows the current culture.
            var nextDay = DateTime.Now.AddDays(1);
            PlayerPrefs.SetString("NextRewardDay", nextDay.ToString());

            // After a day-14 claim the stored day returns to 0, so the next selection in the same
            // group looks for day 1. Example: claiming day 14 of group 2 stores day 0, and the
            // next lookup asks for group 2, day 1.
            if (UserData.DailyBonusLastCollectDay == 14)
            {
                UserData.DailyBonusLastCollectDay = 0;
            }

            Models.UserDataDao.Save(UserData);

            // Listeners are notified only after the UserData save.
            Messager.Broadcast(GameEvent.DailyRewardRevice);

            return claimDailyBonus;
        }

        /// <summary>
        /// Converts to UTC first, treating Local or Unspecified kinds as local time, then counts
        /// seconds since the Unix epoch; Convert.ToInt64 rounds the fractional seconds to the
        /// nearest whole number.
        /// </summary>
        public static long DateTimeToUnixTimestamp(DateTime dateTime)
        {
            return Convert.ToInt64((TimeZoneInfo.ConvertTimeToUtc(dateTime) -
                                    new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
        }

        /// <summary>
        /// The reverse conversion: seconds after the UTC epoch, returned as local time, so date
        /// boundaries in daily bonus selection follow the device's time zone.
        /// </summary>
        public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
        {
            DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            dateTime = dateTime.AddSeconds(unixTimeStamp);
            return dateTime.ToLocalTime();
        }

        /// <summary>
        /// Returns -1 before a timestamp is known; otherwise, the seconds from the stored
        /// timestamp's local time of day to midnight. Example: 18:30:00 is 66600 seconds, so the
        /// result is 19800 when OneDayInSecond is 86400.
        /// </summary>
        public int GetDailyBonusRemainingSeconds()
        {
            if (!GotDailyBonusTimestamp)
            {
                return -1;
            }

            var dailyBonusDateTime = UnixTimeStampToDateTime(_dailyBonustimestamp);

            return (int) (OneDayInSecond - new TimeSpan(dailyBonusDateTime.Hour, dailyBonusDateTime.Minute,
                dailyBonusDateTime.Second).TotalSeconds);
        }

        /// <summary>
        /// Fixed buff amounts for four daily bonus skill ids; any other id returns 0.
        /// </summary>
        public float GetDailyBonusSkillAmount(int skillId)
        {
            switch (skillId)
            {
                case 504: return 0.5f;
                case 503: return 0.01f;
                case 502: return 0.1f;
                case 501: return 0.5f;
                default: return 0;
            }
        }

        /// <summary>
        /// Returns 24 for any skill id.
        /// </summary>
        public int GetDailyBonusSkillBuffHours(int skillId)
        {
            return 24;
        }

        /// <summary>
        /// True when any daily bonus entry of type Trader has this id as its RewardId.
        /// </summary>
        public bool IsDailyBonusTrader(int traderId)
        {
            var dailyBonus = (from d in DailyBonusList where (d.RewardType == "Trader" && d.RewardId == traderId) select d).Count();
            return dailyBonus > 0;
        }

        /// <summary>
        /// Looks up the entry for the stored group and last collected day as they are, and returns
        /// null when no entry matches, as when the group is still 0.
        /// </summary>
        public Business.DailyBonus GetLastClaimedDailyBonus()
        {
            return DailyBonusList.Where(x => x.GroupId == UserData.DailyBonusCurrentGroupId && x.Day == UserData.DailyBonusLastCollectDay).FirstOrDefault();
        }

        #endregion
    }
}
