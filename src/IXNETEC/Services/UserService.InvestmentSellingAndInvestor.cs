/*
 * Runs the sell half of the trader-investment cycle and the investor tap events. A held investment
 * becomes a sell recommendation with a target price or a computed lower price. The trader then
 * walks over, and the player either sells it or recovers it with gems; both paths pay out or
 * charge currency, update stats, tasks and the trader's next action, and restart the
 * sell-recommend timer. Reject, recover and sell run under _traderInvestmentLock, and the
 * ConfigTest helpers run under _playerInvestmentLock. Investors are created per world map and
 * given a random path of world maps. UpdateUserInvestorRemainTime steps them once per game second
 * through Cooldown, ComeTransition, Active, Complete and LeaveTransition, UpdateUserInvesterAction
 * applies each state's side effects, and CurrentUserInvestor mirrors the investor shown on screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using IXNETEC.Business;
using IXNETEC.Models;
using IXNETEC.Managers;
using DG.Tweening;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        /// <summary>
        /// Acts only when the investment is in "BuyRecommend"; any other action type makes the call
        /// a no-op. It resets and saves the investment, sends the trader at its spot back with
        /// "BuyReturn", clears the buy recommendation, optionally shows the player's reject bubble,
        /// and counts one police reject.
        /// </summary>
        public void RejectBuyTraderInvestment(UserTraderInvestment userTraderInvestment, bool showBubble = true)
        {
            // The same lock guards recover and sell, so a reject cannot interleave with them on
            // the shared investment and trader records.
            lock(_traderInvestmentLock)
            {
                if(userTraderInvestment.ActionType == "BuyRecommend")
                {
                    userTraderInvestment.Reset();
                    UserTraderInvestmentDao.Save(userTraderInvestment);

                    UserTrader ut = GetUserTraderBySpot(userTraderInvestment.Spot);
                    // A spot with no trader still gets the investment reset and the timer
                    // restarted; only the trader update is skipped.
                    if (ut != null)
                    {
                        ut.ActionType = "BuyReturn";
                        UserTraderDao.Save(ut);
                    }
                    // Rejecting always clears the buy recommendation and resets the buy timer.
                    UpdateBuyRecommendRemainTime();
                    if(showBubble)
                    {
                        TriggerPlayerBubbleText(GetBubbleText("TraderInvestmentBuyReject", "Player"));
                    }
                    // The police reject count is raised even when showBubble is false.
                    UpdatePoliceRejectCount();
                }             
            }
        }

        /// <summary>
        /// Drops the pending buy recommendation from UserData and restarts its countdown from the
        /// current trader config's NextBuyRecommendTime, then persists UserData.
        /// </summary>
        public void UpdateBuyRecommendRemainTime()
        {
            UserData.BuyRecommendInvestment = null;
            UserData.BuyRecommendRemainTime = GetCurrentTraderConfig().NextBuyRecommendTime;
            UserDataDao.Save(UserData);
        }

        /// <summary>
        /// RecommendSellTraderInvestment uses this to force a sale at the target price. The first
        /// branch covers the margin tutorial window: the start dialog is finished but the finish
        /// dialog is not.
        /// </summary>
        public bool IsWithinInitialProfitCount()
        {
            if(IsTutorialFinished("JapanStartDialog") && 
                       !IsTutorialFinished("JapanMargineTradeFinishDialog"))
            {//in margineTutorial

                return true;
            }

            // The check uses <=, so limit + 1 sales are forced. With
            // InitialTraderInvestmentProfitCount 3, the totals 0, 1, 2 and 3 all pass, and only
            // the fifth recommendation rolls normally. SellTraderInvestment raises these three
            // achievement counters.
            return GetUserAchievement("TraderSellStock").Amount +
                GetUserAchievement("TraderSellArtifact").Amount +
                GetUserAchievement("TraderSellBond").Amount <=
                InitialConfig.InitialTraderInvestmentProfitCount;
        }

        /// <summary>
        /// Applies only to a trader whose skill id is 239, and sets a floor of BuyPrice × skill
        /// Amount on the sell price. Example: BuyPrice 100 and Amount 1.2 give 120, so a computed
        /// SellPrice of 90 becomes 120 while 130 stays. A null trader, investment or skill leaves
        /// the price unchanged.
        /// </summary>
        private void UpdateSellPriceByTraderSkill(UserTrader ut, UserTraderInvestment uti)
        {
            if(ut != null && uti != null && ut.TraderSkill != null && ut.TraderSkill.SkillId == 239)
            {
                float investmentProfit = uti.BuyPrice * ut.TraderSkill.Amount;
                if(investmentProfit > uti.SellPrice)
                {
                    uti.SellPrice = investmentProfit;
                }
            }
        }

        /// <summary>
        /// Turns a "Holding" investment into a sell recommendation when its trader is idle. A
        /// random roll against the trader's accuracy picks success, which sells at TargetPrice, or
        /// failure, which sells at a lower computed price. In both cases the investment ends in
        /// "SellRecommend" and the trader in "SellTransition". TraderArriveSell later publishes the
        /// offer.
        /// </summary>
        public void RecommendSellTraderInvestment(UserTraderInvestment userTraderInvestment)
        {
            if(userTraderInvestment.ActionType != "Holding")
            {
                return;
            }

            UserTrader userTrader = GetUserTraderBySpot(userTraderInvestment.Spot);
            // A trader in any other action leaves the investment in "Holding", and nothing is
            // saved.
            if (userTrader.ActionType != "Idle" && userTrader.ActionType != "IdleFrenzy" && userTrader.ActionType != "IdleStop")
            {
                return;
            }

            float r = UnityEngine.Random.value;
            // Example: accuracy 0.6 and ActualBuffer 0.1 give 0.66. If MaxTradeChance is 0.9 the
            // chance stays 0.66, and a roll of 0.5 succeeds.
            float tradeChance = GetTraderAccuracy(userTrader) * (1 + GeneralConfig.ActualBuffer);
            if(tradeChance > GeneralConfig.MaxTradeChance)
            {
                tradeChance = GeneralConfig.MaxTradeChance;
            }
            // During the initial profit window the roll is ignored, so every recommendation hits
            // its target.
            if(r <= tradeChance || IsWithinInitialProfitCount())
            {

                // The percentage is copied from TargetPercentage rather than recomputed from the
                // prices.
                userTraderInvestment.SellPrice = userTraderInvestment.TargetPrice;
                userTraderInvestment.SellPercentage = userTraderInvestment.TargetPercentage;
                //new investment-----------------------
                if(userTraderInvestment.InvestmentType == TraderInvestmentType.Marginal)
                {
                    // Records the marginal profit stat as SellPrice truncated to long.
                    UpdateStatsAction("JapanMarginalTradeProfit", (long)userTraderInvestment.SellPrice);
                }

            }
            else
            {
                // For world map 1, one matching config is chosen at random among those with the
                // same investment type, currency, trader rank and world map, and a SellAccuracy no
                // higher than the trader's accuracy. The price drops by
                // SellChangePriceUnitMultiplier × ChangePriceUnit from BuyPrice and is floored at
                // 0. Example: BuyPrice 100, multiplier 3 and unit 5 give 85, a change of -15%.
                if(userTraderInvestment.WorldMapId == 1)
                {//demo position
                    // Ordering by a fresh random value per element and taking the first element
                    // picks one candidate at random.
                    TraderInvestmentConfig tic = TraderInvestmentConfigList.Where(x => x.InvestmentType == userTraderInvestment.TraderInvestment.InvestmentType
                        && x.CurrencyType == userTraderInvestment.TraderInvestment.CurrencyType
                        && x.TraderRank == userTrader.Trader.TraderRank
                        && x.SellAccuracy <= GetTraderAccuracy(userTrader)
                        && x.WorldMapId == userTraderInvestment.TraderInvestment.WorldMapId).OrderBy(x => UnityEngine.Random.value).FirstOrDefault();
                    userTraderInvestment.SellPrice = Math.Max(0, userTraderInvestment.BuyPrice - tic.SellChangePriceUnitMultiplier * userTraderInvestment.TraderInvestment.ChangePriceUnit);
                    //Recalculate by Trader skill - UserBuyPrice * multiplier
                    UpdateSellPriceByTraderSkill(userTrader, userTraderInvestment);
                    // The int cast truncates toward zero, so -14.7% is stored as -14.
                    userTraderInvestment.SellPercentage = (int)((userTraderInvestment.SellPrice - userTraderInvestment.BuyPrice) / userTraderInvestment.BuyPrice * 100);
                }
                else
                {//official position
                    TraderInvestmentConfig tic;
                    //new investment-----------
                    if(userTraderInvestment.InvestmentType == TraderInvestmentType.Normal)
                    {
                        tic = userTraderInvestment.TraderInvestmentConfig;
                        // Normal investment: the price is BuyPrice × CoinPortionSellMultiplier,
                        // and the skill floor is applied afterwards. Example: BuyPrice 200 and
                        // multiplier 0.8 give 160, or -20%.
                        userTraderInvestment.SellPrice = userTraderInvestment.BuyPrice * tic.CoinPortionSellMultiplier;
                        //Recalculate by Trader skill - UserBuyPrice * multiplier
                        UpdateSellPriceByTraderSkill(userTrader, userTraderInvestment);
                        userTraderInvestment.SellPercentage = (int)((userTraderInvestment.SellPrice - userTraderInvestment.BuyPrice) / userTraderInvestment.BuyPrice * 100);
                    }
                    else
                    {
                        // Marginal investment: the price is measured against the whole position,
                        // BuyPrice + Debit, and no skill floor applies. Example: BuyPrice 100 and
                        // Debit 300 give a portion of 400; with multiplier 0.7, SellPrice is 280
                        // and the percentage is -30. SellTraderInvestment later subtracts the debt
                        // again.
                        float originalPortion = userTraderInvestment.BuyPrice + userTraderInvestment.Debit;
                        tic = userTraderInvestment.TraderInvestmentConfig;
                        userTraderInvestment.SellPrice =  originalPortion * tic.CoinPortionSellMultiplier;
                        userTraderInvestment.SellPercentage = (int)((userTraderInvestment.SellPrice - originalPortion) / originalPortion * 100);
                        UpdateStatsAction("JapanMarginalTradeLoss", (long)userTraderInvestment.SellPrice );
                    }
                }
            }
            userTraderInvestment.ActionType = "SellRecommend";
            // Remaining time is zeroed together with the state change.
            userTraderInvestment.RemainTime = 0;
            UserTraderInvestmentDao.Save(userTraderInvestment);

            // TraderArriveSell moves the trader from SellTransition to SellRecommend once it
            // arrives.
            userTrader.ActionType = "SellTransition";
            UserTraderDao.Save(userTrader);
        }

        /// <summary>
        /// Puts the trader in "SellRecommend" and stores its investment as
        /// UserData.SellRecommendInvestment, where the offer stays until
        /// UpdateSellRecommendRemainTime clears it after a sell or a recover.
        /// </summary>
        public void TraderArriveSell(UserTrader userTrader)
        {
            UserTraderInvestment userTraderInvestment = GetUserTraderInvestment(userTrader);

            userTrader.ActionType = "SellRecommend";
            UserTraderDao.Save(userTrader);

            UserData.SellRecommendInvestment = userTraderInvestment;
            UserDataDao.Save(UserData);
        }

        /// <summary>
        /// Spends gemAmount gems, then refunds the investment's TotalBuyPrice in its own currency:
        /// "Coin" goes to coins and any other currency goes to gems. A trader still waiting at
        /// SellRecommend returns as a failure. The sell timer restarts and the investment is
        /// removed last, after all its fields have been read.
        /// </summary>
        public void RecoverTraderInvestment(UserTraderInvestment userTraderInvestment, int gemAmount)
        {
            lock(_traderInvestmentLock)
            {
                SpendGem(gemAmount);
                UpdateStatsAction("RecoverGemCount", gemAmount);
                TaskFullfill(TaskId.RecoverTraderInvestment, 0, 1);

                // Example: a coin investment with TotalBuyPrice 1000 returns 1000 coins, whatever
                // gemAmount was spent.
                if(userTraderInvestment.TraderInvestment.CurrencyType == "Coin")
                {
                    EarnCoin(userTraderInvestment.TotalBuyPrice, false);
                }
                else
                {
                    EarnGem(userTraderInvestment.TotalBuyPrice);
                }

                UserTrader userTrader = GetUserTraderBySpot(userTraderInvestment.Spot);
                // A trader in any other action keeps that action unchanged.
                if(userTrader.ActionType == "SellRecommend")
                {
                    userTrader.ActionType = "SellReturnFail";
                    UserTraderDao.Save(userTrader);
                }

                TriggerPlayerBubbleText(GetBubbleText("TraderInvestmentSellRecover", "Player"));
                UpdateSellRecommendRemainTime();

                RemoveUserTraderInvestment(userTraderInvestment);
            }
        }

        /// <summary>
        /// Acts only on a "SellRecommend" investment. Debt counts only for marginal investments.
        /// Stats compare the totals with the debt added, trader feedback compares per-unit
        /// SellPrice against BuyPrice + debt, and the payout is TotalSellPrice minus the debt, or a
        /// charge when that result is negative.
        /// </summary>
        public void SellTraderInvestment(UserTraderInvestment userTraderInvestment)
        {
            lock(_traderInvestmentLock)
            {
                if(userTraderInvestment.ActionType == "SellRecommend")
                {
                    TraderInvestment ti = userTraderInvestment.TraderInvestment;
                    // sp is the total sell price, captured before the debt is subtracted in step
                    // 6.
                    long sp = userTraderInvestment.TotalSellPrice;
                    UserTrader userTrader = GetUserTraderBySpot(userTraderInvestment.Spot);
                    //1. News
                    PushNews("SellTraderInvestment", false, userTrader.TraderId, userTraderInvestment.TraderInvestmentId, userTraderInvestment.TotalSellPrice);
                    //2. Record max/min profit
                    CheckUpdateMaxProfit(userTraderInvestment.TotalSellPrice);
                    //3. Record gem/coin profit/loss
                    float debt = userTraderInvestment.InvestmentType == TraderInvestmentType.Marginal ? userTraderInvestment.Debit : 0;
                    //new investment-------------
                    if(userTraderInvestment.TotalSellPrice > userTraderInvestment.TotalBuyPrice + debt)
                    {
                        // Example for coins: TotalBuyPrice 1000, debt 500 and TotalSellPrice 1800
                        // record a profit of 300. A debt fraction is dropped by the long cast.
                        UpdateStatsAction(userTraderInvestment.TraderInvestment.CurrencyType == "Coin" ? "TraderCoinProfit" : "TraderGemProfit", userTraderInvestment.TotalSellPrice - userTraderInvestment.TotalBuyPrice - (long)debt);
                    }
                    else
                    {//Loss
                        // Equal totals land here as a loss of 0. Example: TotalSellPrice 1200
                        // against 1000 + 500 records a loss of 300.
                        UpdateStatsAction(userTraderInvestment.TraderInvestment.CurrencyType == "Coin" ? "TraderCoinLoss" : "TraderGemLoss", userTraderInvestment.TotalBuyPrice + (long)debt - userTraderInvestment.TotalSellPrice);
                    }
                    //4. Trader Action
                    float originalPortion = userTraderInvestment.BuyPrice + debt;
                    // The debt is added to the per-unit BuyPrice here, while above it was added to
                    // TotalBuyPrice. A break-even SellPrice counts as success.
                    if(userTraderInvestment.SellPrice >= originalPortion)
                    {
                        SoundManager.Play("sfx_trader_sell_profit");
                        // The learning value is the profit percent ×
                        // TradeSuccessLearningMultiplier, truncated. Example: SellPrice 120 on a
                        // portion of 100 with multiplier 0.5 gives 20 × 0.5 = 10, which
                        // TradingLearningBuff then scales. A value of 0 leaves TriggerPopLearning
                        // untouched.
                        int triggerValue = (int)((userTraderInvestment.SellPrice - originalPortion) / originalPortion * 100 * userTrader.Trader.TradeSuccessLearningMultiplier);
                        if(triggerValue > 0)
                        {
                            userTrader.TriggerPopLearning = (int)(triggerValue * TradingLearningBuff(userTrader, userTraderInvestment.TraderInvestment)); 
                        }
                        // The bonus currency reward is paid with probability
                        // TradeSuccessRewardChance.
                        if(UnityEngine.Random.value <= userTrader.Trader.TradeSuccessRewardChance)
                        {
                            EarnCurrency(userTrader.Trader.TradeSuccessRewardCurrencyType, userTrader.Trader.TradeSuccessRewardCurrencyAmount);
                        }
                        if(userTrader.ActionType == "SellRecommend")
                        {
                            userTrader.ActionType = "SellReturn";
                            UserTraderDao.Save(userTrader);
                        }
                        TriggerPlayerBubbleText(GetBubbleText("TraderInvestmentSellProfit", "Player"));

                        // Traders with skill id 230 skip the police earn count.
                        if(userTrader.TraderSkill == null || userTrader.TraderSkill.SkillId != 230)
                        {
                            UpdatePoliceEarnCount(userTrader, userTraderInvestment.TraderInvestmentId);
                        }
                        //Spot task-------------------------
                        TaskFullfill(TaskId.ProfitAllTraderInvestment, 0, 1);
                        TaskFullfill(TaskId.ProfitTraderInvestment, userTrader.TraderId, 1);
                        //new investment1------------------
                        if(debt > 0)
                        {
                            // The task amount is the ratio of sell price to full position.
                            // Example: 480 / 400 counts 1.2. It is counted only when the debt is
                            // positive.
                            double marginalProfit = userTraderInvestment.SellPrice / originalPortion;
                            TaskFullfill(TaskId.ProfitMarginalTrading, 0, marginalProfit);
                        }
                        //new investment2------------------
                        TaskFullfill(TaskId.ProfitTraderInvestmentByRank, userTrader.Trader.TraderRank, 1);
                        UpdateStatsAction("SuccessTrade", 1);
                    }
                    else
                    {
                        SoundManager.Play("sfx_trader_sell_lost");
                        // The loss percent × TradeFailLearningMultiplier is always assigned, even
                        // when it is 0. Example: a portion of 400 sold at 280 gives 30 ×
                        // multiplier.
                        int triggerValue = (int)((originalPortion - userTraderInvestment.SellPrice) / originalPortion * 100 * userTrader.Trader.TradeFailLearningMultiplier);
                        userTrader.TriggerPopLearning = (int)(triggerValue * TradingLearningBuff(userTrader, userTraderInvestment.TraderInvestment)); 
                        if(userTrader.ActionType == "SellRecommend")
                        {
                            userTrader.ActionType = "SellReturnFail";
                            UserTraderDao.Save(userTrader);
                        }
                        TriggerPlayerBubbleText(GetBubbleText("TraderInvestmentSellLoss", "Player"));
                        //Police
                        UpdatePoliceRejectCount();
                    }
                    // The sell timer restarts whether the sale made a profit or a loss.
                    UpdateSellRecommendRemainTime();
                    //5. update achievement
                    switch(ti.InvestmentType)
                    {
                        // Only stock, bond and artifact sales are counted; these counters feed
                        // IsWithinInitialProfitCount. Other investment types add to none of them.
                        case "Stock":
                            UpdateAchievementAmount("TraderSellStock", 1);
                            break;
                        case "Bond":
                            UpdateAchievementAmount("TraderSellBond", 1);
                            break;
                        case "Artifact":
                            UpdateAchievementAmount("TraderSellArtifact", 1);
                            break;
                    }
                    if(userTraderInvestment.InvestmentType == TraderInvestmentType.Marginal)
                    {
                        UpdateAchievementAmount("MarginalTradingCount", 1);
                    }
                    //6. Earn profit.  
                    sp -= (long)debt;
                    // Example: TotalSellPrice 1800 with debt 500 pays 1300. TotalSellPrice 300
                    // with debt 500 gives -200, so 200 is charged in the investment's currency.
                    if(sp < 0)
                    {
                        SpendCurrency(userTraderInvestment.TraderInvestment.CurrencyType, -sp);
                    }
                    else
                    {
                        if(userTraderInvestment.TraderInvestment.CurrencyType == "Coin")
                        {
                            EarnCoin(sp, false);
                        }
                        else
                        {
                            EarnGem(sp);
                        }
                    }
                    //7. remove userTraderInvestment
                    RemoveUserTraderInvestment(userTraderInvestment);
                }
            }
        }

        /// <summary>
        /// Settles a trader back at its seat. A failed buy or sell return disables it for
        /// TradeFailDisablePeriod. Otherwise, the trader held in police slot 0 becomes
        /// "PoliceActive" with zero time. Everyone else goes "Idle" for the idle animation time.
        /// The failure check runs first, so a failed trader is disabled even if it is the accused
        /// one. A null trader is ignored.
        /// </summary>
        public void TraderArriveSeat(UserTrader userTrader)
        {
            if(userTrader != null)
            {
                if(userTrader.ActionType == "BuyReturnFail" || userTrader.ActionType == "SellReturnFail")
                {
                    userTrader.ActionRemainTime = userTrader.Trader.TradeFailDisablePeriod;
                    userTrader.ActionType = "Disabled";
                }
                else if(userTrader.TraderId == GetUserPolice(0).TraderId)
                {
                    userTrader.ActionRemainTime = 0;
                    userTrader.ActionType = "PoliceActive";
                    // The accused bubble is stored as translated text from the trader-specific
                    // bubble key.
                    userTrader.TriggerBubbleText = GetTranslatedNewMessage(GetBubbleText("TraderAccused", "Trader", userTrader.TraderId).BubbleTextKey);
                }
                else
                {
                    userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                    userTrader.ActionType = "Idle";
                }
                UserTraderDao.Save(userTrader);
            }
        }

        /// <summary>
        /// Does the same as UpdateBuyRecommendRemainTime for the sell side, using
        /// NextSellRecommendTime.
        /// </summary>
        public void UpdateSellRecommendRemainTime()
        {
            UserData.SellRecommendInvestment = null;
            UserData.SellRecommendRemainTime = GetCurrentTraderConfig().NextSellRecommendTime;
            UserDataDao.Save(UserData);
        }

        //ConfigTest-------------------------------------------------
        public void ConfigTest_ChangePattern(UserPlayerInvestment userPlayerInvestment, int pattern, int remainCount)
        {
            lock(_playerInvestmentLock)
            {
                // An unknown pattern logs a warning and leaves the investment untouched.
                PlayerInvestmentPattern targetPattern = GetPlayerInvestmentPattern(userPlayerInvestment.InvestmentId, pattern);
                if(targetPattern == null)
                {
                    Debug.LogWarning("no such pattern");
                    return;
                }
                userPlayerInvestment.PlayerInvestmentPattern = targetPattern;
                userPlayerInvestment.CurrentPattern = pattern;
                // A remainCount of 0 means the pattern's full Count. For example, Count 5 gives 5
                // and remainCount 2 gives 2.
                userPlayerInvestment.RemainPatternCount = remainCount == 0 ? targetPattern.Count : remainCount;

                UserPlayerInvestmentDao.Save(userPlayerInvestment);
            }
        }

        public void ConfigTest_RefreshPrice(UserPlayerInvestment userPlayerInvestment)
        {
            lock(_playerInvestmentLock)
            {
                // Performs one price refresh on the investment under the player-investment lock.
                RefreshPlayerInvestmentPrice(userPlayerInvestment, 1);
            }
        }

        /// <summary>
        /// Writes investment_&lt;id&gt;.txt in the working directory, one line per refresh with the
        /// price and the current pattern separated by a tab, replacing any existing file. A null
        /// investment only logs a warning.
        /// </summary>
        public void ConfigTest_GenerateFile(UserPlayerInvestment userPlayerInvestment, int refreshCount)
        {
            if (userPlayerInvestment == null)
            {
                Debug.LogWarning("open PlayerInvestmentPanelView to use");
                return;
            }
            lock(_playerInvestmentLock)
            {
                string fileName = "investment_" + userPlayerInvestment.InvestmentId.ToString() + ".txt";
                if (System.IO.File.Exists(fileName))
                {
                    System.IO.File.Delete(fileName);
                }

                System.IO.StreamWriter sw = System.IO.File.CreateText(fileName);

                // A refreshCount of 0 or less writes an empty file.
                int count = refreshCount;
                float previousPrice = 0;
                float output = GetPlayerInvestmentPrice(userPlayerInvestment, previousPrice);
                // _initTime is a shared field and is overwritten here.
                _initTime = 0;
            
                while(count > 0)
                {
                    --count;
                    sw.WriteLine(output.ToString() + "\t" + userPlayerInvestment.CurrentPattern.ToString());
                    _initTime += userPlayerInvestment.PlayerInvestment.InvestmentRefreshTime;
                    // Each later price is generated after seeding UnityEngine.Random with the
                    // accumulated refresh time. Example: a refresh time of 60 seeds 60, 120, 180.
                    // The seed is global and stays in effect after the method returns.
                    UnityEngine.Random.seed = _initTime;
                    previousPrice = output;
                    output = GetPlayerInvestmentPrice(userPlayerInvestment, previousPrice);
                }
                sw.Close();

                Debug.Log(fileName + " generated");
            }
        }

        /// <summary>
        /// Returns null when the id is absent, which UpdateUserInvesterAction uses to fall back to
        /// another id.
        /// </summary>
        public TapEventNew GetTapEventNew(int tapEventNewId)
        {
            if(TapEventNewDictionary.ContainsKey(tapEventNewId))
            {
                return TapEventNewDictionary[tapEventNewId];
            }
            return null;
        }

        /// <summary>
        /// Returns null when the investor id is unknown.
        /// </summary>
        public Investor GetInvestor(int investorId)
        {
            if(InvestorDictionary.ContainsKey(investorId))
            {
                return InvestorDictionary[investorId];
            }
            return null;
        }

        /// <summary>
        /// Returns null when the player has no record for this investor yet; InitAddUserInvestor
        /// uses that to detect new investors.
        /// </summary>
        public UserInvestor GetUserInvestor(int investorId)
        {
            if(UserInvestorDictionary.ContainsKey(investorId))
            {
                return UserInvestorDictionary[investorId];
            }
            return null;
        }

        /// <summary>
        /// Handles each investor whose UnlockWorldMapId has a user world map. A missing record is
        /// created in Cooldown with TapSeqId 1, the initial require amount and Unlocked copied from
        /// map ownership. An existing locked record is unlocked once its map is owned. Every such
        /// record then gets its Investor attached and its location path loaded from JSON, and an
        /// empty path is rebuilt.
        /// </summary>
        public void InitAddUserInvestor()
        {
            bool newInvestorFound = false;

            foreach (var kvp in InvestorDictionary)
            {
                Investor investor = kvp.Value;
                UserWorldMap uwm = GetUserWorldMap(investor.UnlockWorldMapId);
                UserInvestor ui = GetUserInvestor(investor.InvestorId);
                if(uwm != null)
                {
                    if(ui == null)
                    {//new investor
                        ui = new UserInvestor
                        {
                            InvestorId = investor.InvestorId,
                            TapSeqId = 1,
                            Amount = 0,
                            RequireAmount = InitialConfig.InitialTapEventRequireAmount,
                            ActionType = "Cooldown",
                            ActionRemainTime = 0,
                            Unlocked = uwm.IsOwned
                        };
                        // save is false because UserInvestorDao.Create persists the new record on
                        // the next line. The first target is the unlock map with zero cooldown.
                        AssignInvestorTargetWorldMap(ui, uwm.WorldMapId, 0, false);
                        UserInvestorDao.Create(ui);
                        UserInvestorDictionary[ui.InvestorId] = ui;
                        newInvestorFound = true;
                    }
                    else if(!ui.Unlocked && uwm.IsOwned)
                    {//unlocked
                        ui.Unlocked = uwm.IsOwned;
                        UserInvestorDao.Save(ui);
                        newInvestorFound = true;
                    }
                    ui.Investor = investor;
                    ui.ConvertJsonStrToLocationDataList();
                    // An empty path is rebuilt from TargetWorldMapId as the origin to
                    // TargetWorldMapId.
                    if(ui.InvestorLocationDataList.Count == 0)
                    {
                        AssignLocationPath(0, ui.TargetWorldMapId, ui);
                    }
                }
            }

            if(newInvestorFound)
            {
                // Clearing the cached id list makes new or unlocked investors visible to the loops
                // that read AvailUserInvestorIdList.
                _availUserInvestorIdList = null;
            }
        }

        /// <summary>
        /// The path is built from the old TargetWorldMapId before it is overwritten, so this order
        /// must stay. The cooldown goes into both ActionRemainTime and OrgCoolDownTime, the state
        /// returns to Cooldown, and LastUpdateTime restarts the per-second ticking.
        /// </summary>
        public void AssignInvestorTargetWorldMap(UserInvestor ui, int worldMapId, int coolDownTime, bool save = true)
        {
            int orgWorldId = ui.TargetWorldMapId;
            AssignLocationPath(orgWorldId, worldMapId, ui);

            ui.TargetWorldMapId  = worldMapId;
            ui.ActionRemainTime = coolDownTime;
            ui.OrgCoolDownTime = coolDownTime;
            ui.ActionType = "Cooldown";
            ui.LastUpdateTime = CurrentGameTime;
            if(save)
            {
                UserInvestorDao.Save(ui);
            }
        }

        /// <summary>
        /// Builds a path from the origin (0 means 1) to the target through random other world maps,
        /// then stores it as JSON. Random.Range(0, n) gives 0..n-1 and 0 is raised to 1, so with n
        /// ≥ 1 candidates between 1 and max(1, n-1) stops are used. The stops are evenly spaced:
        /// with 2 stops the ratios are 0, 1/3, 2/3 and 1.
        /// </summary>
        private void AssignLocationPath(int orgWorldId, int targetWorldId, UserInvestor ui)
        {
            if(orgWorldId == 0)
            {
                orgWorldId = 1;
            }
            // Shuffling by a random key makes the first availablePathCount entries a random
            // subset.
            List<int> availablePath = GetOrderedUserWorldMapId().Where(x => x != orgWorldId && x != targetWorldId).OrderBy(x => UnityEngine.Random.value).ToList();
            int availablePathCount = UnityEngine.Random.Range(0, availablePath.Count);
            if(availablePathCount == 0 && availablePath.Count > 0)
            {//at least one more way
                availablePathCount = 1;
            }
            ui.InvestorLocationDataList.Clear();
            ui.InvestorLocationDataList.Add(new InvestorLocationData
                {
                    WorldMapId = orgWorldId,
                    Ratio = 0
                });
            if (availablePathCount > 0)
            {
                float availableRatio = 1.0f / (availablePathCount + 1);
                float indicator = availableRatio;
                for(int i = 0; i < availablePathCount; i++)
                {
                    ui.InvestorLocationDataList.Add(new InvestorLocationData
                        {
                            WorldMapId = availablePath[i],
                            Ratio = indicator
                        });
                    indicator += availableRatio;
                }
            }
            ui.InvestorLocationDataList.Add(new InvestorLocationData
                {
                    WorldMapId = targetWorldId,
                    Ratio = 1
                });
            ui.ConvertLocationDataListToJsonStr();
        }

        /// <summary>
        /// Runs every tick, but each available investor advances at most one unit per call, once
        /// CurrentGameTime has moved at least 1 past LastUpdateTime. When the timer runs out and no
        /// police is active on the investor's map, the state advances. The visible map goes through
        /// transitions; other maps skip them. Otherwise the record is saved only when the truncated
        /// remaining time is a multiple of NEWS_RECORD_COUNT.
        /// </summary>
        public void UpdateUserInvestorRemainTime()
        {
            if(_enableTapEvent == false)
            {//demo for old userinvestor
                return;
            }
            for(int i = 0; i < AvailUserInvestorIdList.Count; ++i)
            {
                UserInvestor ui = GetUserInvestor(AvailUserInvestorIdList[i]);
                if(CurrentGameTime - ui.LastUpdateTime >= 1)
                {
                    ui.LastUpdateTime = CurrentGameTime;
                    if(ui.ActionRemainTime > 0)
                    {
                        ui.ActionRemainTime -= 1;
                    }
                    //save investor remain time for CurrentUserInvestor
                    if(CurrentUserInvestor.UserInvestor == ui && ui.ActionType == "Active")
                    {
                        // This mirrors the on-screen countdown only while the displayed investor
                        // is Active.
                        CurrentUserInvestor.InvestorRemainTime = (int)ui.ActionRemainTime;
                    }

                    if(ui.ActionRemainTime <= 0 && !IsUserPoliceActive(ui.TargetWorldMapId))
                    {
                        // On the current map, Active moves to Complete, Complete to
                        // LeaveTransition, and Cooldown to ComeTransition. ComeTransition and
                        // LeaveTransition fall to default and are not advanced here.
                        if(ui.TargetWorldMapId == GetCurrentWorldMapId())
                        {
                            switch(ui.ActionType)
                            {
                                case "Active":
                                    UpdateUserInvesterAction(ui, "Complete");
                                    break;
                                case "Complete":
                                    UpdateUserInvesterAction(ui, "LeaveTransition");
                                    break;
                                case "Cooldown":
                                    if(CanInvestorSetActive(ui))
                                    {
                                        //assign CurrentUserInvestor
                                        CurrentUserInvestor.UserInvestor = ui;
                                        // CurrentUserInvestor is set before the call, so
                                        // UpdateUserInvesterAction's final check copies the new
                                        // ActionType into it.
                                        UpdateUserInvesterAction(ui, "ComeTransition");
                                    }
                                    else
                                    {
                                        // When another investor occupies the map, this one stays
                                        // on the same map with a fresh 90-unit cooldown and a path
                                        // rebuilt from that map to itself.
                                        AssignInvestorTargetWorldMap(ui, ui.TargetWorldMapId, 90);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Off-screen maps skip the transitions: finished states drop straight
                            // to Cooldown, and Cooldown or ComeTransition jump straight to Active.
                            switch(ui.ActionType)
                            {
                                case "Active":
                                case "Complete":
                                case "LeaveTransition":
                                    UpdateUserInvesterAction(ui, "Cooldown");
                                    break;
                                case "Cooldown":
                                case "ComeTransition":
                                        if(CanInvestorSetActive(ui))
                                        {
                                            UpdateUserInvesterAction(ui, "Active");
                                        }
                                        else
                                        {
                                            AssignInvestorTargetWorldMap(ui, ui.TargetWorldMapId, 90);
                                        }
                                        break;
                                default:
                                    break;
                            }
                        }
                    }
                    else if((int)ui.ActionRemainTime % NEWS_RECORD_COUNT == 0)
                    {
                        UserInvestorDao.Save(ui);
                    }
                }
 
            }
        }

        /// <summary>
        /// Returns false when any other available investor is Active, ComeTransition or
        /// LeaveTransition on the same target map. An investor in Complete does not block.
        /// </summary>
        private bool CanInvestorSetActive(UserInvestor ui)
        {
            for(int i = 0; i < AvailUserInvestorIdList.Count; ++i)
            {
                if(ui.InvestorId != AvailUserInvestorIdList[i])
                {
                    UserInvestor cmpui = GetUserInvestor(AvailUserInvestorIdList[i]);
                    if(cmpui.ActionType == "Active" ||
                       cmpui.ActionType == "ComeTransition" ||
                       cmpui.ActionType == "LeaveTransition")
                    {
                        if(cmpui.TargetWorldMapId == ui.TargetWorldMapId)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first available investor in list order that is Active, or ComeTransition
        /// when includeComing is set, on worldMapId, where 0 means the current map. Returns null
        /// when none matches.
        /// </summary>
        public UserInvestor GetActiveInvestor(bool includeComing = true, int worldMapId = 0)
        {
            if(worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            for(int i = 0; i < AvailUserInvestorIdList.Count; ++i)
            {
                UserInvestor ui = GetUserInvestor(AvailUserInvestorIdList[i]);
                if(ui != null)
                {
                    if(ui.ActionType == "Active" || 
                      (includeComing && ui.ActionType == "ComeTransition"))
                    {
                        if(ui.TargetWorldMapId == worldMapId)
                        {
                            return ui;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Applies the side effects of entering actionType, then mirrors the resulting ActionType
        /// into CurrentUserInvestor when it is the displayed investor.
        /// </summary>
        public void UpdateUserInvesterAction(UserInvestor ui, string actionType)
        {
            bool isCurrentWorldMapId = (ui.TargetWorldMapId == GetCurrentWorldMapId());
            switch(actionType)
            {
                case "Active":
                    ui.Amount = 0;
                    ui.LastUpdateTime = CurrentGameTime;
                    // The duration gets TapEventDurationAddAmount only when the investor's map is
                    // the current one.
                    ui.ActionRemainTime = GeneralConfig.TapEventDuration + (isCurrentWorldMapId ? TapEventDurationAddAmount : 0);
                    ui.TotalInvestTime = ui.ActionRemainTime;
                    ui.ActionType = "Active";
                    ui.UsedSkill = false;

                    UserWorldMap uwm = GetUserWorldMap(ui.TargetWorldMapId);
                    // A TapSeqId of 0 is treated as the first sequence and saved as 1.
                    if(uwm.TapSeqId == 0)
                    {
                        uwm.TapSeqId = 1;
                        UserWorldMapDao.Save(uwm);
                    }
                    // Range's int upper bound is exclusive, so the +1 makes MaxTapEventJump
                    // reachable. Example: TapSeqId 10 and a jump of -1 give 9, and the second roll
                    // then picks from 9..10.
                    int nextId = uwm.TapSeqId + UnityEngine.Random.Range(ui.Investor.MinTapEventJump, ui.Investor.MaxTapEventJump + 1);
                    int minId = uwm.TapSeqId <= nextId ? uwm.TapSeqId : nextId;
                    int maxId = uwm.TapSeqId > nextId ? uwm.TapSeqId : nextId;
                    nextId = UnityEngine.Random.Range(minId, maxId + 1);
                    TapEventNew tapEventNew = GetTapEventNew(nextId);
                    if(tapEventNew == null)
                    {
                        // An id with no event falls back to the map's current sequence event.
                        tapEventNew = GetTapEventNew(uwm.TapSeqId);
                    }
                    ui.RequireAmount = tapEventNew.CoinTapRequirement;
                    UserInvestorDao.Save(ui);

                    CheckStartTutorial("TapEventDialog");
                    if(TapjoyTrackEventOnceCB != null)
                    {
                        TapjoyTrackEventOnceCB.Invoke("tutorial_step_017_greatnowlets", 1);
                    }

                    
                    break;
                case "Complete":
                    // Complete lasts 3 units before the ticker moves it on.
                    ui.ActionRemainTime = 3;
                    ui.ActionType = "Complete";

                    UserInvestorDao.Save(ui);

                    // Tasks are credited only when the goal was met. UsedSkill is cleared in
                    // either case.
                    if(ui.Amount >= ui.RequireAmount)
                    {
                        TaskFullfill(TaskId.GetInvestor, ui.InvestorId, 1);
                        if(ui.UsedSkill)
                        {
                            TaskFullfill(TaskId.GetInvestorPlayerSkill, ui.InvestorId, 1);
                        }
                    }
                    ui.UsedSkill = false;
                    break;
                case "Cooldown":
                    UserWorldMap uwm1 = GetUserWorldMap(ui.TargetWorldMapId);
                    if(uwm1.TapSeqId == 0)
                    {
                        uwm1.TapSeqId = 1;
                    }
                    // On success, the coin rate is TotalInvestTime × RequireAmount / time used,
                    // where the time used is at least 1 and InvestRemainTime is set by
                    // UpdateUserInvestorAmount. Example: a total of 30, a requirement of 600 and
                    // 20 left give 10 used and a rate of 1800.
                    if(ui.Amount >= ui.RequireAmount)
                    {
                        TapEventNew seqTapEventNew = GetTapEventNew(uwm1.TapSeqId);
                        float timeUsed = ui.TotalInvestTime - ui.InvestRemainTime;
                        if(timeUsed <= 0)
                        {
                            timeUsed = 1.0f;
                        }
                        long coinRate = (long)((float)ui.TotalInvestTime * (float)ui.RequireAmount / (float)timeUsed);
                        // Scans downward from the current id + MaxJumpBound to just above the
                        // current id and takes the first event whose requirement is below the
                        // rate. Example: 10 + 5 checks 15 down to 11. If none qualifies, the
                        // sequence stays.
                        for(int i = seqTapEventNew.TapEventNewId + seqTapEventNew.MaxJumpBound; i > uwm1.TapSeqId; --i)
                        {
                            seqTapEventNew = GetTapEventNew(i);
                            if(seqTapEventNew != null && seqTapEventNew.CoinTapRequirement < coinRate)
                            {
                                uwm1.TapSeqId = i;
                                break;
                            }
                        }
                        ui.NeedReset = false;
                        ui.Amount = 0;
                        UpdateAchievementAmount("InvestorSuccessCount", 1);
                        // An additional counter rises only while the current world map id is 2.
                        if(GetCurrentWorldMapId() == 2)
                        {
                            UpdateAchievementAmount("InvestorSuccessCountJp", 1);
                        }
                    }
                    TapEventNew ten = GetTapEventNew(uwm1.TapSeqId);
                    // The cooldown is drawn from the possibly advanced sequence's random range,
                    // reduced by TapEventCooldownReduceAmount and truncated.
                    ui.ActionRemainTime = (int)UnityEngine.Random.Range(ten.MinRandCooldownTime, ten.MaxRandCoolDownTime) - TapEventCooldownReduceAmount;
                    ui.Amount = 0;
                    ui.ActionType = "Cooldown";

                    //for currentUserInvestor display
                    if(CurrentUserInvestor.UserInvestor == ui)
                    {
                        // Once cleared, the mirroring check at the end of this method no longer
                        // matches this investor.
                        CurrentUserInvestor.UserInvestor = null;
                    }

                    // This moves the investor to its next map with the same cooldown and saves it,
                    // so this case has no separate UserInvestorDao.Save.
                    AssignNextLocation(ui, (int)ui.ActionRemainTime);

                    UserWorldMapDao.Save(uwm1);

                    CheckStartTutorial("TraderMenuDialog");
                    CheckStartTutorial("JapanTraderIntroDialog");
                    if(TapjoyTrackEventOnceCB != null)
                    {
                        TapjoyTrackEventOnceCB.Invoke("tutorial_step_020_impressive", 1);
                    }
                    break;
                case "LeaveTransition":
                    // The news item reports success or failure by comparing the collected amount
                    // with the requirement.
                    if(ui.Amount < ui.RequireAmount)
                    {
                        PushNews("TapEventFail", true);
                    }else{
                        PushNews("TapEventSuccess", true);
                    }
                    ui.ActionType = actionType;
                    UserInvestorDao.Save(ui);
                    break;
                default:
                    // ComeTransition and any other action are only stored.
                    ui.ActionType = actionType;
                    UserInvestorDao.Save(ui);
                    break;
            }

            //for currentUserInvestor display
            if(CurrentUserInvestor.UserInvestor == ui)
            {
                CurrentUserInvestor.InvestorActionTypeChange = ui.ActionType;
            }
        }

        /// <summary>
        /// With a single owned map the investor stays there. Otherwise it goes to a random owned
        /// map other than its current target. Example: owned maps 1, 2 and 3 with target 2 yield 1
        /// or 3.
        /// </summary>
        private void AssignNextLocation(UserInvestor ui, int coolDownTime)
        {
            List<int> currentAvailWorldMapId = GetOwnedWorldMapIdList();
            int avoidWorldMapId = ui.TargetWorldMapId;
            int resultWorldMapId;
            if(currentAvailWorldMapId.Count == 1)
            {
                resultWorldMapId = currentAvailWorldMapId[0];
            }
            else
            {
                List<int> availList = currentAvailWorldMapId.Where(x => x != avoidWorldMapId).ToList();
                int id = UnityEngine.Random.Range(0, availList.Count);
                resultWorldMapId = availList[id];
            }
            
            AssignInvestorTargetWorldMap(ui, resultWorldMapId, coolDownTime);
        }

        /// <summary>
        /// Only Active counts here, unlike GetActiveInvestor, which can also include
        /// ComeTransition. A worldMapId of 0 means the current map.
        /// </summary>
        private bool HasActiveInvestor(int worldMapId = 0)
        {
            if(worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            for(int i = 0; i < AvailUserInvestorIdList.Count; ++i)
            {
                UserInvestor ui = GetUserInvestor(AvailUserInvestorIdList[i]);
                if(ui.ActionType == "Active" && ui.TargetWorldMapId == worldMapId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when every available investor targeting the map is in Cooldown, including
        /// when none targets it.
        /// </summary>
        private bool HasCoolDownInvestor(int worldMapId = 0)
        {
            if(worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            for(int i = 0; i < AvailUserInvestorIdList.Count; ++i)
            {
                UserInvestor ui = GetUserInvestor(AvailUserInvestorIdList[i]);
                if(ui.ActionType != "Cooldown" && ui.TargetWorldMapId == worldMapId)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds the amount to the first Active investor on the map. Example: with RequireAmount 600
        /// and Amount 550, adding 40 gives 590. Adding 50 fails the strict &gt; check (550 &gt; 550
        /// is false), so Amount is clamped to 600, InvestRemainTime records the time left for the
        /// Cooldown coin rate, and the investor completes. Later investors in the list are never
        /// touched.
        /// </summary>
        private void UpdateUserInvestorAmount(long amount, int worldMapId = 0)
        {
            if(worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            for(int i = 0; i < AvailUserInvestorIdList.Count; ++i)
            {
                UserInvestor ui = GetUserInvestor(AvailUserInvestorIdList[i]);
                if(ui.ActionType == "Active" && ui.TargetWorldMapId == worldMapId)
                {
                    if(ui.RequireAmount - amount > ui.Amount)
                    {
                        ui.Amount += amount;
                    }
                    else
                    {
                        ui.Amount = ui.RequireAmount;
                        ui.InvestRemainTime = ui.ActionRemainTime;
                        UpdateUserInvesterAction(ui, "Complete");
                    }
                    //save investor amount for CurrentUserInvestor
                    if(CurrentUserInvestor.UserInvestor == ui)
                    {
                        CurrentUserInvestor.InvestorAmount = ui.Amount;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Forces the first Active investor on the map into Complete. An investor whose Amount is
        /// still below RequireAmount gets no task credit and no sequence advance in Cooldown.
        /// </summary>
        public void GiveUpUserInvestor(int worldMapId = 0)
        {
            if(worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            for(int i = 0; i < AvailUserInvestorIdList.Count; ++i)
            {
                UserInvestor ui = GetUserInvestor(AvailUserInvestorIdList[i]);
                if(ui.ActionType == "Active" && ui.TargetWorldMapId == worldMapId)
                {
                    UpdateUserInvesterAction(ui, "Complete");
                    return;
                }
            }
        }
    }
}
