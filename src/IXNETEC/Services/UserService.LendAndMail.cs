/*
 * Runs four per-user features of the user service: investor visits per world map, Facebook invite
 * reward states, a lending minigame with its interest chart, and the present-box mail. Each
 * feature keeps in-memory dictionaries keyed by id, lender class or world map. Init methods fill
 * these from config dictionaries, and each change is persisted through the matching Dao. A lend
 * record moves through states. Unlocking or the end of a wait rolls a lender and an offer
 * (WaitForAccept). Accepting pays the amount and starts Collecting. UpdateUserLendRecordCooldowns
 * accrues interest until Result. The success or fail handlers then send the record to
 * WaitForNextLender, whose cooldown rolls the next lender. The interest chart is a 20-point window
 * per map, shifted and extended with points drawn from the current chart pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Models;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Services
{
    public partial class UserService
    {
        /// <summary>
        /// Marks the first available investor that is Active on the given map as needing a reset
        /// and saves it. Zero selects the current map. Only the first match in
        /// AvailUserInvestorIdList order is touched; later matches stay as they are.
        /// </summary>
        public void ResetUserInvestorTapId(int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }

            for (int i = 0; i < AvailUserInvestorIdList.Count; i ++)
            {
                UserInvestor userInvestor = GetUserInvestor(AvailUserInvestorIdList[i]);
                // ActionType is compared as a plain string, so the spelling must match the values
                // stored on the investor exactly.
                if (userInvestor.ActionType == "Active" && userInvestor.TargetWorldMapId == worldMapId)
                {
                    userInvestor.NeedReset = true;
                    UserInvestorDao.Save(userInvestor);
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the learning popup value for the investor leaving the given map. The value is
        /// TapEventLearningMultiplier times the investor's funded fraction (capped at 1) times 100,
        /// truncated to int. Example: multiplier 2, Amount 30 and RequireAmount 60 give 2 * 0.5 *
        /// 100 = 100. Amount 90 hits the cap of 1 and gives 200.
        /// </summary>
        public void UserInvestorEarnLearning(int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }

            for (int i = 0; i < AvailUserInvestorIdList.Count; i ++)
            {
                UserInvestor userInvestor = GetUserInvestor(AvailUserInvestorIdList[i]);
                if (userInvestor.ActionType == "LeaveTransition" && userInvestor.TargetWorldMapId == worldMapId)
                {
                    // The float cast makes the division floating point, so a half-funded investor
                    // contributes 0.5 instead of being floored to 0.
                    UserPlayer.TriggerPopLearning = (int)(GeneralConfig.TapEventLearningMultiplier 
                                                          * Mathf.Min((float)userInvestor.Amount / userInvestor.RequireAmount, 1f) 
                                                          * 100f);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Returns the two frame names for the investor's head or standing-body animation. A
        /// literal 0 is placed before the id, so id 3 gives "investor_03_head_front_2" and id 12
        /// gives "investor_012_head_front_2".
        /// </summary>
        public string[] GetInvestorAnimationSpriteName(int investorId, bool isHead)
        {
            return isHead ? 
                new[]
                {
                    $"investor_0{investorId}_head_front_2",
                    $"investor_0{investorId}_head_front_3"
                } : 
                new[]
                {
                    $"investor_0{investorId}_stand_body_front_2",
                    $"investor_0{investorId}_stand_body_front_3"
                };
        }

        /// <summary>
        /// Sends the first available investor to its next location through AssignNextLocation,
        /// passing DefaultPlayerCustomIdBelow. Nothing happens when no investor is available.
        /// </summary>
        public void SkipTutorialInvestorRemainTimeReset()
        {
            if (AvailUserInvestorIdList.Count > 0)
            {
                var userInvestor = GetUserInvestor(AvailUserInvestorIdList[0]);
                AssignNextLocation(userInvestor, DefaultPlayerCustomIdBelow);
            }
        }

        /// <summary>
        /// Runs when the world changes. It recomputes the visible investor and switches back to
        /// "background_music" only when an investor was visible before and none is visible now.
        /// </summary>
        private void UpdateUserInvestorOnChangeWorld()
        {
            // This must be read before UpdateCurrentUserInvestor overwrites the field; otherwise
            // the before-and-after comparison would be lost.
            bool wasInvestorVisible = CurrentUserInvestor.UserInvestor != null;
            UpdateCurrentUserInvestor();
            if (wasInvestorVisible && CurrentUserInvestor.UserInvestor == null)
            {
                SoundManager.PlayMusic("background_music");
            }
        }

        /// <summary>
        /// Stores in CurrentUserInvestor the first available investor that is in LeaveTransition,
        /// ComeTransition or Active state and targets the current map. The field is cleared to null
        /// when no investor matches.
        /// </summary>
        private void UpdateCurrentUserInvestor()
        {
            int worldMapId = GetCurrentWorldMapId();
            for (int i = 0; i < AvailUserInvestorIdList.Count; i ++)
            {
                UserInvestor userInvestor = GetUserInvestor(AvailUserInvestorIdList[i]);
                if ((userInvestor.ActionType == "LeaveTransition" 
                     || userInvestor.ActionType == "ComeTransition" 
                     || userInvestor.ActionType == "Active") 
                    && userInvestor.TargetWorldMapId == worldMapId)
                {
                    CurrentUserInvestor.UserInvestor = userInvestor;
                    return;
                }
            }
            CurrentUserInvestor.UserInvestor = null;
        }
        
        /* Facebook Invite */
        public UserFacebookInvite GetUserFacebookInvite(int inviteAmount)
        {
            // Returns null rather than throwing for an unknown invite amount. InitFacebookInvite
            // relies on this to detect tiers that have no row yet.
            return UserFacebookInviteDictionary.ContainsKey(inviteAmount) ? UserFacebookInviteDictionary[inviteAmount] : null;
        }

        /// <summary>
        /// Returns the cached flag set by InitFacebookInvite or ChangeInviteToClaimState. It is not
        /// recomputed here, so it reflects the state as of the last of those calls.
        /// </summary>
        public bool IsFinishInvite()
        {
            return _finishInvite;
        }

        /// <summary>
        /// Makes sure each configured invite tier has a user row, creating missing rows with State
        /// 0. It attaches the config object to every row and leaves _finishInvite true only if
        /// every tier is in State 2. An empty config leaves the flag true.
        /// </summary>
        public void InitFacebookInvite()
        {
            // The flag starts true and any unfinished tier clears it, which turns the loop into an
            // "all claimed" check.
            _finishInvite = true;
            foreach (var item in FacebookInviteDictionary)
            {
                var userFacebookInvite = GetUserFacebookInvite(item.Key);
                if (userFacebookInvite == null)
                {
                    userFacebookInvite = new UserFacebookInvite
                    {
                        InviteAmount = item.Key,
                        State = 0
                    };
                    UserFacebookInviteDao.Create(userFacebookInvite);
                    UserFacebookInviteDictionary[item.Key] = userFacebookInvite;
                }

                // The config link is set for both new and loaded rows, since neither gets it any
                // other way in this method.
                userFacebookInvite.FacebookInvite = item.Value;

                if (userFacebookInvite.State != 2)
                    _finishInvite = false;
            }
        }

        /// <summary>
        /// Marks the given invite as claimed (State 2) and saves it, then recomputes _finishInvite
        /// over all configured tiers. A null argument skips the update and only recomputes. Expects
        /// InitFacebookInvite to have run so that every configured tier has a row.
        /// </summary>
        public void ChangeInviteToClaimState(UserFacebookInvite ufi)
        {
            if (ufi != null)
            {
                ufi.State = 2;
                UserFacebookInviteDao.Save(ufi);
            }

            _finishInvite = true;
            foreach (var item in FacebookInviteDictionary)
            {
                var userFacebookInvite = GetUserFacebookInvite(item.Key);
                if (userFacebookInvite.State != 2)
                    _finishInvite = false;
            }
        }

        /* Lend */
        private LenderConfig GetLenderConfig(int lenderClassType, string lendPeriod)
        {
            // This is a two-level lookup: first by lender class, then the class entry resolves the
            // config for the lend period. An unknown class gives null.
            return LenderConfigDictionary.ContainsKey(lenderClassType) ?
                LenderConfigDictionary[lenderClassType].GetLenderConfig(lendPeriod) : null;
        }

        public UserLender GetUserLender(int lenderId)
        {
            // Returns null for an unknown lender id; GetLender builds on this.
            return UserLenderDictionaty.ContainsKey(lenderId) ? UserLenderDictionaty[lenderId] : null;
        }

        public UserLendRecord GetUserLendRecord(int lenderClass)
        {
            return UserLendRecordDictionary.ContainsKey(lenderClass) ? UserLendRecordDictionary[lenderClass] : null;
        }

        private void ResetFirstDefaultRate()
        {
            PlayerPrefs.SetInt(FirstDefaultRate, 0);
            // Save writes the PlayerPrefs change to storage immediately instead of waiting for the
            // application to quit.
            PlayerPrefs.Save();
        }

        private bool IsFirstDefaultRate()
        {
            // A missing key counts as the first-default-rate period, so a fresh install starts in
            // it. While it holds, GetDefaultRate returns 0.
            return !PlayerPrefs.HasKey(FirstDefaultRate) || PlayerPrefs.GetInt(FirstDefaultRate) == 0;
        }

        private void FinishFirstDefaultRate()
        {
            // Set to 1 by the first accept or reject. ResetFirstDefaultRate sets the key back to
            // 0, which reopens the period.
            PlayerPrefs.SetInt(FirstDefaultRate, 1);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Builds the lending state from config. Each lender class gets a UserLendRecord, created
        /// Locked if missing, and each lender gets a UserLender. Every lender's display chance is
        /// registered on its class's record. A locked class whose unlock requirement is 0 is then
        /// unlocked at the end.
        /// </summary>
        public void InitAddAllLend()
        {
            // This keeps the last free, locked class seen, so at most one class is auto-unlocked
            // per call: the last one in dictionary order.
            int lockedLendClassType = 0;
            foreach (var lenderClassItem in LenderClassDictionary)
            {
                UserLendRecord userLendRecord = GetUserLendRecord(lenderClassItem.Key);
                if (userLendRecord == null)
                {
                    userLendRecord = new UserLendRecord
                    {
                        LenderClassType = lenderClassItem.Key,
                        State = UserLendRecord.LendRecordState.Lock,
                        CoolDown = 0,
                        CollectAmount = 0,
                        CollectedAmount = 0,
                        NextCollectTime = 0,
                        LenderId = 0,
                        TargetInterest = 0,
                        ExtraInterestRate = 0,
                        ResultFail = false
                    };
                    UserLendRecordDao.Create(userLendRecord);
                    UserLendRecordDictionary[userLendRecord.LenderClassType] = userLendRecord;
                }
                // The unlock requirement is attached on every call, for new and loaded records
                // alike.
                userLendRecord.LenderClassTypeUnlock = lenderClassItem.Value;
                if (userLendRecord.LenderClassTypeUnlock.RequirementAmount == 0 && userLendRecord.IsLocked)
                {
                    lockedLendClassType = userLendRecord.LenderClassType;
                }
            }

            foreach (var lenderItem in LenderDictionary)
            {
                UserLender userLender = GetUserLender(lenderItem.Key);
                if (userLender == null)
                {
                    userLender = new UserLender
                    {
                        LenderId = lenderItem.Key,
                        SuccessReturnCount = 0,
                        FailReturnCount = 0
                    };
                    UserLenderDao.Create(userLender);
                    UserLenderDictionaty[userLender.LenderId] = userLender;
                }

                userLender.Lender = lenderItem.Value;
                // The record lookup expects each lender's class to be a key of
                // LenderClassDictionary, because records were created only for those classes.
                GetUserLendRecord(userLender.Lender.LenderClassType).AddLenderChance(userLender.LenderId, userLender.Lender.DisplayChance);
            }

            // This runs after the lender loop so that the record's lender chances are registered
            // before UnlockLenderClass draws a random lender.
            if (lockedLendClassType > 0)
            {
                UnlockLenderClass(lockedLendClassType);
            }
        }

        public List<int> GetAllLenderClass()
        {
            // The class keys are cached on the first call; later changes to LenderClassDictionary
            // are not reflected.
            if (_allLenderClass == null)
            {
                _allLenderClass = new List<int>(LenderClassDictionary.Keys);
            }

            return _allLenderClass;
        }

        /// <summary>
        /// Unlocks a locked class only if its requirement can be paid. In that case it spends the
        /// currency, rolls the first lender offer and returns true; otherwise it returns false and
        /// changes nothing. The state leaves Lock because LendRecordGenLender sets WaitForAccept.
        /// </summary>
        public bool UnlockLenderClass(int lenderClassType)
        {
            var ulr = GetUserLendRecord(lenderClassType);
            if (ulr != null && ulr.IsLocked && CanSpendCurrency(ulr.LenderClassTypeUnlock.RequirementType, ulr.LenderClassTypeUnlock.RequirementAmount))
            {
                SpendCurrency(ulr.LenderClassTypeUnlock.RequirementType, ulr.LenderClassTypeUnlock.RequirementAmount);
                LendRecordGenLender(ulr);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks a random lender for the record and builds the offer: period count, return period,
        /// reduce rate, currency and amount. It then sets WaitForAccept and saves. Until the
        /// "EnglandLendDialog" tutorial is finished, a fixed offer is used instead.
        /// </summary>
        private void LendRecordGenLender(UserLendRecord ulr)
        {
            if (ulr == null)
            {
                return;
            }

            // The drawn id is stored on the record and also used below to look up the lender's
            // config.
            int lenderId = ulr.LenderId = ulr.GetRandomLender();

            if (!IsTutorialFinished("EnglandLendDialog"))
            {
                // The fixed tutorial offer is one period of 20, lending 1000 Coin with no
                // reduction, whatever lender was drawn.
                ulr.PeriodCount = 1;
                ulr.InterestReturnPeriod = 20;
                ulr.ReturnPeriodReduceRate = 0;
                ulr.LendCurrency = "Coin";
                ulr.LendAmount = 1000;
                ulr.CollectAmount = 0;
                ulr.CollectedAmount = 0;
                ulr.State = UserLendRecord.LendRecordState.WaitForAccept;
                UserLendRecordDao.Save(ulr);
                return;
            }

            Lender lender = GetLender(lenderId);
            LenderConfig lenderConfig = GetLenderConfig(lender.LenderClassType, lender.LendPeriod);
            ulr.PeriodCount = UnityEngine.Random.Range(lenderConfig.MinPeriodCount, lenderConfig.MaxPeriodCount);
            ulr.InterestReturnPeriod = lenderConfig.InterestReturnPeriod;

            // The reduce rate comes from the current upgrade amount of the lend-return-period
            // skill. A missing skill or a level-0 skill gives 0.
            var userSkill = GetUserSkill((int)Skill.Type.LendReturnPeriodReduce, (int)Skill.Category.Return);
            if (userSkill == null || userSkill.Level == 0)
            {
                ulr.ReturnPeriodReduceRate = 0;
            }
            else
            {
                ulr.ReturnPeriodReduceRate = userSkill.CurrentSkillUpgrade.Amount;
            }

            ulr.LendCurrency = lenderConfig.Currency;

            // The lend amount is a random portion of the player's current balance in the lender's
            // currency. It is then cut to InvestmentCap or raised to MinLendAmount. Example: 10000
            // coins, portion 0.3, cap 5000 and minimum 500 give 3000. With only 100 coins the
            // portion is 30, which is raised to 500.
            float perc = UnityEngine.Random.Range(lenderConfig.MinLendPortion, lenderConfig.MaxLendPortion);
            // An unrecognised currency leaves the balance at 0, so the amount becomes
            // MinLendAmount whenever that is positive.
            long maxAmount = 0;
            switch (lenderConfig.Currency)
            {
                case "Coin":
                    maxAmount = GetCurrentCoin();
                    break;
                case "Gem":
                    maxAmount = UserData.UserGem;
                    break;
                case "Learning":
                    maxAmount = GetCurrentLearning();
                    break;
                case "Token":
                    maxAmount = UserData.UserToken;
                    break;
            }
            maxAmount = (long)(maxAmount * perc);
            // The cap is checked first, and the minimum is applied only when the cap did not
            // trigger.
            if (maxAmount > lenderConfig.InvestmentCap)
            {
                maxAmount = lenderConfig.InvestmentCap;
            }
            else if (lenderConfig.MinLendAmount > maxAmount)
            {
                maxAmount = lenderConfig.MinLendAmount;
            }
            ulr.LendAmount = maxAmount;
            ulr.CollectAmount = 0;
            ulr.CollectedAmount = 0;
            ulr.State = UserLendRecord.LendRecordState.WaitForAccept;
            UserLendRecordDao.Save(ulr);
        }

        /// <summary>
        /// Accepting pays the lend amount up front and adds Coin loans to TotalLended. It starts
        /// the loan time at TotalPeriod with a fresh collection schedule and moves the record to
        /// Collecting. If the player cannot afford the loan, only the first-default flag changes
        /// and the record stays in WaitForAccept.
        /// </summary>
        public void AcceptLendRecord(UserLendRecord ulr)
        {
            // Any accept or reject ends the first-default-rate period, so GetDefaultRate returns 0
            // only until the player first responds to an offer.
            if (IsFirstDefaultRate())
            {
                FinishFirstDefaultRate();
            }

            if (CanSpendCurrency(ulr.LendCurrency, ulr.LendAmount))
            {
                SpendCurrency(ulr.LendCurrency, ulr.LendAmount);

                if (ulr.LendCurrency == "Coin")
                {
                    UserData.TotalLended += ulr.LendAmount;
                    UserDataDao.Save(UserData);
                }

                // While the record is Collecting, CoolDown holds the remaining loan time;
                // UpdateUserLendRecordCooldowns counts it down to Result.
                ulr.CoolDown = ulr.TotalPeriod;
                ulr.UpdateNextCollectionTime(true);
                ulr.CollectAmount = 0;
                ulr.CollectedAmount = 0;
                ulr.State = UserLendRecord.LendRecordState.Collecting;
                ulr.ResultFail = false;
                UserLendRecordDao.Save(ulr);
            }
        }

        /// <summary>
        /// Rejecting costs one point of lend popularity, never going below 0, and puts the record
        /// into the wait for the next lender. A null record only ends the first-default period.
        /// </summary>
        public void RejectLendRecord(UserLendRecord ulr)
        {
            if (IsFirstDefaultRate())
            {
                FinishFirstDefaultRate();
            }

            if (ulr != null)
            {
                if (UserData.LendPopularity > 0)
                {
                    UserData.LendPopularity--;
                    UserDataDao.Save(UserData);
                }

                LendRecordChangeToWaiting(ulr);
            }
        }

        /// <summary>
        /// Sets the wait before a new lender from the refresh time for the current popularity, or
        /// 30 when there is no entry, then stores WaitForNextLender. Callers adjust popularity
        /// before calling this, so the new popularity decides the wait.
        /// </summary>
        private void LendRecordChangeToWaiting(UserLendRecord ulr)
        {
            if (LenderRefreshDictionary.ContainsKey(UserData.LendPopularity))
            {
                LenderRefresh lr = LenderRefreshDictionary[UserData.LendPopularity];
                ulr.CoolDown = lr.RefreshTime;
            }
            else
            {
                ulr.CoolDown = 30;
            }
            ulr.LastUpdate = CurrentGameTime;
            ulr.State = UserLendRecord.LendRecordState.WaitForNextLender;
            UserLendRecordDao.Save(ulr);
        }

        private Lender GetLender(int lenderId)
        {
            UserLender userLender = GetUserLender(lenderId);
            // Returns the config attached to the user lender, or null for an unknown id.
            return userLender != null ? userLender.Lender : null;
        }

        /// <summary>
        /// Returns three lender configs for the loan menu by walking a shuffled list of all user
        /// lender ids, three at a time. The list and the index persist across calls, so consecutive
        /// calls show different lenders until a reshuffle. Needs at least three ids.
        /// </summary>
        public void GetLenderForLoanMenuButton(out Lender lender1, out Lender lender2, out Lender lender3)
        {
            // do random shuffle
            if (_randomLenderIdList == null)
            {
                _randomLenderIdList = new List<int>(UserLenderDictionaty.Keys);
            }

            // A negative index forces the first shuffle. Otherwise the list is reshuffled once
            // fewer than four ids remain from the position. Example: with 10 ids, calls start at
            // 0, 3 and 6; at 9, 9 + 3 >= 10 triggers a reshuffle back to 0.
            if (_startRandomLenderIndex < 0 || _startRandomLenderIndex + 3 >= _randomLenderIdList.Count)
            {
                for (int i = 0; i < _randomLenderIdList.Count; i++)
                {
                    int tmp = _randomLenderIdList[i];
                    // Random.Range with int arguments excludes the maximum, so each position swaps
                    // with a random index from i to Count - 1. This is a Fisher–Yates shuffle,
                    // which makes every order equally likely.
                    int index = UnityEngine.Random.Range(i, _randomLenderIdList.Count);
                    _randomLenderIdList[i] = _randomLenderIdList[index];
                    _randomLenderIdList[index] = tmp;
                }
                _startRandomLenderIndex = 0;
            }
            
            lender1 = GetLender(_randomLenderIdList[_startRandomLenderIndex++]);
            lender2 = GetLender(_randomLenderIdList[_startRandomLenderIndex++]);
            lender3 = GetLender(_randomLenderIdList[_startRandomLenderIndex++]);
        }

        /// <summary>
        /// Pays out the interest accumulated so far, adds it to CollectedAmount and, for Coin, to
        /// TotalLendCollected, then zeroes the pending amount. Nothing happens when nothing is
        /// pending.
        /// </summary>
        public void CollectLendRecordInterest(UserLendRecord ulr)
        {
            if (ulr.CollectAmount > 0)
            {
                EarnCurrency(ulr.LendCurrency, ulr.CollectAmount);
                ulr.CollectedAmount += ulr.CollectAmount;
                if (ulr.LendCurrency == "Coin")
                {
                    UserData.TotalLendCollected += ulr.CollectAmount;
                    UserDataDao.Save(UserData);
                }
                ulr.CollectAmount = 0;

                UserLendRecordDao.Save(ulr);
            }
        }

        /// <summary>
        /// Decides whether the loan is repaid: it succeeds when a uniform draw exceeds DefaultRate,
        /// so a rate of 0.2 succeeds about 80% of the time. A failure is saved in ResultFail, so
        /// later calls keep returning false instead of rolling again. A success is not stored and
        /// would be rolled again.
        /// </summary>
        public bool DefineLendResult(UserLendRecord ulr)
        {
            if (ulr.ResultFail)
            {
                return false;
            }

            if (UnityEngine.Random.Range(0f, 1f) > ulr.DefaultRate)
            {
                return true;
            }

            ulr.ResultFail = true;
            UserLendRecordDao.Save(ulr);
            return false;
        }

        /// <summary>
        /// Returns the principal plus any uncollected interest and resets both interest counters;
        /// for Coin, the principal is added to TotalLendCollected. It then records a success for
        /// the lender, raises popularity up to MaxLendPopularity, restarts the wait for the next
        /// lender and commits.
        /// </summary>
        public void LendSuccessResult(UserLendRecord ulr)
        {
            EarnCurrency(ulr.LendCurrency, ulr.LendAmount + ulr.CollectAmount);
            ulr.CollectAmount = 0;
            ulr.CollectedAmount = 0;
            if (ulr.LendCurrency == "Coin")
            {
                UserData.TotalLendCollected += ulr.LendAmount;
                UserDataDao.Save(UserData);
            }
            var userLender = GetUserLender(ulr.LenderId);
            userLender.SuccessReturnCount++;
            UserLenderDao.Save(userLender);

            // Popularity is raised before LendRecordChangeToWaiting, so the refresh time for the
            // new popularity applies to this wait.
            if (UserData.LendPopularity < MaxLendPopularity)
            {
                UserData.LendPopularity++;
                UserDataDao.Save(UserData);
            }

            LendRecordChangeToWaiting(ulr);

            // LendSuccessCount advances only while the token reward is not yet claimable. It
            // therefore stops at the threshold until ClaimLoanTokenReward resets it.
            if (!CanClaimLendTokenReward())
            {
                UserData.LendSuccessCount++;
                UserDataDao.Save(UserData);
            }

            CommitUnitOfWork();
        }

        /// <summary>
        /// On a default the principal is not returned; only pending interest is paid. A failure is
        /// recorded for the lender, popularity drops by one (never below 0), the record goes back
        /// to waiting, and the changes are committed.
        /// </summary>
        public void LendFailResult(UserLendRecord ulr)
        {
            EarnCurrency(ulr.LendCurrency, ulr.CollectAmount);
            ulr.CollectAmount = 0;
            ulr.CollectedAmount = 0;

            var userLender = GetUserLender(ulr.LenderId);
            userLender.FailReturnCount++;
            UserLenderDao.Save(userLender);

            if (UserData.LendPopularity > 0)
            {
                UserData.LendPopularity--;
                UserDataDao.Save(UserData);
            }
            
            LendRecordChangeToWaiting(ulr);
            CommitUnitOfWork();
        }

        public void ClaimLoanTokenReward()
        {
            // Resets the success counter and grants LendSuccessTokenReward tokens only when the
            // threshold is reached; otherwise nothing happens.
            if (CanClaimLendTokenReward())
            {
                UserData.LendSuccessCount = 0;
                EarnToken(GeneralConfig.LendSuccessTokenReward);
            }
        }

        public bool CanClaimLendTokenReward()
        {
            return UserData.LendSuccessCount >= GeneralConfig.LendSuccessCount;
        }

        /// <summary>
        /// Computes the default chance for a lender. During the first-default-rate period it is 0.
        /// Otherwise the base value is drawn uniformly from the config range for the lender's
        /// class, period and current interest rate. The bonus of the matching history band is
        /// added, and the result is clamped to the general bounds. A missing config returns 1
        /// without clamping.
        /// </summary>
        public float GetDefaultRate(int lenderId)
        {
            if (IsFirstDefaultRate())
            {
                return 0;
            }

            var userLender = GetUserLender(lenderId);
            int interestRate = GetCurrentInterestRate();
            var interestDefaultConfig = GetInterestDefaultConfig(userLender.Lender.LenderClassType,userLender.Lender.LendPeriod, interestRate);
            if (interestDefaultConfig == null)
            {
                return 1;
            }
            
            float randomDefaultRate = UnityEngine.Random.Range(interestDefaultConfig.MinDefaultRate, interestDefaultConfig.MaxDefaultRate);
            if (userLender.TotalReturnCount > 0)
            {
                // The lender's failure ratio selects the first band whose threshold is at least
                // that ratio. Example: 1 failure in 4 returns gives 0.25; with bands 0.1, 0.3 and
                // 0.5, the 0.3 band's DefaultRate is added. The bands must be in ascending order
                // for the first match to be the nearest band.
                float rate = (float)userLender.FailReturnCount / userLender.TotalReturnCount;
                for (int i = 0; i < HistoricalDefaultConfigList.Count; i++)
                {
                    if (rate <= HistoricalDefaultConfigList[i].HistoricalDefaultRate)
                    {
                        randomDefaultRate += HistoricalDefaultConfigList[i].DefaultRate;
                        break;
                    }
                }
            }

            // The clamp runs after the history bonus, so the bonus cannot push the rate outside
            // the general bounds.
            if (randomDefaultRate < GeneralConfig.MinDefaultRate)
            {
                randomDefaultRate = GeneralConfig.MinDefaultRate;
            }
            else if (randomDefaultRate > GeneralConfig.MaxDefaultRate)
            {
                randomDefaultRate = GeneralConfig.MaxDefaultRate;
            }
            return randomDefaultRate;
        }

        public InterestDefaultConfig GetInterestDefaultConfig(int lenderClassType, string lendPeriod, int interestRate)
        {
            InterestDefaultConfig interestDefaultConfig = null;
            // An unknown lender class gives null; otherwise the class entry resolves the config by
            // period and interest rate.
            if (InterestDefaultDictionary.ContainsKey(lenderClassType))
            {
                interestDefaultConfig = InterestDefaultDictionary[lenderClassType].GetInterestDefaultConfig(lendPeriod, interestRate);
            }
            return interestDefaultConfig;
        }

        public int GetCurrentInterestRate()
        {
            // Map 0 selects the current map, so the interest rate is the current value of the
            // current map's chart. The chart is created on first use.
            return GetUserLendChart(0).ChartIndexCurrent;
        }

        public string[] GetLenderAnimationSpriteName(int lenderId, bool isHead)
        {
            // Lender frame names insert the id as it is, without the 0 prefix used for investors.
            return isHead
                ? new[] { $"lend_character_{lenderId}_head_front_2", $"lend_character_{lenderId}_head_front_3" }
                : new[] { $"lend_character_{lenderId}_stand_body_front_2", $"lend_character_{lenderId}_stand_body_front_3" };
        }

        public string[] GetDebtCollectorAnimationSpriteName(bool isHead)
        {
            return isHead
                ? new[] { "debt_collector_head_front_2", "debt_collector_head_front_3" }
                : new[] { "debt_collector_stand_body_front_2", "debt_collector_stand_body_front_3" };
        }

        public string GetLenderDialogText(int lenderId, string textType)
        {
            // The key joins the text type and the id, so text type "Accept" with id 5 gives
            // "LenderAccept5".
            string key = $"Lender{textType}{lenderId}";
            return GetTranslatedNewMessage(key);
        }

        /// <summary>
        /// Advances every unlocked record by the given time. Waiting records count down and get a
        /// new lender once their cooldown drops below 0. Collecting records accrue one Interest per
        /// collection interval that passes and switch to Result when their loan time runs out.
        /// </summary>
        public void UpdateUserLendRecordCooldowns(float time, UserLendChart ulc)
        {
            foreach (var kv in UserLendRecordDictionary)
            {
                var ulr = kv.Value;
                if (!ulr.IsLocked)
                {
                    if (ulr.State == UserLendRecord.LendRecordState.WaitForNextLender)
                    {
                        ulr.CoolDown -= time;
                        if (ulr.CoolDown < 0.0f)
                        {
                            // The check is strictly below 0, so a cooldown of exactly 0 waits one
                            // more tick. LendRecordGenLender saves the record itself, and it is
                            // saved again below.
                            LendRecordGenLender(ulr);
                        }
                        UserLendRecordDao.Save(ulr);
                    }
                    else if (ulr.State == UserLendRecord.LendRecordState.Collecting)
                    {
                        // Catch-up path for a step longer than the time to the next payout. Each
                        // pass adds one Interest, subtracts the current NextCollectTime from the
                        // remaining time and reschedules. The loop stops once the remainder is no
                        // more than the new NextCollectTime, or after limitLoop passes.
                        if (time > ulr.NextCollectTime)
                        {
                            // Time counted toward interest is limited to the loan time left, so a
                            // step past the loan's end earns nothing beyond it.
                            float remainTime = (time > ulr.CoolDown) ? ulr.CoolDown : time;
                            // This caps the number of passes, so a zero or very small interval
                            // cannot keep the loop running indefinitely.
                            int limitLoop = DefaultPlayerCustomIdBelow;
                            do
                            {
                                ulr.CollectAmount += ulr.Interest;
                                remainTime -= ulr.NextCollectTime;
                                ulr.UpdateNextCollectionTime(true);
                                limitLoop--;

                                if (remainTime <= ulr.NextCollectTime)
                                {
                                    break;
                                }
                            } while (limitLoop > 0);
                        }
                        else
                        {
                            // Normal path: count down to the next payout and add one Interest when
                            // it is reached.
                            ulr.NextCollectTime -= time;
                            if (ulr.NextCollectTime <= 0)
                            {
                                ulr.CollectAmount += ulr.Interest;
                                ulr.UpdateNextCollectionTime(false);
                            }
                        }

                        // The loan time counts down apart from the payouts. At 0 or below, both
                        // timers are zeroed and the record moves to Result.
                        ulr.CoolDown -= time;
                        if (ulr.CoolDown <= 0.0f)
                        {
                            ulr.CoolDown = 0;
                            ulr.NextCollectTime = 0;
                            ulr.State = UserLendRecord.LendRecordState.Result;
                        }
                        UserLendRecordDao.Save(ulr);
                    }
                }
            }
        }

        private LendChartPattern GetLendChartPattern(int patternId, int price)
        {
            // Looks up the pattern by id, then the pattern entry's variant for the given price. An
            // unknown id gives null.
            return LendChartPatternDictionary.ContainsKey(patternId) ? LendChartPatternDictionary[patternId].GetLendChartPattern(price) : null;
        }

        /// <summary>
        /// Chooses the next chart pattern at random from all patterns other than the current one.
        /// When the current pattern is Stable, other Stable patterns are left out too.
        /// </summary>
        private int GetNextInterestPattern(UserLendChart userLendChart, LendChartPattern lcp)
        {
            bool isStable = lcp.PatternType == "Stable";
            var patternSelect = new List<int>();
            foreach (var item in LendChartPatternDictionary)
            {
                if (item.Key != lcp.PatternId)
                {
                    if (!isStable || item.Value.PatternType != "Stable")
                    {
                        patternSelect.Add(item.Key);
                    }
                }
            }

            if (patternSelect.Count > 1)
            {
                return patternSelect[UnityEngine.Random.Range(0, patternSelect.Count)];
            }

            // When fewer than two candidates remain, pattern id 1 is used.
            return 1;
        }

        public int GenerateNextInterestPoint(int currentValue, UserLendChart userLendChart)
        {
            // The pattern variant depends on the current value, so one pattern can behave
            // differently at different price levels.
            LendChartPattern lcp = GetLendChartPattern(userLendChart.CurrentPattern, currentValue);
            // When the running pattern's steps are used up, a new pattern is chosen and its
            // PatternCount loaded. Every call then uses up one step.
            if (userLendChart.RemainPatternCount <= 0)
            {
                userLendChart.CurrentPattern = GetNextInterestPattern(userLendChart, lcp);
                lcp = GetLendChartPattern(userLendChart.CurrentPattern, currentValue);
                userLendChart.RemainPatternCount = lcp.PatternCount;
            }

            if (UnityEngine.Random.Range(0.0f, 1.0f) <= lcp.PriceFlatChance)
            {
                // not change
                userLendChart.RemainPatternCount--;
                return ClampInterestValue(currentValue);
            }
            else
            {
                // The rise chance applies only after the flat check fails. With a flat chance of
                // 0.2 and a rise chance of 0.5, the overall odds are 0.2 flat, 0.4 rise and 0.4
                // fall.
                bool isRise = UnityEngine.Random.Range(0.0f, 1.0f) <= lcp.PriceRiseChance;
                // Random.Range with int arguments excludes the maximum, hence the + 1. With
                // ChangePriceUnit 5 and MaxUnitChange 3, the change is 5, 10 or 15.
                int priceDelta = lcp.ChangePriceUnit * UnityEngine.Random.Range(1, lcp.MaxUnitChange + 1);
                userLendChart.RemainPatternCount--;
                return ClampInterestValue(currentValue + (isRise ? priceDelta : -priceDelta));
            }
        }

        /// <summary>
        /// Values outside MinInterestPrice..MaxInterestPrice are pinned to the nearer bound, so the
        /// chart stays within these bounds.
        /// </summary>
        private int ClampInterestValue(int currentValue)
        {
            if (currentValue > MaxInterestPrice)
            {
                return MaxInterestPrice;
            }
            if (currentValue < MinInterestPrice)
            {
                return MinInterestPrice;
            }
            return currentValue;
        }

        /// <summary>
        /// Returns the lend chart for the map, where 0 means the current map. A missing chart is
        /// created, filled with 20 initial points and stored once.
        /// </summary>
        public UserLendChart GetUserLendChart(int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }
            if (!UserLendChartDictionary.ContainsKey(worldMapId))
            {
                var ulc = new UserLendChart();
                ulc.WorldMapId = (worldMapId != 0) ? worldMapId : GetCurrentWorldMapId();
                // refreshCount 0 and saveNow false mean the chart is only initialised in memory
                // here; the Create call below persists it.
                UpdateUserLendChart(ulc, 0, false);
                UserLendChartDao.Create(ulc);
                UserLendChartDictionary.Add(worldMapId, ulc);
            }
            return UserLendChartDictionary[worldMapId];
        }

        /// <summary>
        /// Keeps a window of 20 points. A chart with no pattern starts from FirstPattern: point 0
        /// is its IndexPrice, and each later point is generated from the one before. Otherwise the
        /// points shift left by refreshCount and the freed tail is filled with new points. The
        /// refresh timer then restarts.
        /// </summary>
        public void UpdateUserLendChart(UserLendChart userLendChart, int refreshCount = 1, bool saveNow = true)
        {
            if (userLendChart.CurrentPattern == 0)
            {
                var lcp = FirstPattern;
                userLendChart.CurrentPattern = lcp.PatternId;
                // initialize lend chart
                for (int i = 0; i < 20; i++)
                {
                    if (i == 0)
                    {
                        userLendChart.SetIndexPointValue(i, lcp.IndexPrice);
                    }
                    else
                    {
                        userLendChart.SetIndexPointValue(i, GenerateNextInterestPoint(userLendChart.GetIndexPointValue(i - 1), userLendChart));
                    }
                }
            }
            else
            {
                // The first new point is generated from NextChartIndex10, and each later one from
                // the point generated just before it. Example: with refreshCount 2, points 2 to 19
                // move to 0 to 17, and 18 and 19 are new.
                int lastPrice = userLendChart.NextChartIndex10;
                for (int i = 0; i < 20; i++)
                {
                    int index = i + refreshCount;
                    if (index < 20)
                    {
                        userLendChart.SetIndexPointValue(i, userLendChart.GetIndexPointValue(index));
                    }
                    else
                    {
                        userLendChart.SetIndexPointValue(i, GenerateNextInterestPoint(lastPrice, userLendChart));
                        lastPrice = userLendChart.GetIndexPointValue(i);
                    }
                }
            }

            userLendChart.RemainRefreshTime = GeneralConfig.LendChartRefreshInterval;
            if (saveNow)
            {
                UserLendChartDao.Save(userLendChart);
            }
            userLendChart.UpdateLendChartTrigger = true;
        }

        /* Present Box */
        public Mail GetMail(int mailId)
        {
            // Linear search for the first mail with the id; returns null if none matches.
            return MailList.FirstOrDefault(x => x.MailId == mailId);
        }

        public UserMail GetUserMail(int worldMapId = 0)
        {
            if (worldMapId == 0)
            {
                worldMapId = GetCurrentWorldMapId();
            }

            // Each world map has its own mail slot, keyed by the map id; a missing slot gives
            // null.
            return UserMailDictionary.ContainsKey(worldMapId) ? UserMailDictionary[worldMapId] : null;
        }

        /// <summary>
        /// Every owned world map gets a mail slot keyed by the map id. New slots start in Cooldown
        /// with the full MailCooldownTime. Existing slots get their Mail config object looked up
        /// again from MailId.
        /// </summary>
        public void InitUserMail()
        {
            foreach (var item in UserWorldMapDictionary)
            {
                if (item.Value.IsOwned)
                {
                    var userMail = GetUserMail(item.Key);
                    if (userMail == null)
                    {
                        userMail = new UserMail
                        {
                            UserMailId = item.Key,
                            MailId = 0,
                            Mail = null,
                            ActionType = "Cooldown",
                            ActionRemainTime = GeneralConfig.MailCooldownTime
                        };
                        UserMailDao.Create(userMail);
                        UserMailDictionary[userMail.UserMailId] = userMail;
                    }
                    else
                    {
                        userMail.Mail = GetMail(userMail.MailId);
                    }
                }
            }
        }

        /// <summary>
        /// True if any map's slot is currently presenting this mail, which keeps Unique mails from
        /// showing on two maps at once. Id 0 means no mail and is never counted.
        /// </summary>
        private bool HaveMailAlready(int mailId)
        {
            if (mailId == 0)
            {
                return false;
            }

            return UserMailDictionary.Values.Any(x => x.MailId == mailId && x.ActionType == "Present");
        }

        /// <summary>
        /// Moves a map's mail slot to Cooldown, which clears the mail and restarts the timer, or to
        /// Present, which picks a mail. Other action types and a missing slot are ignored.
        /// </summary>
        public void UpdateMailAction(string actionType, int worldMapId = 0, bool noAds = false)
        {
            var userMail = GetUserMail(worldMapId);
            if (userMail == null || actionType == null)
            {
                return;
            }
            
            if (actionType == "Cooldown")
            {
                userMail.MailId = 0;
                userMail.Mail = null;
                userMail.ActionRemainTime = GeneralConfig.MailCooldownTime;
                userMail.ActionType = actionType;
                UserMailDao.Save(userMail);
            }
            else if (actionType == "Present")
            {
                // When AbsEnabled is false or noAds is set, only mails that do not require
                // watching ads are drawn.
                if (!AbsEnabled || noAds)
                {
                    // The query is lazy, so it runs twice, for Sum and for the loop, and
                    // HaveMailAlready is checked both times.
                    var selectedList = MailList
                        .Where(x => !x.WatchAds && (!x.Unique || !HaveMailAlready(x.MailId)));
                    // Weighted pick: draw a number between 0 and the total chance, then walk the
                    // list subtracting each chance until the draw fits. Example: chances 2, 3 and
                    // 5 with a draw of 4: 4 > 2 leaves 2, and 2 <= 3 picks the second mail. When
                    // no mail qualifies, the slot is left unchanged.
                    float randChance = UnityEngine.Random.value * selectedList.Sum(x => x.Chance);
                    foreach (var m in selectedList)
                    {
                        if (randChance <= m.Chance)
                        {
                            userMail.ActionType = actionType;
                            userMail.Mail = m;
                            userMail.MailId = m.MailId;
                            userMail.AdsWatched = false;
                            UserMailDao.Save(userMail);
                            return;
                        }

                        randChance -= m.Chance;
                    }
                }
                else
                {
                    // With ads on, the ads gem mail comes first whenever its cooldown is 0 and no
                    // map is showing it. Picking it restarts AdsGemRemainTime.
                    if (UserData.AdsGemRemainTime == 0 && !HaveMailAlready(AdsGemMail.MailId))
                    {
                        userMail.ActionType = actionType;
                        userMail.Mail = AdsGemMail;
                        userMail.MailId = AdsGemMail.MailId;
                        userMail.AdsWatched = false;
                        UserMailDao.Save(userMail);
                        UserData.AdsGemRemainTime = GeneralConfig.AdsGemCooldownTime;
                        UserDataDao.Save(UserData);
                        return;
                    }

                    // Here an ad mail is left out only if it is a GemDrop, so other ad mails can
                    // still be drawn.
                    var selectedList = MailList
                        .Where(x => (x.MailType != "GemDrop" || !x.WatchAds) && (!x.Unique || !HaveMailAlready(x.MailId)));
                    float allLuckSum = selectedList.Sum(x => x.Chance);
                    float randChance = UnityEngine.Random.value * allLuckSum;
                    foreach (var m in selectedList)
                    {
                        if (randChance <= m.Chance)
                        {
                            userMail.ActionType = actionType;
                            userMail.Mail = m;
                            userMail.MailId = m.MailId;
                            userMail.AdsWatched = false;
                            UserMailDao.Save(userMail);
                            return;
                        }

                        randChance -= m.Chance;
                    }
                }
            }
        }

        public void RejectUserMail(int worldMapId = 0)
        {
            // _mailLock serialises the mail actions made through these public methods;
            // UpdateMailAction itself takes no lock.
            lock (_mailLock)
            {
                // Returns the current map's mail slot to Cooldown.
                UpdateMailAction("Cooldown");
            }
        }

        public void WatchAdsUserMail()
        {
            lock (_mailLock)
            {
                // Records that the ad for the current map's mail was watched and adds one to the
                // VideoViews stat. Without a slot nothing happens.
                var userMail = GetUserMail();
                if (userMail != null)
                {
                    userMail.AdsWatched = true;
                    UserMailDao.Save(userMail);
                    UpdateStatsAction("VideoViews", 1);
                }
            }
        }

        public void ActiveUserMail()
        {
            lock (_mailLock)
            {
                // Uses the current map's presented mail: a positive Duration becomes a buff,
                // otherwise the reward is collected. Either way the slot returns to Cooldown and
                // both mail-collect achievements advance. Expects the slot to hold a Mail.
                var userMail = GetUserMail();
                    
                if (userMail.Mail.Duration > 0)
                {
                    AddUserBuff(userMail.Mail);
                    UpdateMailAction("Cooldown");
                }
                else
                {
                    CollectMailReward(userMail);
                    UpdateMailAction("Cooldown");
                }

                UpdateAchievementAmount("MailCollectCount", 1);
                UpdateAchievementAmount("MailCollectCount2", 1);
            }
        }

        public long GetMailCoinReward(Mail m)
        {
            // For CoinDrop, Amount is a percentage of GetPlayerMaxCoin(0), scaled by GiftBoxBuff
            // and clamped to MailCoinMinValue..MailCoinCap. Example: Amount 5, a max of 200000 and
            // a buff of 1.5 give 0.05 * 200000 * 1.5 = 15000 before clamping. Other mail types
            // give 0.
            if (m.MailType == "CoinDrop")
            {
                long reward = (long)(m.Amount * 0.01f * GetPlayerMaxCoin(0) * GiftBoxBuff);
                if (reward < GeneralConfig.MailCoinMinValue)
                {
                    reward = GeneralConfig.MailCoinMinValue;
                }
                else if (reward > GeneralConfig.MailCoinCap)
                {
                    reward = GeneralConfig.MailCoinCap;
                }
                return reward;
            }
            return 0;
        }
    }
}
