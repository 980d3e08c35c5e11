/*
 * Fills a reward panel for one skill id with its atlas icon, translated description and buff
 * duration, and closes it with a click sound when the close button is used.
 */
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using IXNETEC.Business;

namespace IXNETEC.Views
{
    public class SkillRewardPanelView : BasePanelView
    {
        public Image SkillIcon;
        public Text SkillText;
        public Text SkillDurationText;

        private const int OneDayInSecond = 86400;

        public void Init(int skillId)
        {
            Debug.Log("Skill: " + skillId);
            SkillIcon.sprite = ViewManager.IconAtlas.GetSprite(string.Format("skill_{0}", skillId));
            // The bonus amount is multiplied by 100 before it fills [AMOUNT], so a value of 0.25
            // shows as 25.
            SkillText.text = UserService.GetTranslatedNewMessage("SkillDescription" + skillId).Replace("[AMOUNT]", (UserService.GetDailyBonusSkillAmount(skillId) * 100f).ToString());
            SkillDurationText.text = string.Format(UserService.GetTranslatedNewMessage("UI_SkillReward_ForHours"), UserService.GetDailyBonusSkillBuffHours(skillId));

            UpdateTranslateText();
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
    }
}
