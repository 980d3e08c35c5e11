/*
 * String identifiers for tutorial steps, each equal to its own name, grouped by feature with blank
 * lines between groups. A separate TutorialActionType class holds three string states. Both
 * classes hold only constants and no methods. Most groups mix Dialog constants with the Button or
 * Hint constants for the same feature, and several groups carry a region prefix such as Japan,
 * Spooky or England.
 */
namespace IXNETEC.Business
{
    public class Tutorial
    {
        /// <summary>
        /// Opening dialogs: the name prompt and the intro.
        /// </summary>
        public const string AskForNameDialog = "AskForNameDialog";
        public const string IntroDialog = "IntroDialog";

        /// <summary>
        /// Coin tap step: a dialog and a hint.
        /// </summary>
        public const string CoinTapDialog = "CoinTapDialog";
        public const string CoinTapHint = "CoinTapHint";

        /// <summary>
        /// Player skill menu: a dialog, the menu button and an upgrade step.
        /// </summary>
        public const string PlayerSkillMenuDialog = "PlayerSkillMenuDialog";
        public const string PlayerSkillMenuButton = "PlayerSkillMenuButton";
        public const string PlayerSkillUpgrade = "PlayerSkillUpgrade";

        /// <summary>
        /// Tap event: a dialog and a hint.
        /// </summary>
        public const string TapEventDialog = "TapEventDialog";
        public const string TapEventHint = "TapEventHint";

        /// <summary>
        /// Trader menu, hiring, the coin getcha button and closing the trader collection panel.
        /// </summary>
        public const string TraderMenuDialog = "TraderMenuDialog";
        public const string TraderMenuButton = "TraderMenuButton";
        public const string HireTraderButton = "HireTraderButton";
        public const string GetchaCoinButton = "GetchaCoinButton";
        public const string CloseTraderCollectionPanel = "CloseTraderCollectionPanel";

        /// <summary>
        /// Buy and sell recommend buttons around the trader investment dialog and its buy button.
        /// </summary>
        public const string BuyRecommendButton = "BuyRecommendButton";
        public const string TraderInvestmentDialog = "TraderInvestmentDialog";
        public const string TraderInvestmentBuyButton = "TraderInvestmentBuyButton";
        public const string SellRecommendButton = "SellRecommendButton";
        
        /// <summary>
        /// Player investment menu, buying, and its detail view.
        /// </summary>
        public const string PlayerInvestmentMenuDialog = "PlayerInvestmentMenuDialog";
        public const string PlayerInvestmentMenuButton = "PlayerInvestmentMenuButton";
        public const string BuyPlayerInvestmentButton = "BuyPlayerInvestmentButton";
        public const string PlayerInvestmentDetail = "PlayerInvestmentDetail";

        /// <summary>
        /// A finish dialog followed by further trader and moment buttons.
        /// </summary>
        public const string FinishDialog = "FinishDialog";
        public const string KatchingMomentButton = "KatchingMomentButton";
        public const string NinethTraderDialog = "NinethTraderDialog";
        public const string TraderDetailButton = "TraderDetailButton";
        public const string SwitchTraderButton = "SwitchTraderButton";

        /// <summary>
        /// World map dialog and button.
        /// </summary>
        public const string WorldMapDialog = "WorldMapDialog";
        public const string WorldMapButton = "WorldMapButton";

        /// <summary>
        /// Japan steps for its start, tap event, trader intro, and the marginal-trade dialogs and
        /// buttons.
        /// </summary>
        public const string JapanStartDialog = "JapanStartDialog";
        public const string JapanTapEvent = "JapanTapEvent";
        public const string JapanTraderIntroDialog = "JapanTraderIntroDialog";
        public const string JapanMargineBuyButton = "JapanMargineBuyButton";
        public const string JapanMargineTradeDialog = "JapanMargineTradeDialog";
        public const string JapanMargineTradeAcceptButton = "JapanMargineTradeAcceptButton";
        public const string JapanMargineTradeAreYouSureButton = "JapanMargineTradeAreYouSureButton";
        public const string JapanMargineTradeFinishDialog = "JapanMargineTradeFinishDialog";

        /// <summary>
        /// Spooky index steps for menu, trade, high-low buying, results and the trader forecast
        /// dialog.
        /// </summary>
        public const string SpookyStartDialog = "SpookyStartDialog";
        public const string SpookyIndexMenuDialog = "SpookyIndexMenuDialog";
        public const string SpookyIndexMenuButton = "SpookyIndexMenuButton";
        public const string SpookyIndexTradeButton = "SpookyIndexTradeButton";
        public const string SpookyIndexBuyHighLowDialog = "SpookyIndexBuyHighLowDialog";
        public const string SpookyIndexBuyHighLowButton = "SpookyIndexBuyHighLowButton";
        public const string SpookyIndexResultReadyDialog = "SpookyIndexResultReadyDialog";
        public const string SpookyIndexResultReadyButton = "SpookyIndexResultReadyButton";
        public const string SpookyIndexResultDialog = "SpookyIndexResultDialog";
        public const string SpookyIndexTraderForcastDialog = "SpookyIndexTraderForcastDialog";

        /// <summary>
        /// England start, menu and lend steps.
        /// </summary>
        public const string EnglandStartDialog = "EnglandStartDialog";
        public const string EnglandMenuButton = "EnglandMenuButton";
        public const string EnglandLendButton = "EnglandLendButton";
        public const string EnglandLendDialog = "EnglandLendDialog";

        /// <summary>
        /// A quest button stands alone in its group.
        /// </summary>
        public const string QuestButton = "QuestButton";

    }

    /// <summary>
    /// Tutorial progress as three strings, None, Started and Finished; this class sets no order
    /// between them.
    /// </summary>
    public class TutorialActionType
    {
        public const string None = "None";
        public const string Started = "Started";
        public const string Finished = "Finished";
    }
}
