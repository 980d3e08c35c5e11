/*
 * Draws one row in the trader switch list for a trader spot. Init sets the grade frame, rank and
 * world icons, then Resubscribe clears earlier subscriptions and watches the trader's ActionType
 * and ActionRemainTime. ActionType chooses which of the jail, normal or other-world containers is
 * visible and which head and body sprites show. ActionRemainTime drives the jail countdown and the
 * gem cost that OnRescueButtonClick later spends. The switch handler removes the row from the
 * menu, assigns the trader and destroys the row.
 */
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace IXNETEC.Views
{
    public class SwitchTraderElementView : BaseElementView
    {
        public GameObject NormalContainer;
        public GameObject JailContainer;
        public GameObject NotInSameWorldContainer;
        public Image TraderHead;
        public Image TraderBody;
        public Image TraderGradeBg;
        public Image TraderTypeBar;
        public Image TraderGradeFrame;
        public Image TraderJailFrame;
        public Text TraderRankText;
        public Text TraderLevelText;
        public Text TraderNameText;
        public Text AccuracyText;
        public Text EarnCoinText;
        public Text RemainTimeText;
        public Text RescueCostText;
        public Text TextNotInSameWorld;
        public Image ImageWorldIcon;
        public Image ImageEarnCoinIconImage;
        private int _rescueGem;


        public UserTrader UserTrader { get; set; }
        public UserTraderSpot TargetUserTraderSpot { get; set; }

        public void Init(UserTrader userTrader, UserTraderSpot targetUserTraderSpot)
        {
            UpdateScrollRect();

            UserTrader = userTrader;
            TargetUserTraderSpot = targetUserTraderSpot;

            TraderGradeFrame.sprite = ViewManager.UIAtlas.GetSprite(UserTrader.Trader.TraderGrade == "Normal" ? "button_frame_silver" : "button_frame_gold");
            TraderRankText.text = UserTrader.Trader.TraderRank.ToString();
            // World 0's icons are set here; the world icon is then hidden, while the coin icon
            // stays.
            var worldMap = UserService.GetWorldMap(0);
            if (worldMap != null)
            {
                ImageWorldIcon.sprite = ViewManager.UIAtlas.GetSprite(worldMap.WorldIconSpriteName);
                ImageWorldIcon.gameObject.SetActive(false);
                ImageEarnCoinIconImage.sprite = ViewManager.UIAtlas.GetSprite(worldMap.CoinIconSpriteName);
            }
            UpdateTraderInfo();


            Resubscribe();
        }

        public void Resubscribe()
        {
            // Clearing first lets Resubscribe be called again without stacking duplicate
            // subscriptions.
            ClearDisposables();
            AddDisposable(PropertyWeakSubscription.Subscribe(UserTrader, () => UserTrader.ActionType, OnActionTypeChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(UserTrader, () => UserTrader.ActionRemainTime, OnActionRemainTimeChanged));
            OnActionTypeChanged();
            OnActionRemainTimeChanged();
            UpdateTranslateText();
        }

        public void OnActionTypeChanged()
        {
            // All three containers are hidden first so exactly one is shown afterwards.
            JailContainer.gameObject.SetActive(false);
            NormalContainer.gameObject.SetActive(false);
            NotInSameWorldContainer.gameObject.SetActive(false);
            // JailTransition and Jail both use the jail look, but only Jail updates the countdown
            // and rescue cost in OnActionRemainTimeChanged.
            if (UserTrader.ActionType == "JailTransition" || UserTrader.ActionType == "Jail")
            {
                TraderGradeBg.sprite = ViewManager.UIAtlas.GetSprite("jail_bg");
                TraderJailFrame.gameObject.SetActive(true);
                TraderJailFrame.sprite = ViewManager.UIAtlas.GetSprite(UserTrader.Trader.TraderGrade == "Normal" ? "jail_button_frame_silver" : "jail_button_frame_gold");

                TraderHead.sprite = ViewManager.GetFailHeadSprite(UserTrader.Trader);
                TraderBody.sprite = ViewManager.GetFailBodySprite(UserTrader.Trader);

                JailContainer.gameObject.SetActive(true);
            }
            else
            {
                TraderGradeBg.sprite = ViewManager.UIAtlas.GetSprite(UserTrader.Trader.TraderGrade == "Normal" ? "button_frame_bg_normal" : "button_frame_bg_premium");
                TraderJailFrame.gameObject.SetActive(false);

                TraderHead.sprite = ViewManager.GetHeadSprite(UserTrader.Trader);
                TraderBody.sprite = ViewManager.GetBodySprite(UserTrader.Trader);
                // A trader working in a world other than the current one shows the "working in"
                // message, with [LOCATION] replaced by that world's translated name. If the world
                // lookup returns null, the text is left as it was but the container still shows.
                if (UserTrader.CurrentWorldMapId != UserService.GetCurrentWorldMapId())
                {
                    var worldMap = UserService.GetWorldMap(UserTrader.CurrentWorldMapId);
                    if (worldMap != null)
                    {
                        var location = UserService.GetTranslatedNewMessage("UI_Trader_WorkingIn");
                        TextNotInSameWorld.text = location.Replace("[LOCATION]", UserService.GetTranslatedNewMessage(worldMap.LocationName));
                    }
                    NotInSameWorldContainer.gameObject.SetActive(true);
                }
                else
                {
                    NormalContainer.gameObject.SetActive(true);
                }
            }
            if (TraderHead.sprite != null)
            {
                TraderHead.SetNativeSize();
                // After SetNativeSize, the image is offset by half its texture size minus the
                // sprite pivot. For example, a 100-wide sprite with pivot x 30 moves 20 right. The
                // body gets the same offset, plus 12 units lower.
                TraderHead.rectTransform.anchoredPosition = new Vector2(TraderHead.sprite.textureRect.width / 2f - TraderHead.sprite.pivot.x, (TraderHead.sprite.textureRect.height / 2f - TraderHead.sprite.pivot.y));
            }
            if (TraderBody.sprite != null)
            {
                TraderBody.SetNativeSize();
                TraderBody.rectTransform.anchoredPosition = new Vector2(TraderBody.sprite.textureRect.width / 2f - TraderBody.sprite.pivot.x, (TraderBody.sprite.textureRect.height / 2f - TraderBody.sprite.pivot.y) - 12);
            }

        }

        public void OnActionRemainTimeChanged()
        {
            if (UserTrader.ActionType == "Jail")
            {
                RemainTimeText.text = Converters.UnitTimerText(UserTrader.ActionRemainTime);
                // The cost is the remaining time times the grade's bail multiplier, rounded up.
                // For example, 90 with a multiplier of 0.5 gives 45, and 45.2 would give 46. The
                // field keeps the last value for the rescue click.
                _rescueGem = (int)Math.Ceiling((UserTrader.ActionRemainTime * (UserTrader.Trader.TraderGrade == "Normal" ? UserService.GeneralConfig.BailNormalRequireGemMultiplier : UserService.GeneralConfig.BailPremiumRequireGemMultiplier)));
                // With the Overpowered buff the label shows 0, and the rescue click also passes 0.
                if (UserService.IsUserBuffExist("Overpowered"))
                {
                    RescueCostText.text = "0";
                }
                else
                {
                    RescueCostText.text = _rescueGem.ToString();
                }
            }
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            UpdateTraderInfo();
            TraderNameText.text = UserService.GetTranslatedNewMessage(UserTrader.Trader.Name);
            var level = UserService.GetTranslatedNewMessage("UI_Common_LV");
            // For a trader in another world, the level shown is its level for the current world,
            // taken from GetLevelByWorld.
            if (UserTrader.CurrentWorldMapId == UserService.GetCurrentWorldMapId())
            {
                TraderLevelText.text = "<color=white>" + level + "</color> " + UserTrader.Level;
            }
            else
            {
                TraderLevelText.text = "<color=white>" + level + "</color> " + UserTrader.GetLevelByWorld(UserService.GetCurrentWorldMapId());
            }
        }

        public void UpdateTraderInfo()
        {
            // Earnings per EarnCoinPeriod are scaled by 60 for a per-minute label. For example, 10
            // coins over a period of 5 gives 2, times 60 is 120, which is then shortened. Any earn
            // buff turns the text green.
            EarnCoinText.text = Converters.ShortenNumberText((long)((UserService.GetTraderEarnCoin(UserTrader, true) / UserTrader.Trader.EarnCoinPeriod) * 60f)) + "/" + UserService.GetTranslatedNewMessage("UI_Time_min");
            if (UserService.TraderEarnCoinBuff(UserTrader) > 0f)
            {
                EarnCoinText.text = "<color=#00ff00>" + EarnCoinText.text + "</color>";
            }

            // Accuracy is shown as a percentage: 0.85 becomes 85 before FloatText formats it. Any
            // accuracy buff turns it green.
            AccuracyText.text = Converters.FloatText(UserService.GetTraderAccuracy(UserTrader) * 100f) + "%";
            if (UserService.TraderAccuracyBuff(UserTrader) > 0f)
            {
                AccuracyText.text = "<color=#00ff00>" + AccuracyText.text + "</color>";
            }
        }

        public void OnTraderButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.TraderDetailPanelView.Show();
            ViewManager.TraderDetailPanelView.Init(UserTrader, TraderDetail.Disable);
        }

        public void OnSwitchButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // The menu is closed and this row removed from it before the assignment, and the row
            // destroys its own GameObject last.
            ViewManager.SwitchTraderMenuPanelView.Close();
            ViewManager.SwitchTraderMenuPanelView.RemoveElementView(UserTrader);
            UserService.AssignUserTrader(UserTrader, TargetUserTraderSpot);


            Destroy(gameObject);
        }

        public void OnRescueButtonClick()
        {
            if (UserService.IsUserBuffExist("Overpowered"))
            {
                UserService.RescueUserTrader(UserTrader, 0);
            }
            else if (UserService.CanSpendGem(_rescueGem))
            {
                UserService.RescueUserTrader(UserTrader, _rescueGem);
            }
            else
            {
                ViewManager.CurrencyStorePanelView.Show();
                ViewManager.CurrencyStorePanelView.Init("Gem", _rescueGem);
            }
        }
    }
}
