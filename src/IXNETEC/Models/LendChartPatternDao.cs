/*
 * Reads all lend chart pattern rows and maps each to a business LendChartPattern. Its field set
 * matches the index chart pattern mapping, but the rows come from their own table and type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class LendChartPatternDao
	{
		static IXNETEC.Business.LendChartPattern Map(DB.LendChartPattern lendChartPattern)
		{
			return new IXNETEC.Business.LendChartPattern
			{				
				LendChartPatternId = lendChartPattern.LendChartPatternId,
				PatternId = lendChartPattern.PatternId,
				PatternType = lendChartPattern.PatternType,
				IndexPrice = lendChartPattern.IndexPrice,
				PriceFlatChance = lendChartPattern.PriceFlatChance,
				ChangePriceUnit = lendChartPattern.ChangePriceUnit,
				MaxUnitChange = lendChartPattern.MaxUnitChange,
				PriceRiseChance = lendChartPattern.PriceRiseChance,
				PatternCount = lendChartPattern.PatternCount,
				ChartType = lendChartPattern.ChartType,
			};
		}

		/// <summary>
		/// ToList loads the rows at once, while Map runs only as the caller enumerates, yielding
		/// new instances on each pass.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.LendChartPattern> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.LendChartPattern>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.LendChartPattern, IXNETEC.Business.LendChartPattern>(Map));
		}
	}
}
