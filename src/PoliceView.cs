/*
 * Animates a police character as a state machine keyed on UserPolice.ActionType strings. Init
 * stores the police record and trigger spot, weakly subscribes OnActionTypeChanged to ActionType
 * changes, and runs it once. Resting states snap the character to the start of a path. Transition
 * states walk it with MovePath and, on arrival, request the next action through UserService.
 * MovePath is a coroutine that steps along path nodes on fixed updates, teleporting or
 * interpolating, and can reject a pending recommended investment when the trigger spot is reached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using IXNETEC.Views;
using IXNETEC.Business;
using System.Linq.Expressions;

using UnityEngine;

public class PoliceView : CharacterView
{
	public void Init(UserPolice userPolice, IsoSpot triggerSpot)
	{
		UserPolice = userPolice;
		TriggerSpot = triggerSpot;
		CharacterAnimator.AssignCharacter(userPolice.UserPoliceId, string.Empty);
		
		AddDisposable(PropertyWeakSubscription
			.Subscribe(UserPolice, () => UserPolice.ActionType, OnActionTypeChanged));
		
		// Applies the current state immediately rather than waiting for the next change.
		OnActionTypeChanged();
	}
	
	public void OnActionTypeChanged()
	{
		// Cooldown, Standby, Active and both bribe results stand still, facing 180 degrees, at the
		// first spot of the path that leaves them.
		switch (UserPolice.ActionType)
		{
		case "Cooldown":
			IsoObject.AssignSpot(CharacterPath[CharacterPathType.StandbyComeTransition].First().IsoSpot);
			IsoObject.transform.localEulerAngles = new Vector3(0, 180, 0);
			CharacterAnimator.Play("StandIdleBack", true);
			break;
			
		case "StandbyComeTransition":
			BeginCharacterPath(CharacterPathType.StandbyComeTransition, delegate()
			{
				UserService.UpdatePoliceAction("Standby");
			});
			break;
			
		case "Standby":
			IsoObject.AssignSpot(CharacterPath[CharacterPathType.StandbyLeaveTransition].First().IsoSpot);
			IsoObject.transform.localEulerAngles = new Vector3(0, 180, 0);
			CharacterAnimator.Play("StandIdleBack", true);
			break;
			
		case "StandbyLeaveTransition":
			BeginCharacterPath(CharacterPathType.StandbyLeaveTransition, delegate()
			{
				UserService.UpdatePoliceAction("Cooldown");
			});
			break;
			
		case "ComeTransition":
			BeginCharacterPath(CharacterPathType.ComeTransition, delegate()
			{
				UserService.UpdatePoliceAction("Active");
			});
			break;
			
		case "BribeFail":
		case "Active":
		case "BribeSuccess":
			IsoObject.AssignSpot(CharacterPath[CharacterPathType.LeaveTransition].First().IsoSpot);
			IsoObject.transform.localEulerAngles = new Vector3(0, 180, 0);
			CharacterAnimator.Play("StandIdleBack", true);
			break;
			
		case "LeaveTransition":
			// A TraderId above zero means the police leave with a trader: they pause at that
			// path's start, and LeaveWithTrader runs 2 seconds later via Invoke, which looks the
			// method up by name.
			if (UserPolice.TraderId <= 0)
			{
				BeginCharacterPath(CharacterPathType.LeaveTransition, delegate()
				{
					UserService.UpdatePoliceAction("Cooldown");
				});
			}
			else
			{
				IsoObject.AssignSpot(CharacterPath[CharacterPathType.LeaveWithTraderTransition].First().IsoSpot);
				AssignFacing(CharacterPath[CharacterPathType.LeaveWithTraderTransition].First().Facing);
				CharacterAnimator.Play("StandIdle", true);
				Invoke("LeaveWithTrader", 2);
			}
			break;
		}
		
		// Runs for every ActionType, including strings that no case matches.
		UserService.UpdateShouldTopoSort();
	}
	
	public void LeaveWithTrader()
	{
		BeginCharacterPath(CharacterPathType.LeaveWithTraderTransition, delegate()
		{
			UserService.UpdatePoliceAction("Cooldown");
		});
	}
	
	public override IEnumerator MovePath(List<CharacterPathObject> pathList, Callback callback = null)
	{
		// pathList needs at least one node, since pathList[0] is read before the loop.
		var next = 0;
		var prevPosition = IsoObject.Position;
		var node = pathList[next];
		while (next < pathList.Count)
		{
			if (node.Teleport)
			{
				IsoObject.Position = node.IsoSpot.Position;
				AssignAnimation(node);
				
				next++;
				
				if (next < pathList.Count)
				{
					prevPosition = node.IsoSpot.Position;
					node = pathList[next];
					yield return new WaitForFixedUpdate();
				}
				else
				{
					if (callback != null)
					{
						callback.Invoke();
					}
					
					break;
				}
			}
			else
			{
				var distance = (node.IsoSpot.Position - prevPosition).magnitude;
				// Example: if MovementSpeed times SPEED_MULTIPLIER is 2, distance is 4 and
				// fixedDeltaTime is 0.02, then step is 0.01, giving about 100 ticks; Vector3.Lerp
				// clamps t above 1 to the target.
				var step = MovementSpeed * SPEED_MULTIPLIER / distance * Time.fixedDeltaTime;
				var lerp = 0.0f;
				while (lerp <= 1)
				{
					lerp += step;
					
					IsoObject.Position = Vector3.Lerp(prevPosition, node.IsoSpot.Position, lerp);
					
					yield return new WaitForFixedUpdate();
				}
				
				if (node.IsoSpot.Position == TriggerSpot.Position)
				{
					if (UserService.UserData.BuyRecommendInvestment != null)
					{
						if (UserPolice.ActionType == "ComeTransition")
						{
							UserService.RejectBuyTraderInvestment(
								UserService.UserData.BuyRecommendInvestment);
						}
					}
				}
				
				AssignAnimation(node);
				
				next++;
				
				if (next < pathList.Count)
				{
					prevPosition = node.IsoSpot.Position;
					node = pathList[next];
				}
				else
				{
					if (callback != null)
					{
						callback.Invoke();
					}
					
					break;
				}
			}
		}
	}
	
	
	public UserPolice UserPolice;
	public IsoSpot TriggerSpot;
}
