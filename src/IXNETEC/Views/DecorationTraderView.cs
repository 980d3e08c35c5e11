/*
 * Drives the decoration trader's character from the string ActionType of its UserDecorationTrader,
 * which runs through Cooldown, ComeTransition, Active and LeaveTransition. The two resting states
 * put the character at the first spot of a path and pose it. The two transition states walk a path
 * and, when the walk ends, ask UserService for the next state.
 */
using System.Linq;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;

namespace IXNETEC.Views
{
    public class DecorationTraderView : CharacterView
    {
        public UserDecorationTrader UserDecorationTrader;

        public void Init(UserDecorationTrader userDecorationTrader)
        {
            UserDecorationTrader = userDecorationTrader;

            // The subscription is added through AddDisposable, so it is tied to this view's
            // disposables rather than held here.
            AddDisposable(UserDecorationTrader.Subscribe(() => UserDecorationTrader.ActionType, OnActionTypeChanged));

            // Applies the state the trader already has when Init runs, so the character is placed
            // without waiting for a change.
            OnActionTypeChanged();
        }

        public void OnActionTypeChanged()
        {
            switch (UserDecorationTrader.ActionType)
            {
                case "Cooldown":
                    // Cooldown waits at the start of the ComeTransition path, turned 180 degrees
                    // and playing the back-facing idle.
                    IsoObject.AssignSpot(CharacterPath[CharacterPathType.ComeTransition].First().IsoSpot);
                    IsoObject.transform.localEulerAngles = new Vector3(0, 180, 0);
                    CharacterAnimator.Play("StandIdleBack");
                    break;
                case "ComeTransition":
                    BeginCharacterPath(CharacterPathType.ComeTransition, () =>
                    {
                        UserService.UpdateDecorationTraderAction("Active");
                    });
                    break;
                case "Active":
                    // Active rests where the LeaveTransition path begins, facing forward at zero
                    // rotation.
                    IsoObject.AssignSpot(CharacterPath[CharacterPathType.LeaveTransition].First().IsoSpot);
                    IsoObject.transform.localEulerAngles = Vector3.zero;
                    CharacterAnimator.Play("StandIdle");
                    break;
                case "LeaveTransition":
                    BeginCharacterPath(CharacterPathType.LeaveTransition, () =>
                    {
                        UserService.UpdateDecorationTraderAction("Cooldown");
                    });
                    break;
            }

            // Runs after every case, and also for a string that matches no case, because the
            // character may have moved.
            UserService.UpdateShouldTopoSort();
        }
    }
}
