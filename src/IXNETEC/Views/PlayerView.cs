/*
 * Drives the on-screen player character from a UserPlayer model. Init subscribes one handler to
 * each watched model property and hands every subscription to AddDisposable. The handlers rebuild
 * the sprites for worn items, switch between the seated, disabled and returning states, and scale
 * animation speed by tap rate. They also launch coin, learning, gem, token, bubble, skill and buff
 * effects at the character. The path callbacks call UserService.UpdatePlayerAction to move
 * DisableTransition on to Disabled and DisableReturn on to Idle. Init needs PlayerAnimator already
 * assigned, because it reads the head sprite and then calls three handlers directly to set the
 * starting look.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using DG.Tweening;
using Melsatra;
using IXNETEC.Business;
using IXNETEC.Managers;
using IXNETEC.Models;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace IXNETEC.Views
{
    public class PlayerView : CharacterView
    {
        public UserPlayer UserPlayer;

        public SpriteRenderer FailBackground;

        public PlayerAnimator PlayerAnimator;

        /// <summary>
        /// Head sprite local position captured in Init. The Disabled state zeroes the head
        /// position, and DisableReturn puts this value back.
        /// </summary>
        private Vector3 _headOrgPosition;

        /// <summary>
        /// The four animations whose layer sprites UpdatePlayerWear replaces. SitWork and KneeFail
        /// are also played directly by OnActionTypeChanged.
        /// </summary>
        private const string AnimationSitWorkStr = "SitWork";
        private const string AnimationKneeFailStr = "KneeFail";
        private const string AnimationStandWalkBackStr = "StandWalkBack";
        private const string AnimationStandWalkStr = "StandWalk";

        /// <summary>
        /// Handle returned by BuffEffect for skill 107, where zero means no buff effect is tracked.
        /// It is cleared by the effect's own callback or by OnChangeMap.
        /// </summary>
        private int _majorTraderEffectIndex;

        public void Init(UserPlayer userPlayer)
        {
            UserPlayer = userPlayer;

            // A scene object tagged FailBackground with a SpriteRenderer must exist when Init
            // runs; FailBackgroundFade and OnApplicationPause fade this renderer.
            FailBackground = GameObject.FindGameObjectWithTag("FailBackground").GetComponent<SpriteRenderer>();

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer, 
                () => UserPlayer.PlayerCharacterId, 
                OnPlayerCharacterIdChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, string>(UserPlayer,
                () => UserPlayer.ActionType,
                OnActionTypeChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer,
                () => UserPlayer.TapCountPerSecond,
                OnTapCountPerSecondChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer,
                () => UserPlayer.PopEarnCoin,
                OnPopEarnCoinChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer,
                () => UserPlayer.TriggerMassiveCoin,
                OnTriggerMassiveCoinChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer,
                () => UserPlayer.TriggerEarnLearning,
                OnTriggerEarnLearningChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer,
                () => UserPlayer.TriggerPopLearning,
                OnTriggerPopLearningChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer,
                () => UserPlayer.TriggerPopGem,
                OnTriggerPopGemChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer,
                () => UserPlayer.TriggerPopToken,
                OnTriggerPopTokenChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, string>(UserPlayer,
                () => UserPlayer.TriggerBubbleText,
                OnTriggerBubbleTextChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, bool>(UserPlayer,
                () => UserPlayer.WalkUpFlag,
                OnWalkUpFlagChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, bool>(UserPlayer,
                () => UserPlayer.TriggerBuff,
                OnTriggerBuffChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, int>(UserPlayer,
                () => UserPlayer.ActiveSkillId,
                OnActiveSkillIdChanged));

            AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, bool>(UserPlayer,
                () => UserPlayer.TriggerEquip,
                OnEquipChanged));

            // Captured before OnActionTypeChanged runs below, because starting in the Disabled
            // state zeroes the head position and the original would otherwise be lost.
            _headOrgPosition = PlayerAnimator.HeadSprite.transform.localPosition;

            // Applies the current model state at once (worn items, action state including tap-rate
            // settings, and buff) instead of waiting for a property change.
            OnEquipChanged();

            OnActionTypeChanged();

            OnTriggerBuffChanged();
        }

        public void OnEquipChanged()
        {
            UpdatePlayerWear();
        }

        /// <summary>
        /// Turns the iso object and the background sprite together so both keep the same facing,
        /// and records it in the inherited _currentFacing.
        /// </summary>
        public override void AssignFacing(Vector3 facing)
        {
            IsoObject.transform.localEulerAngles = facing;

            if (PlayerAnimator.BgSprite != null)
            {
                PlayerAnimator.BgSprite.transform.localEulerAngles = facing;
            }

            _currentFacing = facing;
        }

        /// <summary>
        /// Applies one step of a character path: it resizes the iso footprint to the step's spot,
        /// sets the facing and plays the named animation.
        /// </summary>
        public override void AssignAnimation(CharacterPathObject characterPathObject)
        {
            IsoObject.Size = characterPathObject.IsoSpot.Size;

            AssignFacing(characterPathObject.Facing);

            PlayerAnimator.Play(characterPathObject.AnimationName);
        }

        /// <summary>
        /// Looks up the custom id worn in each slot (Accessory, Head, Body, Fire) and replaces the
        /// frames of the layers under the "body" part in four animations. StandWalk and
        /// StandWalkBack both request "walk" frames, with the flag set to true and false
        /// respectively. The Fire item fills the "bg" layer with "idle" frames. KneeFail gets its
        /// own "kneefail" frames for accessory, body and head only.
        /// </summary>
        private void UpdatePlayerWear()
        {
            AnimationInfo playerSitAni = PlayerAnimator.GetAnimationInfo(AnimationSitWorkStr);
            AnimationInfo playerFailAni = PlayerAnimator.GetAnimationInfo(AnimationKneeFailStr);
            AnimationInfo playerWalkBackAni = PlayerAnimator.GetAnimationInfo(AnimationStandWalkBackStr);
            AnimationInfo playerWalkAni = PlayerAnimator.GetAnimationInfo(AnimationStandWalkStr);

            AnimationInfo[] playerAniArr = new []{ playerSitAni, playerFailAni, playerWalkBackAni, playerWalkAni };

            int wearAccessoryCustomId = UserService.GetWearedPlayerCustomIdByType("Accessory");
            int wearHeadCustomId = UserService.GetWearedPlayerCustomIdByType("Head");
            int wearBodyCustomId = UserService.GetWearedPlayerCustomIdByType("Body");
            int wearBackgroundCustomId = UserService.GetWearedPlayerCustomIdByType("Fire");

            // Accessory
            playerSitAni.AssignSprite("body", "accessory", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearAccessoryCustomId, "sit", true)));
            playerWalkBackAni.AssignSprite("body", "accessory", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearAccessoryCustomId, "walk", false)));
            playerWalkAni.AssignSprite("body", "accessory", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearAccessoryCustomId, "walk", true)));

            // Background
            foreach (AnimationInfo playerAni in playerAniArr)
            {
                // KneeFail is skipped here, so the worn Fire item never overwrites its bg layer.
                if (playerFailAni != playerAni)
                {
                    playerAni.AssignSprite("body", "bg", GetSpriteArr(
                        UserService.GetPlayerCustomAnimationSpriteName(wearBackgroundCustomId, "idle", true)));
                }
            }

            // Head
            playerSitAni.AssignSprite("body", "head", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearHeadCustomId, "sit", true)));
            playerWalkBackAni.AssignSprite("body", "head", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearHeadCustomId, "walk", false)));
            playerWalkAni.AssignSprite("body", "head", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearHeadCustomId, "walk", true)));

            // Body
            playerSitAni.AssignSprite("body", "body", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearBodyCustomId, "sit", true)));
            playerWalkBackAni.AssignSprite("body", "body", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearBodyCustomId, "walk", false)));
            playerWalkAni.AssignSprite("body", "body", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearBodyCustomId, "walk", true)));

            playerFailAni.AssignSprite("body", "accessory", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearAccessoryCustomId, "kneefail", true)));
            playerFailAni.AssignSprite("body", "body", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearBodyCustomId, "kneefail", true)));
            playerFailAni.AssignSprite("body", "head", GetSpriteArr(
                UserService.GetPlayerCustomAnimationSpriteName(wearHeadCustomId, "kneefail", true)));

            // Pushed once, after every layer has been assigned.
            PlayerAnimator.UpdateSprite();
        }

        /// <summary>
        /// Maps each name to a MapAtlas sprite at the same index, so frame order is kept. A null
        /// name array yields null, and an empty one yields an empty array.
        /// </summary>
        private Sprite[] GetSpriteArr(string[] spriteStrArr)
        {
            if(spriteStrArr == null) return null;

            Sprite[] spriteArr = new Sprite[spriteStrArr.Length];
            for (int i = 0; i < spriteStrArr.Length; i++)
            {
                spriteArr[i] = ViewManager.MapAtlas.GetSprite(spriteStrArr[i]);
            }

            return spriteArr;
        }

        public void OnPlayerCharacterIdChanged()
        {
            UpdatePlayerWear();
        }

        /// <summary>
        /// The tap-rate call first recomputes DisableAnimation, which depends on ActionType, and
        /// then the multiplier is forced to 1. Example: with 20 taps per second the tap handler
        /// sets 16, which this line then replaces with 1 until the tap count changes again.
        /// </summary>
        public void OnActionTypeChanged()
        {
            OnTapCountPerSecondChanged();

            PlayerAnimator.FPSMultiplier = 1;

            switch (UserPlayer.ActionType)
            {
                // Idle snaps the character to PlayerSpot, resets its rotation and plays the
                // sitting-work loop.
                case PlayerActionType.Idle:
                    IsoObject.AssignSpot(ViewManager.CharacterListView.PlayerSpot);
                    IsoObject.transform.localEulerAngles = Vector3.zero;
                    PlayerAnimator.Play(AnimationSitWorkStr);
                    break;

                // Walks the DisableTransition path. When the path finishes, the callback asks
                // UserService to set the Disabled action.
                case PlayerActionType.DisableTransition:
                    BeginCharacterPath(CharacterPathType.DisableTransition, () =>
                    {
                        UserService.UpdatePlayerAction(PlayerActionType.Disabled);
                    });
                    break;

                // Disabled moves the character to the disabled spot and plays the kneeling
                // animation. It shows the background glow, centres the head and lifts every
                // renderer onto ForeOverlay so the character draws above the fail background.
                case PlayerActionType.Disabled:
                    IsoObject.AssignSpot(ViewManager.CharacterListView.PlayerDisabledSpot);
                    IsoObject.transform.localEulerAngles = Vector3.zero;
                    PlayerAnimator.Play(AnimationKneeFailStr);
                    PlayerAnimator.BgSprite.gameObject.SetActive(true);
                    PlayerAnimator.HeadSprite.transform.localPosition = Vector3.zero;

                    // Passing true includes inactive children, so renderers hidden at this moment
                    // are moved too.
                    foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>(true))
                    {
                        spriteRenderer.sortingLayerName = "ForeOverlay";
                    }

                    SoundManager.Play("sfx_player_silent_moment");

                    // Started by name, so the string must match the FailBackgroundFade method
                    // exactly.
                    StartCoroutine("FailBackgroundFade", true);
                    break;

                // DisableReturn undoes each Disabled change: it restores the music, hides the
                // glow, restores the head offset and sorting layer, walks back and sets Idle when
                // the path ends.
                case PlayerActionType.DisableReturn:
                    SoundManager.PlayMusic("background_music");

                    PlayerAnimator.BgSprite.gameObject.SetActive(false);
                    PlayerAnimator.HeadSprite.transform.localPosition = _headOrgPosition;

                    foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>(true))
                    {
                        spriteRenderer.sortingLayerName = "Default";
                    }

                    BeginCharacterPath(CharacterPathType.DisableReturn, () =>
                    {
                        UserService.UpdatePlayerAction(PlayerActionType.Idle);
                    });

                    StartCoroutine("FailBackgroundFade", false);
                    break;
            }
        }

        /// <summary>
        /// Animation is frozen only while sitting idle with zero taps. From 10 taps upward the glow
        /// is shown and the multiplier is 8 for 10–15, 16 for 16–23 and 24 from 24 on. Below 10 the
        /// glow is hidden and the multiplier is 1 for 0–2, 2 for 3–5 and 4 for 6–9; for example, 12
        /// taps gives 8.
        /// </summary>
        public void OnTapCountPerSecondChanged()
        {
            PlayerAnimator.DisableAnimation = (UserPlayer.TapCountPerSecond == 0 && UserPlayer.ActionType == PlayerActionType.Idle);

            if (UserPlayer.TapCountPerSecond >= 10)
            {
                // The activeSelf checks skip SetActive when the state already matches.
                if (PlayerAnimator.BgSprite.gameObject.activeSelf == false)
                {
                    PlayerAnimator.BgSprite.gameObject.SetActive(true);
                }

                PlayerAnimator.FPSMultiplier = UserPlayer.TapCountPerSecond < 24
                    ? (UserPlayer.TapCountPerSecond < 16 ? 8 : 16)
                    : 24;
            }
            else
            {
                if (PlayerAnimator.BgSprite.gameObject.activeSelf == true)
                {
                    PlayerAnimator.BgSprite.gameObject.SetActive(false);
                }

                PlayerAnimator.FPSMultiplier = UserPlayer.TapCountPerSecond < 6
                    ? (UserPlayer.TapCountPerSecond < 3 ? 1 : 2)
                    : 4;
            }
        }

        /// <summary>
        /// The amount is read from UserService.UserPlayer and held in a local variable, so the
        /// callback credits the value seen when the effect started. Coins are only credited once
        /// the effect calls back.
        /// </summary>
        public void OnPopEarnCoinChanged()
        {
            long amount = UserService.UserPlayer.PopEarnCoin;
            EffectManager.PopCoinEffect(GetCharacterPosition(), amount, () =>
            {
                UserService.EarnCoin(amount, true);
            });
        }

        public void OnTriggerMassiveCoinChanged()
        {
            EffectManager.MassiveCoinEffect();
        }

        public void OnTriggerEarnLearningChanged()
        {
            EffectManager.EarnLearningEffect(GetCharacterPosition());
        }

        public void OnTriggerPopLearningChanged()
        {
            // Only positive amounts pop, so a change to zero plays nothing. The gem and token
            // handlers below have no such check and run for any new value.
            if (UserService.UserPlayer.TriggerPopLearning > 0)
            {
                int gainLearningAmount = UserService.UserPlayer.TriggerPopLearning;
                EffectManager.PopLearningEffect(GetCharacterPosition(), gainLearningAmount, () =>
                {
                    UserService.EarnLearning(gainLearningAmount);
                });
            }
        }

        public void OnTriggerPopGemChanged()
        {
            int gainGemAmount = UserService.UserPlayer.TriggerPopGem;
            EffectManager.PopGemEffect(GetCharacterPosition(), gainGemAmount, () =>
            {
                UserService.EarnGem(gainGemAmount);
            });
        }

        public void OnTriggerPopTokenChanged()
        {
            int gainTokenAmount = UserService.UserPlayer.TriggerPopToken;
            EffectManager.PopTokenEffect(GetCharacterPosition(), gainTokenAmount, () => 
            {
                UserService.EarnToken(gainTokenAmount);
            });
        }

        public void OnTriggerBubbleTextChanged()
        {
            EffectManager.BubbleTextEffect(GetCharacterPosition(), UserPlayer.TriggerBubbleText);
        }

        public void OnWalkUpFlagChanged()
        {
            // The wake-up bubble shows only when WalkUpFlag becomes true and TraderNeverSleep is
            // off.
            if (!UserService.TraderNeverSleep && UserPlayer.WalkUpFlag)
            {
                EffectManager.BubbleTextEffect(GetCharacterPosition(), UserService.GetTranslatedNewMessage("UI_Player_WakeUp"));
            }
        }

        /// <summary>
        /// Skill 107's buff is placed at PlayerSpot rather than at the character's current
        /// position, and lasts for the skill's remaining time. Its callback clears the stored index
        /// when the effect ends.
        /// </summary>
        public void OnTriggerBuffChanged()
        {
            if (UserService.IsUserSkillActive(107))
            {
                _majorTraderEffectIndex = EffectManager.BuffEffect(ViewManager.CharacterListView.PlayerSpot.transform.position, UserService.GetUserSkillActionRemainTime(107), () =>
                {
                    _majorTraderEffectIndex = 0;
                });
            }
        }

        /// <summary>
        /// Removes any tracked buff effect, then recreates it if skill 107 is still active, which
        /// re-reads the PlayerSpot position.
        /// </summary>
        public void OnChangeMap()
        {
            if (_majorTraderEffectIndex > 0)
            {
                EffectManager.RemoveBuffEffect(_majorTraderEffectIndex);
                _majorTraderEffectIndex = 0;
            }

            OnTriggerBuffChanged();
        }

        public void OnActiveSkillIdChanged()
        {
            string text = SkillBubbleText.GetSkillBubbleText(UserPlayer.ActiveSkillId);
            EffectManager.SkillBubbleEffect(GetCharacterPosition(), UserPlayer.ActiveSkillId, text);
            EffectManager.SkillEffect(GetCharacterPosition(), UserPlayer.ActiveSkillId);
        }

        /// <summary>
        /// Effects are anchored to the animator's transform, not to IsoObject.
        /// </summary>
        private Vector3 GetCharacterPosition()
        {
            return PlayerAnimator.transform.position;
        }

        /// <summary>
        /// Three 0.02 s tweens with 0.5 s waits between them, about 1 s in total. Fading in steps
        /// alpha through 0.25, 0.5 and 0.75; fading out steps through 0.5, 0.25 and 0.
        /// </summary>
        IEnumerator FailBackgroundFade(bool fadeIn)
        {
            FailBackground.DOFade(fadeIn ? 0.25f : 0.5f, 0.02f);
            yield return new WaitForSeconds(0.5f);

            FailBackground.DOFade(fadeIn ? 0.5f : 0.25f, 0.02f);
            yield return new WaitForSeconds(0.5f);

            FailBackground.DOFade(fadeIn ? 0.75f : 0, 0.02f);
        }

        /// <summary>
        /// On resume, if the player is not Disabled, renderers go back to the Default layer and the
        /// fail background is cleared. A ForeOverlay layer or dimmed background left from a
        /// disabled sequence therefore does not remain after the player is no longer disabled.
        /// </summary>
        void OnApplicationPause(bool pause)
        {
            if (!pause)
            {
                if (UserPlayer.ActionType != PlayerActionType.Disabled)
                {
                    foreach (var spriteRenderer in GetComponentsInChildren<SpriteRenderer>(true))
                    {
                        spriteRenderer.sortingLayerName = "Default";
                    }

                    FailBackground.DOFade(0f, 0.01f);
                }
            }
        }
    }
}
