/*
 * Keeps the player's achievement progress, timed buffs, trader-skill bonuses and database commits
 * in step with the game state held by UserService. Progress and buff changes are made on in-memory
 * lists (UserAchievementList, UserBuffList), and each changed record is then written back through
 * its DAO. Completed achievements are reported to SocialService. UpdateTraderSkillAmount folds the
 * skills of the active traders into cached fields, and the buff getters such as TraderEarnCoinBuff
 * read those fields, so it has to run before them. Achievement updates lock _achievementLock, most
 * buff writes lock _buffLock, and commits lock _dbLock.
 */
using Melsatra;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SQLite4Unity3d;
using IXNETEC.Business;
using IXNETEC.Managers;
using IXNETEC.Models;
using UnityEngine;


namespace IXNETEC
{
    namespace Services
    {   
        public partial class UserService
        {
            /// <summary>
            /// Skill id matched in the UpdateTraderSkillAmount switch next to the TraderSkillId
            /// constants. Its Amount is added as is, not divided by 100, and
            /// GetTraderUpgradeReduceBuff later subtracts the total from 1.
            /// </summary>
            private const int GroupTraderUpgradeReduceSkillId = 241;

            #region AchievementService

            /// <summary>
            /// Returns the first achievement whose Title equals name exactly, or null when none
            /// matches.
            /// </summary>
            public Achievement GetAchievementByName(string name)
            {
                var achievement = AchievementList.FirstOrDefault(x => x.Title == name);
                if (achievement != null)
                {
                    return achievement;
                }
                return null;
            }

            /// <summary>
            /// Creates one user progress record, starting at rating 0 and amount 0, for each
            /// achievement type that has none yet. Types that already have a record are left alone.
            /// </summary>
            public void InitAddAllUserAchievement()
            {
                foreach (var achievement in AchievementList)
                {
                    // add new achievements
                    if (!UserAchievementList.Any(x => x.AchievementType == achievement.AchievementType))
                    {
                        var userAchievement = new UserAchievement
                        {
                            AchievementType = achievement.AchievementType,
                            Rating = 0,
                            Amount = 0
                        };

                        // The record is persisted before it is added to memory, so what is stored
                        // and what is held in the list match.
                        UserAchievementDao.Create(userAchievement);
                        UserAchievementList.Add(userAchievement);
                        // Links the record to the achievement entry for its current rating. Code
                        // further on reads Achievement.Amount as the target, so that link is
                        // needed.
                        userAchievement.Achievement = GetAchievement(userAchievement.AchievementType, userAchievement.Rating);
                    }
                }
            }

            /// <summary>
            /// Builds a map from mapped social achievement ids to a progress fraction. Only records
            /// whose achievement has a social id are included.
            /// </summary>
            public Dictionary<string, float> GetSocialAchievementProgress()
            {
                var socialAchievements = new Dictionary<string, float>();
                foreach (var userAchievement in UserAchievementList)
                {
                    if (userAchievement != null && userAchievement.Achievement != null && !string.IsNullOrEmpty(userAchievement.Achievement.SocialAchievementId))
                    {
                        var socialAchievementId = userAchievement.Achievement.SocialAchievementId;
                        socialAchievementId = GetGooglePlayAchievementId(userAchievement.Achievement.SocialAchievementId);
                        // Progress is Amount divided by the target. For example, 30 of 50 gives
                        // 0.6. The value is not clamped, so an amount above the target gives more
                        // than 1.
                        socialAchievements[socialAchievementId] = (float)(userAchievement.Amount / (double)userAchievement.Achievement.Amount);
                    }
                }
                return socialAchievements;
            }

            /// <summary>
            /// Brings stored progress up to date with what the player owns, for a fixed set of
            /// achievement types. When a target has already been met, it unlocks the achievement
            /// and reports it as complete.
            /// </summary>
            public void InitCheckingAchievement()
            {
                var achievementList = new[]
                    {
                        AchievementType.CollectTheme01,
                        AchievementType.CollectTheme02,
                        AchievementType.CollectTheme03,
                        AchievementType.CollectTheme04,
                        AchievementType.CollectTheme06,
                        AchievementType.EventId1,
                        AchievementType.EventId4,
                        AchievementType.CollectPlayerCustomization,
                        AchievementType.MaxCoinUS,
                        AchievementType.MaxCoinJapan,
                        AchievementType.MaxCoinSpooky,
                        AchievementType.MaxCoinEngland
                    };

                foreach (var achievementType in achievementList)
                {
                    var ua = GetUserAchievement(achievementType);
                    if (ua != null && ua.Achievement != null)
                    {
                        var needReport = false;
                        if (AchievementType.IsCollectThemeType(achievementType))
                        {
                            var themeId = AchievementType.GetCollectThemeId(achievementType);
                            if (themeId > 0)
                            {
                                var ownedDecorationCount = GetOwnedDecorationTheme(themeId);
                                // Progress only moves forward here. A recount lower than the
                                // stored amount is ignored.
                                if (ua.Amount < ownedDecorationCount)
                                {
                                    var decorationCount = GetDecorationCountByThemeId(themeId);
                                    // Reports once the player owns every decoration in the theme.
                                    // Either way, the stored amount becomes the number owned.
                                    if( decorationCount <= ownedDecorationCount )
                                    {
                                        // Already achieved - report
                                        needReport = true;
                                        CheckAchievementUnlock(ua.Achievement.Title, ua.Achievement.Rating);
                                    }
                                    ua.Amount = ownedDecorationCount;
                                    UserAchievementDao.Save(ua);
                                }
                            }
                        }
                        else if (AchievementType.IsEventType(achievementType))
                        {
                            var eventId = AchievementType.GetEventId(achievementType);
                            if (eventId > 0)
                            {
                                var ownedGachaCount = GetOwnedEventGachaCount(eventId);
                                // Works the same way as the theme check, but counts owned event
                                // gacha items against the event's total.
                                if (ua.Amount < ownedGachaCount)
                                {
                                    var eventGachaCount = GetEventGachaCountByEventId(eventId);
                                    if (eventGachaCount <= ownedGachaCount)
                                    {
                                        // Already achieved - report
                                        needReport = true;
                                        CheckAchievementUnlock(ua.Achievement.Title, ua.Achievement.Rating);
                                    }
                                    ua.Amount = ownedGachaCount;
                                    UserAchievementDao.Save(ua);
                                }
                            }
                        }
                        else if (achievementType == AchievementType.CollectPlayerCustomization)
                        {
                            var ownedPlayerCustomCount = GetOwnedPlayerCustom();
                            if (ua.Amount < ownedPlayerCustomCount)
                            {
                                // Only a count strictly above the target is clamped and reported.
                                // With a target of 20, owning 25 stores 20 and reports it. Owning
                                // exactly 20 stores 20 with no report.
                                if (ua.Achievement.Amount < ownedPlayerCustomCount)
                                {
                                    // Already achieved - report
                                    ua.Amount = ua.Achievement.Amount;
                                    needReport = true;
                                }
                                else
                                {
                                    ua.Amount = ownedPlayerCustomCount;
                                }
                                UserAchievementDao.Save(ua);
                            }
                        }
                        else if (AchievementType.IsMaxCoinType(achievementType))
                        {
                            // Each max-coin achievement checks one world map, and only if that map
                            // is unlocked. If the map is still locked, worldMapId stays 0 and the
                            // check is skipped.
                            int worldMapId = 0;
                            switch (achievementType)
                            {
                                case AchievementType.MaxCoinUS:
                                    if(IsUnlockedWorldMap(1) ) { worldMapId = 1; }
                                    break;
                                case AchievementType.MaxCoinJapan:
                                    if (IsUnlockedWorldMap(2)) { worldMapId = 2; }
                                    break;
                                case AchievementType.MaxCoinSpooky:
                                    if (IsUnlockedWorldMap(3)) { worldMapId = 3; }
                                    break;
                                case AchievementType.MaxCoinEngland:
                                    if (IsUnlockedWorldMap(5)) { worldMapId = 5; }
                                    break;
                            }
                            // Rating 0 means no reward tier has been collected yet. Only then is
                            // the player's best coin amount on that map compared with the target.
                            if (worldMapId != 0 && ua.Rating == 0)
                            {
                                if (ua.Achievement.Amount <= GetPlayerMaxCoin(worldMapId))
                                {
                                    // Already achieved - report
                                    ua.Amount = ua.Achievement.Amount;
                                    needReport = true;

                                    UserAchievementDao.Save(ua);
                                }
                            }
                        }

                        // A report needs a SocialService with an achievement id. The progress is
                        // sent only once the service is initialized, and it is sent as 100,
                        // meaning complete.
                        if (needReport && SocialService != null && !string.IsNullOrEmpty(ua.Achievement.SocialAchievementId))
                        {
                            var socialAchievementId = ua.Achievement.SocialAchievementId;
                            socialAchievementId = GetGooglePlayAchievementId(ua.Achievement.SocialAchievementId);
                            Debug.Log("report achievement - " + socialAchievementId);

                            if (SocialService.Inited)
                            {
                                SocialService.ReportAchievementProgress(socialAchievementId, 100);
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the progress record for the type, or null if InitAddAllUserAchievement has
            /// not created one.
            /// </summary>
            public UserAchievement GetUserAchievement( string achievementType )
            {
                return UserAchievementList.FirstOrDefault(x => x.AchievementType == achievementType);
            }

            /// <summary>
            /// Applies a progress event under _achievementLock. A record with a loaded Achievement
            /// must exist for the type, because its fields are read right away.
            /// </summary>
            public void UpdateAchievementAmount(string achievementType, long amount = 1)
            {
                lock (_achievementLock)
                {
                    var userAchievement = GetUserAchievement( achievementType );
                    // Progress changes only if the user counts as old (IsOldUserBefore1_3_0), or
                    // if the achievement is NewPlayerOnly and the user does not count as old.
                    if( ( userAchievement.Achievement.NewPlayerOnly && !IsOldUserBefore1_3_0() ) || IsOldUserBefore1_3_0() ) // New user type achievement eligibility check (2.0.0)
                    {
                        var needReport = false;

                        // Coin amount type
                        if (achievementType == AchievementType.CoinPerSecond || achievementType == AchievementType.CoinPerSecond2 || AchievementType.IsMaxCoinType(achievementType))
                        {
                            // Coin types keep a high-water mark, and amount is a new reading, not
                            // an increment. Say the stored value is 800 and the target 1000: a
                            // reading of 1200 is stored and reported. A later reading of 900 is
                            // ignored.
                            if (userAchievement.Amount < amount)
                            {
                                if (userAchievement.Amount < userAchievement.Achievement.Amount && amount >= userAchievement.Achievement.Amount)
                                {
                                    needReport = true;
                                }
                                userAchievement.Amount = amount;
                            }
                        }
                        // Decoration count type
                        else if (AchievementType.IsCollectThemeType(achievementType))
                        {
                            // Theme and event types recount what the player owns and ignore the
                            // amount argument. The stored amount can go down if the recount is
                            // lower.
                            var themeId = AchievementType.GetCollectThemeId(achievementType);
                            if (userAchievement.Achievement != null && themeId > 0)
                            {
                                var ownedDecorationCount = GetOwnedDecorationTheme(themeId);
                                if (GetDecorationCountByThemeId(themeId) <= ownedDecorationCount)
                                {
                                    // Already achieved - report
                                    needReport = true;
                                    CheckAchievementUnlock(userAchievement.Achievement.Title, userAchievement.Achievement.Rating);
                                }

                                userAchievement.Amount = ownedDecorationCount;
                            }
                        }
                        // Event type
                        else if (AchievementType.IsEventType(achievementType))
                        {
                            var eventId = AchievementType.GetEventId(achievementType);
                            if (userAchievement.Achievement != null && eventId > 0)
                            {
                                var ownedGachaCount = GetOwnedEventGachaCount(eventId);
                                if (GetEventGachaCountByEventId(eventId) <= ownedGachaCount)
                                {
                                    // Already achieved - report
                                    needReport = true;
                                    CheckAchievementUnlock(userAchievement.Achievement.Title, userAchievement.Achievement.Rating);
                                }

                                userAchievement.Amount = ownedGachaCount;
                            }
                        }
                        else
                        {
                            // Counter types add amount. A report fires only on the step that
                            // crosses the target. For example, with 48 stored, a target of 50 and
                            // amount 3, the total becomes 51 and the report fires.
                            if (userAchievement.Amount < userAchievement.Achievement.Amount && userAchievement.Amount + amount >= userAchievement.Achievement.Amount)
                            {
                                needReport = true;

                                if (userAchievement.Achievement.AchievementType == AchievementType.CollectPlayerCustomization)
                                {
                                    CheckAchievementUnlock(userAchievement.Achievement.Title, userAchievement.Achievement.Rating);
                                }
                            }
                            userAchievement.Amount += amount;
                        }

                        if (needReport && SocialService != null && !string.IsNullOrEmpty(userAchievement.Achievement.SocialAchievementId))
                        {
                            var socialAchievementId = userAchievement.Achievement.SocialAchievementId;
                            socialAchievementId = GetGooglePlayAchievementId(userAchievement.Achievement.SocialAchievementId);
                            Debug.Log("report achievement - " + socialAchievementId);

                            if (SocialService.Inited)
                            {
                                SocialService.ReportAchievementProgress(socialAchievementId, 100);
                            }
                        }

                        // The record is saved whenever the user is eligible, even if no branch
                        // changed it.
                        UserAchievementDao.Save(userAchievement);
                    }
                }
            }

            /// <summary>
            /// A reward can be collected when the claimed rating is below the rating of the linked
            /// achievement tier and the amount has reached that tier's target.
            /// </summary>
            public bool CanCollectUserAchievementReward(UserAchievement userAchievement)
            {
                if (userAchievement.Rating >= userAchievement.Achievement.Rating)
                {
                    return false;
                }

                if (userAchievement.Amount < userAchievement.Achievement.Amount)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Claims the current tier under _achievementLock. The next tier is looked up with
            /// Rating + 1 before Rating is incremented, so the record ends up pointing at the tier
            /// after the one just claimed.
            /// </summary>
            public void CollectUserAchievementReward(UserAchievement userAchievement)
            {
                lock (_achievementLock)
                {
                    userAchievement.Achievement = GetAchievement(userAchievement.AchievementType, userAchievement.Rating + 1);
                    userAchievement.Rating++;
                    UserAchievementDao.Save(userAchievement);

                    // recheck if there is any pending tutorial achievement reward.
                    UserData.HasAchievementReward = UserAchievementList.Any(x => x.Amount >= x.Achievement.Amount && x.Rating < x.Achievement.Rating && x.Achievement.NewPlayerOnly);
                }
            }

            /// <summary>
            /// Maps an internal social achievement key to its platform achievement id. An unknown
            /// key gives string.Empty.
            /// </summary>
            public string GetGooglePlayAchievementId( string socialAchievementId )
            {
                switch( socialAchievementId )
                {
                    case "artifact_trade": return "GOOGLE_PLAY_ACHIEVEMENT_ID_ARTIFACT_TRADE";
                    case "bonds_trade": return "GOOGLE_PLAY_ACHIEVEMENT_ID_BONDS_TRADE";
                    case "stock_trade": return "GOOGLE_PLAY_ACHIEVEMENT_ID_STOCK_TRADE";
                    case "coin_second_breakthrough": return "GOOGLE_PLAY_ACHIEVEMENT_ID_COIN_SECOND_BREAKTHROUGH";
                    case "collect_coins": return "GOOGLE_PLAY_ACHIEVEMENT_ID_COLLECT_COINS";
                    case "funiture_collector": return "GOOGLE_PLAY_ACHIEVEMENT_ID_FURNITURE_COLLECTOR";
                    case "impress_investors": return "GOOGLE_PLAY_ACHIEVEMENT_ID_IMPRESS_INVESTORS";
                    case "level_up_traders": return "GOOGLE_PLAY_ACHIEVEMENT_ID_LEVEL_UP_TRADERS";
                    case "open_gift_mails": return "GOOGLE_PLAY_ACHIEVEMENT_ID_OPEN_GIFT_MAILS";
                    default: return string.Empty;
                }
            }

            /// <summary>
            /// Counts one step of progress for event ids 1 and 4. Other events, and a null event,
            /// change nothing. UpdateAchievementAmount recounts owned gacha items for event types,
            /// so the 1 passed here does not affect the stored amount.
            /// </summary>
            public void UpdateEventAchievement(EventData activeEventData)
            {
                if (activeEventData != null)
                {
                    switch (activeEventData.EventId)
                    {
                        case 1:
                            {
                                UpdateAchievementAmount(AchievementType.EventId1, 1);
                            }
                            break;

                        case 4:
                            {
                                UpdateAchievementAmount(AchievementType.EventId4, 1);
                            }
                            break;
                    }
                }
            }

            #endregion

            #region BubbleTextService

            /// <summary>
            /// Picks a random matching bubble text by sorting the matches on a random key. Lines
            /// written for the given trader are preferred, and the generic lines with TraderId 0
            /// are the fallback. Returns null if neither set has a match.
            /// </summary>
            public BubbleText GetBubbleText(string bubbleTextType, string bubbleCharacterType, int traderId = 0)
            {
                var bubbleText = BubbleTextList
                    .Where(x => x.BubbleTextType == bubbleTextType && x.BubbleCharacterType == bubbleCharacterType &&
                                x.TraderId == traderId)
                    .OrderBy(x => UnityEngine.Random.value)
                    .FirstOrDefault();
                if (bubbleText != null)
                {
                    return bubbleText;
                }

                return BubbleTextList
                    .Where(x => x.BubbleTextType == bubbleTextType && x.BubbleCharacterType == bubbleCharacterType &&
                                x.TraderId == 0)
                    .OrderBy(x => UnityEngine.Random.value)
                    .FirstOrDefault();
            }

            #endregion BubbleTextService

            #region TraderSkillService

            /// <summary>
            /// Rebuilds all cached trader-skill bonuses from the active traders' skills. Percent
            /// skill amounts become fractions, so a skill amount of 15 adds 0.15. Per-trader
            /// bonuses are keyed by UserTraderId, and group bonuses by trader rank.
            /// </summary>
            public void UpdateTraderSkillAmount()
            {
                #region cal gift box add amount
                var investmentList = GetActiveUserTraderList(0, false);
                var giftBoxAddAmount = 0f;
                var coinTapAddAmount = 0f;
                var tapEventCooldownReduceAmount = 0;
                var tapEventDurationAddAmount = 0;
                var grpPoliceBribeChanceAmount = 0f;
                var traderChanceAddAmount = 0f;
                var grpFrenzyChanceAddAmount = 0f;
                var grpTraderJailTimeReduce = 0f;
                var playerSkillTimeReduceAmount = 0f;
                var grpMarginalBorrowAddAmount = 0f;
                var grpMarginalTradeCooldownReduceAmount = 0f;
                var gemTradingChanceIncrease = 0f;

                // The dictionaries are cleared, not replaced. Because dictionaries are reference
                // types, the underscore fields assigned at the end point to these same instances,
                // and readers see the rebuilt values.
                earningAddAmount.Clear();
                groupEarningAddAmount.Clear();
                accuracyAddAmount.Clear();
                groupAccuracyAddAmount.Clear();
                learningAddAmount.Clear();
                tradingLearningAddAmount.Clear();
                groupTradingLearningAddAmount.Clear();
				var groupTraderUpgradeCoinReduce = 0f;

                // The group dictionaries are seeded with ranks 1 to 5, so that the += indexer
                // below and the lookups in the buff getters find a key. A trader rank outside 1 to
                // 5 would throw KeyNotFoundException.
                for (var rank = 1; rank <= 5; rank++)
                {
                    groupEarningAddAmount.Add(rank, 0);
                    groupAccuracyAddAmount.Add(rank, 0);
                    groupTradingLearningAddAmount.Add(rank, 0);
                }

                foreach (var activeTrader in investmentList)
                {
                    var traderSkill = activeTrader.TraderSkill;
                    if (traderSkill != null)
                    {
                        switch (traderSkill.SkillId)
                        {
                            // The skills listed with a bare break contribute nothing to these
                            // cached totals.
                            case TraderSkillId.NoobIsUs:
                                break;

                            case TraderSkillId.TheWeddingFlower:
                                break;
                            case TraderSkillId.TheKissingBaby:
                                break;
                            case TraderSkillId.MisOfficiallyMrs:
                                break;
                            case TraderSkillId.HoneymoonBeeper:
                                break;
                            case TraderSkillId.GiveAway:
                                break;
                            case TraderSkillId.Emoji1:
                                break;
                            case TraderSkillId.Emoji2:
                                break;
                            case TraderSkillId.Emoji3:
                                break;
                            case TraderSkillId.GreatTuna:
                                break;
                            case TraderSkillId.WaterIsLife:
                                break;
                            case TraderSkillId.HappyTraders:
                                break;
                            case TraderSkillId.LuckyMimi:
                                break;
                            case TraderSkillId.CorporateTax:
                                break;
                            case TraderSkillId.Edit:
                                break;
                            case TraderSkillId.CoconutMilkBath:
                                break;

                            case TraderSkillId.EarnAmountPercent:
                                // Several skills on the same trader add up under one key. For
                                // example, two 10-point earn skills give 0.2.
                                if (earningAddAmount.ContainsKey(activeTrader.UserTraderId))
                                {
                                    earningAddAmount[activeTrader.UserTraderId] += traderSkill.Amount / 100f;
                                }
                                else
                                {
                                    earningAddAmount.Add(activeTrader.UserTraderId, traderSkill.Amount / 100f);
                                }
                                break;

                            case TraderSkillId.GiftAmountPercent:
                                giftBoxAddAmount += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.CoinTapAmountPercent:
                                coinTapAddAmount += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.GroupEarningIncreasePercent:
                                groupEarningAddAmount[activeTrader.Trader.TraderRank] += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.AccuracyPercent:
                                if (accuracyAddAmount.ContainsKey(activeTrader.UserTraderId))
                                {
                                    accuracyAddAmount[activeTrader.UserTraderId] += traderSkill.Amount / 100f;
                                }
                                else
                                {
                                    accuracyAddAmount.Add(activeTrader.UserTraderId, traderSkill.Amount / 100f);
                                }
                                break;

                            case TraderSkillId.GrpAccuracyIncreasePercent:
                                groupAccuracyAddAmount[activeTrader.Trader.TraderRank] += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.PassiveLearningPercent:
                                if (learningAddAmount.ContainsKey(activeTrader.UserTraderId))
                                {
                                    learningAddAmount[activeTrader.UserTraderId] += traderSkill.Amount / 100f;
                                }
                                else
                                {
                                    learningAddAmount.Add(activeTrader.UserTraderId, traderSkill.Amount / 100f);
                                }
                                break;

                            case TraderSkillId.GrpTradingLearningPercent:
                                groupTradingLearningAddAmount[activeTrader.Trader.TraderRank] += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.TradingLearningPercent:
                                if (tradingLearningAddAmount.ContainsKey(activeTrader.UserTraderId))
                                {
                                    tradingLearningAddAmount[activeTrader.UserTraderId] += traderSkill.Amount / 100f;
                                }
                                else
                                {
                                    tradingLearningAddAmount.Add(activeTrader.UserTraderId, traderSkill.Amount / 100f);
                                }
                                break;

                            case TraderSkillId.TapEventCooldownReduce:
                                // The cooldown reduction is summed as a positive whole number,
                                // whatever the skill amount's sign. An amount of -3 adds 3. The
                                // cast drops any fraction.
                                tapEventCooldownReduceAmount += Math.Abs( (int)traderSkill.Amount );
                                break;

                            case TraderSkillId.TapEventDurationAdd:
                                // The duration cast truncates toward zero, so an amount of 2.7
                                // adds 2.
                                tapEventDurationAddAmount += (int)traderSkill.Amount;
                                break;

                            case TraderSkillId.GrpPoliceBribeChanceIncrease:
                                grpPoliceBribeChanceAmount += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.TraderQuestChanceIncrease:
                                traderChanceAddAmount += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.GrpBullBearTradeChanceIncrease:
                                grpFrenzyChanceAddAmount += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.GrpTraderJailTimeShorten:
                                grpTraderJailTimeReduce += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.PlayerSkillTimeReduce:
                                playerSkillTimeReduceAmount += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.GrpMarginalTradeBorrowAdd:
                                grpMarginalBorrowAddAmount += traderSkill.Amount / 100f;
                                break;

                            case TraderSkillId.GrpMarginalTradeCooldownReduce:
                                grpMarginalTradeCooldownReduceAmount += traderSkill.Amount / 100f;
                                break;
                            case TraderSkillId.GemTradeChanceIncrease:
                                gemTradingChanceIncrease += traderSkill.Amount / 100f;
                                break;
                            // Unlike the other cases, this amount is not divided by 100. It is
                            // used directly as the fraction subtracted in
                            // GetTraderUpgradeReduceBuff.
                            case GroupTraderUpgradeReduceSkillId:
                                groupTraderUpgradeCoinReduce += activeTrader.TraderSkill.Amount;
                                break;
                        }
                    }
                }
                #endregion

                // The totals are published only after the loop finishes, so the scalar fields are
                // set all together.
                _giftBoxAddAmount = giftBoxAddAmount;
                _coinTapAddAmount = coinTapAddAmount;
                _earningAddAmount = earningAddAmount;
                _groupEarningAddAmount = groupEarningAddAmount;
                _accuracyAddAmount = accuracyAddAmount;
                _groupAccuracyAddAmount = groupAccuracyAddAmount;
                _learningAddAmount = learningAddAmount;
                _tradingLearningAddAmount = tradingLearningAddAmount;
                _groupTradingLearningAddAmount = groupTradingLearningAddAmount;
                _tapEventCooldownReduceAmount = tapEventCooldownReduceAmount;
                _tapEventDurationAddAmount = tapEventDurationAddAmount;
                _grpPoliceBribeChanceAmount = grpPoliceBribeChanceAmount;
                _traderChanceAddAmount = traderChanceAddAmount;
                _grpFrenzyChanceAddAmount = grpFrenzyChanceAddAmount;
                _grpTraderJailTimeReduce = grpTraderJailTimeReduce;
                _playerSkillTimeReduceAmount = playerSkillTimeReduceAmount;
                _grpMarginalBorrowAddAmount = grpMarginalBorrowAddAmount;
                _grpMarginalTradeCooldownReduceAmount = grpMarginalTradeCooldownReduceAmount;
                _gemTradingChanceIncrease = gemTradingChanceIncrease;
                _groupTraderUpgradeCoinReduce = groupTraderUpgradeCoinReduce;
            }

            private float GetMajotTradeBuffAmount()
            {
                return GetUserSkillBuffAmount(KingArthurRewardTraderId);
            }

            /// <summary>
            /// Returns a bonus from an active user skill that has a current upgrade, and 0
            /// otherwise. By default the bonus is the upgrade amount times 0.01, so 25 gives 0.25.
            /// With secValue set, fixed values apply instead: 1 for JfkReward, 0.05 for
            /// KingArthurReward, and 0 for any other skill.
            /// </summary>
            private float GetUserSkillBuffAmount(int skillId, bool secValue = false)
            {
                var amount = 0f;

                var userSkill = GetUserSkill(skillId);

                if (userSkill != null && userSkill.CurrentSkillUpgrade != null && userSkill.ActionType == "Active")
                {
                    if( secValue )
                    {
                        switch( skillId )
                        {
                            case UserSkillId.JfkReward:
                                return 1;
                            case UserSkillId.KingArthurReward:
                                return 0.05f;
                        }
                        return amount;
                    }
                    amount = userSkill.CurrentSkillUpgrade.Amount * 0.01f;
                }
                return amount;
            }

            /// <summary>
            /// Adds up the fractional earning bonuses for one trader: two user skills, the trader's
            /// own earn skills, its rank's group skills, and the player-customization bonus when it
            /// is owned. The caller decides how to apply the sum.
            /// </summary>
            public float TraderEarnCoinBuff(UserTrader userTrader)
            {
                var amount = 0f;

                amount += GetUserSkillBuffAmount(UserSkillId.WarrenReward);
                amount += GetUserSkillBuffAmount(UserSkillId.KingArthurReward);
                amount += _earningAddAmount.ContainsKey(userTrader.UserTraderId) ? _earningAddAmount[userTrader.UserTraderId] : 0;
                amount += _groupEarningAddAmount[userTrader.Trader.TraderRank];

                if(HasPlayerCustomSkill(PlayerCustomSkillId.HideBonus))
                {
                    amount += GetPlayerCustomSkillAmount(PlayerCustomSkillId.HideBonus);
                }

                return amount;
            }

            /// <summary>
            /// Adds up the accuracy bonuses for one trader: its own skills, its rank's group
            /// skills, the decoration skill for its rank, a flat 0.05 while KingArthurReward is
            /// active, and the daily-bonus amount while that buff exists.
            /// </summary>
            public float TraderAccuracyBuff(UserTrader userTrader)
            {
                var amount = 0f;

                amount += _accuracyAddAmount.ContainsKey(userTrader.UserTraderId) ? _accuracyAddAmount[userTrader.UserTraderId] : 0;
                amount += _groupAccuracyAddAmount[userTrader.Trader.TraderRank];
                amount += GetDecorationSkillAmount(UserSkillId.GoldenTablet, userTrader.Trader.TraderRank);
                amount += GetUserSkillBuffAmount(UserSkillId.KingArthurReward, true);

                if(IsUserBuffExist(BuffType.GrpTraderAccuracyIncrease))
                {
                    amount += GetDailyBonusSkillAmount(DailyRewardId.GrpTraderAccuracyIncrease);
                }

                return amount;
            }

            /// <summary>
            /// Returns a multiplier that starts at 1. For example, a trader with its own 0.1
            /// learning bonus and an active JfkReward gets 1 + 0.1 + 1 = 2.1.
            /// </summary>
            public float PassiveLearningBuff(UserTrader userTrader)
            {
                return 1 + (_learningAddAmount.ContainsKey(userTrader.UserTraderId) ? _learningAddAmount[userTrader.UserTraderId] : 0) + GetUserSkillBuffAmount(UserSkillId.JfkReward, true);
            }

            /// <summary>
            /// Works like PassiveLearningBuff but also adds the rank's group trading-learning
            /// bonus. The traderInvestment argument is not read.
            /// </summary>
            public float TradingLearningBuff(UserTrader userTrader, TraderInvestment traderInvestment)
            {
                return 1 + (_tradingLearningAddAmount.ContainsKey(userTrader.UserTraderId) ? _tradingLearningAddAmount[userTrader.UserTraderId] : 0) + _groupTradingLearningAddAmount[userTrader.Trader.TraderRank] + GetUserSkillBuffAmount(UserSkillId.JfkReward, true);
            }

			/// <summary>
			/// Returns the multiplier applied to a trader's upgrade cost. For example, an own
			/// reduce skill of 0.2 and a group reduction of 0.1 give 1 - 0.2 - 0.1 = 0.7. The
			/// result is clamped at 0, so large reductions make the upgrade free instead of
			/// negative.
			/// </summary>
			public float GetTraderUpgradeReduceBuff(UserTrader ut)
			{
				float reduceDiscount = 1f;

				if(ut.TraderSkill != null && ut.TraderSkill.SkillId == TraderSkillId.TraderUpgradeReduce) {
					reduceDiscount -= ut.TraderSkill.Amount;
				}

				reduceDiscount -= _groupTraderUpgradeCoinReduce;
				
				if(reduceDiscount < 0f) {
					reduceDiscount = 0f;
				}
				return reduceDiscount;
			}

            #endregion TraderSkillService

            #region BuffService

            /// <summary>
            /// Pads the buff list with empty slots of type None until it holds BUFF_COUNT entries.
            /// For example, a limit of 10 with 7 slots present creates 3. If the list is already at
            /// or above the limit, the loop does nothing.
            /// </summary>
            public void InitAddAllUserBuff()
            {
                var missingBuffCount = BUFF_COUNT - UserBuffList.Count();
                for (var i = 1; i <= missingBuffCount; i++)
                {
                    var userBuff = new UserBuff
                    {
                        BuffType = BuffType.None
                    };

                    UserBuffDao.Create(userBuff);
                    UserBuffList.Add(userBuff);
                }
            }

            /// <summary>
            /// A buff of the same type that applies on the current map or on every map is extended
            /// by duration, and its amount is kept. Otherwise the first free slot is filled. If
            /// there is no free slot, the buff is dropped without notice.
            /// </summary>
            public void AddUserBuff(string buffType, float amount, int duration)
            {
                var userBuff = UserBuffList.FirstOrDefault(x => x.BuffType == buffType);

                if (userBuff != null)
                {
                    if (userBuff.WorldMapId == GetCurrentWorldMapId() || userBuff.WorldMapId == 0)
                    {
                        userBuff.RemainTime += duration;
                        UserBuffDao.Save(userBuff);
                        // Earnings are recomputed after any buff change, so that coin output
                        // reflects the new buff at once.
                        UpdateCurrentEarnCoin();
                        return;
                    }
                }

                // This point is also reached when a same-type buff exists only on another map. In
                // that case a second slot of that type is filled for the current map.
                userBuff = UserBuffList.FirstOrDefault(x => x.BuffType == BuffType.None);

                if (userBuff != null)
                {
                    userBuff.RemainTime = duration;
                    userBuff.Amount = amount;
                    userBuff.BuffType = buffType;

                    // CoinHold and Overpowered buffs get world map 0, so GetUserBuffAmount counts
                    // them on every map. Other buffs are tied to the current map.
                    if (buffType == BuffType.CoinHold || buffType == BuffType.Overpowered)
                    {
                        userBuff.WorldMapId = 0;
                    }
                    else
                    {
                        userBuff.WorldMapId = GetCurrentWorldMapId();
                    }

                    UserBuffDao.Save(userBuff);

                    UpdateCurrentEarnCoin();
                }
            }

            /// <summary>
            /// Fills a free slot from a mail reward, tied to the current map. A mail type other
            /// than the two below leaves the slot typed None, so other code can claim it again as
            /// free.
            /// </summary>
            public void AddUserBuff(Mail mail)
            {
                lock (_buffLock)
                {
                    var userBuff = UserBuffList.FirstOrDefault(x => x.BuffType == BuffType.None);

                    if (userBuff != null)
                    {
                        userBuff.RemainTime = mail.Duration;
                        userBuff.Amount = mail.Amount;

                        switch (mail.MailType)
                        {
                            case "MajorTrade":
                                userBuff.BuffType = BuffType.MajorTrade;
                                break;

                            case "AutomatedTrading":
                                userBuff.BuffType = "AutomatedTrading";
                                break;
                        }

                        userBuff.WorldMapId = GetCurrentWorldMapId();

                        UserBuffDao.Save(userBuff);

                        UpdateCurrentEarnCoin();
                    }
                }
            }

            /// <summary>
            /// Store-product buffs go into a free slot with world map 0, so they apply on every
            /// map. If no slot is free, nothing happens.
            /// </summary>
            public void AddUserBuff(StoreProduct storeProduct)
            {
                lock (_buffLock)
                {
                    var userBuff = UserBuffList.FirstOrDefault(x => x.BuffType == BuffType.None);

                    if (userBuff != null)
                    {
                        userBuff.RemainTime = storeProduct.Duration;
                        userBuff.Amount = storeProduct.Amount;

                        switch (storeProduct.ProductType)
                        {
                            case ProductType.CoinHold:
                                userBuff.BuffType = BuffType.CoinHold;
                                break;

                            case ProductType.Overpowered:
                                userBuff.BuffType = BuffType.Overpowered;
                                break;
                        }

                        userBuff.WorldMapId = 0;

                        UserBuffDao.Save(userBuff);

                        UpdateCurrentEarnCoin();
                    }
                }
            }

            /// <summary>
            /// Maps the daily reward to a buff type. An existing buff of that type is reset, not
            /// extended, to the configured number of hours. For example, 2 hours becomes 7200
            /// seconds. The amount comes from the daily-bonus configuration, not from the
            /// DailyBonus argument.
            /// </summary>
            public void AddUserBuff(DailyBonus dailyBonus)
            {
                lock (_buffLock)
                {
                    string buffType = null;

                    switch (dailyBonus.RewardId)
                    {
                        case DailyRewardId.GrpPlayerInvestRefreshReduce:
                            buffType = BuffType.GrpPlayerInvestRefreshReduce;
                            break;

                        case DailyRewardId.GrpTraderAccuracyIncrease:
                            buffType = BuffType.GrpTraderAccuracyIncrease;
                            break;

                        case DailyRewardId.MarginalTradersBorrowAdd:
                            buffType = BuffType.MarginalTradersBorrowAdd;
                            break;

                        case DailyRewardId.GemRecoverReduce:
                            buffType = BuffType.GemRecoverReduce;
                            break;
                    }

                    var userBuff = UserBuffList.FirstOrDefault(x => x.BuffType == buffType);

                    if (userBuff != null)
                    {
                        userBuff.RemainTime = GetDailyBonusSkillBuffHours(dailyBonus.RewardId) * 60 * 60;
                        userBuff.Amount = GetDailyBonusSkillAmount(dailyBonus.RewardId);
                        userBuff.WorldMapId = 0;

                        UserBuffDao.Save(userBuff);

                        return;
                    }

                    // Reached only when no buff of this type exists. It takes the first free slot,
                    // or does nothing if none is free.
                    userBuff = UserBuffList.FirstOrDefault(x => x.BuffType == BuffType.None);

                    if (userBuff != null)
                    {
                        userBuff.RemainTime = GetDailyBonusSkillBuffHours(dailyBonus.RewardId) * 60 * 60;
                        userBuff.Amount = GetDailyBonusSkillAmount(dailyBonus.RewardId);
                        userBuff.BuffType = buffType;
                        userBuff.WorldMapId = 0;

                        UserBuffDao.Save(userBuff);
                    }
                }
            }

            /// <summary>
            /// Checks for the buff type on any map, unlike GetUserBuffAmount, which filters by map.
            /// </summary>
            public bool IsUserBuffExist(string buffType)
            {
                return UserBuffList.Any(x => x.BuffType == buffType);
            }

            public float GetUserBuffAmount(string buffType)
            {
                // Sums the amounts of every matching buff that applies on the current map or on
                // all maps, so stacked slots of one type add together.
                return UserBuffList.Where(x => x.BuffType == buffType && (x.WorldMapId == GetCurrentWorldMapId() || x.WorldMapId == 0)).Sum(x => x.Amount);
            }

            /// <summary>
            /// While the daily borrow buff exists, adds its configured amount to the summed group
            /// borrow skill of the active traders.
            /// </summary>
            public float GetMarginalTradeBorrowBuffAmount()
            {
                var buffAmount = 0.0f;

                // Daily Bonus
                if (IsUserBuffExist(BuffType.MarginalTradersBorrowAdd))
                {
                    buffAmount += GetDailyBonusSkillAmount(DailyRewardId.MarginalTradersBorrowAdd);
                }

                return buffAmount + _grpMarginalBorrowAddAmount;
            }

            public float GetMarginalTradingCooldownReduceAmount()
            {
                return _grpMarginalTradeCooldownReduceAmount;
            }

            public float GetGemTradingChance()
            {
                // Scales the base chance by the summed gem-trade skill fraction. With no such
                // skill the increase is 0, so the chance is 0.
                return GeneralConfig.BaseTraderGemTradeChance * _gemTradingChanceIncrease;
            }

            /// <summary>
            /// Multiplies by the configured daily-bonus factor without checking that the buff is
            /// active. The cast truncates, so 10 times 0.75 gives 7.
            /// </summary>
            public int GetBuffReducedRefreshAmount( int currentAmount )
            {
                return (int)(currentAmount * GetDailyBonusSkillAmount(DailyRewardId.GrpPlayerInvestRefreshReduce));
            }

            #endregion BuffService

            #region OtherServices

            /// <summary>
            /// Drops the cached connection reference held in _Connection.
            /// </summary>
            public void ResetConnection()
            {
                _Connection = null;
            }

            /// <summary>
            /// Opens a transaction on the connection if none is active, so that the unit-of-work
            /// commit runs inside one. Then it clears the pending flag and records the commit time
            /// under _dbLock.
            /// </summary>
            public void CommitUnitOfWork()
            {
                lock (_dbLock)
                {
                    if (Connection != null && ! Connection.IsInTransaction)
                        Connection.BeginTransaction();

                    UnitOfWork.Commit();
                    _ShouldCommitUnitOfWork = false;
                    LastCommitUnitOfWorkTime = GameTime.CurrentGameTime;
                }
            }

            /// <summary>
            /// Commits the open transaction, first starting one if needed, so that Commit always
            /// has a transaction to end. If the commit throws, the error is logged and the
            /// transaction rolled back, and the pending flag and last commit time stay as they
            /// were.
            /// </summary>
            public void CommitDatabase()
            {
                lock (_dbLock)
                {
                    try
                    {
                        if (Connection != null)
                        {
                            if (!Connection.IsInTransaction)
                                Connection.BeginTransaction();

                            Connection.Commit();
                        }

                        _ShouldCommitDatabase = false;
                        LastCommitDatabaseTime = GameTime.CurrentGameTime;
                    }
                    catch (Exception exception)
                    {
                        Debug.LogError("DB exception: " + exception.Message);
                        Connection.Rollback();
                    }
                }
            }

            /// <summary>
            /// Coroutine that forces each preload property to load by calling its getter through
            /// reflection, including non-public getters. It yields progress after each one. With 4
            /// properties it yields 0, 0.25, 0.5, 0.75 and then 1. An empty list yields only 1.
            /// </summary>
            public IEnumerator PreloadAsync()
            {
                var total = PreloadPropertyList.Count;
                for ( int i = 0; i < total; i++)
                {
                    PreloadPropertyList[i].GetGetMethod(true).Invoke(this, null);
                    yield return (float)i / (float) total;
                }

                yield return 1.0f;
            }

            /// <summary>
            /// A product id of 0 checks the general starter-pack flag in UserStats. Any other id
            /// checks for a purchased bundle record with that product id.
            /// </summary>
            public bool HasBoughtStarterPack(int storeProductId = 0)
            {
                if (storeProductId == 0)
                {
                    return UserStats.StarterPack;
                }
                else
                {
                    return UserStoreProductBundleList.Any(x => x.StoreProductId == storeProductId && x.Purchased == true);
                }
            }

            /// <summary>
            /// Returns false while UserStats is not loaded, and otherwise the stored flag.
            /// </summary>
            public bool HasShowRateUsPopup()
            {
                return UserStats == null ? false : UserStats.ShowRateUsPopup;
            }

            /// <summary>
            /// Returns false while UserStats is not loaded, and otherwise the stored flag.
            /// </summary>
            public bool HasGainFBFollowGem ()
            {
                return UserStats == null ? false : UserStats.FBFollowGem;
            }
            #endregion OtherServices
        }
    }
}
