/*
 * Reads all PlayerInvestmentPattern rows and maps each one to the business type with a six-field
 * copy. InvestmentId is passed through as a plain value and is not resolved to an investment.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class PlayerInvestmentPatternDao
	{
		public static IEnumerable<Business.PlayerInvestmentPattern> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.PlayerInvestmentPattern>().ToList();
			// Mapping is deferred, so a caller that enumerates twice gets two separate sets of new
			// objects.
			return table.Select(playerInvestmentPattern => Map(playerInvestmentPattern));
		}

		private static Business.PlayerInvestmentPattern Map(DB.PlayerInvestmentPattern playerInvestmentPattern)
		{
			return new Business.PlayerInvestmentPattern()
			{
				PlayerInvestmentPatternId = playerInvestmentPattern.PlayerInvestmentPatternId,
				InvestmentId = playerInvestmentPattern.InvestmentId,
				Pattern = playerInvestmentPattern.Pattern,
				Accuracy = playerInvestmentPattern.Accuracy,
				ChangePriceBound = playerInvestmentPattern.ChangePriceBound,
				Count = playerInvestmentPattern.Count
			};
		}
	}
}
