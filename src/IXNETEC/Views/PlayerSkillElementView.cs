/*
 * Shows one player skill as a list element with its icon, level, description, upgrade cost and
 * buttons for single, 10-step and 100-step upgrades. Init binds a skill, subscribes through
 * Resubscribe to its Level and Locked properties, and, for the boss-tap skill, to the player name.
 * Every change of Level or Locked funnels into OnLevelChanged, which rebuilds the text, shows or
 * hides the locked block and redraws the step offers and the button look. A single upgrade can
 * report back to the owner through a callback that Init resets. The owner must therefore set that
 * callback after Init.
 */
namespace IXNETEC.Views
{
    using IXNETEC.Business;
    using Melsatra;
    using System;
    using System.Linq.Expressions;
    using UnityEngine;
    using UnityEngine.UI;

    public class PlayerSkillElementView : BaseElementView
    {
        public UnityEngine.UI.Image SkillIcon;
        public UnityEngine.UI.Image PlayerBody;
        public UnityEngine.UI.Image PlayerHead;
        public UnityEngine.UI.Text SkillNameText;
        public UnityEngine.UI.Text SkillLevelText;
        public UnityEngine.UI.Text SkillDescriptionText;
        public UnityEngine.UI.Button UpgradeButton;
        public UnityEngine.UI.Image UpgradeBackground;
        public UnityEngine.UI.Text UpgradeText;
        public UnityEngine.UI.Text UpgradeCostText;
        public UnityEngine.UI.Image UpgradeCostIcon;
        public UnityEngine.GameObject LockedContainer;
        public UnityEngine.UI.Text RequireText;
        public UnityEngine.UI.Text LockedText;
        public UnityEngine.UI.Image StepUpgradeTenBackground;
        public UnityEngine.UI.Text StepUpgradeTenText;
        public UnityEngine.UI.Image StepUpgradeTenIcon;
        public UnityEngine.UI.Image StepUpgradeHundredBackground;
        public UnityEngine.UI.Text StepUpgradeHundredText;
        public UnityEngine.UI.Image StepUpgradeHundredIcon;
        /// <summary>
        /// Label chosen by UpdateButtonBackground, stored before it is wrapped in the grey colour
        /// tag.
        /// </summary>
        private string _upgradeButtonText;
        /// <summary>
        /// Owner's callback, invoked after a successful single upgrade only.
        /// </summary>
        private Action<PlayerSkillElementView> _upgradeButtonCB;

        public IXNETEC.Business.UserSkill UserSkill { get; set; }

        public void Init(IXNETEC.Business.UserSkill userSkill)
        {
            this.UpdateScrollRect();
            this.UserSkill = userSkill;
            this.SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(userSkill.Skill.Icon);
            // Only the boss-tap skill shows the player's character beside its icon.
            if (userSkill.SkillId == PlayerSkillId.BossTap)
            {
                this.PlayerHead.gameObject.SetActive(true);
                this.PlayerBody.gameObject.SetActive(true);
                // Sprite names are built from the character id, so character 2 uses
                // "player_2_head_front_3" and "player_2_stand_body_front_3".
                this.PlayerHead.sprite = ViewManager.MapAtlas.GetSprite("player_" + UserService.UserPlayer.PlayerCharacterId.ToString() + "_head_front_3");
                this.PlayerBody.sprite = ViewManager.MapAtlas.GetSprite("player_" + UserService.UserPlayer.PlayerCharacterId.ToString() + "_stand_body_front_3");
                CommonUIFunction.AdjustTraderHeadImage(this.PlayerHead, -8f);
                CommonUIFunction.AdjustTraderBodyImage(this.PlayerBody, -8f);
            }
            else
            {
                this.PlayerHead.gameObject.SetActive(false);
                this.PlayerBody.gameObject.SetActive(false);
            }
            // Clears any callback set for a skill this element showed earlier. SetUpgradeCallBack
            // must come after Init.
            this._upgradeButtonCB = null;
            this.Resubscribe();
            this.UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            if (this.UserSkill != null)
            {
                this.UpdateSkillName();
                this.OnLevelChanged();
            }
        }

        private void UpdateSkillName()
        {
            if ((this.UserSkill != null) && (UserService.UserData != null))
            {
                if (this.UserSkill.SkillId == PlayerSkillId.BossTap)
                {
                    // The boss-tap skill is named after the player: the translated CEO text, a
                    // space, then the player name.
                    this.SkillNameText.text = UserService.GetTranslatedNewMessage("UI_PlayerSkill_CEOText") + " " + UserService.UserData.PlayerName;
                }
                else
                {
                    this.SkillNameText.text = UserService.GetTranslatedNewMessage(this.UserSkill.Skill.Name);
                }
            }
        }

        /// <summary>
        /// Subscriptions go to the base through AddDisposable. The player-name subscription exists
        /// only for the boss-tap skill, so its name follows renames.
        /// </summary>
        public void Resubscribe()
        {
            base.AddDisposable(PropertyWeakSubscription.Subscribe<IXNETEC.Business.UserSkill, int>(this.UserSkill, () => this.UserSkill.Level, new Action(this.OnLevelChanged)));
            base.AddDisposable(PropertyWeakSubscription.Subscribe<IXNETEC.Business.UserSkill, bool>(this.UserSkill, () => this.UserSkill.Locked, new Action(this.OnLockedChanged)));
            if (this.UserSkill.SkillId == PlayerSkillId.BossTap)
            {
                base.AddDisposable(PropertyWeakSubscription.Subscribe<UserData, string>(UserService.UserData, () => UserService.UserData.PlayerName, new Action(this.UpdateSkillName)));
            }
            this.OnLevelChanged();
            this.OnUserLearningChanged();
        }

        /// <summary>
        /// Rebuilds the whole element from the skill's current state. Both the Level and the Locked
        /// subscriptions end up here.
        /// </summary>
        public void OnLevelChanged()
        {
            // Locked skills dim the icon to half grey.
            this.SkillIcon.color = this.UserSkill.Locked ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
            this.SkillLevelText.text = (this.UserSkill.Level <= 0) ? string.Empty : ("<color=white>" + UserService.GetTranslatedNewMessage("UI_Common_LV") + "</color> " + this.UserSkill.Level.ToString());
            string description = UserService.GetTranslatedNewMessage(this.UserSkill.Skill.Description);
            // Placeholders take values from the current upgrade. At a level with no current
            // upgrade, they use the next upgrade instead, which previews what the first level
            // gives.
            description = (this.UserSkill.CurrentSkillUpgrade == null) ? description.Replace("[AMOUNT]", this.UserSkill.NextSkillUpgrade.Amount.ToString()) : description.Replace("[AMOUNT]", this.UserSkill.CurrentSkillUpgrade.Amount.ToString());
            description = (this.UserSkill.CurrentSkillUpgrade == null) ? description.Replace("[DURATION]", this.UserSkill.NextSkillUpgrade.Duration.ToString()) : description.Replace("[DURATION]", this.UserSkill.CurrentSkillUpgrade.Duration.ToString());
            // [LOCATION] is replaced only when world map 0 exists; otherwise the token stays in
            // the text.
            WorldMap worldMap = UserService.GetWorldMap(0);
            if (worldMap != null)
            {
                description = description.Replace("[LOCATION]", UserService.GetTranslatedNewMessage(worldMap.LocationName));
            }
            this.SkillDescriptionText.text = description;
            // The locked block and the upgrade button never show together. The block appears when
            // the skill is locked or has no further upgrade.
            this.LockedContainer.SetActive((this.UserSkill.NextSkillUpgrade == null) || this.UserSkill.Locked);
            this.UpgradeButton.gameObject.SetActive((this.UserSkill.NextSkillUpgrade != null) && !this.UserSkill.Locked);
            if (this.UserSkill.Locked)
            {
                this.LockedText.text = UserService.GetTranslatedNewMessage("UI_Btn_Locked");
                this.RequireText.text = UserService.GetTranslatedNewMessage("UI_Skill_NeedCeoLevel") + " " + this.UserSkill.Skill.RequireSkillLevel.ToString();
            }
            else
            {
                if (this.UserSkill.NextSkillUpgrade == null)
                {
                    // At max level the requirement line becomes the max-level message and the
                    // locked label is emptied.
                    this.RequireText.text = UserService.GetTranslatedNewMessage("UI_Skill_ReachMax");
                    this.RequireText.fontSize = 10;
                    this.LockedText.text = string.Empty;
                }
                // Cost text and currency icon follow the next upgrade. Both are cleared when there
                // is none.
                this.UpgradeCostText.text = (this.UserSkill.NextSkillUpgrade == null) ? string.Empty : Converters.ShortenNumberText(this.UserSkill.NextSkillUpgrade.CurrencyCost);
                this.UpgradeCostText.gameObject.SetActive(this.UserSkill.NextSkillUpgrade != null);
                this.UpgradeCostIcon.sprite = (this.UserSkill.NextSkillUpgrade == null) ? null : ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(this.UserSkill.NextSkillUpgrade.CurrencyType));
            }
            this.UpgradeButton.enabled = (this.UserSkill.NextSkillUpgrade != null) && !this.UserSkill.Locked;
            // Offers for 10 and 100 steps are worked out again on every level change, since their
            // prices come from the skill's StepUpgradeCost.
            this.UpdateStepUpgrade(10, this.StepUpgradeTenBackground, this.StepUpgradeTenText, this.StepUpgradeTenIcon);
            this.UpdateStepUpgrade(100, this.StepUpgradeHundredBackground, this.StepUpgradeHundredText, this.StepUpgradeHundredIcon);
            this.UpdateButtonBackground();
        }

        /// <summary>
        /// A step upgrade is shown with its price while the unlocked skill has that many levels left.
        /// </summary>
        private void UpdateStepUpgrade(int step, Image background, Text text, Image icon)
        {
            long cost = 0;
            // An offer exists only for an unlocked skill whose StepUpgradeCost has an entry for
            // exactly this step. The background, text and icon are then shown or hidden together.
            bool offered = !this.UserSkill.Locked && this.UserSkill.StepUpgradeCost.TryGetValue(step, out cost);
            background.gameObject.SetActive(offered);
            text.gameObject.SetActive(offered);
            icon.gameObject.SetActive(offered);
            if (offered)
            {
                text.text = Converters.ShortenNumberText(cost);
                // The currency is taken from the next upgrade, so a step cost entry is expected
                // only while NextSkillUpgrade is set.
                icon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(this.UserSkill.NextSkillUpgrade.CurrencyType));
            }
        }

        public void OnLockedChanged()
        {
            this.OnLevelChanged();
        }

        public void OnUserLearningChanged()
        {
            this.UpdateButtonBackground();
        }

        /// <summary>
        /// Sets only the upgrade button's look. Whether it can be pressed is decided in
        /// OnLevelChanged.
        /// </summary>
        private void UpdateButtonBackground()
        {
            // A level-0 skill shown in the menu is labelled "Unlock"; every other case says "Level
            // up".
            this._upgradeButtonText = (this.UserSkill.Level == 0) && (this.UserSkill.Skill.DisplayLocation == "Menu") ? UserService.GetTranslatedNewMessage("UI_Common_Unlock") : UserService.GetTranslatedNewMessage("UI_Btn_LevelUp");
            bool looksEnabled = !this.UserSkill.Locked && ((this.UserSkill.NextSkillUpgrade != null) && UserService.CanSpendCurrency(this.UserSkill.NextSkillUpgrade.CurrencyType, this.UserSkill.NextSkillUpgrade.CurrencyCost));
            // HoldingCoin at level 0 always looks active. Even so, UpgradeNormal still refuses the
            // upgrade if it cannot be paid.
            if ((this.UserSkill.SkillId == PlayerSkillId.HoldingCoin) && (this.UserSkill.Level == 0))
            {
                looksEnabled = true;
            }
            this.UpgradeText.text = !looksEnabled ? ("<color=#666666>" + this._upgradeButtonText + "</color>") : this._upgradeButtonText;
            this.UpgradeBackground.sprite = !looksEnabled ? ViewManager.UIAtlas.GetSprite("button_menu_grey") : ViewManager.UIAtlas.GetSprite("button_menu_blue");
        }

        private void UpgradeNormal()
        {
            // The button is enabled only for an unlocked skill with a next upgrade, so this checks
            // just the price.
            if (UserService.CanSpendCurrency(this.UserSkill.NextSkillUpgrade.CurrencyType, this.UserSkill.NextSkillUpgrade.CurrencyCost))
            {
                SoundManager.PlayButtonBuy();
                UserService.UpgradeUserSkill(this.UserSkill, 1);
                // On world map 1 an upgrade also advances the skill tutorial and refreshes the
                // skill menu's scrolling.
                if (UserService.GetCurrentWorldMapId() == 1)
                {
                    UserService.CheckFinishTutorial("PlayerSkillUpgrade");
                    ViewManager.PlayerSkillMenuPanelView.UpdateEnableScrollRect();
                    this.TapjoyManager.TrackTutorialEventOnce("tutorial_step_015_taplevelup", 1);
                }
                if (this._upgradeButtonCB != null)
                {
                    this._upgradeButtonCB(this);
                }
            }
        }

        public void OnUpgradeButtonClick()
        {
            this.UpgradeNormal();
        }

        public void SetUpgradeCallBack(Action<PlayerSkillElementView> upgradeButtonCB)
        {
            this._upgradeButtonCB = upgradeButtonCB;
        }

        /// <summary>
        /// The step upgrades pay the summed price of their levels here, since the service charges
        /// only a single step; there is no sound or callback.
        /// </summary>
        public void OnStepUpgradeTenButtonClick()
        {
            this.UpgradeStep(10);
        }

        public void OnStepUpgradeHundredButtonClick()
        {
            this.UpgradeStep(100);
        }

        /// <summary>
        /// Needs an unlocked skill, a price listed for this step count and enough of the next
        /// upgrade's currency. For step 10 priced 5000, it spends 5000 and asks for 10 levels at
        /// once. Any Level change that results reaches OnLevelChanged through the subscription from
        /// Resubscribe.
        /// </summary>
        private void UpgradeStep(int step)
        {
            long cost;
            if (!this.UserSkill.Locked && this.UserSkill.StepUpgradeCost.TryGetValue(step, out cost) && UserService.CanSpendCurrency(this.UserSkill.NextSkillUpgrade.CurrencyType, cost))
            {
                UserService.SpendCurrency(this.UserSkill.NextSkillUpgrade.CurrencyType, cost);
                UserService.UpgradeUserSkill(this.UserSkill, step);
            }
        }
    }
}
