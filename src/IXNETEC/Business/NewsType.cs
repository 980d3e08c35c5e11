/*
 * String names for news types. They cover gaining premium or normal traders, unlocking player
 * investments and skills, sending a trader on vacation, inactive traders, tap-event success and
 * failure, buying decorations, a new maximum profit, buying and selling trader investments,
 * starting the game, owned player investments, index trading and a no-effect case. Each value is
 * spelled exactly like its constant's name.
 */
namespace IXNETEC.Business
{
    public class NewsType
    {
        public const string EarnPremiumTrader = "EarnPremiumTrader";
        public const string EarnNormalTrader = "EarnNormalTrader";
        public const string UnlockPlayerInvestment = "UnlockPlayerInvestment";
        public const string UnlockPlayerSkill = "UnlockPlayerSkill";
        public const string SendOnVacation = "SendOnVacation";
        public const string InactiveTrader = "InactiveTrader";
        public const string TapEventFail = "TapEventFail";
        public const string TapEventSuccess = "TapEventSuccess";
        public const string BuyDecoration = "BuyDecoration";
        public const string NewMaxProfit = "NewMaxProfit";
        public const string BuyTraderInvestment = "BuyTraderInvestment";
        public const string SellTraderInvestment = "SellTraderInvestment";
        public const string StartGame = "StartGame";
        public const string OwnedPlayerInvestment = "OwnedPlayerInvestment";
        public const string NoEffect = "NoEffect";
        public const string IndexTrading = "IndexTrading";
    }
}
