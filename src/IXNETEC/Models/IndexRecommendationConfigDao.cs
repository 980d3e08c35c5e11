/*
 * Loads the index recommendation config table and maps each row to the business type. Each row
 * keeps its link to an index company through IndexCompanyId, which is not resolved or checked
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class IndexRecommendationConfigDao
	{
		/// <summary>
		/// Plain one-to-one copy of the target, bonus and appearance-chance fields. A column added
		/// to the table stays invisible to callers until it is assigned here.
		/// </summary>
		static IXNETEC.Business.IndexRecommendationConfig Map(DB.IndexRecommendationConfig indexRecommendationConfig)
		{
			return new IXNETEC.Business.IndexRecommendationConfig
			{				
				IndexRecommendationConfigId = indexRecommendationConfig.IndexRecommendationConfigId,
				IndexCompanyId = indexRecommendationConfig.IndexCompanyId,
				IndexTradingPrice = indexRecommendationConfig.IndexTradingPrice,
				TargetPriceRefreshCount = indexRecommendationConfig.TargetPriceRefreshCount,
				TargetIndexPrice = indexRecommendationConfig.TargetIndexPrice,
				HighBonus = indexRecommendationConfig.HighBonus,
				LowBonus = indexRecommendationConfig.LowBonus,
				WinBonus = indexRecommendationConfig.WinBonus,
				AppearChance = indexRecommendationConfig.AppearChance,
				BonusCurrencyType = indexRecommendationConfig.BonusCurrencyType,
			};
		}

		public static IEnumerable<IXNETEC.Business.IndexRecommendationConfig> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.IndexRecommendationConfig>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.IndexRecommendationConfig, IXNETEC.Business.IndexRecommendationConfig>(Map));
		}
	}
}
