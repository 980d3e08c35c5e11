/*
 * Loads all historical default config rows through the shared connection and converts each into
 * the business HistoricalDefaultConfig, copying its identifier and both rate values unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class HistoricalDefaultConfigDao
	{
		static IXNETEC.Business.HistoricalDefaultConfig Map(DB.HistoricalDefaultConfig historicalDefaultConfig)
		{
			return new IXNETEC.Business.HistoricalDefaultConfig
			{				
				HistoricalDefaultConfigId = historicalDefaultConfig.HistoricalDefaultConfigId,
				HistoricalDefaultRate = historicalDefaultConfig.HistoricalDefaultRate,
				DefaultRate = historicalDefaultConfig.DefaultRate,
			};
		}

		public static IEnumerable<IXNETEC.Business.HistoricalDefaultConfig> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.HistoricalDefaultConfig>().ToList();
			// Mapping runs lazily over the already loaded list on each enumeration, so repeated
			// enumeration yields new objects.
			return query.Select(new Func<IXNETEC.Models.DB.HistoricalDefaultConfig, IXNETEC.Business.HistoricalDefaultConfig>(Map));
		}
	}
}
