/*
 * Defines the row shape for speech-bubble text, plus two sets of string constants: which character
 * speaks and which game moment the line belongs to. BubbleText keeps both as plain strings, so
 * stored values only line up with the constants through exact string equality, and nothing here
 * enforces that.
 */
namespace IXNETEC.Business {

    public class BubbleCharacterType
    {
	    public const string Investor = "Investor";
	    public const string Player = "Player";
	    public const string Trader = "Trader";
	    public const string DebtCollector = "DebtCollector";
    }
    public class BubbleText {

        public int BubbleTextId { get; set; }
        public string BubbleTextKey { get; set; }
        public string BubbleTextType { get; set; }
        public string BubbleCharacterType { get; set; }
        /// <summary>
        /// A plain int, and this class sets no rule linking it to BubbleCharacterType.
        /// </summary>
        public int TraderId { get; set; }
        public string Text { get; set; }
    }
    public class BubbleTextType
	{

		/// <summary>
		/// Tap events split into success and fail lines, while trader buys split into accept and
		/// reject and trader sells into profit, recover and loss.
		/// </summary>
		public const string TapEventSuccess = "TapEventSuccess";
		public const string TapEventFail = "TapEventFail";
		public const string TraderInvestmentBuyAccept = "TraderInvestmentBuyAccept";
		public const string TraderInvestmentBuyReject = "TraderInvestmentBuyReject";
		public const string TraderInvestmentSellProfit = "TraderInvestmentSellProfit";
		public const string TraderInvestmentSellRecover = "TraderInvestmentSellRecover";
		public const string TraderInvestmentSellLoss = "TraderInvestmentSellLoss";
		public const string FrenzyEnd = "FrenzyEnd";
		public const string TraderAccused = "TraderAccused";
		public const string TraderPoliceSuccess = "TraderPoliceSuccess";
		public const string TraderPoliceFail = "TraderPoliceFail";
		/// <summary>
		/// Debt collector lines come in three steps: the offer, then either success or fail.
		/// </summary>
		public const string DebtCollectorOffer = "DebtCollectorOffer";
		public const string DebtCollectorSuccess = "DebtCollectorSuccess";
		public const string DebtCollectorFail = "DebtCollectorFail";
	}
}
