/*
 * Loads the PlayerInvestment table in one query and returns its rows as Business.PlayerInvestment
 * objects. GetAll pulls the rows over the shared static connection, and a private Map copies
 * fourteen fields across with no conversion or checks.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class PlayerInvestmentDao
	{
		public static IEnumerable<Business.PlayerInvestment> GetAll()
		{
			// ToList runs the query immediately, so the table is read here, and an empty table
			// gives an empty sequence rather than null.
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.PlayerInvestment>().ToList();
			return table.Select(playerInvestment => Map(playerInvestment));
		}

		private static Business.PlayerInvestment Map(DB.PlayerInvestment playerInvestment)
		{
			// The minimum and maximum prices are copied as stored, and nothing here checks that
			// MinPrice does not exceed MaxPrice.
			return new Business.PlayerInvestment()
			{
				PlayerInvestmentId = playerInvestment.PlayerInvestmentId,
				Icon = playerInvestment.Icon,
				InvestmentType = playerInvestment.InvestmentType,
				UnlockCurrencyType = playerInvestment.UnlockCurrencyType,
				UnlockCurrencyAmount = playerInvestment.UnlockCurrencyAmount,
				MaxPrice = playerInvestment.MaxPrice,
				MinPrice = playerInvestment.MinPrice,
				AccuracyPrice = playerInvestment.AccuracyPrice,
				ChangePriceUnit = playerInvestment.ChangePriceUnit,
				Lot = playerInvestment.Lot,
				MaxLot = playerInvestment.MaxLot,
				MaxCoinPortion = playerInvestment.MaxCoinPortion,
				InvestmentRefreshTime = playerInvestment.InvestmentRefreshTime,
				WorldMapId = playerInvestment.WorldMapId
			};
		}
	}
}
