/*
 * Moves the recommended trader's character in the scene to match the UserRecommendTrader record.
 * Weak property subscriptions re-run the handlers when TraderId or ActionType changes, and Init
 * runs both once so the current state shows right away. The two transition states walk a character
 * path and, on arrival, advance the action to Active or Cooldown, which fires OnActionTypeChanged
 * again.
 */
using System;
using System.Linq;
using Melsatra;
using IXNETEC;
using IXNETEC.Business;
using UnityEngine;

namespace IXNETEC.Views
{
	public class RecommendTraderView : CharacterView
	{
		public UserRecommendTrader UserRecommendTrader;

		public void Init(UserRecommendTrader userRecommendTrader)
		{
			UserRecommendTrader = userRecommendTrader;
			AddDisposable(PropertyWeakSubscription.Subscribe(UserRecommendTrader, () => UserRecommendTrader.TraderId, OnTraderIdChanged));
			AddDisposable(PropertyWeakSubscription.Subscribe(UserRecommendTrader, () => UserRecommendTrader.ActionType, OnActionTypeChanged));
			OnTraderIdChanged();
			OnActionTypeChanged();
		}

		public void OnTraderIdChanged()
		{
			if (UserRecommendTrader.Trader != null)
			{
				CharacterAnimator.AssignCharacter(UserRecommendTrader.Trader.TraderId, UserRecommendTrader.Trader.Body);
				MovementSpeed = UserRecommendTrader.Trader.MovementSpeed;
				UserTrader userTrader = UserService.GetUserTraderByTraderId(UserRecommendTrader.TraderId);
				// Skill id 212 speeds up the animation by its Amount as a percentage, so an Amount
				// of 25 gives a multiplier of 1.25.
				if (userTrader.TraderSkill != null && userTrader.TraderSkill.SkillId == 212)
				{
					CharacterAnimator.FPSMultiplier = 1 + userTrader.TraderSkill.Amount / 100f;
				}
				else
				{
					CharacterAnimator.FPSMultiplier = 1;
				}
			}
		}

		public void OnActionTypeChanged()
		{
			switch (UserRecommendTrader.ActionType)
			{
				case "Cooldown":
					{
						StopAllCoroutines();
						// Cooldown parks the character at the first spot of the come path, facing
						// back.
						IsoObject.AssignSpot(CharacterPath[CharacterPathType.ComeTransition].First().IsoSpot);
						IsoObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
						CharacterAnimator.Play("StandIdleBack");
						break;
					}
				case "ComeTransition":
					{
						BeginCharacterPath(CharacterPathType.ComeTransition, delegate
						{
							UserService.UpdateRecommendTraderAction("Active");
						});
						break;
					}
				case "Active":
					{
						// Active places the character at the start of the leave path, ready for
						// LeaveTransition.
						IsoObject.AssignSpot(CharacterPath[CharacterPathType.LeaveTransition].First().IsoSpot);
						IsoObject.transform.localEulerAngles = Vector3.zero;
						CharacterAnimator.Play("StandIdle");
						break;
					}
				case "LeaveTransition":
					{
						BeginCharacterPath(CharacterPathType.LeaveTransition, delegate
						{
							UserService.UpdateRecommendTraderAction("Cooldown");
						});
						break;
					}
			}

			// Each action change flags the scene for a new depth sort, since the character's spot
			// may have moved.
			UserService.UpdateShouldTopoSort();
		}
	}
}
