/*
 * Drives a visiting investor character from its investor data. Init subscribes to the investor and
 * its action-type changes, and each change places or moves the character to match the current
 * ActionType. The states cycle through ComeTransition, Active, LeaveTransition and Cooldown. At
 * the end of a walk the view itself advances the state, grants rewards on leave and, in MovePath,
 * pushes traders aside at a trigger spot.
 */
using System;
using Melsatra;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using IXNETEC.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class InvestorView : CharacterView
    {
        public CurrentUserInvestor CurrentUserInvestor;
        public IsoSpot TriggerSpot;

        public void Init(CurrentUserInvestor currentUserInvestor, IsoSpot triggerSpot)
        {
            CurrentUserInvestor = currentUserInvestor;
            TriggerSpot = triggerSpot;

            // Either change re-runs the state handling. Both subscriptions are kept as disposables
            // of this view.
            AddDisposable(PropertyWeakSubscription.Subscribe(CurrentUserInvestor, () => CurrentUserInvestor.UserInvestor, OnInvestorChange));
            AddDisposable(PropertyWeakSubscription.Subscribe(CurrentUserInvestor, () => CurrentUserInvestor.InvestorActionTypeChange, OnActionTypeChanged));

            OnInvestorChange();
        }

        /// <summary>
        /// Stopping all coroutines first cancels any walk in progress before the new investor is
        /// assigned and its state applied.
        /// </summary>
        public void OnInvestorChange()
        {
            CharacterAnimator.StopAllCoroutines();
            StopAllCoroutines();

            if (CurrentUserInvestor.UserInvestor != null)
            {
                CharacterAnimator.AssignCharacter(CurrentUserInvestor.UserInvestor.InvestorId, string.Empty);
            }
            OnActionTypeChanged();
        }

        /// <summary>
        /// Parks the character at the first spot of the arrival path, facing away.
        /// </summary>
        private void ResetStartPosition()
        {
            IsoObject.AssignSpot(CharacterPath[CharacterPathType.ComeTransition].First().IsoSpot);
            IsoObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            CharacterAnimator.Play("StandIdleBack");
        }

        /// <summary>
        /// Without an investor, the character parks at the arrival start. UpdateShouldTopoSort runs
        /// after every handled state change.
        /// </summary>
        public void OnActionTypeChanged()
        {
            var ui = CurrentUserInvestor.UserInvestor;
            if (ui == null)
            {
                ResetStartPosition();
                return;
            }

            switch (ui.ActionType)
            {
                case "Cooldown":
                    ResetStartPosition();
                    break;
                
                // The arrival walk ends by setting the investor to Active, which calls back into
                // this method.
                case "ComeTransition":
                    SoundManager.Play("sfx_investor_arrive");
                    SoundManager.StopMusic();
                
                    BeginCharacterPath(CharacterPathType.ComeTransition, () =>
                    {
                        UserService.UpdateUserInvesterAction(ui, "Active");
                    });
                    break;
                case "Active":
                    SoundManager.PlayMusic("background_music_tap_event");
                    // While Active, the investor waits at the first spot of the leave path, so the
                    // leave walk starts from there.
                    IsoObject.AssignSpot(CharacterPath[CharacterPathType.LeaveTransition].First().IsoSpot);
                    IsoObject.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                    CharacterAnimator.Play("StandIdleBack");
                    break;
                case "LeaveTransition":
                    SoundManager.StopMusic();
                    
                    // Success means the collected amount reached the requirement: 50 of 50
                    // succeeds, 49 of 50 fails.
                    var isSuccess = ui.Amount >= ui.RequireAmount;
                    if (isSuccess)
                    {
                        SoundManager.PlayMusic("background_music");
                    }

                    var bubbleText = !isSuccess
                            ? UserService.GetBubbleText("TapEventFail", "Investor")
                            : UserService.GetBubbleText("TapEventSuccess", "Investor");
                    {
                        var text = UserService.GetTranslatedNewMessage(bubbleText.BubbleTextKey);
                        // Rewards, stats and the leave walk all wait until the bubble effect ends.
                        // Token or gem rewards are credited only when their pop effect completes.
                        EffectManager.BubbleTextEffect(CharacterAnimator.transform.position, text, () =>
                        {
                            UserService.UserInvestorEarnLearning(0);

                            if (isSuccess)
                            {
                                UserService.UpdateStatsAction("InvestorSuccessCount", 1);
                                if (ui.Investor.CurrencyType == "Token")
                                {
                                    EffectManager.PopTokenEffect(CharacterAnimator.transform.position,
                                        UserService.GeneralConfig.TapEventRewardTokenAmount, () =>
                                        {
                                            UserService.EarnToken(UserService.GeneralConfig.TapEventRewardTokenAmount);
                                            UserService.UpdateStatsAction("InvestorTokens",
                                                UserService.GeneralConfig.TapEventRewardTokenAmount);
                                        });
                                }
                                else
                                {
                                    EffectManager.PopGemEffect(CharacterAnimator.transform.position,
                                        UserService.GeneralConfig.TapEventRewardGemAmount, () =>
                                        {
                                            UserService.EarnGem(UserService.GeneralConfig.TapEventRewardGemAmount);
                                            UserService.UpdateStatsAction("InvestorGems",
                                                UserService.GeneralConfig.TapEventRewardGemAmount);
                                        });
                                }
                            }
                            else
                            {
                                UserService.UpdateStatsAction("InvestorFailCount", 1);
                            }

                            // The leave walk ends by setting the investor to Cooldown, which parks
                            // the character back at the arrival start.
                            BeginCharacterPath(CharacterPathType.LeaveTransition, () =>
                            {
                                UserService.UpdateUserInvesterAction(ui, "Cooldown");
                            });
                        });
                    }
                        
                    // Both tutorial steps are tracked, one with value 1 and the other with 0,
                    // depending on the outcome.
                    TapjoyManager.TrackTutorialEventOnce("tutorial_step_019_fail", isSuccess ? 0 : 1);
                    TapjoyManager.TrackTutorialEventOnce("tutorial_step_019_success", isSuccess ? 1 : 0);

                    TapjoyManager.TrackEvent(isSuccess ? "investor_success" : "investor_fail");
                    break;
                    
            }
            
            UserService.UpdateShouldTopoSort();
        }

        /// <summary>
        /// Walks the path node by node. Teleport nodes jump at once and wait one fixed update;
        /// other nodes are lerped from the previous position over fixed updates. After each node
        /// its animation is applied, and the callback runs after the last node.
        /// </summary>
        public override IEnumerator MovePath(List<CharacterPathObject> pathList, Callback callback)
        {
            var index = 0;
            var prevPosition = IsoObject.Position;
            var node = pathList[index];
            while (index < pathList.Count)
            {
                if (node.Teleport)
                {
                    IsoObject.Position = node.IsoSpot.Position;
                    AssignAnimation(node);
                    index++;
                    if (index < pathList.Count)
                    {
                        prevPosition = node.IsoSpot.Position;
                        node = pathList[index];
                        yield return new WaitForFixedUpdate();
                    }
                    else
                    {
                        callback?.Invoke();
                        yield break;
                    }
                }
                else
                {
                    // The step is scaled by the inverse of the distance, so the walk time grows
                    // with distance. For example, speed times multiplier of 2 over a distance of 4
                    // with 0.02s fixed steps gives 0.01 per update, about 100 updates.
                    // Vector3.Lerp clamps t, so the final overshoot past 1 lands exactly on the
                    // node.
                    var step = MovementSpeed * SPEED_MULTIPLIER / (node.IsoSpot.Position - prevPosition).magnitude * Time.fixedDeltaTime;
                    var t = 0f;
                    while (t <= 1f)
                    {
                        t += step;
                        IsoObject.Position = Vector3.Lerp(prevPosition, node.IsoSpot.Position, t);
                        yield return new WaitForFixedUpdate();
                    }

                    var ui = CurrentUserInvestor.UserInvestor;
                    // At the trigger spot, traders are pushed aside when the investor is arriving
                    // and released otherwise. A failed departure also sets the player action to
                    // DisableTransition.
                    if (node.IsoSpot.Position == TriggerSpot.Position)
                    {
                        foreach (var traderView in ViewManager.CharacterListView.TraderViewList)
                        {
                            traderView.AssignPushedSpot(ui != null && ui.ActionType == "ComeTransition");
                            traderView.TriggerPushedSpot(ui != null && ui.ActionType == "ComeTransition");
                        }

                        if (ui != null && ui.ActionType == "LeaveTransition" && ui.Amount < ui.RequireAmount)
                        {
                            UserService.UpdatePlayerAction("DisableTransition");
                        }
                    }

                    AssignAnimation(node);
                    index++;
                    if (index < pathList.Count)
                    {
                        prevPosition = node.IsoSpot.Position;
                        node = pathList[index];
                    }
                    else
                    {
                        callback?.Invoke();
                        yield break;
                    }
                }
            }
        }
    }
}
