/*
 * Shows the Facebook invite-reward ladder. Init builds one element per configured invite slot and
 * fills the two trader previews from the first two trader rewards. It then refreshes the counts
 * and, at most once per 300 seconds, asks the Facebook service to recheck accepted invites. Each
 * element reports a claim back through ClaimCB, which grants that slot's reward and calls
 * UpdateUI, so every element recomputes its state from AcceptedInviteCount. The invite button goes
 * through a login shortcut when the player is not signed in, and closing the panel makes the HUD
 * refresh its invite button.
 */
using System.Collections.Generic;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;

using UnityEngine.Events;

namespace IXNETEC.Views
{
    public class FBInviteFriendPanelView : BasePanelView
    {
        #region Public Properties

        public Image ImageMiddleTraderHead;
        public Image ImageMiddleTraderBody;
        public Image ImageMiddleGlow;
        public Text TextMiddleCount;
        public Image ImageEndTraderHead;
        public Image ImageEndTraderBody;
        public Image ImageEndGlow;
        public Text TextEndCount;
        public Image ImageInviteBar;
        public Text TextInvitedCount;
        public GameObject FBInviteFriendElementPrefab;
        public GameObject GridLayout;

        #endregion

        #region Properties

        /// <summary>
        /// Time of the last remote invite check, compared with the clock in Init. It starts at 0,
        /// so no check runs until the clock passes 300.
        /// </summary>
        float _lastUpdateTime = 0;
        List<FBInviteFriendElementView> _elementList;
        /// <summary>
        /// Created on first access, so it is never null. Init fills it only while it is empty,
        /// which keeps repeated Init calls from adding duplicate elements.
        /// </summary>
        List<FBInviteFriendElementView> ElementList
        {
            get
            {
                if (_elementList == null)
                {
                    _elementList = new List<FBInviteFriendElementView>();
                }
                return _elementList;
            }
        }
        const int MiddleTowerIndex = 10;
        const int EndTowerIndex = 10;

        /// <summary>
        /// Invite slot whose trader reward is shown in the middle or end preview. 0 means not yet
        /// assigned, which works because slots start at 1.
        /// </summary>
        int _middleTraderIndex;
        int _endTraderIndex;

        AppsFlyerService _appsFlyerService;
        AppsFlyerService AppsFlyerService
        {
            get
            {
                if (_appsFlyerService == null)
                {
                    SC.TryResolve<AppsFlyerService>(out _appsFlyerService);
                }
                return _appsFlyerService;
            }
        }

        /// <summary>
        /// Resolved again on every access instead of being stored in a field.
        /// </summary>
        Services.IXNETECFacebookService FacebookService
        {
            get { return SC.Resolve<Services.IXNETECFacebookService>(); }
        }
        #endregion

        #region Public Methods

        public void Init()
        {
            if (ElementList.Count == 0)
            {
                // Slots 1 to 20 are probed. A slot with no invite or no invite definition is
                // skipped, so the grid can hold fewer than 20 elements.
                for (int i = 1; i <= 20; ++i)
                {
                    var userFacebookInvite = UserService.GetUserFacebookInvite(i);
                    if (userFacebookInvite != null && userFacebookInvite.FacebookInvite != null)
                    {
                        var newElement = GameObject.Instantiate(FBInviteFriendElementPrefab);
                        newElement.transform.SetParent(GridLayout.transform, false);
                        var elementView = newElement.GetComponent<FBInviteFriendElementView>();
                        // Each element gets the current accepted count and ClaimCB, so a claim
                        // from any row comes back to this panel.
                        elementView.Init(userFacebookInvite, FacebookService.AcceptedInviteCount, ClaimCB);

                        ElementList.Add(elementView);

                        // Only trader rewards feed the previews: the first fills the middle
                        // preview, the second the end preview, and any later ones are ignored. For
                        // example, trader rewards at slots 5, 10 and 15 show "5" and "10".
                        if (userFacebookInvite.FacebookInvite.RewardType == RewardType.Trader)
                        {
                            // For trader rewards, RewardAmount holds the trader id and is cast to
                            // int for the lookup.
                            var userTrader = UserService.GetUserTraderByTraderId((int)userFacebookInvite.FacebookInvite.RewardAmount);

                            if (_middleTraderIndex == 0)
                            {
                                _middleTraderIndex = i;

                                TextMiddleCount.text = i.ToString();
                                ImageMiddleTraderHead.sprite = ViewManager.GetHeadSprite(userTrader.Trader);
                                ImageMiddleTraderBody.sprite = ViewManager.GetBodySprite(userTrader.Trader);

                                CommonUIFunction.AdjustTraderHeadImage(ImageMiddleTraderHead);
                                CommonUIFunction.AdjustTraderBodyImage(ImageMiddleTraderBody);
                            }
                            else if(_endTraderIndex == 0)
                            {
                                _endTraderIndex = i;

                                TextEndCount.text = i.ToString();
                                ImageEndTraderHead.sprite = ViewManager.GetHeadSprite(userTrader.Trader);
                                ImageEndTraderBody.sprite = ViewManager.GetBodySprite(userTrader.Trader);

                                CommonUIFunction.AdjustTraderHeadImage(ImageEndTraderHead);
                                CommonUIFunction.AdjustTraderBodyImage(ImageEndTraderBody);
                            }
                        }
                    }
                }
            }

            // Refreshes from the cached accepted count first, so the panel is correct at once. The
            // remote check below calls UpdateUI again when it finishes.
            UpdateUI();

            Debug.Log("current time:" + Time.realtimeSinceStartup);
            Debug.Log("last update time:" + _lastUpdateTime);
            // Limits the remote check to one per 300 seconds. The timestamp is set before the
            // call, so a slow or failed check is not repeated inside that window.
            if (Time.time - _lastUpdateTime > 300)
            {
                _lastUpdateTime = Time.realtimeSinceStartup;
                FacebookService.CheckInviteSuccess(UpdateUI);
            }

            // Runs last so the elements created above also get translated text.
            UpdateTranslateText();
        }

        /// <summary>
        /// Called by an element when its claim button is used. The reward is granted only when the
        /// invite's State is not 2, and the panel is refreshed in every case.
        /// </summary>
        private void ClaimCB(FBInviteFriendElementView fev)
        {
            var userInvite = fev.UserFacebookInvite;
            if (userInvite.State != 2)
            {
                UserService.ChangeInviteToClaimState(userInvite);
                if (userInvite.FacebookInvite.RewardType == RewardType.Trader)
                {
                    // GainTraderById's result picks the overlay's gem value: true passes
                    // GeneralConfig.TokenGachaDuplicateGem and false passes 0.
                    var gainTrader = UserService.GainTraderById((int)userInvite.FacebookInvite.RewardAmount);
                    var trader = UserService.GetTrader((int)userInvite.FacebookInvite.RewardAmount);
                    // The ViewManager's graphic raycaster is switched off before the earn overlay
                    // appears.
                    ViewManager.EnableGraphicRaycaster(false);
                    ViewManager.EarnTraderOverlayView.Show();
                    ViewManager.EarnTraderOverlayView.Init(trader, 0, 0, !gainTrader ? 0 : UserService.GeneralConfig.TokenGachaDuplicateGem, false);
                    ViewManager.TraderMenuPanelView.UpdateTraderCount();
                }
                else if (userInvite.FacebookInvite.RewardType == RewardType.MajorTrade)
                {
                    // For a MajorTrade reward, RewardAmount is the buff value and Duration is its
                    // length.
                    UserService.AddUserBuff(BuffType.MajorTrade, (float)userInvite.FacebookInvite.RewardAmount, userInvite.FacebookInvite.Duration);
                }
                else
                {
                    // Gem and coin rewards play their effect, fill the earn panel and credit the
                    // amount, in that order.
                    ViewManager.EarnCurrencyPanelView.Show();
                    if (userInvite.FacebookInvite.RewardType == CurrencyType.Gem)
                    {
                        EffectManager.MassiveGemEffect();
                        ViewManager.EarnCurrencyPanelView.Init(CurrencyType.Gem, userInvite.FacebookInvite.RewardAmount, EarnType.Others);
                        UserService.EarnCurrency(CurrencyType.Gem, userInvite.FacebookInvite.RewardAmount);
                    }
                    else if (userInvite.FacebookInvite.RewardType == CurrencyType.Coin)
                    {
                        EffectManager.MassiveCoinEffect();
                        ViewManager.EarnCurrencyPanelView.Init(CurrencyType.Coin, userInvite.FacebookInvite.RewardAmount, EarnType.Others);
                        UserService.EarnCurrency(CurrencyType.Coin, userInvite.FacebookInvite.RewardAmount);
                    }
                }
            }

            UpdateUI();
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Updates every element's text after the panel's own.
        /// </summary>
        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();

            foreach (var element in ElementList)
            {
                element.UpdateTranslateText();
            }
        }

        /// <summary>
        /// Writes the accepted-invite count and lets each element recompute its claim state from
        /// that same count.
        /// </summary>
        private void UpdateUI()
        {
            UserService.GetTranslatedNewMessage("UI_FB_InviteRewardMessageText");

            TextInvitedCount.text = FacebookService.AcceptedInviteCount.ToString();
            foreach (var element in ElementList)
            {
                element.UpdateClaimState(FacebookService.AcceptedInviteCount);
            }
        }

        #endregion

        /// <summary>
        /// A player not signed in signs in first, through the login shortcut.
        /// </summary>
        private void InviteFriend()
        {
            // The login callback retries only when sign-in succeeded, so cancelling the login does
            // not loop back here.
            if (!FacebookService.IsLoggedIn)
            {
                ViewManager.FBLoginShotCut(() => { if (FacebookService.IsLoggedIn) InviteFriend(); });
                return;
            }
            // The success flag is ignored, and the panel refreshes after any invite attempt.
            FacebookService.InviteFriend(string.Empty, UserService.GetTranslatedNewMessage("UI_FB_InviteRewardMessageText"), success => UpdateUI());
        }

        public void OnBtnInviteClick()
        {
            SoundManager.PlayButtonGeneral();
            InviteFriend();
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        public override void Close(bool transition = true)
        {
            base.Close(transition);
            // Runs after the base close so that the HUD's invite button reflects the state this
            // panel left.
            base.ViewManager.HUDView.UpdateFBInviteButton();
        }
    }
}
