/*
 * Shows two tap-progress bars, gems and tokens, each as a fill width and a "current/max" label
 * read from UserService.UserData. Init runs once: it resets any reward count of zero, draws both
 * bars and subscribes to the player's tap-gain properties to play skill effects. After that,
 * Update redraws a bar only when its current count differs from the one last drawn. A language
 * change redraws both bars.
 */
using UnityEngine;
using IXNETEC.Business;
using IXNETEC.Views;
using UnityEngine.UI;
using Melsatra;
using System;

public class PlayerTapProgressBar : BaseView
{
	/// <summary>
	/// Fill width runs from 10 at zero taps to 100 at max taps.
	/// </summary>
	const float MIN_WIDTH = 10;
	const float MAX_WIDTH = 100;

	public Image GemBarFillImage;
	public Text GemRewardProcessText;

	public Image TokenBarFillImage;
	public Text TokenRewardProcessText;

	bool _init=false;

	int _currentGemTap;
	int _rewardGemTap;	

	int _currentTokenTap;
	int _rewardTokenTap;
	const string TapKey ="UI_TapProgress_Tap";

	public void Init()
	{
		if(!_init)
		{
			// The reset runs before drawing because max is the divisor in the bar width, and a max
			// of zero would divide by zero.
			if(UserService.UserData.RewardGemTapCount == 0)
				UserService.ResetGemTapCount();
			
			if(UserService.UserData.RewardTokenTapCount == 0)
				UserService.ResetTokenTapCount();	
			
			UpdateGemBarProgress(UserService.UserData.CurrentGemTapCount, UserService.UserData.RewardGemTapCount);
			UpdateTokenBarProgress(UserService.UserData.CurrentTokenTapCount, UserService.UserData.RewardTokenTapCount);

			AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserPlayer, ()=>UserService.UserPlayer.TriggerTapGemProgressGain, OnTapGemSkillActivated));
			AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserPlayer, ()=>UserService.UserPlayer.TriggerTapTokenProgressGain, OnTapTokenSkillActivated));

			_init = true;
		}
	}

	public override void UpdateTranslateFontSize()
	{
		base.UpdateTranslateFontSize();
		
		UpdateGemBarProgress(UserService.UserData.CurrentGemTapCount, UserService.UserData.RewardGemTapCount);
		UpdateTokenBarProgress(UserService.UserData.CurrentTokenTapCount, UserService.UserData.RewardTokenTapCount);
	}

	public void UpdateGemBarProgress (int current, int max)
	{
		// For example, 3 of 12 taps gives 10 + 90 * 0.25 = 32.5. Counts above max are not clamped
		// and widen past 100.
		GemBarFillImage.rectTransform.SetWidth(MIN_WIDTH + (MAX_WIDTH-MIN_WIDTH) * (current/(float)max));
		GemRewardProcessText.text = string.Format("{0}/{1} {2}", current, max, UserService.GetTranslatedNewMessage(TapKey));
		// Only current is cached, so a change to max alone is not picked up by Update.
		_currentGemTap = current;

	}
	public void UpdateTokenBarProgress (int current, int max)
	{
		TokenBarFillImage.rectTransform.SetWidth(MIN_WIDTH + (MAX_WIDTH-MIN_WIDTH) * (current/(float)max));
		TokenRewardProcessText.text =  string.Format("{0}/{1} {2}", current, max, UserService.GetTranslatedNewMessage(TapKey));
		_currentTokenTap = current;
	}

	public void Update()
	{
		if(_init)
		{
			// Comparing with the last drawn count means the width and text are rebuilt only when
			// the count changes.
			if(_currentGemTap != UserService.UserData.CurrentGemTapCount)
				UpdateGemBarProgress(UserService.UserData.CurrentGemTapCount, UserService.UserData.RewardGemTapCount);

			if(_currentTokenTap != UserService.UserData.CurrentTokenTapCount)
				UpdateTokenBarProgress(UserService.UserData.CurrentTokenTapCount, UserService.UserData.RewardTokenTapCount);
		}
	}

	public void OnTapGemSkillActivated()
	{
		// The effect text shows the gain, for example "+5" followed by the translated tap label.
		EffectManager.GemHunterSkillEffect(string.Format("+{0} {1}", UserService.UserPlayer.TriggerTapGemProgressGain, UserService.GetTranslatedNewMessage(TapKey)));
	}

	public void OnTapTokenSkillActivated()
	{
		EffectManager.LookToTheStarsSkillEffect(string.Format("+{0} {1}", UserService.UserPlayer.TriggerTapTokenProgressGain, UserService.GetTranslatedNewMessage(TapKey)));
	}
}
