/*
 * Loads the TraderConfig table over the shared static connection and returns Business.TraderConfig
 * objects, built by a private Map that copies nine fields unchanged.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class TraderConfigDao
	{
		public static IEnumerable<Business.TraderConfig> GetAll()
		{
			// GetAll returns every row rather than a single config, so a caller that expects one
			// must choose it from the sequence.
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.TraderConfig>().ToList();
			// Map runs lazily, once per enumeration of the result.
			return table.Select(traderConfig => Map(traderConfig));
		}

		private static Business.TraderConfig Map(DB.TraderConfig traderConfig)
		{
			return new Business.TraderConfig()
			{
				TraderConfigId = traderConfig.TraderConfigId,
				ActiveTraderCount = traderConfig.ActiveTraderCount,
				NextBuyRecommendTime = traderConfig.NextBuyRecommendTime,
				NextSellRecommendTime = traderConfig.NextSellRecommendTime,
				TraderSleepCooldownTime = traderConfig.TraderSleepCooldownTime,
				PremiumFrenzyChance = traderConfig.PremiumFrenzyChance,
				NormalFrenzyChance = traderConfig.NormalFrenzyChance,
				InvestorTapEventAdd = traderConfig.InvestorTapEventAdd,
				MarginalTradeCoolDownTime = traderConfig.MarginalTradeCoolDownTime
			};
		}
	}
}
