/*
 * Draws one day tile of the daily reward calendar and reports taps on it. Init takes the bonus,
 * the last collected day and a claim callback. It picks the background and either the day label or
 * the claim label, then the reward icon by reward type. It then sizes the icon and sets the tick,
 * the not-owned cover and the rotating highlight from where the day sits relative to lastDay. The
 * isClaim and CanClaim flags then override those states for the just-collected day and the next
 * claimable day. Update spins the highlight each frame while it is shown, and a tap hands the
 * bonus back through the callback.
 */
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class DailyBonusElementView : BaseElementView
    {
        public Sprite SpriteRareBg;//特殊的背景 用来表示可能要领取的
        public Sprite SpriteNormalBg;
        public Image ImageBg;
        public Image ImageImageTick;
        public Image ImageItem;
        public Image ImageTraderHead;
        public Image ImageTraderBody;
        public Image ImageNotOwned;
        public Image RotateBg;
        public Text TextDay;
        public Text TextClaim;

        private DailyBonus _dailyBonus;
        private System.Action<DailyBonus> _cb;
        private bool _isCurrent;

        /// <summary>
        /// lastDay is the most recently collected day number. isClaim marks this tile as that
        /// collected day, and CanClaim tells whether the next day may be taken now.
        /// </summary>
        public void Init(DailyBonus dailyBonus, int lastDay, System.Action<DailyBonus> cb,bool isClaim,bool CanClaim)
        {
            _dailyBonus = dailyBonus;
            _cb = cb;

            ImageTraderHead.gameObject.SetActive(false);
            ImageTraderBody.gameObject.SetActive(false);
            ImageItem.gameObject.SetActive(true);
            // This tick state is provisional; it is set again after the icon is chosen, where the
            // day equal to lastDay also gets a tick.
            ImageImageTick.gameObject.SetActive(dailyBonus.Day < lastDay);
            ///已经领完的
            
            if (dailyBonus.Day == lastDay + 1)//可领取
            {
                // The day right after lastDay is the next one to claim. For example, with lastDay
                // 3, day 4 gets the rare background and the claim label instead of its day number.
                ImageBg.sprite = SpriteRareBg;
                
                TextDay.gameObject.SetActive(false);
                TextClaim.gameObject.SetActive(true);
                     TextClaim.text = "可领取";
            }
            
            else
            {
                ImageBg.sprite = SpriteNormalBg;
                // The translated day format receives the day number as its placeholder value.
                TextDay.text = string.Format(UserService.GetTranslatedNewMessage("UI_DailyReward_Day"), dailyBonus.Day);
                TextDay.gameObject.SetActive(true);
                TextClaim.gameObject.SetActive(false);
            }

            // Reward types not matched below keep whatever sprite the item image already had.
            if (dailyBonus.RewardType == "MaxCoin")
                ImageItem.sprite = ViewManager.UIAtlas.GetSprite("icon_coin");
            else if (dailyBonus.RewardType == "Gem")
                ImageItem.sprite = ViewManager.UIAtlas.GetSprite("icon_gem");
            else if (dailyBonus.RewardType == "Learning")
                ImageItem.sprite = ViewManager.UIAtlas.GetSprite("icon_learning");
            else if (dailyBonus.RewardType == "Skill")
                ImageItem.sprite = ViewManager.IconAtlas.GetSprite("skill_" + dailyBonus.RewardId);
            else if (dailyBonus.RewardType == "Trader")
            {
                // Trader rewards show head and body images in place of the single item icon. An
                // unknown trader id leaves all three hidden.
                var trader = UserService.GetTrader(dailyBonus.RewardId);
                if (trader != null)
                {
                    ImageTraderHead.gameObject.SetActive(true);
                    ImageTraderBody.gameObject.SetActive(true);
                    ImageItem.gameObject.SetActive(false);

                    ImageTraderHead.sprite = ViewManager.GetHeadSprite(trader);
                    ImageTraderBody.sprite = ViewManager.GetBodySprite(trader);
                    CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead);
                    CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody);
                }
                else
                    ImageItem.gameObject.SetActive(false);
            }  
            else if (dailyBonus.RewardType == "PlayCustom")
            {
                // Custom items carry separate male and female reward ids, chosen by the player's
                // gender.
                var playerCustom = UserService.GetPlayerCustom(UserService.UserPlayer.IsMale() ? dailyBonus.RewardId : dailyBonus.RewardIdFemale);
                if (playerCustom != null)
                    ImageItem.sprite = ViewManager.MapAtlas.GetSprite(playerCustom.GetDisplaySpriteName());
                else
                    ImageItem.gameObject.SetActive(false);   
            }
            else if (dailyBonus.RewardType == "Token")
            {
                ImageItem.sprite = ViewManager.UIAtlas.GetSprite("icon_token");
            }

            // This runs even when the item image has been hidden, so its rect is still rescaled.
            UpdateImageItemSize();
            // Day versus lastDay sets the defaults: earlier days and the equal day get a tick,
            // later days get the not-owned cover, and only the equal day spins. For example,
            // lastDay 3 gives days 1 to 3 a tick, day 3 the highlight, and day 4 onward the cover.
            RotateBg.gameObject.SetActive(dailyBonus.Day == lastDay);
            ImageNotOwned.gameObject.SetActive(dailyBonus.Day > lastDay);            
            ImageImageTick.gameObject.SetActive(dailyBonus.Day <= lastDay);

            // For the collected day, isClaim keeps the tick and turns the spinning highlight off.
            if (isClaim)
            {
                if (dailyBonus.Day == lastDay)
                {
                    ImageImageTick.gameObject.SetActive(true);
                    RotateBg.gameObject.SetActive(false);
                }
            }
            else{
                // For the next day, the tick and cover are cleared. CanClaim then decides between
                // the spinning highlight with the claim label and the plain day number.
                if (dailyBonus.Day == lastDay + 1) {
                    ImageImageTick.gameObject.SetActive(false);
                    ImageNotOwned.gameObject.SetActive(false);
                    if (CanClaim) {
                        RotateBg.gameObject.SetActive(true);
                        TextClaim.gameObject.SetActive(true);
                        TextDay.gameObject.SetActive(false);
                    } else {
                        RotateBg.gameObject.SetActive(false);
                        TextClaim.gameObject.SetActive(false);
                        TextDay.gameObject.SetActive(true);
                        TextDay.text = string.Format(UserService.GetTranslatedNewMessage("UI_DailyReward_Day"), dailyBonus.Day);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Scales the item image from its native size so that its longer side equals the target: 30
        /// for traders, 20 otherwise. For example, a 40x80 sprite with target 20 gets a scale of
        /// 20/80 = 0.25 and ends at 10x20.
        /// </summary>
        private void UpdateImageItemSize()
        {
            ImageItem.SetNativeSize();
            float targetSize;
            if(_dailyBonus.RewardType == "Trader")
                targetSize = 30f;
            else
                targetSize = 20f;
            
            float scale = (ImageItem.rectTransform.GetWidth() <= ImageItem.rectTransform.GetHeight()) ? targetSize / ImageItem.rectTransform.GetHeight() : targetSize / ImageItem.rectTransform.GetWidth();
            ImageItem.rectTransform.SetWidth(ImageItem.rectTransform.GetWidth() * scale);
            ImageItem.rectTransform.SetHeight(ImageItem.rectTransform.GetHeight() * scale);
        }

        public void OnButtonClicked()
        {
            // Taps do nothing until Init has supplied a callback.
            if (_cb != null)
                _cb(_dailyBonus);
        }

        public void Update()
        {
            // Turns half a degree per frame, so the spin speed follows the frame rate.
            if (RotateBg.IsActive())
                RotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z - 0.5f);
        }
    }
}
