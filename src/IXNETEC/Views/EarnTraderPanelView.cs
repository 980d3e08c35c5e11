/*
 * Shows the card for a trader the player has just obtained, with a grade background, name,
 * description and a rank title, and records tutorial progress. When it closes, it opens the trader
 * detail panel if the user's trader is still marked new and Init allowed it.
 */
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class EarnTraderPanelView : BasePanelView
    {
        public Text TitleText;
        public Text TraderNameText;
        public Text DescriptionText;
        public Image TraderGradeBg;

        bool _closeWithDetail;

        public Trader Trader { get; set; }

        public void Init(Trader trader, bool closeWithDetail = true)
        {
            Trader = trader;
            _closeWithDetail = closeWithDetail;

            ViewManager.CharacterListView.ShowRenderTrader(trader.TraderId, trader.Body, "StandIdle", Vector3.zero);
            // Only the exact grade "Normal" gets the normal background; every other grade string
            // gets the premium one.
            TraderGradeBg.sprite = ViewManager.UIAtlas.GetSprite(trader.TraderGrade == "Normal" ? "gettrader_normal" : "gettrader_premium");
            TraderNameText.text = UserService.GetTranslatedNewMessage(trader.Name);
            DescriptionText.text = UserService.GetTranslatedNewMessage(trader.Description);
            // The title is the translated prefix, a space and the trader's rank written as text.
            TitleText.text = UserService.GetTranslatedNewMessage("UI_EarnTrader_Got") + " " + Trader.TraderRank.ToString();
            InvokeCommitDatabase();
            UpdateTranslateText();

            TapjoyManager.TrackTutorialEventOnce("tutorial_step_027_yougottrader");

            // The premium event is tracked only for the exact grade "Premium", a narrower test
            // than the background choice above.
            if (trader.TraderGrade == "Premium")
            {
                TapjoyManager.TrackPremiumUniqueTraderEvent();
            }
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_028_tapokay");
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_028_tapx", 0);
        }

        /// <summary>
        /// Close is also reached from the confirm button, so both tutorial-event paths run on that
        /// route. This override tracks the same two event names in the reverse pairing.
        /// </summary>
        public override void Close(bool transition = true)
        {
            base.Close(transition);

            // The trader is looked up after the base close. The detail panel opens only when
            // closeWithDetail was true at Init and IsNew is set.
            UserTrader userTrader = UserService.GetUserTraderByTraderId(Trader.TraderId);
            if (userTrader.IsNew && _closeWithDetail)
            {
                ViewManager.TraderDetailPanelView.Show();
                ViewManager.TraderDetailPanelView.Init(userTrader);
            }

            TapjoyManager.TrackTutorialEventOnce("tutorial_step_028_tapx");
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_028_tapokay", 0);
        }
    }
}
