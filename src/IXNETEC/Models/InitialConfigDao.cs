/*
 * Reads the initial config rows and converts each into a business InitialConfig. Each one holds
 * starting currencies, the first trader and world map identifiers, and tap-event starting values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class InitialConfigDao
	{
		static IXNETEC.Business.InitialConfig Map(DB.InitialConfig initialConfig)
		{
			return new IXNETEC.Business.InitialConfig
			{				
				InitialCoin = initialConfig.InitialCoin,
				InitialGem = initialConfig.InitialGem,
				InitialLearning = initialConfig.InitialLearning,
				FirstGetchaTraderId = initialConfig.FirstGetchaTraderId,
				InitialTapEventRequireAmount = initialConfig.InitialTapEventRequireAmount,
				InitialTraderInvestmentProfitCount = initialConfig.InitialTraderInvestmentProfitCount,
				WorldMapId = initialConfig.WorldMapId,
			};
		}

		/// <summary>
		/// Returns every row, not just one, so a caller expecting a single starting config has to
		/// pick it. An empty table yields an empty sequence.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.InitialConfig> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.InitialConfig>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.InitialConfig, IXNETEC.Business.InitialConfig>(Map));
		}
	}
}
