/*
 * Runs the timed bookkeeping for the user's game state against CurrentGameTime. Most methods
 * compare an entity's LastUpdateTime with CurrentGameTime and, once about a second has passed,
 * stamp the new time and count that entity's remaining-time fields down by one. When a countdown
 * reaches zero, the method hands off to an action or earning method, and it saves the entity
 * through its Dao only every few ticks. Because ticks are gated by elapsed time rather than by
 * call count, calling these methods more often does not speed the countdowns. Shared state flows
 * between methods: UpdatePlayerRemainTime and UpdateCoinHoldBuffRemainTime write
 * UserPlayer.TapCountPerSecond, and UpdateUserData reads it to run the trader sleep timer.
 */
using Melsatra;
using System;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;
using UnityEngine;

namespace IXNETEC.Services
{
    public partial class UserService
    {

        /// <summary>
        /// Reports the player's max coin only when it is above the last reported value and
        /// SocialService is initialised. LastLeaderboardCoin works as a high-water mark: with a
        /// mark of 500, a max of 500 returns early and a max of 800 goes on.
        /// </summary>
        public void SubmitToLeaderboard()
        {
            if (LastLeaderboardCoin >= GetPlayerMaxCoin() || !SocialService.Inited)
            {
                return;
            }
            // The mark moves before the cheat and leaderboard-id checks. A blocked report still
            // uses up the new high value, so that value is not retried on later calls.
            LastLeaderboardCoin = GetPlayerMaxCoin();
            if (!IXNETECApplicationDetails.CurrentDetails.EnableCheat && !HasCheated())
            {
                // A null leaderboard id for the current world map skips the report quietly.
                var leaderboardId = ApplicationDetails.CurrentDetails.LeaderboardInfo.GetLeaderboardId(GetCurrentWorldMapId());
                if (leaderboardId != null)
                    SocialService.ReportLeaderBoardScore(leaderboardId, GetPlayerMaxCoin());
            }

        }
        /// <summary>
        /// Pays the coins queued in _massiveEarnCoinStack out through EarnCoin, at most one
        /// _massiveEarnCoinDivision chunk per call. The pay rate depends on how many chunks are
        /// still queued.
        /// </summary>
        public void UpdateMassiveEarnCoin()
        {
            if (_massiveEarnCoinStack > 0)
            {
                // _massiveCount cycles 1, 2, 0, 1, … over successive calls and serves as a
                // three-step phase for the slower branches below.
                _massiveCount++;
                if (_massiveCount > 2)
                    _massiveCount = 0;

                // With more than ten chunks queued, every call pays one chunk. For example,
                // division 100 and stack 1500 pays 100 per call.
                if (_massiveEarnCoinStack > (_massiveEarnCoinDivision * 10))
                {
                    lock (_massiveEarnCoinLock)
                    {
                        long addCoin = Math.Min(_massiveEarnCoinStack, _massiveEarnCoinDivision);
                        _massiveEarnCoinStack -= addCoin;
                        EarnCoin(addCoin);
                    }
                }
                else if (_massiveEarnCoinStack > (_massiveEarnCoinDivision * 5) && _massiveCount % 2 == 1)
                {
                    // With more than five but at most ten chunks queued, phase 1 pays here and
                    // phase 2 falls through to the last branch. Two calls in three therefore pay.
                    lock (_massiveEarnCoinLock)
                    {
                        long addCoin = Math.Min(_massiveEarnCoinStack, _massiveEarnCoinDivision);
                        _massiveEarnCoinStack -= addCoin;
                        EarnCoin(addCoin);
                    }
                }
                else if (_massiveCount == 2)
                {
                    // With five chunks or fewer, only phase 2 pays, which is one call in three.
                    // Math.Min pays the remainder when less than a chunk is left: stack 30 with
                    // division 100 pays 30 and empties the stack.
                    lock (_massiveEarnCoinLock)
                    {
                        long addCoin = Math.Min(_massiveEarnCoinStack, _massiveEarnCoinDivision);
                        _massiveEarnCoinStack -= addCoin;
                        EarnCoin(addCoin);
                    }
                }
            }
        }
        /// <summary>
        /// Once per second, this computes the automatic coin rate for achievements and publishes
        /// the taps counted in the last second to UserPlayer. It then resets the tap counter and
        /// counts down the player's action time.
        /// </summary>
        private void UpdatePlayerRemainTime()
        {
            if (UserPlayer == null)
                return;

            if (CurrentGameTime - UserPlayer.LastUpdateTime >= 1)
            {
                UserPlayer.LastUpdateTime = CurrentGameTime;

                var coinRecoverBuffValue = GetUserBuffAmount("CoinHold");
                var majorTraderBuffValue = GetUserBuffAmount("MajorTrade");

                // The rate is (taps this second + CoinHold buff) × CoinTap upgrade amount ×
                // (CoinTapBuff + MajorTrade buff), plus trader income per second. For example, 3
                // taps, buff 2, upgrade 10, CoinTapBuff 1 and MajorTrade 0 give 50 before trader
                // income.
                var autoTappingRate = (_tapCountPerSecond + coinRecoverBuffValue) * CoinTap.CurrentSkillUpgrade.Amount * (CoinTapBuff + majorTraderBuffValue);
                var autoCoin = autoTappingRate + GetTotalTraderEarnCoinPerSecond();

                // Both achievement counters receive the same per-second figure.
                UpdateAchievementAmount("CoinPerSecond", (int)autoCoin);
                UpdateAchievementAmount("CoinPerSecond2", (int)autoCoin);


                // While the finger is down and the player is Idle, an active HoldingCoin skill
                // with time left and the CoinHold buff add to the tap counter. This happens after
                // autoCoin was computed, so these additions reach only the published
                // TapCountPerSecond.
                if (_fingerDown && UserPlayer.ActionType == "Idle")
                {
                    var userSkill = GetUserSkill(PlayerSkillId.HoldingCoin);
                    if (userSkill != null)
                    {
                        var actionType = userSkill.ActionType;
                        if (actionType == "Active" && userSkill.ActionRemainTime > 0)
                        {
                            _tapCountPerSecond += (int)userSkill.CurrentSkillUpgrade.Amount;
                        }
                    }

                    _tapCountPerSecond += (int)coinRecoverBuffValue;
                }
                // The counter is published and then zeroed, so the next one-second window starts
                // from nothing.
                UserPlayer.TapCountPerSecond = _tapCountPerSecond;
                _tapCountPerSecond = 0;

                // The countdown stops at zero and never goes negative.
                if (UserPlayer.ActionRemainTime > 0)
                {
                    UserPlayer.ActionRemainTime--;
                }
                // Under _playerLock, a Disabled player whose time has run out moves to
                // DisableReturn. Any other action type at zero is left unchanged.
                lock (_playerLock)
                {
                    if (UserPlayer.ActionRemainTime == 0)
                    {
                        var actionType = UserPlayer.ActionType;
                        if (actionType == "Disabled")
                        {
                            UpdatePlayerAction("DisableReturn");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each police entry, checked strictly more than one second apart, a police in Standby
        /// with a positive TraderId moves to ComeTransition when HasCoolDownInvestor is true for
        /// its key. Nothing runs when _enableNpc is off.
        /// </summary>
        private void UpdateUserPolice()
        {
            if (_enableNpc)
            {
                foreach (var pair in UserPoliceDictionary)
                {
                    var userPolice = pair.Value;
                    // Null entries in the dictionary are skipped.
                    if (userPolice == null)
                        continue;
                    if (CurrentGameTime - userPolice.LastUpdateTime > 1.0f)
                    {
                        userPolice.LastUpdateTime = CurrentGameTime;

                        var actionType = userPolice.ActionType;
                        var traderId = userPolice.TraderId;
                        if (traderId > 0 && actionType == "Standby")
                        {
                            var hasCoolDown = HasCoolDownInvestor(pair.Key);
                            if (hasCoolDown)
                            {
                                UpdatePoliceAction("ComeTransition", userPolice.UserPoliceId);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Drives trader income and timers. Frenzy income ticks every 0.2 seconds, and the main
        /// countdowns tick strictly more than one second apart. A second pass handles jailed
        /// traders, taken from UserTraderList.
        /// </summary>
        private void UpdateUserTraderRemainTime()
        {
            foreach (var userTrader in AllActiveUserTraderList)
            {
                if (userTrader.ActionType == "IdleFrenzy")
                {
                    if (CurrentGameTime - userTrader.LastUpdateFrenzyTime > 0.2f)
                    {
                        userTrader.LastUpdateFrenzyTime = CurrentGameTime;
                        // Frenzy income per tick is the ceiling of the trader's earn coin divided
                        // by (5 × IdleFrenzy animation time). With earn 1000 and animation 2, each
                        // tick gives 1000 / 10 = 100.
                        var recoverCoin = (int)Math.Ceiling((double)(GetTraderEarnCoin(userTrader, true) / (5 * GetTraderAnimationTime("IdleFrenzy"))));
                        if (userTrader.TraderSkill != null)
                        {
                            // Skill id 212 raises frenzy income by Amount percent, truncated to
                            // int. With Amount 20, 100 becomes 120.
                            if (userTrader.TraderSkill.SkillId == 212)
                            {
                                recoverCoin = (int)(recoverCoin * ((1 + userTrader.TraderSkill.Amount / 100f)));
                            }
                        }
                        TraderPassiveEarnCoin(userTrader, recoverCoin);
                    }
                }
                if (CurrentGameTime - userTrader.LastUpdateTime > 1.0f)
                {
                    userTrader.LastUpdateTime = CurrentGameTime;


                    // The earn-coin countdown advances only while the trader is Idle or
                    // IdleFrenzy. A countdown already at zero stays there; only one that reaches
                    // zero on this tick pays.
                    if (userTrader.EarnCoinRemainTime > 0)
                    {
                        if (userTrader.ActionType == "Idle" || userTrader.ActionType == "IdleFrenzy")
                        {
                            userTrader.EarnCoinRemainTime--;
                        }
                        if (userTrader.EarnCoinRemainTime == 0)
                        {
                            if (userTrader.TraderSkill != null)
                            {
                                var skillId = userTrader.TraderSkill.SkillId;
                                if (skillId == 214 || skillId == 212)
                                {
                                    // Skill ids 214 and 212 shorten the period by Amount percent,
                                    // truncated. Period 60 with Amount 25 gives 45.
                                    userTrader.EarnCoinRemainTime = (int)(userTrader.Trader.EarnCoinPeriod * ((1 - userTrader.TraderSkill.Amount / 100f)));
                                }
                                else
                                {
                                    userTrader.EarnCoinRemainTime = userTrader.Trader.EarnCoinPeriod;
                                }
                            }
                            else
                            {
                                userTrader.EarnCoinRemainTime = userTrader.Trader.EarnCoinPeriod;
                            }
                            // After the timer restarts, one full passive earn is paid.
                            var coin = (int)GetTraderEarnCoin(userTrader, true);
                            TraderPassiveEarnCoin(userTrader, coin);
                        }
                    }
                    // The learning countdown mirrors the coin countdown, but with skill ids 213
                    // and 212 shortening EarnLearningPeriod.
                    if (userTrader.EarnLearningRemainTime > 0)
                    {
                        if (userTrader.ActionType == "Idle" || userTrader.ActionType == "IdleFrenzy")
                        {
                            userTrader.EarnLearningRemainTime--;
                        }
                        if (userTrader.EarnLearningRemainTime == 0)
                        {
                            if (userTrader.TraderSkill != null)
                            {
                                var skillId = userTrader.TraderSkill.SkillId;
                                if (skillId == 213 || skillId == 212)
                                {
                                    userTrader.EarnLearningRemainTime = (int)(userTrader.Trader.EarnLearningPeriod * (1 - userTrader.TraderSkill.Amount / 100f));
                                }
                                else
                                {
                                    userTrader.EarnLearningRemainTime = userTrader.Trader.EarnLearningPeriod;
                                }
                            }
                            else
                            {
                                userTrader.EarnLearningRemainTime = userTrader.Trader.EarnLearningPeriod;
                            }
                            var amount = 1;
                            var buff = PassiveLearningBuff(userTrader);
                            // The payout is 1 × PassiveLearningBuff, truncated to int. A buff of
                            // 2.5 gives 2.
                            var increment = (int)(amount * buff);
                            TraderPassiveEarnLearning(userTrader, increment);
                        }

                    }
                    // While WalkUpFlag is set, every sleeping trader is woken on its next tick.
                    if (UserPlayer.WalkUpFlag)
                    {
                        if (userTrader.ActionType == "IdleSleep")
                        {
                            WakeUpTrader(userTrader);
                        }
                    }
                    // This countdown has no lower bound. UpdateUserTraderAction is called on every
                    // tick where the value is at or below zero.
                    userTrader.ActionRemainTime--;
                    if (userTrader.ActionRemainTime <= 0)
                    {
                        UpdateUserTraderAction(userTrader);
                    }
                }
            }
            // Jailed traders count down with a floor of zero and change action exactly at zero.
            // They are saved at every multiple of five. For example, 12 seconds saves at 10 and 5,
            // then updates at 0.
            foreach (var userTrader in UserTraderList.Where(x => x.ActionType == "Jail"))
            {
                if (CurrentGameTime - userTrader.LastUpdateTime > 1.0f)
                {
                    userTrader.LastUpdateTime = CurrentGameTime;


                    if (userTrader.ActionRemainTime > 0)
                    {
                        userTrader.ActionRemainTime--;
                        if (userTrader.ActionRemainTime == 0)
                        {
                            UpdateUserTraderAction(userTrader);
                        }
                        else if (userTrader.ActionRemainTime % 5 == 0)
                        {
                            UserTraderDao.Save(userTrader);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Active player skills count down once per second. UpdatePlayerSkill runs on every tick,
        /// and the skill is saved when the remaining time is a multiple of five, zero included.
        /// </summary>
        private void UpdatePlayerSkillActionRemainTime()
        {
            foreach (var pair in UserSkillDictionary)
            {
                var userSkill = pair.Value;
                if (userSkill.IsActivePlayerSkill())
                {
                    if (CurrentGameTime - userSkill.LastUpdateTime >= 1.0f)
                    {
                        userSkill.LastUpdateTime = CurrentGameTime;
                        if (userSkill.ActionRemainTime > 0)
                        {
                            userSkill.ActionRemainTime--;
                            UpdatePlayerSkill(userSkill);
                            if (userSkill.ActionRemainTime % 5 == 0)
                            {
                                UserSkillDao.Save(userSkill);
                            }
                        }
                    }
                }
            }

        }
        private void UpdateUserData()
        {
            // The elapsed time is taken before LastUpdateTime is stamped, because the marginal
            // trader cooldown below subtracts the real delta.
            var deltaTime = CurrentGameTime - UserData.LastUpdateTime;
            if (deltaTime >= 1)
            {
                UserData.LastUpdateTime = CurrentGameTime;

                // Buy and sell recommendations are skipped while police 0 is active. They run
                // under _traderInvestmentLock so trader states do not change halfway through the
                // checks.
                if (_enableTraderRecommend && !IsUserPoliceActive(0))
                {
                    lock (_traderInvestmentLock)
                    {
                        // A buy recommendation is considered only when no trader is in a buy
                        // phase, at least one Idle, IdleFrenzy or IdleStop trader holds no
                        // investment, and current coin is positive.
                        if (!GetActiveUserTraderList().Any(x => x.ActionType == "BuyTransition" || x.ActionType == "BuyRecommend" ||
                            x.ActionType == "BuyReturn" || x.ActionType == "BuyReturnFail") &&
                            GetActiveUserTraderList().Any(x => !IsHoldingTraderInvestment(x) &&
                            (x.ActionType == "Idle" || x.ActionType == "IdleFrenzy" || x.ActionType == "IdleStop")) && GetCurrentCoin() > 0)
                        {
                            // The buy countdown has a floor of zero. Once at zero, a pick is tried
                            // every second until one succeeds.
                            if (UserData.BuyRecommendRemainTime > 0)
                            {
                                UserData.BuyRecommendRemainTime--;
                            }
                            if (UserData.BuyRecommendRemainTime == 0)
                            {
                                UserTrader userTrader = null;
                                var userTraderList = GetActiveUserTraderList().Where(x => !IsHoldingTraderInvestment(x) &&
                                (x.ActionType == "Idle" || x.ActionType == "IdleFrenzy" || x.ActionType == "IdleStop"));
                                // Outside world map 1, traders with skill id 228 are excluded
                                // while the marginal cooldown is running.
                                if (UserData.MarginalTraderCoolDownRemainTime > 0 && GetCurrentWorldMapId() != 1)
                                {
                                    userTraderList = userTraderList.Where(x => x.TraderSkill == null || x.TraderSkill.SkillId != 228);
                                }
                                // With zero or one candidate, that candidate (or null) is used
                                // directly. Otherwise the last recommended trader is excluded and
                                // a random one is picked by ordering on Random.value. With two
                                // candidates, the other one is always chosen.
                                userTrader = userTraderList.Count() <= 1 ? userTraderList.FirstOrDefault() :
                                userTraderList.Where(x => x.TraderId != _lastBuyRecommendTraderId).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();


                                var traderInvestmentList = GetTraderInvestmentList();
                                if (userTrader != null && traderInvestmentList != null)
                                {
                                    // A gem investment is tried when a uniform draw in [0, 1] is
                                    // at most the gem trading chance, so a chance of 0.3 succeeds
                                    // about 30% of the time.
                                    var tryGemTrader = UnityEngine.Random.Range(0.0f, 1.0f) <= GetGemTradingChance();
                                    TraderInvestment tryGemTraderInvestment = null;
                                    if (tryGemTrader)
                                    {
                                        tryGemTraderInvestment = traderInvestmentList.Where(x => CanBuyTraderInvestment(x) && x.CurrencyType == "Gem").OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                                    }
                                    // On world map 1 the target is drawn at random from
                                    // investments that CanBuyTraderInvestment accepts. When a gem
                                    // attempt finds no buyable gem investment, the target stays
                                    // null.
                                    if (GetCurrentWorldMapId() == 1)
                                    {
                                        TraderInvestment targetTraderInvestment = null;
                                        if (tryGemTrader)
                                        {
                                            targetTraderInvestment = tryGemTraderInvestment;
                                        }
                                        else
                                        {
                                            targetTraderInvestment = traderInvestmentList.Where(x => CanBuyTraderInvestment(x)).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                                        }

                                        if (targetTraderInvestment != null)
                                        {
                                            // Remembering the trader lets the next pick prefer a
                                            // different one.
                                            _lastBuyRecommendTraderId = userTrader.TraderId;
                                            RecommendBuyTraderInvestment(targetTraderInvestment, userTrader);
                                        }
                                        else
                                        {
                                            // When no target is found, the next attempt waits five
                                            // seconds instead of running every tick.
                                            UserData.BuyRecommendRemainTime = 5;
                                        }
                                    }
                                    else
                                    {
                                        TraderInvestment targetTraderInvestment = null;
                                        if (tryGemTrader)
                                        {
                                            targetTraderInvestment = tryGemTraderInvestment;
                                        }
                                        else
                                        {
                                            // On other world maps, a non-gem target is any list
                                            // entry without the CanBuy filter. Random.Range with
                                            // int arguments excludes the upper bound, so the index
                                            // runs from 0 to Count-1.
                                            var randomIndex = UnityEngine.Random.Range(0, traderInvestmentList.Count);
                                            targetTraderInvestment = traderInvestmentList[randomIndex];
                                        }

                                        if (targetTraderInvestment != null)
                                        {
                                            _lastBuyRecommendTraderId = userTrader.TraderId;
                                            RecommendBuyTraderInvestmentNew(targetTraderInvestment, userTrader);
                                        }
                                        else
                                        {
                                            UserData.BuyRecommendRemainTime = 5;
                                        }
                                    }
                                }
                            }
                        }
                        // The sell side mirrors the buy side. It runs only when no trader is in a
                        // sell phase and some idle-like trader is holding an investment.
                        if (!GetActiveUserTraderList().Any(x => x.ActionType == "SellTransition" || x.ActionType == "SellRecommend" ||
                        x.ActionType == "SellReturn" || x.ActionType == "SellReturnFail"))
                        {
                            if (GetActiveUserTraderList().Any(x => IsHoldingTraderInvestment(x) &&
                              (x.ActionType == "Idle" || x.ActionType == "IdleFrenzy" || x.ActionType == "IdleStop")))
                            {
                                if (UserData.SellRecommendRemainTime > 0)
                                {
                                    UserData.SellRecommendRemainTime--;
                                }
                                if (UserData.SellRecommendRemainTime == 0)
                                {
                                    UserTraderInvestment userTraderInvestment = null;
                                    // Sell candidates are Holding investments whose RemainTime has
                                    // reached zero and whose spot still has a trader. One is
                                    // picked at random.
                                    var userTraderInvestmentList = GetUserTraderInvestmentList().Where(x =>
                                    x.ActionType == "Holding" && x.RemainTime == 0 && GetUserTraderBySpot(x.Spot) != null);
                                    userTraderInvestment = userTraderInvestmentList.OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                                    if (userTraderInvestment != null)
                                    {
                                        RecommendSellTraderInvestment(userTraderInvestment);
                                    }
                                    else
                                    {
                                        // When no investment is ready, the sell retry also waits
                                        // five seconds.
                                        UserData.SellRecommendRemainTime = 5;
                                    }
                                }
                            }
                        }
                    }
                }
                // This flag is true when any new-player-only achievement has reached its target
                // amount but its rating is below the achievement's rating.
                UserData.HasAchievementReward = UserAchievementList.Any(x => x.Amount >= x.Achievement.Amount && x.Rating < x.Achievement.Rating && x.Achievement.NewPlayerOnly);

                if (UserData.NewsRemainTime > 0)
                {
                    UserData.NewsRemainTime--;
                }
                // When the news countdown expires, the queue is refilled only if it is empty, and
                // then the next record is assigned.
                if (_enableNews && UserData.NewsRemainTime == 0)
                {
                    if (NewsRecordQueue.Count == 0)
                        PushNews();
                    AssignCurrentNewsRecord();
                }

                if (UserData.AdsGemRemainTime > 0)
                {
                    UserData.AdsGemRemainTime--;
                }

                // The marginal cooldown subtracts the real elapsed time rather than 1, so it can
                // go below zero. A delta of 1.3 from 1 gives -0.3.
                if (UserData.MarginalTraderCoolDownRemainTime > 0)
                {
                    UserData.MarginalTraderCoolDownRemainTime -= deltaTime;
                }

                if (UserData.DynamicQuestCooldown > 0)
                {
                    // The dynamic quest cooldown drops by a fixed second, and its expiry check
                    // runs on each tick while the cooldown is positive.
                    UserData.DynamicQuestCooldown -= 1f;
                    CheckDynamicQuestCoolDown();
                }
                if (!_TraderNeverSleep)
                {
                    lock (_traderSleepLock)
                    {
                        // The sleep timer counts down only in seconds with no published taps. Any
                        // tap resets it to the current trader config's TraderSleepCooldownTime.
                        if (UserPlayer.TapCountPerSecond == 0)
                        {
                            if (UserData.TraderSleepRemainTime > 0)
                                UserData.TraderSleepRemainTime--;
                        }
                        else
                        {
                            var config = GetCurrentTraderConfig();
                            UserData.TraderSleepRemainTime = config.TraderSleepCooldownTime;
                        }
                    }
                }

                if (!UserData.BecomeTrillionaire)
                {
                    // The trillionaire flag is set once coin reaches one trillion and neither
                    // world-map tutorial has started. Nothing here clears it.
                    if (GetCurrentCoin() >= 1000000000000)
                    {
                        if (!IsTutorialStarted("WorldMapDialog") && !IsTutorialStarted("WorldMapButton"))
                        {
                            UserData.BecomeTrillionaire = true;
                        }
                    }
                }

                if (IsTutorialFinished("WorldMapButton"))
                {
                    if (!IsKeyEarned())
                    {
                        // After the WorldMapButton tutorial, the world key is granted once current
                        // coin reaches the earn-key target, and EarnKeyTrigger is raised.
                        if (GetEarnKeyTarget() <= GetCurrentCoin())
                        {
                            EarnWorldKey();
                            UserData.EarnKeyTrigger = true;
                        }
                    }
                }

                if (UserData.LoadUIFinish && !UserData.WorldMapButtonActive)
                {
                    if (GetCurrentWorldMapId() == 1)
                    {
                        if (IsTutorialFinished("FinishDialog"))
                        {
                            if (!IsTutorialFinished("WorldMapDialog"))
                            {
                                if (GetCurrentCoin() >= 1000000)
                                {
                                    // The world map button is enabled on map 1 at one million coin
                                    // or more. It also needs a cooldown investor, the
                                    // NinethTraderDialog tutorial unfinished or SwitchTraderButton
                                    // finished, and no police or police in Cooldown.
                                    if (HasCoolDownInvestor())
                                        if (!IsTutorialFinished("NinethTraderDialog") || IsTutorialFinished("SwitchTraderButton"))
                                            if (GetUserPolice() == null || GetUserPolice().ActionType == "Cooldown")
                                                UserData.WorldMapButtonActive = true;
                                }
                            }
                        }
                    }
                }

                // UserData is saved on every one-second tick, unlike the other entities, which
                // save only periodically.
                UserDataDao.Save(UserData);

                if (TapjoyLogPlayerReachCoinCB != null)
                {
                    TapjoyLogPlayerReachCoinCB(GetCurrentCoin(), GetCurrentWorldMapId());
                }
            }
        }

        /// <summary>
        /// Counts down active trader investments once per second and rejects buy recommendations
        /// that expire.
        /// </summary>
        private void UpdateTraderInvestmentRemainTime()
        {
            foreach (var userTraderInvestment in GetUserTraderInvestmentList())
            {
                if (userTraderInvestment.ActionType != "None")
                {
                    if (CurrentGameTime - userTraderInvestment.LastUpdateTime >= 1.0f)
                    {
                        userTraderInvestment.LastUpdateTime = CurrentGameTime;
                        // BuyRecommend entries are frozen until the PlayerInvestmentMenuButton
                        // tutorial finishes. LastUpdateTime is still stamped, so no time builds up
                        // for a later catch-up.
                        if (userTraderInvestment.ActionType == "BuyRecommend" && !IsTutorialFinished("PlayerInvestmentMenuButton"))
                        {
                            continue;
                        }
                        if (GetUserTraderBySpot(userTraderInvestment.Spot) != null)
                        {
                            // Time runs only while a trader stands at the investment's spot and
                            // the investment is not paused.
                            if (userTraderInvestment.RemainTime > 0 && !userTraderInvestment.Paused)
                            {
                                userTraderInvestment.RemainTime--;
                            }
                        }
                        // At zero, a BuyRecommend is rejected and other action types are left
                        // unchanged. Above zero, the entry is saved every 60 remaining seconds.
                        if (userTraderInvestment.RemainTime == 0)
                        {
                            if (userTraderInvestment.ActionType == "BuyRecommend")
                            {
                                RejectBuyTraderInvestment(userTraderInvestment);
                            }
                        }
                        else if (userTraderInvestment.RemainTime % 60 == 0)
                        {
                            UserTraderInvestmentDao.Save(userTraderInvestment);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlocked player investments count down to a price refresh, which happens exactly when
        /// the countdown reaches zero.
        /// </summary>
        private void UpdatePlayerInvestmentPrice()
        {
            foreach (var playerInvestment in UserPlayerInvestmentList.Where(x => x.Unlocked))
            {
                if (CurrentGameTime - playerInvestment.LastUpdateTime >= 1.0f)
                {
                    playerInvestment.LastUpdateTime = CurrentGameTime;
                    if (playerInvestment.RemainRefreshTime > 0)
                    {
                        playerInvestment.RemainRefreshTime--;
                        if (playerInvestment.RemainRefreshTime == 0)
                        {
                            RefreshPlayerInvestmentPrice(playerInvestment);
                        }
                    }
                    // Zero is also a multiple of NEWS_RECORD_COUNT, so the save runs on the
                    // refresh tick as well.
                    if (playerInvestment.RemainRefreshTime % NEWS_RECORD_COUNT == 0)
                    {
                        UserPlayerInvestmentDao.Save(playerInvestment);
                    }
                }

            }
        }

        /// <summary>
        /// Under _mailLock, each mail counts down once per second. A Cooldown mail whose time
        /// reaches zero is switched to Present, and noAds is passed along. Nothing runs when
        /// _enableMail is off.
        /// </summary>
        private void UpdateMailRemainTime(bool noAds = false)
        {
            if (_enableMail)
            {
                lock (_mailLock)
                {
                    foreach (var pair in UserMailDictionary)
                    {

                        var userMail = pair.Value;
                        if (CurrentGameTime - userMail.LastUpdateTime >= 1)
                        {
                            userMail.LastUpdateTime = CurrentGameTime;
                            if (userMail.ActionRemainTime > 0)
                            {
                                userMail.ActionRemainTime--;
                            }
                            if (userMail.ActionRemainTime == 0)
                            {
                                var actionType = userMail.ActionType;
                                if (actionType == "Cooldown")
                                {
                                    UpdateMailAction("Present", userMail.UserMailId, noAds);
                                }
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Runs without a one-second gate and spends the real elapsed time while the finger is held
        /// on an Idle player. An active HoldingCoin skill pops on its own cooldown; otherwise a
        /// running CoinHold buff pops on every call.
        /// </summary>
        public void UpdateCoinHoldBuffRemainTime()
        {
            if (_fingerDown)
            {
                if (UserPlayer.ActionType == "Idle")
                {
                    var userSkill = GetUserSkill(PlayerSkillId.HoldingCoin);
                    if (userSkill != null && userSkill.ActionType == "Active" && userSkill.ActionRemainTime > 0)
                    {
                        // A negative HoldingLastUpdateTime marks a hold that has not started, so
                        // the first call measures a delta of zero.
                        if (userSkill.HoldingLastUpdateTime < 0)
                        {
                            userSkill.HoldingLastUpdateTime = CurrentGameTime;
                        }
                        var deltaTime = CurrentGameTime - userSkill.HoldingLastUpdateTime;
                        userSkill.HoldingLastUpdateTime = CurrentGameTime;
                        userSkill.HoldingCoolDownRemainTime -= deltaTime;
                        // When the cooldown goes below zero, it restarts at HoldingCoolDownTime
                        // and one pop is emitted. With a 0.5 cooldown and 0.2-second frames, the
                        // remaining time goes 0.3, 0.1, -0.1, so the third frame pops.
                        if (userSkill.HoldingCoolDownRemainTime < 0)
                        {
                            userSkill.HoldingCoolDownRemainTime = userSkill.HoldingCoolDownTime;
                            UserPlayer.PopEarnCoin = _currentCoinHold;
                            UserPlayer.TapCountPerSecond = (int)userSkill.CurrentSkillUpgrade.Amount;
                            UpdateLearningTapCount();
                            UpdateGemTapCount();
                            UpdateTokenTapCount();
                        }
                    }
                    else
                    {
                        // With no active skill, the first CoinHold buff that has time left is
                        // used. It sets the pop and tap values under _buffLock, with no cooldown
                        // between pops.
                        var userBuff = UserBuffList.Where(x => x.BuffType == "CoinHold" && x.RemainTime > 0).FirstOrDefault();
                        if (userBuff != null)
                        {
                            lock (_buffLock)
                            {
                                UserPlayer.PopEarnCoin = _currentCoinHold;
                                UserPlayer.TapCountPerSecond = (int)userBuff.Amount;
                                UpdateLearningTapCount();
                                UpdateGemTapCount();
                                UpdateTokenTapCount();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Buffs with time left tick strictly more than one second apart under _buffLock. The
        /// RemainTime &gt; 0 filter drops a buff from later passes once it reaches zero.
        /// </summary>
        private void UpdateBuffRemainTime()
        {
            foreach (var userBuff in UserBuffList.Where(x => x.RemainTime > 0))
            {
                if (CurrentGameTime - userBuff.LastUpdateTime > 1)
                {
                    lock (_buffLock)
                    {
                        userBuff.LastUpdateTime = CurrentGameTime;
                        if (userBuff.RemainTime > 0)
                        {
                            userBuff.RemainTime--;
                        }
                        var buffType = userBuff.BuffType;
                        // AutomatedTrading pays Amount × CoinTap upgrade amount each tick, but
                        // only while the buff's world map is the current one. Its time runs down
                        // on every map. For example, Amount 3 with upgrade 50 pays 150 a second.
                        if (buffType == "AutomatedTrading" && userBuff.WorldMapId == GetCurrentWorldMapId())
                        {
                            var earnCoin = (int)(userBuff.Amount * CoinTap.CurrentSkillUpgrade.Amount);
                            EarnCoin(earnCoin, true);
                            UserPlayer.PopEarnCoin = earnCoin;
                        }
                        // At expiry the buff type is set to None and the current earn rate is
                        // recalculated.
                        if (userBuff.RemainTime == 0)
                        {
                            userBuff.BuffType = "None";
                            UpdateCurrentEarnCoin();
                        }
                        // The buff is saved at every multiple of five, including the expiry tick.
                        if (userBuff.RemainTime % 5 == 0)
                        {
                            UserBuffDao.Save(userBuff);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Runs a non-paused decoration trader's one-second countdown. At zero, it acts only while
        /// the trader returned by GetUserRecommendTrader() is in Cooldown; otherwise it returns and
        /// retries on the next tick.
        /// </summary>
        private void UpdateUserDecorationTraderRemainTime(UserDecorationTrader udt)
        {
            if (udt != null && CurrentGameTime - udt.LastUpdateTime >= 1 && !udt.Paused)
            {
                udt.LastUpdateTime = CurrentGameTime;
                if (udt.ActionRemainTime > 0)
                {
                    udt.ActionRemainTime--;
                }
                if (udt.ActionRemainTime == 0)
                {
                    var activeUserRecommendTrader = GetUserRecommendTrader();
                    if (activeUserRecommendTrader.ActionType != "Cooldown")//recommend trader
                        return;
                    var actionType = udt.ActionType;
                    switch (actionType)
                    {
                        case "Active":
                            // An Active decoration trader whose time is up starts leaving.
                            UpdateDecorationTraderAction("LeaveTransition", udt.UserDecorationTraderId);
                            break;
                        case "Cooldown":

                            // A Cooldown decoration trader returns only if some unowned,
                            // trader-only decoration has a WorldMapId equal to this trader's
                            // UserDecorationTraderId. Otherwise its cooldown restarts from
                            // GeneralConfig and it is saved.
                            if (UserDecorationList.Any(x => x.Decoration != null && !x.Owned
                            && x.Decoration.TraderOnly && x.Decoration.WorldMapId == udt.UserDecorationTraderId))
                            {

                                UpdateDecorationTraderAction("ComeTransition", udt.UserDecorationTraderId);
                            }
                            else
                            {
                                udt.ActionRemainTime = GeneralConfig.DecorationTraderCooldownTime;
                                UserDecorationTraderDao.Save(udt);
                            }
                            break;
                    }
                }
                else if (udt.ActionRemainTime % 30 == 0)
                {
                    UserDecorationTraderDao.Save(udt);
                }
            }
        }
        /// <summary>
        /// Ticks the decoration trader of each owned world map. Nothing runs when _enableNpc is
        /// off.
        /// </summary>
        private void UpdateUserDecorationTraderRemainTime()
        {
            if (_enableNpc)
            {
                foreach (var userWorldMap in UserWorldMapDictionary)
                {
                    if (userWorldMap.Value.IsOwned)
                    {
                        var worldMapId = userWorldMap.Key;
                        var udt = GetUserDecorationTrader(worldMapId);
                        UpdateUserDecorationTraderRemainTime(udt);
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the decoration trader tick for recommend traders. At zero, it acts only while
        /// the trader returned by GetUserDecorationTrader() is in Cooldown.
        /// </summary>
        private void UpdateUserRecommendTraderRemainTime(UserRecommendTrader urt)
        {

            if (urt != null && CurrentGameTime - urt.LastUpdateTime >= 1 && !urt.Paused)
            {
                urt.LastUpdateTime = CurrentGameTime;
                if (urt.ActionRemainTime > 0)
                {
                    urt.ActionRemainTime--;
                }
                if (urt.ActionRemainTime == 0)
                {
                    var activeUserDecorationTrader = GetUserDecorationTrader();
                    if (activeUserDecorationTrader.ActionType != "Cooldown")//decoration trader
                        return;
                    var actionType = urt.ActionType;
                    switch (actionType)
                    {
                        case "Active":
                            UpdateRecommendTraderAction("LeaveTransition", urt.UserRecommendTraderId);
                            break;
                        case "Cooldown":

                            // A Cooldown recommend trader returns only if some unowned trader with
                            // RecommendGem above zero unlocks on a world map that IsMatchWorldMap
                            // matches with this trader's id. Otherwise its cooldown restarts.
                            if (UserTraderList.Any(x => x.IsOwned == false && x.Trader.RecommendGem > 0 &&
                                IsMatchWorldMap(x.Trader.UnlockWorldMapId, urt.UserRecommendTraderId)))
                            {
                                UpdateRecommendTraderAction("ComeTransition", urt.UserRecommendTraderId);
                            }
                            else
                            {
                                urt.ActionRemainTime = GeneralConfig.RecommendTraderCooldownTime;
                                UserRecommendTraderDao.Save(urt);
                            }
                            break;
                    }
                }
                else if (urt.ActionRemainTime % 30 == 0)
                {
                    UserRecommendTraderDao.Save(urt);
                }
            }
        }
        /// <summary>
        /// Ticks the recommend trader of each owned world map. Nothing runs when _enableNpc is off.
        /// </summary>
        public void UpdateUserRecommendTraderRemainTime()
        {
            if (_enableNpc)
            {

                foreach (var userWorldMap in UserWorldMapDictionary)
                {
                    if (userWorldMap.Value.IsOwned)
                    {

                        var worldMapId = userWorldMap.Key;
                        var urt = GetUserRecommendTrader(worldMapId);
                        UpdateUserRecommendTraderRemainTime(urt);
                    }
                }
            }
        }
        /// <summary>
        /// Decorations with a positive EarnCurrencyAmount pay out on their own cooldown, checked
        /// once per second.
        /// </summary>
        public void UpdateUserDecorationTypeRemainTime()
        {
            foreach (var udt in GetUserDecorationTypeList())
            {
                if (udt.Decoration != null && udt.Decoration.EarnCurrencyAmount > 0)
                {
                    if (CurrentGameTime - udt.LastUpdateTime >= 1)
                    {
                        udt.LastUpdateTime = CurrentGameTime;
                        if (udt.EarnCurrencyRemainTime > 0)
                        {
                            udt.EarnCurrencyRemainTime--;
                        }
                        // The check is <= 0, so an entry that starts at zero pays on its first
                        // tick.
                        if (udt.EarnCurrencyRemainTime <= 0)
                        {
                            // Coin and Learning are credited here through EarnCurrency and
                            // recorded in trigger fields. Gem and Token only set their pop trigger
                            // fields, with no credit made here. Any other type pays nothing but
                            // still restarts the cooldown.
                            if (udt.Decoration.EarnCurrencyType == "Coin" || udt.Decoration.EarnCurrencyType == "Learning")
                            {
                                EarnCurrency(udt.Decoration.EarnCurrencyType, udt.Decoration.EarnCurrencyAmount);
                                if (udt.Decoration.EarnCurrencyType == "Coin")
                                {
                                    udt.TriggerEarnCoin = udt.Decoration.EarnCurrencyAmount;
                                }
                                else
                                {
                                    udt.TriggerEarnLearning = udt.Decoration.EarnCurrencyAmount;
                                }
                            }
                            else if (udt.Decoration.EarnCurrencyType == "Gem")
                            {
                                udt.TriggerPopGem = udt.Decoration.EarnCurrencyAmount;
                            }
                            else if (udt.Decoration.EarnCurrencyType == "Token")
                            {
                                udt.TriggerPopToken = udt.Decoration.EarnCurrencyAmount;
                            }
                            udt.EarnCurrencyRemainTime = udt.Decoration.EarnCooldownTime;
                        }
                        // The save runs when the remaining time is a multiple of
                        // NEWS_RECORD_COUNT. Right after a payout, that depends on whether
                        // EarnCooldownTime itself is such a multiple.
                        if (udt.EarnCurrencyRemainTime % NEWS_RECORD_COUNT == 0)
                        {
                            UserDecorationTypeDao.Save(udt);
                        }
                    }
                }
            }
        }

    }
}
