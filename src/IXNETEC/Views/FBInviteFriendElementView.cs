/*
 * Shows one reward tier in an invite list. Init fills one of three containers, for a trader, a
 * timed skill or a currency, chosen by reward type. UpdateClaimState shows the claim button or the
 * collected mask from the player's current invite count. A click passes the element itself to the
 * owner's callback, which decides what claiming does.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using IXNETEC.Business;

namespace IXNETEC.Views
{
    public class FBInviteFriendElementView : BaseElementView
    {
        public Image ImageBg;

        public GameObject CurrencyContainer;
        public Image ImageRewardCurrency;
        public Text TextRewardCurrency;

        public GameObject TraderContainer;
        public Image ImageTraderHead;
        public Image ImageTraderBody;
        public Text TextRank;

        public GameObject SkillContainer;
        public Image ImageSkillIcon;
        public Text TextSkillTime;

        public GameObject BtnClaim;
        public Image ImageCollectedMask;

        public Text TextCount;

        /// <summary>
        /// Invite record; a State of 2 is treated as claimed everywhere in this class.
        /// </summary>
        UserFacebookInvite _userFacebookInvite;

        Action<FBInviteFriendElementView> _claimCB;

        /// <summary>
        /// Invite count needed for this tier; 0 before Init has been called.
        /// </summary>
        public int InviteAmount
        {
            get
            {
                if (_userFacebookInvite != null)
                {
                    return _userFacebookInvite.InviteAmount;
                }
                return 0;
            }
        }

        public bool Claimed
        {
            get
            {
                return _userFacebookInvite != null && _userFacebookInvite.State == 2;
            }
        }

        public UserFacebookInvite UserFacebookInvite
        {
            get
            {
                return _userFacebookInvite;
            }
        }

        /// <summary>
        /// All containers are hidden first, so a reused element shows only the one for its current
        /// reward type. Trader rewards keep the trader id in RewardAmount. Tiers of up to 10
        /// invites use the first trader frame and higher tiers use the second. Any type other than
        /// Trader or MajorTrade is shown as currency, but only Coin and Gem set an icon and a text
        /// colour.
        /// </summary>
        public void Init(UserFacebookInvite ufi, int currentInvitedCount, Action<FBInviteFriendElementView> claimCB)
        {
            _userFacebookInvite = ufi;
            _claimCB = claimCB;

            CurrencyContainer.SetActive(false);
            TraderContainer.SetActive(false);
            SkillContainer.SetActive(false);

            TextCount.text = _userFacebookInvite.InviteAmount.ToString();

            if (_userFacebookInvite.FacebookInvite.RewardType == RewardType.Trader)
            {
                TraderContainer.SetActive(true);

                var trader = UserService.GetUserTraderByTraderId((int)_userFacebookInvite.FacebookInvite.RewardAmount);
                TextRank.text = trader.Trader.TraderRank.ToString();

                if (ufi.InviteAmount <= 10)
                {
                    ImageBg.sprite = ViewManager.UIAtlas.GetSprite("invite_frame_reward_trader1");
                }
                else
                {
                    ImageBg.sprite = ViewManager.UIAtlas.GetSprite("invite_frame_reward_trader2");
                }

                ImageTraderHead.sprite = ViewManager.GetHeadSprite(trader.Trader);
                ImageTraderBody.sprite = ViewManager.GetBodySprite(trader.Trader);
                CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead, 0);
                CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody, 0);
            }
            else if (_userFacebookInvite.FacebookInvite.RewardType == RewardType.MajorTrade)
            {
                SkillContainer.SetActive(true);

                // MajorTrade rewards always show skill 107's icon, with the reward's Duration as a
                // time text.
                var skill = UserService.GetSkill(107);

                ImageSkillIcon.sprite = ViewManager.IconAtlas.GetSprite(skill.Icon);
                TextSkillTime.text = Converters.UnitTimerText(_userFacebookInvite.FacebookInvite.Duration);
            }
            else
            {
                CurrencyContainer.SetActive(true);

                TextRewardCurrency.text = Converters.ShortenNumberText(_userFacebookInvite.FacebookInvite.RewardAmount);

                if (_userFacebookInvite.FacebookInvite.RewardType == CurrencyType.Coin)
                {
                    ImageRewardCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName());
                    TextRewardCurrency.color = new Color32(0xFF, 0xF1, 0x5A, 0xFF);
                }
                else if (_userFacebookInvite.FacebookInvite.RewardType == CurrencyType.Gem)
                {
                    ImageRewardCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetGemIconName());
                    TextRewardCurrency.color = new Color32(0xFF, 0x7B, 0xA6, 0xFF);
                }
            }
            UpdateClaimState(currentInvitedCount);
            UpdateTranslateText();
        }

        /// <summary>
        /// The claim button shows when the tier isn't claimed and the threshold is reached. For
        /// example, InviteAmount 5 with a count of 5 shows it, and a count of 4 hides it. The coin
        /// icon is set again on every call.
        /// </summary>
        public void UpdateClaimState(int currentInvitedCount)
        {
            BtnClaim.SetActive(_userFacebookInvite.State != 2 && _userFacebookInvite.InviteAmount <= currentInvitedCount);
            ImageCollectedMask.gameObject.SetActive(_userFacebookInvite.State == 2);

            if (_userFacebookInvite.FacebookInvite.RewardType == CurrencyType.Coin)
            {
                ImageRewardCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName());
            }
        }

        /// <summary>
        /// The button sound plays even when no callback was given.
        /// </summary>
        public void BtnClick()
        {
            SoundManager.PlayButtonGeneral();

            if (_claimCB != null)
            {
                _claimCB(this);
            }
        }
    }
}
