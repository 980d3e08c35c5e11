/*
 * Names the buff kinds as strings, with None as an explicit no-buff value so that a missing buff
 * needs no null; the two Grp-prefixed names under the Skill marker are kept apart from the rest.
 */
namespace IXNETEC.Business
{
	public class BuffType
	{
		public const string None = "None";
		public const string MajorTrade = "MajorTrade";
		public const string CoinHold = "CoinHold";
		public const string AutomatedTrading = "AutomatedTrading";
		public const string Overpowered = "Overpowered";
		public const string GemRecoverReduce = "GemRecoverReduce";
		public const string MarginalTradersBorrowAdd = "MarginalTradersBorrowAdd";

		// Skill
		public const string GrpTraderAccuracyIncrease = "GrpTraderAccuracyIncrease";
		public const string GrpPlayerInvestRefreshReduce = "GrpPlayerInvestRefreshReduce";
	}
}
