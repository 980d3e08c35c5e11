/*
 * Shows the daily reward calendar with a countdown to the next reward, and handles claiming. Init
 * reads a stored next-reward date to decide whether the countdown shows. It then rebuilds one
 * element per bonus day in the current bonus's group and starts a one-second countdown coroutine
 * unless one is already running. The countdown's visibility doubles as the claim gate: elements
 * get its inverse as their can-claim flag, and ClaimDailyBonus refuses while it is shown. A
 * successful claim opens a result view for the reward type; then the countdown stops and the panel
 * closes. Show and Close also open and close the ad banner.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace IXNETEC.Views
{
    public class DailyBonusPanelView : BasePanelView
    {
        public GameObject DailyBonusElementPrefab;
        public GameObject Grid;
        public Text TextExpireCountDown;
        public Button CloseButton;
        public GameObject NextRewardIn;
        /// <summary>
        /// _countdown holds the seconds left and is decremented by Countdown. _isCountdown is true
        /// while that coroutine runs, and clearing it stops the coroutine.
        /// </summary>
        private int _countdown;
        private bool _isCountdown;

        /// <summary>
        /// Creates the list on first access, so callers never see null.
        /// </summary>
        private List<DailyBonusElementView> ElementList{
            get{ 
                if (_elementList == null)
                    _elementList = new List<DailyBonusElementView>();
                return _elementList;
            }
        }
        private List<DailyBonusElementView> _elementList;
        private const int OneDayInSecond = 86400;

        /// <summary>
        /// isClaim hides the close button.
        /// </summary>
        public void Init(DailyBonus dailyBonus, bool isClaim = false) {
            this.CloseButton.gameObject.SetActive(!isClaim);
            var currentDailyBonus = dailyBonus;
            
            // When no bonus is passed, the first daily bonus is used and the countdown is hidden,
            // which lets the elements treat the next day as claimable.
            if(currentDailyBonus == null)
            {//第一次进入
                Debug.LogError($"第一次进入！！！！！！！！！！！！！！！！！！{UserService.UserData.DailyBonusLastCollectTimestamp}");
                currentDailyBonus = UserService.GetFirstDailyBonus();
                this.TextExpireCountDown.gameObject.SetActive(false);
                this.NextRewardIn.SetActive(false);     
            }
            else
            {
                // The date comes from PlayerPrefs and defaults to now when absent, which keeps the
                // countdown hidden. The comparison uses dates only. For example, a stored date of
                // tomorrow shows the countdown all of today and hides it from midnight on.
                DateTime nextRewardDay = Convert.ToDateTime( PlayerPrefs.GetString("NextRewardDay",DateTime.Now.ToString()));
                if(DateTime.Now.Date >= nextRewardDay.Date)
                {
                    this.TextExpireCountDown.gameObject.SetActive(false);
                    this.NextRewardIn.SetActive(false);
                }
                else
                {
                    this.TextExpireCountDown.gameObject.SetActive(true);
                    this.NextRewardIn.SetActive(true);
                }
            }

            // No tiles are built until the user service reports it has the bonus timestamp; the
            // visibility set above still applies.
            if (!UserService.GotDailyBonusTimestamp) return;
            ElementList.Clear();
			
            // Old tiles are destroyed so that repeated Init calls don't stack rows.
            foreach (Transform child in Grid.transform)
            {
                Destroy(child.gameObject);
            }
			
            if (currentDailyBonus != null)
            {
                // Only bonuses in the current bonus's group are listed, in Day order.
                var orderedDailyBonusList = UserService.DailyBonusList.Where(x => x.GroupId == currentDailyBonus.GroupId).OrderBy(x => x.Day);
               
                foreach (var dailyBonus1 in orderedDailyBonusList)
                {
                    var dailyBonusElementView = Instantiate(DailyBonusElementPrefab).GetComponent<DailyBonusElementView>();
                    // Only the tile for the last collected day gets isClaim true. Every tile gets
                    // the inverse of the countdown's visibility as its can-claim flag, so that
                    // visibility must be settled before this loop.
                    if(UserService.UserData.DailyBonusLastCollectDay == dailyBonus1.Day)
                    {
                        dailyBonusElementView.Init(dailyBonus1, UserService.UserData.DailyBonusLastCollectDay, ClaimDailyBonus, true,!TextExpireCountDown.gameObject.activeSelf);	
                    }
                    else
                    {
                        dailyBonusElementView.Init(dailyBonus1, UserService.UserData.DailyBonusLastCollectDay, ClaimDailyBonus, false,!TextExpireCountDown.gameObject.activeSelf);	
                    }

                    this.ElementList.Add(dailyBonusElementView);
				
                    // Passing false keeps the prefab's local layout rather than its world position
                    // under the grid.
                    dailyBonusElementView.transform.SetParent(Grid.transform, false);
					
                }
				
                this.Resubscribe();

                // A countdown that is already running is kept, not restarted, so reopening the
                // panel doesn't reset it.
                if (!_isCountdown)
                {
                    _countdown = UserService.GetDailyBonusRemainingSeconds();
                    TextExpireCountDown.text = Converters.UnitTimerText(_countdown,true,3);
                    _isCountdown = true;
                    StartCoroutine(Countdown());    
                }
          
            }
            else
            {
                Debug.LogError("Daily bonus parameter is null");
            }
        }

        IEnumerator Countdown()
        {
            // Ticks once a second until the count reaches zero; for example, a count of 3 ends
            // after three ticks. Clearing _isCountdown ends the loop only after the pending wait
            // and one more decrement.
            while (_isCountdown)
            {
                yield return new WaitForSeconds(1.0f);
                _countdown--;
                TextExpireCountDown.text = Converters.UnitTimerText(_countdown, true, 3);
                if (_countdown <= 0)
                {
                    _isCountdown = false;
                }
            }
        }
		
        public void ClaimDailyBonus(DailyBonus dailyBonus)
        {
            // A visible countdown means the next day isn't due yet, so the claim is refused.
            if (TextExpireCountDown.gameObject.activeSelf == true) {
                Debug.LogError("还没到下一天的奖励");
                return;
            }

            // Only the day right after the last collected one is accepted; for example, a last day
            // of 3 accepts only day 4.
            if (dailyBonus.Day != UserService.UserData.DailyBonusLastCollectDay + 1)
                return;

            // The user service applies the claim. Its result carries the reward type, amount,
            // currency, id and ownership used below.
            var dailyBonusClaimResult = UserService.ClaimDailyBonus(dailyBonus);

            if (dailyBonusClaimResult.Success)
            {
                switch (dailyBonusClaimResult.DailyBonus.RewardType)
                {
                    case "Gem":
                        EffectManager.MassiveGemEffect(null);
                        ViewManager.EarnCurrencyPanelView.Init(dailyBonusClaimResult.CurrencyType, dailyBonusClaimResult.RewardAmount, EarnType.Others);
                        ViewManager.EarnCurrencyPanelView.Show();
                        break;
                    case "MaxCoin":
                        EffectManager.MassiveCoinEffect(null);
                        ViewManager.EarnCurrencyPanelView.Init(dailyBonusClaimResult.CurrencyType, dailyBonusClaimResult.RewardAmount, EarnType.Others);
                        ViewManager.EarnCurrencyPanelView.Show();
                        break;
                    case "Learning":
                        ViewManager.EarnCurrencyPanelView.Init(dailyBonusClaimResult.CurrencyType, dailyBonusClaimResult.RewardAmount, EarnType.Others);
                        ViewManager.EarnCurrencyPanelView.Show();
                        break;
                    case "Token":
                        EffectManager.MassiveTokenEffect(null);
                        ViewManager.EarnCurrencyPanelView.Init(dailyBonusClaimResult.CurrencyType, dailyBonusClaimResult.RewardAmount, EarnType.Others);
                        ViewManager.EarnCurrencyPanelView.Show();
                        break;
                    case "PlayCustom":
					
                        // A custom item that is already owned is shown as a currency amount marked
                        // as a duplicate; a new one opens its detail view.
                        if (dailyBonusClaimResult.IsOwned)
                        {
                            ViewManager.EarnCurrencyPanelView.Init(dailyBonusClaimResult.CurrencyType, dailyBonusClaimResult.RewardAmount, EarnType.DuplicatedEventItem);
                            ViewManager.EarnCurrencyPanelView.Show();
                        }
                        else
                        {
                            ViewManager.PlayerCustomDetailPanelView.Show();
                            ViewManager.PlayerCustomDetailPanelView.Init(UserService.GetPlayerCustom(dailyBonusClaimResult.RewardId));   
                        }
					
                        break;
                    case "Skill":
                        ViewManager.SkillRewardPanelView.Init(dailyBonusClaimResult.DailyBonus.RewardId);
                        ViewManager.SkillRewardPanelView.Show();
                        break;
                    case "Trader":
                        ViewManager.EnableGraphicRaycaster(false);
					
                        ViewManager.EarnTraderOverlayView.Show();
                        // The fourth argument is 0 for a newly earned trader, or the reward amount
                        // cast to int when the trader was already owned.
                        ViewManager.EarnTraderOverlayView.Init(
                            UserService.GetTrader(dailyBonusClaimResult.DailyBonus.RewardId), 
                            0,
                            0,
                            (dailyBonusClaimResult.IsOwned == false ? 0 : (int)dailyBonusClaimResult.RewardAmount), 
                            false);
                        // Refreshes the trader menu's count after a trader claim.
                        ViewManager.TraderMenuPanelView.UpdateTraderCount();
                        break;
                }
            }
            else
            {
                ViewManager.AlertPanelView.Init("Error.", null);
                ViewManager.AlertPanelView.Show();
            }
            // This runs on both success and failure, so the panel stops counting and closes either
            // way; only the two early returns skip it.
            _isCountdown = false;
            Close();
        }
		
        public void OnCloseBtnClick()
        {
            _isCountdown = false;
            Close();
        }
		
        public void Resubscribe()
        {
            UpdateTranslateText();
        }
	

        public override void Show(bool transition = true)
        {
            base.Show(transition);
            // Opening the panel also reopens the banner and calls the SDK's daily-bonus ad hook.
            UnityCallSDK.Instance.ReOpenBanner();
            UnityCallSDK.Instance.Ad_DailyBonus();
        }

        public override void Close(bool transition = true)
        {
            base.Close(transition);
            // The banner is closed after the base close runs.
            UnityCallSDK.Instance.CloseBanner();
        }
    }
}
