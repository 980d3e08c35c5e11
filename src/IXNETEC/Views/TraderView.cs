/*
 * Drives the on-screen character for one trader seat: it binds to a UserTraderSpot and to
 * whichever UserTrader currently occupies it, and turns changes in their observed properties into
 * placement, facing, animations, walks along CharacterPath routes and effects. Init sets the spot
 * and seat, then Resubscribe wires weak property subscriptions. Each change handler reads the
 * current model state rather than a passed value. ActionType is the main switch. Seated states
 * play a seat animation picked by the parity of the spot number, while transition and return
 * states start a path whose completion callback reports arrival to UserService and re-sorts the
 * isometric draw order. A bubble flag set by bubble-text triggers can delay the start of buy and
 * sell walks.
 */
using UnityEngine;
using System;
using Melsatra;
using System.Linq.Expressions;
using System.Linq;
using IXNETEC.Business;
using DG.Tweening;
using IXNETEC.Managers;

namespace IXNETEC.Views
{
    public class TraderView : CharacterView
    {

        /// <summary>
        /// Cached instance behind the IsoSortingManager property; it stays null until the first
        /// read.
        /// </summary>
        IsoSortingManager _IsoSortingManager;

        /// <summary>
        /// Resolved on first access and reused afterwards, so the lookup is not repeated on every
        /// sort.
        /// </summary>
        public IsoSortingManager IsoSortingManager
        {
            get
            {
                if (_IsoSortingManager == null)
                {
                    _IsoSortingManager = SC.Resolve<IsoSortingManager>();
                }
                return _IsoSortingManager;
            }
        }

        /// <summary>
        /// The seat model this view watches; Init sets it, and it is kept while occupants change.
        /// </summary>
        public UserTraderSpot UserTraderSpot;
        /// <summary>
        /// The trader occupying the seat, refreshed from UserTraderSpot on each Resubscribe; null
        /// means the seat is empty, and most handlers then do nothing.
        /// </summary>
        public UserTrader UserTrader;

        /// <summary>
        /// Where the trader sits; its Size is copied to the IsoObject whenever visibility or the
        /// occupant changes.
        /// </summary>
        public IsoSpot SeatSpot;

        public GameObject BuffIcon;
        
        /// <summary>
        /// SeatSpot must be assigned before UpdateSpotPositionAndFace places the object on it, and
        /// subscriptions come last so the first handler calls see the already placed character.
        /// </summary>
        public void Init(UserTraderSpot userTraderSpot, IsoSpot seatSpot)
        {
            UserTraderSpot = userTraderSpot;
            SeatSpot = seatSpot;
            // called when spot is ready
            UpdateSpotPositionAndFace();

            Resubscribe();
        }

        public void UpdateSpotPositionAndFace()
        {
            IsoObject.AssignSpot(SeatSpot);

            // Odd spot numbers face right and even ones face left, e.g. spot 3 faces right and
            // spot 4 faces left; the same parity test picks the Back animation variants in
            // OnActionTypeChanged.
            if (UserTraderSpot.Spot % 2 == 1)
            {
                AssignFacing(FACE_RIGHT);
            }
            else
            {
                AssignFacing(FACE_LEFT);
            }
        }
        
        public void Resubscribe()
        {
            // Dropping earlier subscriptions first keeps handlers from firing twice, and stops a
            // previous occupant's property changes from reaching this view after the seat changes
            // hands.
            ClearDisposables();

            AddDisposable(PropertyWeakSubscription.Subscribe<UserTraderSpot, int>(UserTraderSpot, () => UserTraderSpot.UserTraderId, OnUserTraderIdChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe<UserTraderSpot, bool>(UserTraderSpot, () => UserTraderSpot.Show, OnShowChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe<UserTraderSpot, bool>(UserTraderSpot, () => UserTraderSpot.TriggerBuff, OnTriggerBuffChanged));

            // Subscriptions to the trader are made only when someone occupies the seat; an empty
            // seat keeps only the three spot subscriptions above.
            UserTrader = UserTraderSpot.UserTrader;
            if (UserTrader != null)
            {
                // buff effect
                if (UserTrader.TraderSkill != null && UserTrader.TraderSkill.SkillId == 212)
                {
                    // Skill 212's Amount is read as a percentage speed-up of animation frames,
                    // e.g. Amount 25 gives 1 + 25/100 = 1.25; any other trader is reset to 1 so a
                    // previous occupant's speed does not carry over.
                    CharacterAnimator.FPSMultiplier = 1 + UserTrader.TraderSkill.Amount / 100f;
                }
                else
                {
                    CharacterAnimator.FPSMultiplier = 1;
                }

                MovementSpeed = UserTrader.Trader.MovementSpeed;
                CharacterAnimator.AssignCharacter(UserTrader.TraderId, UserTrader.Trader.Body);

                AddDisposable(PropertyWeakSubscription.Subscribe<UserTrader, string>(UserTrader, () => UserTrader.ActionType, OnActionTypeChanged));
                AddDisposable(PropertyWeakSubscription.Subscribe<UserTrader, int>(UserTrader, () => UserTrader.TriggerEarnCoin, OnTriggerEarnCoinChanged));
                AddDisposable(PropertyWeakSubscription.Subscribe<UserTrader, int>(UserTrader, () => UserTrader.TriggerEarnLearning, OnTriggerEarnLearningChanged));
                AddDisposable(PropertyWeakSubscription.Subscribe<UserTrader, int>(UserTrader, () => UserTrader.TriggerPopLearning, OnTriggerPopLearningChanged));
                AddDisposable(PropertyWeakSubscription.Subscribe<UserTrader, string>(UserTrader, () => UserTrader.TriggerBubbleText, OnTriggerBubbleTextChanged));

                // Runs once directly so buff effects already active for the user appear on a newly
                // seated trader, not only on the next trigger.
                OnTriggerBuffChanged();
            }

            // Called for empty seats too, so an empty or hidden seat deactivates its game object
            // right away.
            OnShowChanged();
        }

        /// <summary>
        /// Resubscribe re-reads UserTrader and replaces every subscription, including this one;
        /// afterwards the seat size and the sorting list are refreshed so the new occupant is
        /// ordered correctly.
        /// </summary>
        public void OnUserTraderIdChanged()
        {
            UserTrader = UserTraderSpot.UserTrader;
            Resubscribe();

            IsoObject.Size = SeatSpot.Size;
            IsoSortingManager.UpdateIsoObjectList();
        }

        public void OnShowChanged()
        {
            // The object is visible only when the seat has an occupant and Show is true; the
            // animator follows Show alone.
            gameObject.SetActive(UserTrader != null && UserTraderSpot.Show);
            CharacterAnimator.enabled = UserTraderSpot.Show;

            if (UserTrader != null)
            {
                // Replays the current action so a trader that becomes visible resumes the right
                // pose; OnActionTypeChanged itself returns early while the animator is disabled.
                OnActionTypeChanged();
            }

            IsoObject.Size = SeatSpot.Size;
            IsoSortingManager.UpdateIsoObjectList();
            // The list is refreshed before the topological sort so the sort sees this object's new
            // active state and size.
            IsoSortingManager.TopoSort();
        }

        public void OnTriggerBuffChanged()
        {
            // Effects start only for a visible, occupied seat, and each uses the remaining time of
            // its user skill as its duration.
            if (UserTraderSpot.Show && UserTrader != null)
            {
                if (UserService.IsUserSkillActive(108))
                {
                    _motivationalSpeechIndex = EffectManager.BuffEffect(SeatSpot.transform.position, UserService.GetUserSkillActionRemainTime(108), delegate () {
                        // Zero marks no active effect, so RemoveBuffEffect skips an effect that
                        // has already ended on its own.
                        _motivationalSpeechIndex = 0; // effect has been removed
                    });
                }
                if (UserService.IsUserSkillActive(110))
                {
                    _inspirationalLeadershipIndex = EffectManager.BuffEffect(110, SeatSpot.transform.position, UserService.GetUserSkillActionRemainTime(110), delegate () {
                        _inspirationalLeadershipIndex = 0; // effect has been removed
                    });
                }
            }
        }

        /// <summary>
        /// Removes whichever of the two buff effects is still running, identified by the stored
        /// nonzero indices, and resets them so a second call does nothing.
        /// </summary>
        public void RemoveBuffEffect()
        {
            if (_motivationalSpeechIndex > 0)
            {
                EffectManager.RemoveBuffEffect(_motivationalSpeechIndex, true);
                _motivationalSpeechIndex = 0;
            }
            if (_inspirationalLeadershipIndex > 0)
            {
                EffectManager.RemoveBuffEffect(_inspirationalLeadershipIndex, true);
                _inspirationalLeadershipIndex = 0;
            }
        }

        public void OnActionTypeChanged()
        {
            // Ignored while the animator is disabled or the seat is empty; OnShowChanged calls
            // this again once the seat is shown.
            if (!CharacterAnimator.enabled || UserTrader == null) return;

            // While a bubble text is on screen, a buy or sell walk is postponed: the flag is
            // cleared and this handler runs again after 2 seconds through Unity's Invoke by method
            // name. On that second run the flag is false, so the walk starts. Other actions are
            // not delayed.
            if (_hasBubble)
            {
                if (UserTrader.ActionType == "BuyTransition" || UserTrader.ActionType == "SellTransition")
                {
                    _hasBubble = false;
                    Invoke("OnActionTypeChanged", 2);
                    return;
                }
            }


            switch (UserTrader.ActionType)
            {
                // Puts the trader back on the seat before playing the working loop, since earlier
                // paths may have left it elsewhere.
                case "Idle":
                    IsoObject.AssignSpot(SeatSpot);
                    if (UserTraderSpot.Spot % 2 == 1)
                    {
                        AssignFacing(FACE_RIGHT);
                        CharacterAnimator.Play("SitWork");
                    }
                    else
                    {
                        AssignFacing(FACE_LEFT);
                        CharacterAnimator.Play("SitWorkBack");
                    }
                    
                    break;
                case "IdleFrenzy":
                    SoundManager.Play("sfx_trader_frenzy");
                    if (UserTraderSpot.Spot % 2 == 1)
                    {
                        CharacterAnimator.Play("SitSpeedUp");
                    }
                    else
                    {
                        CharacterAnimator.Play("SitSpeedUpBack");
                    }
                    break;
                case "IdleStop":
                    if (UserTraderSpot.Spot % 2 == 1)
                    {
                        // Random.value lies between 0 and 1, so a yawn plays with a chance of
                        // about SPEED_MULTIPLIER when that value is within 0 to 1, and always when
                        // it is 1 or more.
                        if (UnityEngine.Random.value <= SPEED_MULTIPLIER)
                        {
                            CharacterAnimator.Play("SitYawn");
                        }
                        else
                        {
                            CharacterAnimator.Play("Sit");
                        }
                    }
                    else
                    {
                        if (UnityEngine.Random.value <= SPEED_MULTIPLIER)
                        {
                            CharacterAnimator.Play("SitYawnBack");
                        }
                        else
                        {
                            CharacterAnimator.Play("SitBack");
                        }
                    }
                    break;
                case "IdleSleep":
                    if (UserTraderSpot.Spot % 2 == 1)
                    {
                        CharacterAnimator.Play("SitSleep");
                    }
                    else
                    {
                        CharacterAnimator.Play("SitSleepBack");
                    }
                    break;
                case "IdleAwake":
                    if (UserTraderSpot.Spot % 2 == 1)
                    {
                        CharacterAnimator.Play("SitYawn");
                    }
                    else
                    {
                        CharacterAnimator.Play("SitYawnBack");
                    }
                    break;
                case "Disabled":
                    SoundManager.Play("sfx_trader_cry");
                    if (UserTraderSpot.Spot % 2 == 1)
                    {
                        IsoObject.AssignSpot(SeatSpot);
                        AssignFacing(FACE_RIGHT);
                        CharacterAnimator.Play("SitFail");
                    }
                    else
                    {
                        IsoObject.AssignSpot(SeatSpot);
                        AssignFacing(FACE_LEFT);
                        CharacterAnimator.Play("SitFailBack");
                    }
                    break;
                case "PoliceActive":
                    if (UserTraderSpot.Spot % 2 == 1)
                    {
                        IsoObject.AssignSpot(SeatSpot);
                        AssignFacing(FACE_RIGHT);
                        CharacterAnimator.Play("SitAfraid");
                    }
                    else
                    {
                        IsoObject.AssignSpot(SeatSpot);
                        AssignFacing(FACE_LEFT);
                        CharacterAnimator.Play("SitAfraidBack");
                    }
                    break;
                case "PoliceSuccess":
                    if (UserTraderSpot.Spot % 2 == 1)
                    {
                        CharacterAnimator.Play("Sit");
                    }
                    else
                    {
                        CharacterAnimator.Play("SitBack");
                    }
                    // show bubble
                    EffectManager.BubbleTextEffect(CharacterAnimator.transform.position, UserService.GetTranslatedNewMessage(UserService.GetBubbleText("TraderPoliceSuccess", "Trader", UserTrader.TraderId).BubbleTextKey), delegate {
                        // Traders whose grade is exactly Normal get the normal police reward and
                        // every other grade gets the premium one; the gem is credited only when
                        // the pop effect finishes.
                        int popGem = UserTrader.Trader.TraderGrade == "Normal" ? UserService.GeneralConfig.PoliceSuccessNormalRewardGem : UserService.GeneralConfig.PoliceSuccessPremiumRewardGem;
                        EffectManager.PopGemEffect(CharacterAnimator.transform.position, popGem, delegate {
                            UserService.EarnGem(popGem);
                        });
                    });
                    break;
                case "BuyTransition":
                    // Sorting happens before the walk starts and again after arrival, so draw
                    // order fits both the seat and the destination.
                    IsoSortingManager.TopoSort();
                    UserService.UpdateShouldTopoSort();
                    BeginCharacterPath(CharacterPathType.BuyRecommend, delegate {
                        UserService.TraderArriveBuy(UserTrader);
                        UserService.UpdateShouldTopoSort();
                    });
                    break;
                case "BuyRecommend":
                    // A trader already in this state is snapped to the last point of the buy
                    // route, with that point's facing and animation, instead of walking there
                    // again.
                    IsoObject.AssignSpot(CharacterPath[CharacterPathType.BuyRecommend].Last().IsoSpot);
                    AssignFacing(CharacterPath[CharacterPathType.BuyRecommend].Last().Facing);
                    CharacterAnimator.Play(CharacterPath[CharacterPathType.BuyRecommend].Last().AnimationName);
                    break;
                case "SellTransition":
                    IsoSortingManager.TopoSort();
                    UserService.UpdateShouldTopoSort();
                    BeginCharacterPath(CharacterPathType.SellRecommend, delegate {
                        UserService.TraderArriveSell(UserTrader);
                        UserService.UpdateShouldTopoSort();
                    });
                    break;
                case "SellRecommend":
                    IsoObject.AssignSpot(CharacterPath[CharacterPathType.SellRecommend].Last().IsoSpot);
                    AssignFacing(CharacterPath[CharacterPathType.SellRecommend].Last().Facing);
                    CharacterAnimator.Play(CharacterPath[CharacterPathType.SellRecommend].Last().AnimationName);
                    break;
                case "BuyReturn":
                case "BuyReturnFail":
                    // Path objects are edited in place and keep their animation names between
                    // trips. Each run therefore sets walk animations to the Fail variants for
                    // BuyReturnFail and restores the plain names otherwise; e.g. after a failed
                    // return, a later BuyReturn turns StandWalkFail back into StandWalk. Other
                    // animation names are left untouched.
                    UserService.UpdateShouldTopoSort();
                    foreach (var pathObject in CharacterPath[CharacterPathType.BuyReturn])
                    {
                        if (UserTrader.ActionType == "BuyReturnFail")
                        {
                            if (pathObject.AnimationName.Equals("StandWalk"))
                            {
                                pathObject.AnimationName = "StandWalkFail";
                            }
                            else if (pathObject.AnimationName.Equals("StandWalkBack"))
                            {
                                pathObject.AnimationName = "StandWalkBackFail";
                            }
                        }
                        else
                        {
                            if (pathObject.AnimationName.Equals("StandWalkFail"))
                            {
                                pathObject.AnimationName = "StandWalk";
                            }
                            else if (pathObject.AnimationName.Equals("StandWalkBackFail"))
                            {
                                pathObject.AnimationName = "StandWalkBack";
                            }
                        }
                    }
                    // Arrival at the seat is reported to UserService before re-sorting, as the
                    // other path callbacks do.
                    BeginCharacterPath(CharacterPathType.BuyReturn, delegate {
                        UserService.TraderArriveSeat(UserTrader);
                        IsoSortingManager.TopoSort();
                        UserService.UpdateShouldTopoSort();
                    });
                    break;
                case "SellReturn":
                case "SellReturnFail":
                    // Same in-place rename as for the buy return, applied to the sell route for
                    // SellReturnFail and SellReturn.
                    UserService.UpdateShouldTopoSort();
                    foreach (var pathObject in CharacterPath[CharacterPathType.SellReturn])
                    {
                        if (UserTrader.ActionType == "SellReturnFail")
                        {
                            if (pathObject.AnimationName.Equals("StandWalk"))
                            {
                                pathObject.AnimationName = "StandWalkFail";
                            }
                            else if (pathObject.AnimationName.Equals("StandWalkBack"))
                            {
                                pathObject.AnimationName = "StandWalkBackFail";
                            }
                        }
                        else
                        {
                            if (pathObject.AnimationName.Equals("StandWalkFail"))
                            {
                                pathObject.AnimationName = "StandWalk";
                            }
                            else if (pathObject.AnimationName.Equals("StandWalkBackFail"))
                            {
                                pathObject.AnimationName = "StandWalkBack";
                            }
                        }
                    }
                    BeginCharacterPath(CharacterPathType.SellReturn, delegate {
                        UserService.TraderArriveSeat(UserTrader);
                        IsoSortingManager.TopoSort();
                        UserService.UpdateShouldTopoSort();
                    });
                    break;
                case "JailTransition":
                    // The trader is first placed, frightened, at the start of the leave route and
                    // walks off only after the police-fail bubble finishes; at the end of that
                    // walk the trader is dismissed through UserService.
                    IsoObject.AssignSpot(CharacterPath[CharacterPathType.LeaveTransition].First().IsoSpot);
                    AssignFacing(CharacterPath[CharacterPathType.LeaveTransition].First().Facing);
                    CharacterAnimator.Play("StandStillAfraid");

                    // show bubble
                    EffectManager.BubbleTextEffect(CharacterAnimator.transform.position, UserService.GetTranslatedNewMessage(UserService.GetBubbleText("TraderPoliceFail", "Trader", UserTrader.TraderId).BubbleTextKey), delegate ()
                    {
                        UserService.UpdateShouldTopoSort();
                        BeginCharacterPath(CharacterPathType.LeaveTransition, delegate
                        {
                            UserService.DismissUserTrader(UserTrader, true, false);
                            IsoSortingManager.TopoSort();
                            UserService.UpdateShouldTopoSort();
                        });
                    });

                    break;
            }
        }
        /// <summary>
        /// Each trigger handler ignores the property's value and just plays its effect at the
        /// character's current position, so any change of the trigger counts as one event.
        /// </summary>
        public void OnTriggerEarnCoinChanged()
        {
            EffectManager.EarnCoinEffect(CharacterAnimator.transform.position);
        }

        public void OnTriggerEarnLearningChanged()
        {
            EffectManager.EarnLearningEffect(CharacterAnimator.transform.position);
        }

        public void OnTriggerPopLearningChanged()
        {
            // The learning amount is read again inside the callback, so the credited amount is the
            // trigger value when the pop effect ends, not when it started.
            EffectManager.PopLearningEffect(CharacterAnimator.transform.position, UserTrader.TriggerPopLearning, delegate ()
            {
                UserService.EarnLearning(UserTrader.TriggerPopLearning);
            });
        }

        public void OnTriggerBubbleTextChanged()
        {
            // The flag stays set until the bubble effect's completion callback, and
            // OnActionTypeChanged checks it to postpone buy and sell walks.
            AssignHasBubble(true);
            EffectManager.BubbleTextEffect(CharacterAnimator.transform.position, UserTrader.TriggerBubbleText, delegate () {
                AssignHasBubble(false);
            });
        }

        /// <summary>
        /// Effect indices returned by EffectManager for the two user-skill buffs; zero means none
        /// is running.
        /// </summary>
        private int _motivationalSpeechIndex;
        private int _inspirationalLeadershipIndex;

        private bool _hasBubble;

        public void AssignHasBubble(bool flag)
        {
            _hasBubble = flag;
        }

        /// <summary>
        /// Moves the end of each recommend route and the start of the matching return route
        /// together to either the pushed or the normal buy and sell spot, so a return always begins
        /// where the recommend walk ended. Pushed spots use StandIdle, and normal spots use
        /// StandIdleBack.
        /// </summary>
        public void AssignPushedSpot(bool flag)
        {
            if (flag)
            {
                CharacterPath[CharacterPathType.BuyRecommend].Last().Update(ViewManager.CharacterListView.PushedBuySpot, "StandIdle", new Vector3(0, 180, 0));
                CharacterPath[CharacterPathType.BuyReturn].First().IsoSpot = ViewManager.CharacterListView.PushedBuySpot;
                CharacterPath[CharacterPathType.SellRecommend].Last().Update(ViewManager.CharacterListView.PushedSellSpot, "StandIdle", new Vector3(0, 0, 0));
                CharacterPath[CharacterPathType.SellReturn].First().IsoSpot = ViewManager.CharacterListView.PushedSellSpot;
            }
            else
            {
                CharacterPath[CharacterPathType.BuyRecommend].Last().Update(ViewManager.CharacterListView.BuySpot, "StandIdleBack", new Vector3(0, 180, 0));
                CharacterPath[CharacterPathType.BuyReturn].First().IsoSpot = ViewManager.CharacterListView.BuySpot;
                CharacterPath[CharacterPathType.SellRecommend].Last().Update(ViewManager.CharacterListView.SellSpot, "StandIdleBack", new Vector3(0, 180, 0));
                CharacterPath[CharacterPathType.SellReturn].First().IsoSpot = ViewManager.CharacterListView.SellSpot;
            }
        }

        public void TriggerPushedSpot(bool flag)
        {
            // Only traders currently standing at a buy or sell point move. For buy, a pushed move
            // also needs RemainTime above 1, e.g. RemainTime 1 leaves the trader in place. No
            // callback is passed, so these walks report no arrival.
            if (UserTrader == null) return;
            if (UserTrader.ActionType == "BuyRecommend")
            {
                if (UserService.GetUserTraderInvestment(UserTrader).RemainTime > 1)
                {
                    if (flag)
                        BeginCharacterPath(CharacterPathType.PushedBuy);
                    else
                        BeginCharacterPath(CharacterPathType.PushedBuyReturn);
                }
            }
            else if (UserTrader.ActionType == "SellRecommend")
            {
                if (flag)
                    BeginCharacterPath(CharacterPathType.PushedSell);
                else
                    BeginCharacterPath(CharacterPathType.PushedSellReturn);
            }
        }
    }
}
