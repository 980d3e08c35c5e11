/*
 * Loads lender config rows in full and maps each to a business LenderConfig. Each object holds its
 * currency, class type, chance, lend amount and portion limits, period counts and interest return
 * period.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class LenderConfigDao
	{
		/// <summary>
		/// The min/max portion and period-count pairs are copied without any ordering check, so a
		/// row with min above max reaches callers as is.
		/// </summary>
		static IXNETEC.Business.LenderConfig Map(DB.LenderConfig lenderConfig)
		{
			return new IXNETEC.Business.LenderConfig
			{				
				LenderConfigId = lenderConfig.LenderConfigId,
				Currency = lenderConfig.Currency,
				LenderClassType = lenderConfig.LenderClassType,
				Chance = lenderConfig.Chance,
				LendPeriod = lenderConfig.LendPeriod,
				MinLendAmount = lenderConfig.MinLendAmount,
				InvestmentCap = lenderConfig.InvestmentCap,
				MinLendPortion = lenderConfig.MinLendPortion,
				MaxLendPortion = lenderConfig.MaxLendPortion,
				MinPeriodCount = lenderConfig.MinPeriodCount,
				MaxPeriodCount = lenderConfig.MaxPeriodCount,
				InterestReturnPeriod = lenderConfig.InterestReturnPeriod,
			};
		}

		public static IEnumerable<IXNETEC.Business.LenderConfig> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.LenderConfig>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.LenderConfig, IXNETEC.Business.LenderConfig>(Map));
		}
	}
}
