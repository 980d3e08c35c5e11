/*
 * Counts down the player's timers (store bundles, store cooldowns, index and lend charts) one step
 * per second of game time, and catches every saved timer up after time spent away or paused. It
 * also keeps per-world-map coin and learning balances and derives values from them. The per-second
 * methods stamp LastUpdateTime with CurrentGameTime and persist only at intervals of
 * NEWS_RECORD_COUNT. ResumeUpdateGameTime instead subtracts one wall-clock span from each stored
 * timer, clamps the result to its configured maximum, and saves each record. When fromPause is
 * false, it also settles traders, police, investors and visiting traders that were mid-transition
 * into a resting state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        /// <summary>
        /// Runs once per frame or tick. At most one second is deducted per call, because
        /// LastUpdateTime is reset to the current game time rather than advanced by exactly one
        /// second. For example, a gap of 3.5 s still takes one second off.
        /// </summary>
        public void UpdateUserStoreProductBundleRemainTime()
        {
            // A bundle id of zero or less means no bundle is on offer.
            if (UserData.CurrentBundleId <= 0)
            {
                return;
            }
            UserStoreProductBundle userStoreProductBundle = GetUserStoreProductBundle(UserData.CurrentBundleId);
            // A bundle whose product is missing or disabled, or whose countdown has already ended,
            // is left untouched and not saved.
            if (userStoreProductBundle.StoreProduct == null || !userStoreProductBundle.StoreProduct.IsEnabled || userStoreProductBundle.RemainTime <= 0)
            {
                return;
            }
            float elapsed = CurrentGameTime - userStoreProductBundle.LastUpdateTime;
            if (elapsed >= 1f)
            {
                userStoreProductBundle.LastUpdateTime = CurrentGameTime;
                if (userStoreProductBundle.RemainTime > 0)
                {
                    userStoreProductBundle.RemainTime--;
                }
                // The record is written only when the remaining time is a multiple of
                // NEWS_RECORD_COUNT. Because 0 % n is 0, the moment the countdown reaches zero is
                // always saved.
                if (userStoreProductBundle.RemainTime % NEWS_RECORD_COUNT == 0)
                {
                    UserStoreProductBundleDao.Save(userStoreProductBundle);
                }
            }
        }

        /// <summary>
        /// Same one-second step as the bundle timer, applied to every store product whose cooldown
        /// is still positive. Products already at zero are skipped without a save.
        /// </summary>
        public void UpdateUserStoreProductCooldownRemainTime()
        {
            foreach (UserStoreProduct userStoreProduct in UserStoreProductDict.Values)
            {
                if (userStoreProduct.RemainCooldownTime > 0)
                {
                    float elapsed = CurrentGameTime - userStoreProduct.LastUpdateTime;
                    if (elapsed >= 1f)
                    {
                        userStoreProduct.LastUpdateTime = CurrentGameTime;
                        if (userStoreProduct.RemainCooldownTime > 0)
                        {
                            userStoreProduct.RemainCooldownTime--;
                        }
                        // Cooldowns are persisted in batches. Only every NEWS_RECORD_COUNT-th
                        // second, including the final zero, is saved.
                        if (userStoreProduct.RemainCooldownTime % NEWS_RECORD_COUNT == 0)
                        {
                            UserStoreProductDao.Save(userStoreProduct);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-second tick for the index charts. Until the "SpookyIndexBuyHighLowButton" tutorial
        /// is finished, each chart's LastUpdateTime still advances but nothing counts down.
        /// </summary>
        private void UpdateIndexChart()
        {
            foreach (UserIndexChart userIndexChart in UserIndexChartDict.Values)
            {
                float elapsed = CurrentGameTime - userIndexChart.LastUpdateTime;
                if (elapsed >= 1f)
                {
                    userIndexChart.LastUpdateTime = CurrentGameTime;
                    if (IsTutorialFinished("SpookyIndexBuyHighLowButton"))
                    {
                        if (userIndexChart.RemainRefreshTime > 0)
                        {
                            userIndexChart.RemainRefreshTime--;
                        }
                        // When the refresh countdown runs out, the chart is advanced by one step
                        // and its recommendations are rebuilt. Otherwise the chart is saved only
                        // on NEWS_RECORD_COUNT boundaries.
                        if (userIndexChart.RemainRefreshTime <= 0)
                        {
                            UpdateUserIndexChart(userIndexChart, 1, true);
                            UpdateUserIndexRecommendations(1, userIndexChart);
                        }
                        else if (userIndexChart.RemainRefreshTime % NEWS_RECORD_COUNT == 0)
                        {
                            UserIndexChartDao.Save(userIndexChart);
                        }
                        // Recommendation cooldowns move by one second on every tick, whether or
                        // not the chart refreshed.
                        UpdateUserIndexRecommendationCooldowns(1, userIndexChart);
                    }
                }
            }
        }

        /// <summary>
        /// Lend-chart version of the index tick, with no tutorial gate. When a chart's countdown
        /// reaches zero it is advanced one step, and record cooldowns move by one second per tick.
        /// </summary>
        private void UpdateLendChart()
        {
            foreach (UserLendChart userLendChart in UserLendChartDictionary.Values)
            {
                float elapsed = CurrentGameTime - userLendChart.LastUpdateTime;
                if (elapsed >= 1f)
                {
                    userLendChart.LastUpdateTime = CurrentGameTime;
                    if (userLendChart.RemainRefreshTime > 0)
                    {
                        userLendChart.RemainRefreshTime--;
                    }
                    if (userLendChart.RemainRefreshTime <= 0)
                    {
                        UpdateUserLendChart(userLendChart, 1, true);
                    }
                    else if (userLendChart.RemainRefreshTime % NEWS_RECORD_COUNT == 0)
                    {
                        UserLendChartDao.Save(userLendChart);
                    }
                    UpdateUserLendRecordCooldowns(1f, userLendChart);
                }
            }
        }

        /// <summary>
        /// Catches the saved state up by the span from signOut to now. Each timer follows the same
        /// pattern: (int)(stored - elapsed), clamped to its configured maximum, or zero or an
        /// expiry action when nothing is left. For example, a 100 s timer after 30.7 s away becomes
        /// (int)69.3 = 69. With fromPause false, traders, police, investors and visiting traders
        /// caught in a transition are forced into a settled state.
        /// </summary>
        public void ResumeUpdateGameTime(DateTime signOut, DateTime now, bool fromPause)
        {
            float fElapsedSeconds = (float)(now - signOut).TotalSeconds;
            // A now earlier than signOut, such as after a clock change, is treated as no time
            // passed.
            if (fElapsedSeconds < 0f)
                fElapsedSeconds = 0f;

            int remainTime = 0;
            // Offline vault earnings are credited only once the "FinishDialog" tutorial is done.
            if (IsTutorialFinished("FinishDialog"))
            {
                UpdateOfflineVaultCoin(fElapsedSeconds);
            }

            remainTime = (int)((float)UserData.BuyRecommendRemainTime - fElapsedSeconds);
            if (remainTime > 0)
            {
                UserData.BuyRecommendRemainTime = remainTime;
                // The result is capped at the current trader config's NextBuyRecommendTime. A
                // stored value larger than the configured wait is cut back to it.
                if (UserData.BuyRecommendRemainTime > GetCurrentTraderConfig(false).NextBuyRecommendTime)
                {
                    UserData.BuyRecommendRemainTime = GetCurrentTraderConfig(false).NextBuyRecommendTime;
                }
            }
            else
            {
                UserData.BuyRecommendRemainTime = 0;
            }
            remainTime = (int)((float)UserData.SellRecommendRemainTime - fElapsedSeconds);
            if (remainTime > 0)
            {
                UserData.SellRecommendRemainTime = remainTime;
                if (UserData.SellRecommendRemainTime > GetCurrentTraderConfig(false).NextSellRecommendTime)
                {
                    UserData.SellRecommendRemainTime = GetCurrentTraderConfig(false).NextSellRecommendTime;
                }
            }
            else
            {
                UserData.SellRecommendRemainTime = 0;
            }
            // The news timer is not carried over. It always restarts at the full NewsCooldownTime.
            UserData.NewsRemainTime = GeneralConfig.NewsCooldownTime;

            remainTime = (int)((float)UserData.AdsGemRemainTime - fElapsedSeconds);
            if (remainTime > 0)
            {
                UserData.AdsGemRemainTime = remainTime;
                if (UserData.AdsGemRemainTime > GeneralConfig.AdsGemCooldownTime)
                {
                    UserData.AdsGemRemainTime = GeneralConfig.AdsGemCooldownTime;
                }
            }
            else
            {
                UserData.AdsGemRemainTime = 0;
            }

            // UserData is saved once here, after the buy, sell, news and ad-gem timers are
            // settled. Later changes to UserData in this method, such as DynamicQuestCooldown, are
            // not included in this save.
            UserDataDao.Save(UserData);

            // Only trader investments with an action other than "None" are caught up. The argument
            // 0 is passed to GetUserTraderInvestmentList unchanged.
            foreach (UserTraderInvestment userTraderInvestment in from x in GetUserTraderInvestmentList(0)
                                                                  where x.ActionType != "None"
                                                                  select x)
            {
                remainTime = (int)((float)userTraderInvestment.RemainTime - fElapsedSeconds);
                if (remainTime > 0)
                {
                    userTraderInvestment.RemainTime = remainTime;
                    // The remaining time is capped at the investment's InvestmentRecommendTime.
                    if (userTraderInvestment.RemainTime > userTraderInvestment.TraderInvestment.InvestmentRecommendTime)
                    {
                        userTraderInvestment.RemainTime = userTraderInvestment.TraderInvestment.InvestmentRecommendTime;
                    }

                    UserTrader userTraderBySpot = GetUserTraderBySpot(userTraderInvestment.Spot);
                    if (userTraderBySpot != null)
                    {
                        // While time remains and the "PlayerInvestmentMenuButton" tutorial is
                        // done, a buy recommendation is shown at once on the trader at that spot
                        // (ActionRemainTime 0). The trader is saved either way.
                        bool playerInvestmentTutorialFinished = IsTutorialFinished("PlayerInvestmentMenuButton");
                        if (userTraderInvestment.ActionType == "BuyRecommend" && playerInvestmentTutorialFinished)
                        {
                            userTraderBySpot.ActionType = "BuyRecommend";
                            userTraderBySpot.ActionRemainTime = 0;
                        }
                        UserTraderDao.Save(userTraderBySpot);
                    }
                }
                else
                {
                    // An expired buy recommendation is rejected, but only after the tutorial. An
                    // expired sell recommendation is instead pushed onto the trader at the spot as
                    // a "SellRecommend" action.
                    userTraderInvestment.RemainTime = 0;
                    bool playerInvestmentTutorialFinished = IsTutorialFinished("PlayerInvestmentMenuButton");
                    if (userTraderInvestment.ActionType == "BuyRecommend" && playerInvestmentTutorialFinished)
                    {
                        RejectBuyTraderInvestment(userTraderInvestment, true);
                    }
                    else if (userTraderInvestment.ActionType == "SellRecommend")
                    {
                        UserTrader userTraderBySpot = GetUserTraderBySpot(userTraderInvestment.Spot);
                        if (userTraderBySpot != null)
                        {
                            userTraderBySpot.ActionType = "SellRecommend";
                            userTraderBySpot.ActionRemainTime = 0;
                            UserTraderDao.Save(userTraderBySpot);
                        }
                    }
                }
                UserTraderInvestmentDao.Save(userTraderInvestment);
            }

            // Each active trader is moved out of short-lived animation states. Every branch ends
            // with the trader being saved below.
            foreach (UserTrader userTrader in AllActiveUserTraderList)
            {
                string actionType = userTrader.ActionType;
                switch (actionType)
                {
                    case "IdleFrenzy":
                    case "IdleStop":
                    case "IdleSleep":
                    case "IdleAwake":
                    case "BuyReturn":
                    case "BuyReturnFail":
                    case "SellReturnFail":
                    case "PoliceSuccess":
                        // Outside a pause, these idle and return animations are dropped and the
                        // trader restarts the "Idle" animation with its full animation time.
                        if (!fromPause)
                        {
                            userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                            userTrader.ActionType = "Idle";
                        }
                        break;

                    case "SellReturn":
                        if (!fromPause)
                        {
                            TraderArriveSeat(userTrader);
                        }
                        break;

                    // The trader is seated again only if no police entry in UserPoliceDictionary
                    // is holding this TraderId.
                    case "PoliceActive":
                        if (!fromPause)
                        {
                            bool isFree = true;
                            foreach (KeyValuePair<int, UserPolice> police in UserPoliceDictionary)
                            {
                                if (police.Value.TraderId == userTrader.TraderId)
                                {
                                    isFree = false;
                                    break;
                                }
                            }
                            if (isFree)
                            {
                                TraderArriveSeat(userTrader);
                            }
                        }
                        break;
                    // A pending sell recommendation is abandoned, and the trader seated, when the
                    // spot has no investment or only one whose action is "None".
                    case "SellRecommend":
                        if (!fromPause)
                        {
                            UserTraderSpot userTraderSpot = GetUserTraderSpot(userTrader, true);
                            if (userTraderSpot != null)
                            {
                                UserTraderInvestment userTraderInvestmentBySpot = GetUserTraderInvestmentBySpot(userTraderSpot.Spot, userTraderSpot.WorldMapId);
                                if (userTraderInvestmentBySpot == null || userTraderInvestmentBySpot.ActionType == "None")
                                {
                                    TraderArriveSeat(userTrader);
                                }
                            }
                        }
                        break;
                    case "JailTransition":
                        if (!fromPause)
                        {
                            int wordlMapIdByUserTrader = GetWordlMapIdByUserTrader(userTrader);
                            UserPolice userPolice = GetUserPolice(wordlMapIdByUserTrader);
                            // The jail period is AccusePeriod when the police record has
                            // AdsWatched set, and twice AccusePeriod otherwise. The elapsed time
                            // is then taken off the trader's ActionRemainTime as it stands after
                            // JailUserTrader.
                            JailUserTrader(userTrader, userPolice.AdsWatched == false ? userPolice.AccusePeriod * 2 : userPolice.AccusePeriod);
                            remainTime = (int)((float)userTrader.ActionRemainTime - fElapsedSeconds);
                            if (remainTime > 0)
                            {
                                userTrader.ActionRemainTime = remainTime;
                            }
                            else
                            {
                                userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                                userTrader.ActionType = "Idle";
                            }
                        }
                        break;
                    // A trader showing a buy recommendation keeps that state. The recommendation
                    // itself is handled by the investment loop above.
                    case "BuyRecommend":
                        break;
                    default:
                        // Other states count down only while time remains. A "Disabled" trader is
                        // capped at Trader.TradeFailDisablePeriod. Any state that runs out returns
                        // to "Idle".
                        if (userTrader.ActionRemainTime > 0)
                        {
                            remainTime = (int)((float)userTrader.ActionRemainTime - fElapsedSeconds);
                            if (remainTime > 0)
                            {
                                userTrader.ActionRemainTime = remainTime;
                                if (userTrader.ActionType == "Disabled" && userTrader.ActionRemainTime > userTrader.Trader.TradeFailDisablePeriod)
                                {
                                    userTrader.ActionRemainTime = userTrader.Trader.TradeFailDisablePeriod;
                                }
                            }
                            else
                            {
                                userTrader.ActionRemainTime = GetTraderAnimationTime("Idle");
                                userTrader.ActionType = "Idle";
                            }
                        }
                        break;
                }
                UserTraderDao.Save(userTrader);
            }

            // Jail is caught up for every trader in UserTraderList, not just active ones. The
            // value is stored and saved only if the subtraction actually lowered it.
            foreach (UserTrader userTrader in (from x in UserTraderList
                                               where x.ActionType == "Jail"
                                               select x))
            {
                if (userTrader.ActionRemainTime > 0)
                {
                    remainTime = (int)((float)userTrader.ActionRemainTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        if (remainTime < userTrader.ActionRemainTime)
                        {
                            userTrader.ActionRemainTime = remainTime;
                            UserTraderDao.Save(userTrader);
                        }
                    }
                    else
                    {
                        // On release the countdown is set to zero, and UpdateUserTraderAction
                        // decides what happens next.
                        userTrader.ActionRemainTime = 0;
                        UpdateUserTraderAction(userTrader);
                    }
                }
            }

            // Only unlocked player investments are refreshed.
            foreach (UserPlayerInvestment userPlayerInvestment in from x in UserPlayerInvestmentList
                                                                  where x.Unlocked
                                                                  select x)
            {
                if (userPlayerInvestment.RemainRefreshTime > 0)
                {
                    remainTime = (int)((float)userPlayerInvestment.RemainRefreshTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        userPlayerInvestment.RemainRefreshTime = remainTime;
                        if (userPlayerInvestment.RemainRefreshTime > userPlayerInvestment.PlayerInvestment.InvestmentRefreshTime)
                        {
                            userPlayerInvestment.RemainRefreshTime = userPlayerInvestment.PlayerInvestment.InvestmentRefreshTime;
                        }
                    }
                    else
                    {
                        // The number of missed refresh periods is |overshoot| /
                        // InvestmentRefreshTime + 1, capped at 5. For example, an overshoot of 50
                        // s with a 20 s refresh time gives 50/20+1 = 3 refreshes, and 130 s gives
                        // min(5, 7) = 5.
                        int availableInvestingTime = Math.Min(5, Math.Abs(remainTime) / userPlayerInvestment.PlayerInvestment.InvestmentRefreshTime + 1);
                        RefreshPlayerInvestmentPrice(userPlayerInvestment, availableInvestingTime);
                    }
                    UserPlayerInvestmentDao.Save(userPlayerInvestment);
                }
                else
                {
                    // An investment whose refresh time was already zero gets a single refresh and
                    // is not saved here.
                    RefreshPlayerInvestmentPrice(userPlayerInvestment, 1);
                }
            }

            // A fresh start, not a pause, cancels whatever the player was doing.
            if (!fromPause && UserPlayer.ActionType != "Idle")
            {
                UserPlayer.ActionRemainTime = 0;
                UserPlayer.ActionType = "Idle";
                UserPlayerDao.Save(UserPlayer);
            }

            if (!fromPause)
            {
                for (int i = 0; i < AvailUserInvestorIdList.Count; i++)
                {
                    UserInvestor userInvestor = GetUserInvestor(AvailUserInvestorIdList[i]);
                    // After the "TapEventDialog" tutorial, every investor not already cooling down
                    // has Amount set to 0 and RequireAmount to 100, then enters "Cooldown" through
                    // UpdateUserInvesterAction. Before that tutorial, investors are put on a bare
                    // one-second cooldown directly.
                    if (IsTutorialFinished("TapEventDialog"))
                    {
                        if (userInvestor.ActionType != "Cooldown")
                        {
                            userInvestor.Amount = 0L;
                            userInvestor.RequireAmount = 100L;
                            UpdateUserInvesterAction(userInvestor, "Cooldown");
                        }
                    }
                    else
                    {
                        userInvestor.ActionRemainTime = 1f;
                        userInvestor.ActionType = "Cooldown";
                        UserInvestorDao.Save(userInvestor);
                    }
                }
            }

            // Police transitions are resolved only on a fresh start and only when the current
            // police config allows standby police.
            if (!fromPause && GetCurrentPoliceConfig().PoliceStandbyCount > 0)
            {
                foreach (KeyValuePair<int, UserPolice> policeEntry in UserPoliceDictionary)
                {
                    UserPolice userPolice = policeEntry.Value;
                    if (userPolice.ActionType == "StandbyComeTransition")
                    {
                        UpdatePoliceAction("Standby", userPolice.UserPoliceId);
                    }
                    else if (userPolice.ActionType == "ComeTransition")
                    {
                        // When police arrive and become active, any open buy recommendation in
                        // UserData is rejected.
                        UpdatePoliceAction("Active", userPolice.UserPoliceId);
                        if (UserData.BuyRecommendInvestment != null)
                        {
                            RejectBuyTraderInvestment(UserData.BuyRecommendInvestment, false);
                        }
                    }
                    else if (userPolice.ActionType == "StandbyLeaveTransition" || userPolice.ActionType == "LeaveTransition")
                    {
                        // A leaving police entry releases and dismisses the trader it was holding
                        // before clearing TraderId and Trader and starting its cooldown.
                        if (userPolice.TraderId > 0)
                        {
                            DismissUserTrader(GetUserTraderByTraderId(userPolice.TraderId), false, true);
                        }
                        userPolice.TraderId = 0;
                        userPolice.Trader = null;
                        UpdatePoliceAction("Cooldown", userPolice.UserPoliceId);
                    }
                }
            }

            // Only skills for which IsActivePlayerSkill() returns true are caught up. Each of them
            // goes through UpdatePlayerSkill and is saved, whether or not it expired.
            foreach (KeyValuePair<int, UserSkill> skillEntry in UserSkillDictionary)
            {
                UserSkill userSkill = skillEntry.Value;
                if (userSkill.IsActivePlayerSkill())
                {
                    remainTime = (int)(userSkill.ActionRemainTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        userSkill.ActionRemainTime = remainTime;
                        // An "Active" skill whose remaining time exceeds the upgrade's Duration is
                        // cleared to zero. A "Cooldown" skill is capped at the upgrade's
                        // CooldownTime instead.
                        if (userSkill.ActionType == "Active" && userSkill.ActionRemainTime > (float)userSkill.CurrentSkillUpgrade.Duration)
                        {
                            userSkill.ActionRemainTime = 0;
                        }
                        else if (userSkill.ActionType == "Cooldown" && userSkill.ActionRemainTime > (float)userSkill.CurrentSkillUpgrade.CooldownTime)
                        {
                            userSkill.ActionRemainTime = userSkill.CurrentSkillUpgrade.CooldownTime;
                        }
                        // The holding-coin skill restarts its internal timers. Its interval is 1 /
                        // Amount, with 0.1 s used when Amount is above 10. For example, Amount 4
                        // gives 0.25 s and Amount 12 gives 0.1 s.
                        if (userSkill.SkillId == PlayerSkillId.HoldingCoin)
                        {
                            userSkill.HoldingLastUpdateTime = -1f;
                            userSkill.HoldingCoolDownRemainTime = 0f;
                            if (userSkill.CurrentSkillUpgrade.Amount > 10f)
                            {
                                userSkill.HoldingCoolDownTime = 0.1f;
                            }
                            else
                            {
                                userSkill.HoldingCoolDownTime = 1f / userSkill.CurrentSkillUpgrade.Amount;
                            }
                        }
                    }
                    else
                    {
                        userSkill.ActionRemainTime = 0;
                    }
                    UpdatePlayerSkill(userSkill);
                    UserSkillDao.Save(userSkill);
                }
            }

            // Each mail with a positive timer is caught up and capped at MailCooldownTime.
            // UpdateMailRemainTime(true) runs once for every mail that expires in this pass.
            foreach (KeyValuePair<int, UserMail> mailEntry in UserMailDictionary)
            {
                UserMail userMail = mailEntry.Value;
                if (userMail.ActionRemainTime > 0)
                {
                    remainTime = (int)(userMail.ActionRemainTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        userMail.ActionRemainTime = remainTime;
                        if (userMail.ActionRemainTime > GeneralConfig.MailCooldownTime)
                        {
                            userMail.ActionRemainTime = GeneralConfig.MailCooldownTime;
                        }
                    }
                    else
                    {
                        userMail.ActionRemainTime = 0;
                        UpdateMailRemainTime(true);
                    }
                    UserMailDao.Save(userMail);
                }
            }

            // An expired buff is cleared by setting BuffType to "None". Only buffs that still had
            // time are saved.
            foreach (UserBuff userBuff in UserBuffList)
            {
                if (userBuff.RemainTime > 0)
                {
                    remainTime = (int)(userBuff.RemainTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        userBuff.RemainTime = remainTime;
                    }
                    else
                    {
                        userBuff.BuffType = "None";
                        userBuff.RemainTime = 0;
                    }
                    UserBuffDao.Save(userBuff);
                }
            }

            // Called once here, after expired buffs have been set to "None" and before the
            // decoration timers are caught up.
            UpdateCurrentEarnCoin();

            foreach (UserDecorationType userDecorationType in GetUserDecorationTypeList(0))
            {
                if (userDecorationType.EarnCurrencyRemainTime > 0)
                {
                    remainTime = (int)((float)userDecorationType.EarnCurrencyRemainTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        userDecorationType.EarnCurrencyRemainTime = remainTime;
                        // The cap at the decoration's EarnCooldownTime applies only when the
                        // Decoration reference is loaded. Otherwise the subtracted value is kept
                        // as is.
                        if (userDecorationType.Decoration != null && userDecorationType.EarnCurrencyRemainTime > userDecorationType.Decoration.EarnCooldownTime)
                        {
                            userDecorationType.EarnCurrencyRemainTime = userDecorationType.Decoration.EarnCooldownTime;
                        }
                    }
                    else
                    {
                        userDecorationType.EarnCurrencyRemainTime = 0;
                    }
                    UserDecorationTypeDao.Save(userDecorationType);
                }
            }

            foreach (KeyValuePair<int, UserDecorationTrader> decorationTraderEntry in UserDecorationTraderDictionary)
            {
                UserDecorationTrader userDecorationTrader = decorationTraderEntry.Value;
                // A decoration trader caught while arriving goes to cooldown only if no unowned,
                // trader-only decoration remains. Otherwise it stays in "ComeTransition".
                // Transition states are not counted down.
                if (userDecorationTrader.ActionType == "ComeTransition")
                {
                    if (!fromPause && !UserDecorationList.Any((UserDecoration x) => !x.Owned && x.Decoration != null && x.Decoration.TraderOnly))
                    {
                        userDecorationTrader.ActionType = "Cooldown";
                        userDecorationTrader.ActionRemainTime = GeneralConfig.DecorationTraderCooldownTime;
                        UserDecorationTraderDao.Save(userDecorationTrader);
                    }
                }
                else if (userDecorationTrader.ActionType == "LeaveTransition")
                {
                    if (!fromPause)
                    {
                        userDecorationTrader.ActionType = "Cooldown";
                        userDecorationTrader.ActionRemainTime = GeneralConfig.DecorationTraderCooldownTime;
                        UserDecorationTraderDao.Save(userDecorationTrader);
                    }
                }
                else if (userDecorationTrader.ActionRemainTime > 0)
                {
                    remainTime = (int)((float)userDecorationTrader.ActionRemainTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        userDecorationTrader.ActionRemainTime = remainTime;
                        // The remaining time is capped by state: "Active" at
                        // DecorationTraderPeriod and "Cooldown" at DecorationTraderCooldownTime.
                        // On expiry, UpdateUserDecorationTraderRemainTime chooses the next state.
                        if (userDecorationTrader.ActionType == "Active" && userDecorationTrader.ActionRemainTime > GeneralConfig.DecorationTraderPeriod)
                        {
                            userDecorationTrader.ActionRemainTime = GeneralConfig.DecorationTraderPeriod;
                        }
                        else if (userDecorationTrader.ActionType == "Cooldown" && userDecorationTrader.ActionRemainTime > GeneralConfig.DecorationTraderCooldownTime)
                        {
                            userDecorationTrader.ActionRemainTime = GeneralConfig.DecorationTraderCooldownTime;
                        }
                    }
                    else
                    {
                        userDecorationTrader.ActionRemainTime = 0;
                        UpdateUserDecorationTraderRemainTime(userDecorationTrader);
                    }
                    UserDecorationTraderDao.Save(userDecorationTrader);
                }
            }

            foreach (KeyValuePair<int, UserRecommendTrader> recommendTraderEntry in UserRecommendTraderDictionary)
            {
                UserRecommendTrader userRecommendTrader = recommendTraderEntry.Value;
                if (userRecommendTrader.ActionType == "ComeTransition")
                {
                    // An arriving recommend trader goes to cooldown only if no unowned trader with
                    // a RecommendGem price matches its world map. UserRecommendTraderId is passed
                    // as the world map id, so an id of 0 falls back to the current map.
                    if (!fromPause && !UserTraderList.Any((UserTrader x) => !x.IsOwned && x.Trader.RecommendGem > 0 && IsMatchWorldMap(x.Trader.UnlockWorldMapId, userRecommendTrader.UserRecommendTraderId)))
                    {
                        userRecommendTrader.ActionType = "Cooldown";
                        userRecommendTrader.ActionRemainTime = GeneralConfig.RecommendTraderCooldownTime;
                        UserRecommendTraderDao.Save(userRecommendTrader);
                    }
                }
                else if (userRecommendTrader.ActionType == "LeaveTransition")
                {
                    if (!fromPause)
                    {
                        userRecommendTrader.ActionType = "Cooldown";
                        userRecommendTrader.ActionRemainTime = GeneralConfig.RecommendTraderCooldownTime;
                        UserRecommendTraderDao.Save(userRecommendTrader);
                    }
                }
                else if (userRecommendTrader.ActionRemainTime > 0)
                {
                    remainTime = (int)((float)userRecommendTrader.ActionRemainTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        userRecommendTrader.ActionRemainTime = remainTime;
                        // Same state-based caps as the decoration trader, using
                        // RecommendTraderPeriod and RecommendTraderCooldownTime.
                        // UpdateUserRecommendTraderRemainTime handles expiry.
                        if (userRecommendTrader.ActionType == "Active" && userRecommendTrader.ActionRemainTime > GeneralConfig.RecommendTraderPeriod)
                        {
                            userRecommendTrader.ActionRemainTime = GeneralConfig.RecommendTraderPeriod;
                        }
                        else if (userRecommendTrader.ActionType == "Cooldown" && userRecommendTrader.ActionRemainTime > GeneralConfig.RecommendTraderCooldownTime)
                        {
                            userRecommendTrader.ActionRemainTime = GeneralConfig.RecommendTraderCooldownTime;
                        }
                    }
                    else
                    {
                        userRecommendTrader.ActionRemainTime = 0;
                        UpdateUserRecommendTraderRemainTime(userRecommendTrader);
                    }
                    UserRecommendTraderDao.Save(userRecommendTrader);
                }
            }

            if (UserData.CurrentBundleId > 0)
            {
                UserStoreProductBundle userStoreProductBundle = GetUserStoreProductBundle(UserData.CurrentBundleId);
                // Only an unpurchased bundle that still has time is caught up. Its countdown stops
                // at zero rather than going negative.
                if (userStoreProductBundle != null && !userStoreProductBundle.Purchased && userStoreProductBundle.RemainTime > 0)
                {
                    remainTime = (int)((float)userStoreProductBundle.RemainTime - fElapsedSeconds);
                    userStoreProductBundle.RemainTime = ((remainTime > 0) ? remainTime : 0);
                    UserStoreProductBundleDao.Save(userStoreProductBundle);
                }
            }

            foreach (UserStoreProduct userStoreProduct in UserStoreProductDict.Values)
            {
                if (userStoreProduct.RemainCooldownTime > 0)
                {
                    remainTime = (int)((float)userStoreProduct.RemainCooldownTime - fElapsedSeconds);
                    if (remainTime > 0)
                    {
                        userStoreProduct.RemainCooldownTime = remainTime;
                    }
                    else
                    {
                        userStoreProduct.RemainCooldownTime = 0;
                    }
                    UserStoreProductDao.Save(userStoreProduct);
                }
            }
            // Index charts are caught up only when world map 3 is owned.
            UserWorldMap indexWorldMap = GetUserWorldMap(3);
            if (indexWorldMap != null && indexWorldMap.IsOwned)
            {
                foreach (UserIndexChart userIndexChart in UserIndexChartDict.Values)
                {
                    remainTime = userIndexChart.RemainRefreshTime - (int)fElapsedSeconds;
                    int refreshCount = 0;
                    if (remainTime <= 0)
                    {
                        // Missed refreshes are |overshoot| / IndexChartRefreshInterval + 1, capped
                        // at 20 and then at NEWS_RECORD_COUNT. For example, RemainRefreshTime 10,
                        // 75 s elapsed and an interval of 30 give 65/30+1 = 3 refreshes.
                        refreshCount = Math.Min(20, Math.Abs(remainTime) / GeneralConfig.IndexChartRefreshInterval + 1);
                    }
                    if (refreshCount > NEWS_RECORD_COUNT)
                    {
                        refreshCount = NEWS_RECORD_COUNT;
                    }
                    for (int i = 0; i < refreshCount; i++)
                    {
                        UpdateUserIndexChart(userIndexChart, 1, true);
                        UpdateUserIndexRecommendations(1, userIndexChart);
                    }
                    // With no missed refresh, recommendations are still updated, with a count of
                    // 0.
                    if (refreshCount == 0)
                    {
                        UpdateUserIndexRecommendations(refreshCount, userIndexChart);
                    }
                    UpdateUserIndexRecommendationCooldowns((int)fElapsedSeconds, userIndexChart);
                    userIndexChart.TriggerRefreshOffer = true;
                    if (fromPause)
                    {
                        // After a pause, LastUpdateTime is moved forward by the whole seconds
                        // away, so the next per-second tick measures from the shifted time.
                        userIndexChart.LastUpdateTime += (int)fElapsedSeconds;
                    }
                }
            }
            // Lend charts are caught up only when world map 5 is owned. Missed refreshes are
            // counted with GeneralConfig.IndexChartRefreshInterval and the same 20 and
            // NEWS_RECORD_COUNT caps.
            UserWorldMap lendWorldMap = GetUserWorldMap(5);
            if (lendWorldMap != null && lendWorldMap.IsOwned)
            {
                foreach (UserLendChart userLendChart in UserLendChartDictionary.Values)
                {
                    remainTime = userLendChart.RemainRefreshTime - (int)fElapsedSeconds;
                    int refreshCount = 0;
                    if (remainTime <= 0)
                    {
                        refreshCount = Math.Min(20, Math.Abs(remainTime) / GeneralConfig.IndexChartRefreshInterval + 1);
                    }
                    if (refreshCount > NEWS_RECORD_COUNT)
                    {
                        refreshCount = NEWS_RECORD_COUNT;
                    }
                    for (int i = 0; i < refreshCount; i++)
                    {
                        UpdateUserLendChart(userLendChart, 1, true);
                    }
                    UpdateUserLendRecordCooldowns(fElapsedSeconds, userLendChart);
                    if (fromPause)
                    {
                        userLendChart.LastUpdateTime += (int)fElapsedSeconds;
                    }
                }
            }

            // DynamicQuestCooldown is a float and may go below zero here.
            // CheckDynamicQuestCoolDown is left to react to the new value.
            if (UserData.DynamicQuestCooldown > 0f)
            {
                UserData.DynamicQuestCooldown -= fElapsedSeconds;
                CheckDynamicQuestCoolDown();
            }
        }

        /// <summary>
        /// Built from the owned world maps on first call and then returned as the same list
        /// instance. This file does not rebuild it, and callers that modify the returned list
        /// modify the cache.
        /// </summary>
        public List<int> GetOwnedWorldMapIdList()
        {
            if (_ownedWorldMapIdList == null)
            {
                _ownedWorldMapIdList = (from x in _userWorldMapDictionary.Values
                                        where x.IsOwned
                                        select x.WorldMapId).ToList();
            }
            return _ownedWorldMapIdList;
        }

        /// <summary>
        /// Non-hidden world maps, ordered by WorldMap.Sequence and cached on first call. LINQ's
        /// OrderBy is stable, so maps with equal Sequence keep their dictionary order.
        /// </summary>
        public List<int> GetOrderedUserWorldMapId()
        {
            if (_orderedWorldIdList == null)
            {
                _orderedWorldIdList = (from x in
                                          (from x in _userWorldMapDictionary.Values
                                           where !x.WorldMap.IsHidden
                                           select x).OrderBy(x => x.WorldMap.Sequence)
                                   select x.WorldMapId).ToList();
            }
            return _orderedWorldIdList;
        }

        /// <summary>
        /// A worldMapId of 0 means the current world map. An unknown id returns null.
        /// </summary>
        public WorldMap GetWorldMap(int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            if (WorldMapDictionary.ContainsKey(worldMapId))
            {
                return WorldMapDictionary[worldMapId];
            }
            return null;
        }

        public UserWorldMap GetUserWorldMap(int worldMapId)
        {
            if (UserWorldMapDictionary.ContainsKey(worldMapId))
            {
                return UserWorldMapDictionary[worldMapId];
            }
            return null;
        }

        /// <summary>
        /// Creates a UserWorldMap for every configured map that has none. Only a map for which
        /// IsUS() returns true starts with InitialConfig coin and learning, and ownership starts
        /// from the map's Default flag. The record is created through the DAO before WorldMap is
        /// attached and the dictionary entry is set.
        /// </summary>
        public void InitAddUserWorldMap()
        {
            foreach (KeyValuePair<int, WorldMap> keyValuePair in WorldMapDictionary)
            {
                UserWorldMap userWorldMap = GetUserWorldMap(keyValuePair.Key);
                if (userWorldMap == null)
                {
                    userWorldMap = new UserWorldMap
                    {
                        WorldMapId = keyValuePair.Key,
                        UserCoin = keyValuePair.Value.IsUS() ? InitialConfig.InitialCoin : 0L,
                        UserLearning = keyValuePair.Value.IsUS() ? InitialConfig.InitialLearning : 0L,
                        IsOwned = keyValuePair.Value.Default,
                        IsNew = false
                    };
                    UserWorldMapDao.Create(userWorldMap);
                    userWorldMap.WorldMap = keyValuePair.Value;
                    UserWorldMapDictionary[userWorldMap.WorldMapId] = userWorldMap;
                }
                else if (userWorldMap.UserCoin < -9000000000000000000L)
                {
                    userWorldMap.UserCoin = MaxLongValueInGameCoin;
                    UserWorldMapDao.Save(userWorldMap);
                }
            }
        }

        /// <summary>
        /// Adds amount, which may be negative, to a map's coin balance. A worldMapId of 0 means the
        /// current map.
        /// </summary>
        private void UpdateCurrentCoin(long amount, int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            UserWorldMap userWorldMap = GetUserWorldMap(worldMapId);
            // The whole update, spending included, is skipped when the map is missing or its
            // balance has reached MaxLongValueInGameCoin.
            if (userWorldMap != null && userWorldMap.UserCoin < MaxLongValueInGameCoin)
            {
                userWorldMap.UserCoin += amount;
                // A new high balance is recorded in PlayerMaxCoin, and _playerMaxCoinUpdated is
                // set.
                if (userWorldMap.UserCoin > userWorldMap.PlayerMaxCoin)
                {
                    userWorldMap.PlayerMaxCoin = userWorldMap.UserCoin;
                    _playerMaxCoinUpdated = true;
                }
                // Only gains count toward the coin tasks. Each task is fed only if it has been
                // started for this map.
                if (amount > 0L)
                {
                    if (HaveTaskStarting(TaskId.MakeCoinsPercentage, worldMapId))
                    {
                        TaskFullfill(TaskId.MakeCoinsPercentage, worldMapId, amount);
                    }
                    if (HaveTaskStarting(TaskId.HaveCoins, worldMapId))
                    {
                        TaskFullfill(TaskId.HaveCoins, worldMapId, amount);
                    }
                }
                UserWorldMapDao.Save(userWorldMap);
            }
        }

        /// <summary>
        /// Returns the recorded peak balance, or 0 for an unknown map. Unlike the coin getters, it
        /// does not check IsOwned.
        /// </summary>
        public long GetPlayerMaxCoin(int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            UserWorldMap userWorldMap = GetUserWorldMap(worldMapId);
            if (userWorldMap != null)
            {
                return userWorldMap.PlayerMaxCoin;
            }
            return 0L;
        }

        private void UpdateCurrentLearning(long amount, int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            UserWorldMap userWorldMap = GetUserWorldMap(worldMapId);
            if (userWorldMap != null)
            {
                userWorldMap.UserLearning += amount;
                UserWorldMapDao.Save(userWorldMap);
                // TriggerCurrentLearning is raised only when the changed map is the current one.
                if (worldMapId == GetCurrentWorldMapId())
                {
                    UserData.TriggerCurrentLearning = true;
                }
            }
        }

        public long GetCurrentCoin()
        {
            return GetUserCoinByWorldId(GetCurrentWorldMapId());
        }

        public long GetCurrentLearning()
        {
            UserWorldMap userWorldMap = GetUserWorldMap(GetCurrentWorldMapId());
            if (userWorldMap != null && userWorldMap.IsOwned)
            {
                return userWorldMap.UserLearning;
            }
            return 0L;
        }

        /// <summary>
        /// Unowned or unknown maps report a balance of 0.
        /// </summary>
        public long GetUserCoinByWorldId(int worldMapId)
        {
            UserWorldMap userWorldMap = GetUserWorldMap(worldMapId);
            if (userWorldMap != null && userWorldMap.IsOwned)
            {
                return userWorldMap.UserCoin;
            }
            return 0L;
        }

        /// <summary>
        /// Office value is the map's coin balance plus the TotalBuyPrice of every trader investment
        /// whose action is not "None". Maps 1 and 2 add the TotalSellPrice of owned player
        /// investments with lots. Map 3 adds invested index companies' BuyPrice, and map 5 adds
        /// coin lend records in the Collecting or Result state. For example, on map 3, 500 coins,
        /// one 200 investment and a 300 company give 1000.
        /// </summary>
        public long GetOfficeValue(int worldMapId)
        {
            long officeValue = 0L;
            officeValue += GetUserCoinByWorldId(worldMapId);
            foreach (UserTraderInvestment userTraderInvestment in from x in GetUserTraderInvestmentList(worldMapId)
                                                                  where x.ActionType != "None"
                                                                  select x)
            {
                officeValue += userTraderInvestment.TotalBuyPrice;
            }
            if (worldMapId == 1 || worldMapId == 2)
            {
                foreach (UserPlayerInvestment userPlayerInvestment in from x in OwnedPlayerInvestmentList
                                                                      where x.PlayerInvestment.WorldMapId == worldMapId && x.LotCount > 0
                                                                      select x)
                {
                    officeValue += userPlayerInvestment.TotalSellPrice;
                }
                return officeValue;
            }
            if (worldMapId == 3)
            {
                foreach (UserIndexCompany userIndexCompany in InvestedIndexCompanyList)
                {
                    officeValue += userIndexCompany.BuyPrice;
                }
                return officeValue;
            }
            if (worldMapId == 5)
            {
                foreach (UserLendRecord userLendRecord in from x in UserLendRecordDictionary.Values
                                                          where x.LendCurrency == "Coin" && (x.State == UserLendRecord.LendRecordState.Collecting || x.State == UserLendRecord.LendRecordState.Result)
                                                          select x)
                {
                    officeValue += userLendRecord.LendAmount;
                }
                return officeValue;
            }
            return officeValue;
        }
        public int GetCurrentWorldMapId()
        {
            return UserData.WorldMapId;
        }

        /// <summary>
        /// Sums the coin balance of every owned world map, taken from the cached owned-id list.
        /// </summary>
        public long GetTotalUserCoinInAllTheWorld()
        {
            long total = 0L;
            List<int> ownedWorldMapIdList = GetOwnedWorldMapIdList();
            int count = ownedWorldMapIdList.Count;
            for (int i = 0; i < count; i++)
            {
                total += GetUserCoinByWorldId(ownedWorldMapIdList[i]);
            }

            return total;
        }

        /// <summary>
        /// A target of 0 matches any map. A compared map id of 0 stands for the current map.
        /// </summary>
        public bool IsMatchWorldMap(int targetWorldMap, int inWorldMapId = 0)
        {
            if (inWorldMapId == 0)
            {
                inWorldMapId = GetCurrentWorldMapId();
            }
            return targetWorldMap == 0 || targetWorldMap == inWorldMapId;
        }
    }
}
