/*
 * Shows one achievement row in the achievement list and lets the player collect its reward. Init
 * caches the enclosing scroll rect, stores the achievement, and subscribes to its Rating and
 * Amount. Both change handlers end in UpdateDisplay, which picks one of three states: reward
 * button, progress bar, or max reached. The owning panel clears these subscriptions on close and
 * calls Resubscribe when it reopens. OnRewardButtonClick plays a gem effect that credits the
 * currency, collects the reward, and reports progress to the SDK.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using IXNETEC.Business;
using Melsatra;
using IXNETEC.Managers;

namespace IXNETEC.Views
{
	public class AchievementElementView : BaseElementView
	{
	    public UserAchievement UserAchievement { get; set; }

	    public Image AchievementIcon;
	    public Image BackgroundIcon;
        public Text AchievementTitleText;

        public List<GameObject> RatingList;

        public GameObject RewardContainer;
        public Text RewardAmountText;
        public Button RewardButton;

        public GameObject ReachMax;

        public GameObject AmountBar;
        public Image AmountProgress;
	    public Text AmountText;

	    /// <summary>
	    /// Order matters: UpdateScrollRect must run before the visibility coroutine can toggle the
	    /// row, and UserAchievement must be set before Resubscribe, whose handlers read it.
	    /// </summary>
	    public void Init(UserAchievement userAchievement)
	    {
            UpdateScrollRect();
	        UserAchievement = userAchievement;
            Resubscribe();
            UpdateTranslateText();
	    }

	    /// <summary>
	    /// Each returned subscription goes into the disposable list, so ClearDisposables or Dispose
	    /// ends it. Both handlers run at once so the row matches the current data without waiting
	    /// for a change.
	    /// </summary>
	    public void Resubscribe()
	    {
	        AddDisposable(PropertyWeakSubscription.Subscribe(UserAchievement, () => UserAchievement.Rating, OnRatingChanged));
	        AddDisposable(PropertyWeakSubscription.Subscribe(UserAchievement, () => UserAchievement.Amount, OnAmountChanged));

	        OnRatingChanged();
	        OnAmountChanged();
	    }

	    public void OnRatingChanged()
	    {
            AchievementIcon.sprite = ViewManager.IconAtlas.GetSprite(UserAchievement.Achievement.Icon);
            AchievementTitleText.text = UserService.GetTranslatedNewMessage(UserAchievement.Achievement.AchievementTitleId);

	        // Star i is shown only while i < Rating. For example, Rating 2 with three stars turns
	        // on stars 0 and 1.
	        for (int i = 0; i < RatingList.Count; i++)
	        {
                RatingList[i].SetActive(i < UserAchievement.Rating);
	        }

	        UpdateDisplay();

            RewardAmountText.text = UserAchievement.Achievement.RewardAmount.ToString();
        }

        public void OnAmountChanged()
	    {
	        UpdateDisplay();
	    }

	    public void OnUserGemChanged()
	    {
            UpdateDisplay();
	    }

	    void UpdateDisplay()
	    {
            AmountText.text = Converters.ShortenNumberText(UserAchievement.Amount) + "/" + Converters.ShortenNumberText(UserAchievement.Achievement.Amount);
            // The fill is the fraction of the target reached. For example, 50 of 200 gives 0.25.
            AmountProgress.fillAmount = (float) UserAchievement.Amount/(float) UserAchievement.Achievement.Amount;

	        var completed = UserService.CanCollectUserAchievementReward(UserAchievement);
	        var maxedOut = UserAchievement.Rating == UserAchievement.Achievement.Rating;

	        // The states are exclusive. The reward button shows only when the reward is
	        // collectable and not maxed, and the bar only when it is neither. Each activeSelf
	        // check skips SetActive when nothing changes.
	        if (RewardButton.gameObject.activeSelf != (completed && !maxedOut))
	        {
                RewardButton.gameObject.SetActive(completed && !maxedOut);
            }

	        if (AmountBar.gameObject.activeSelf != (!completed && !maxedOut))
	        {
                AmountBar.gameObject.SetActive(!completed && !maxedOut);
            }

	        // RewardContainer is toggled only when ReachMax changes state, so it follows !maxedOut
	        // only through those transitions.
	        if (ReachMax.gameObject.activeSelf != maxedOut)
	        {
                ReachMax.gameObject.SetActive(maxedOut);
                RewardContainer.gameObject.SetActive(!maxedOut);
            }

	        BackgroundIcon.sprite = ViewManager.UIAtlas.GetSprite(UserAchievement.Achievement.BackgroundIcon);
        }
	    
	    public void OnRewardButtonClick()
	    {
	        // Eligibility is checked again here, so a click that arrives after the state changed
	        // does nothing.
	        if (UserService.CanCollectUserAchievementReward(UserAchievement))
	        {
                // The amount is read before CollectUserAchievementReward runs. The effect and the
                // credit therefore use this value whatever that call changes.
                var rewardAmount = UserAchievement.Achievement.RewardAmount;

                EffectManager.UIPopGemEffect(RewardButton.transform.position, rewardAmount, () =>
                {
	                 // add UserData
	                UserService.EarnCurrency(UserAchievement.Achievement.RewardType, rewardAmount);
	                // add to stats
                    UserService.UpdateStatsAction("AchievementGems", rewardAmount);
                });

                // assign new reward
                UserService.CollectUserAchievementReward(UserAchievement);

                // SDK
                string s = UserService.GetTranslatedNewMessage(UserAchievement.Achievement.AchievementTitleId);
                // The key is built from the translated title, so the same achievement in another
                // language gets a separate key.
                string progressGetTitle = "achievement:" + s;
                // GetInt returns 0 for a missing key, so the AchievementsNumber event is sent once
                // per title per device. The Times event below is sent on every collect.
                if(PlayerPrefs.GetInt(progressGetTitle) ==0)
                {
                    PlayerPrefs.SetInt(progressGetTitle, 1);
                    UnityCallSDK.U3dCallSDKGameProgress("Game_GetAchievementsNumber", s);
                }

                UnityCallSDK.U3dCallSDKGameProgress("Game_GetAchievementsTimes", s);
            }
        }
	}
}
