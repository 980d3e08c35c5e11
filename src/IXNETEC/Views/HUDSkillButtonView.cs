/*
 * Drives one HUD skill button from a UserSkill. Init sets the icons, subscribes to the skill's
 * level, action type and remaining time and to the player's action type, and runs the handlers
 * once for the current values. The handlers show the button only for learned skills, colour the
 * glow and set a progress window during active or cooldown phases, and allow clicks only while the
 * skill is idle. Update fills the glow each frame from that window, and a click activates the
 * skill only while the player is idle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using IXNETEC.Business;
using Melsatra;

namespace IXNETEC.Views
{
    /// <summary>
    /// Represents a HUD skill button.
    /// </summary>
    public class HUDSkillButtonView : BaseView
    {
        /// <summary>
        /// Returns the user skill.
        /// </summary>
        public UserSkill UserSkill { get; set; }

        #region Public Fields

        public Button SkillButton;
        public Image SkillIcon;
        public Image BgSkillIcon;
        public Image SkillGlow;
        public Text ActionRemainTimeText;

        #endregion

        #region Private Fields

        /// <summary>
        /// Game-time bounds of the current active or cooldown phase. They are set in
        /// OnActionTypeChanged and read every frame by Update to fill the glow.
        /// </summary>
        private float _startProgressTime;
        private float _endProgressTime;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the view.
        /// </summary>
        /// <param name="userSkill"></param>
        public void Init(UserSkill userSkill)
        {
            UserSkill = userSkill;

            SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(userSkill.Skill.Icon);
            BgSkillIcon.sprite = ViewManager.IconAtlas.GetSprite(userSkill.Skill.Icon);

            // Resubscribe also runs the handlers, so the view is correct before any property
            // changes.
            Resubscribe();
        }

        /// <summary>
        /// Resubscribes all events.
        /// </summary>
        public void Resubscribe()
        {
            // The last subscription watches the player rather than the skill, because the idle
            // icon depends on whether the player is busy.
            AddDisposable(PropertyWeakSubscription.Subscribe<UserSkill, int>(UserSkill, () => UserSkill.Level, OnLevelChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe<UserSkill, string>(UserSkill, () => UserSkill.ActionType, OnActionTypeChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe<UserSkill, int>(UserSkill, () => UserSkill.ActionRemainTime, OnActionRemainTimeChanged));
			AddDisposable(PropertyWeakSubscription.Subscribe<UserPlayer, string>(UserService.UserPlayer, () => UserService.UserPlayer.ActionType, OnUserPlayerActionTypeChanged));

            // The player-action handler is not called here, since OnActionTypeChanged already does
            // its work.
            OnLevelChanged();
            OnActionTypeChanged();
            OnActionRemainTimeChanged();
        }

        /// <summary>
        /// Called when level has changed.
        /// </summary>
        public void OnLevelChanged()
        {
            // A level of 0 hides the whole button.
            gameObject.SetActive(UserSkill.Level > 0);
        }

        /// <summary>
        /// Called when action type has changed.
        /// </summary>
        public void OnActionTypeChanged()
        {
            if (UserSkill.ActionType == SkillActionType.Active)
            {
                SkillGlow.gameObject.SetActive(true);
                SkillGlow.color = Color.yellow;
                // The phase start is worked out backwards from the remaining time. With game time
                // 100, 4 seconds left and a 10-second duration, the window is 94 to 104, so the
                // glow starts at 60 percent.
                _startProgressTime = GameTime.CurrentGameTime + UserSkill.ActionRemainTime - UserSkill.CurrentSkillUpgrade.Duration;
                _endProgressTime = GameTime.CurrentGameTime + UserSkill.ActionRemainTime;

                SkillIcon.fillAmount = 1f;
            }
            else if (UserSkill.ActionType == SkillActionType.Cooldown)
            {
                SkillGlow.gameObject.SetActive(true);
                SkillGlow.color = Color.white;
                // Cooldown uses the same window, with CooldownTime as the phase length.
                _startProgressTime = GameTime.CurrentGameTime + UserSkill.ActionRemainTime - UserSkill.CurrentSkillUpgrade.CooldownTime;
                _endProgressTime = GameTime.CurrentGameTime + UserSkill.ActionRemainTime;

                SkillIcon.fillAmount = 0f;
            }
            else
            {
                SkillGlow.gameObject.SetActive(false);
                // While the skill is idle, the icon is shown empty when the player is in any
                // non-idle action and full otherwise.
                if (UserService.UserPlayer.ActionType != SkillActionType.Idle)
                {
                    SkillIcon.fillAmount = 0f;
                }
                else
                {
                    SkillIcon.fillAmount = 1f;
                }
            }

            // This skill shows its timer only during cooldown. Other skills show it in any
            // non-idle state.
            if (UserSkill.SkillId == PlayerSkillId.KatchingMomentButton)
            {
                ActionRemainTimeText.gameObject.SetActive(UserSkill.ActionType == SkillActionType.Cooldown);
            }
            else
            {
                ActionRemainTimeText.gameObject.SetActive(UserSkill.ActionType != SkillActionType.Idle);
            }

            // Only an idle skill can be clicked.
            SkillButton.interactable = UserSkill.ActionType == SkillActionType.Idle;
        }

        /// <summary>
        /// Called when action remain time has changed.
        /// </summary>
        public void OnActionRemainTimeChanged()
        {
            ActionRemainTimeText.text = Converters.TimerText(UserSkill.ActionRemainTime);
        }

		/// <summary>
		/// Called when user player action type has changed
		/// </summary>
		public void OnUserPlayerActionTypeChanged()
		{
			// The player's action changes the idle icon fill, so the whole action-type update runs
			// again.
			OnActionTypeChanged();
		}

        /// <summary>
        /// Called when skill button has clicked.
        /// </summary>
        public void OnSkillButtonClick()
        {
            // Clicks are ignored while the player is in any non-idle action, even when this button
            // is interactable.
            if (UserService.UserPlayer.ActionType == SkillActionType.Idle)
            {
                UserService.ActivePlayerSkill(UserSkill);
            }
        }

		/// <summary>
        /// Called by Unity engine and updates.
        /// </summary>
        public void Update()
        {
            // Only active and cooldown phases turn the glow on, so idle frames skip the fill.
            if (SkillGlow.gameObject.activeSelf)
            {
                if (UserSkill.ActionType == SkillActionType.Active)
                {
                    // Elapsed fraction of the window, capped at 1 once the phase runs past its
                    // end.
                    SkillGlow.fillAmount = Math.Min((GameTime.CurrentGameTime - _startProgressTime) / (_endProgressTime - _startProgressTime), 1);
                }
                else if (UserSkill.ActionType == SkillActionType.Cooldown)
                {
                    SkillGlow.fillAmount = Math.Min((GameTime.CurrentGameTime - _startProgressTime) / (_endProgressTime - _startProgressTime), 1);
                }
            }
        }

        #endregion
    }
}
