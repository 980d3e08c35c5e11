/*
 * Reads the whole index chart pattern table in one query and exposes it as business
 * IndexChartPattern objects. Map copies the pattern identifiers, price values, chances and counts
 * field for field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class IndexChartPatternDao
	{
		/// <summary>
		/// No value is scaled or checked here. Chance and price fields reach the business layer
		/// exactly as stored, so any range rules must be enforced where they are used.
		/// </summary>
		static IXNETEC.Business.IndexChartPattern Map(DB.IndexChartPattern indexChartPattern)
		{
			return new IXNETEC.Business.IndexChartPattern
			{				
				IndexChartPatternId = indexChartPattern.IndexChartPatternId,
				PatternId = indexChartPattern.PatternId,
				PatternType = indexChartPattern.PatternType,
				IndexPrice = indexChartPattern.IndexPrice,
				PriceFlatChance = indexChartPattern.PriceFlatChance,
				ChangePriceUnit = indexChartPattern.ChangePriceUnit,
				MaxUnitChange = indexChartPattern.MaxUnitChange,
				PriceRiseChance = indexChartPattern.PriceRiseChance,
				PatternCount = indexChartPattern.PatternCount,
				ChartType = indexChartPattern.ChartType,
			};
		}

		public static IEnumerable<IXNETEC.Business.IndexChartPattern> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.IndexChartPattern>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.IndexChartPattern, IXNETEC.Business.IndexChartPattern>(Map));
		}
	}
}
