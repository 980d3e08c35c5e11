/*
 * Reads every row of the general config table through the shared static connection and turns each
 * row into a business-layer GeneralConfig object. GetAll runs the table query at once with ToList,
 * so the database is read once per GetAll call. The row-to-object conversion done by Map waits
 * until the returned sequence is enumerated. Map is the only place where columns are carried
 * across, so the two types agree only as far as its assignment list goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	/// <summary>
	/// Stateless static accessor with no cache, so each GetAll call reads the table again.
	/// </summary>
	public static class GeneralConfigDao
	{
		/// <summary>
		/// Builds a fresh business object by copying each listed property one to one, with no
		/// conversion or validation. A property left out of this initializer keeps whatever value
		/// the business type starts with, so a new column needs a line here too. A null row would
		/// throw on the first property read.
		/// </summary>
		static IXNETEC.Business.GeneralConfig Map(DB.GeneralConfig generalConfig)
		{
			return new IXNETEC.Business.GeneralConfig
			{				
				MaxTraderSpot = generalConfig.MaxTraderSpot,
				GetchaGemAmount = generalConfig.GetchaGemAmount,
				CoinGetchaDuplicateLearning = generalConfig.CoinGetchaDuplicateLearning,
				GemGetchaDuplicateLearning = generalConfig.GemGetchaDuplicateLearning,
				TapEventDuration = generalConfig.TapEventDuration,
				TapEventRewardGemAmount = generalConfig.TapEventRewardGemAmount,
				TapEventRewardTokenAmount = generalConfig.TapEventRewardTokenAmount,
				TapEventLearningMultiplier = generalConfig.TapEventLearningMultiplier,
				LearningTapCountMin = generalConfig.LearningTapCountMin,
				LearningTapCountMax = generalConfig.LearningTapCountMax,
				MailCooldownTime = generalConfig.MailCooldownTime,
				DecorationTraderPeriod = generalConfig.DecorationTraderPeriod,
				DecorationTraderCooldownTime = generalConfig.DecorationTraderCooldownTime,
				RecommendTraderPeriod = generalConfig.RecommendTraderPeriod,
				RecommendTraderCooldownTime = generalConfig.RecommendTraderCooldownTime,
				OfflineVaultCapMultiplier = generalConfig.OfflineVaultCapMultiplier,
				NewsCooldownTime = generalConfig.NewsCooldownTime,
				AdsGemCooldownTime = generalConfig.AdsGemCooldownTime,
				PlayerDisablePeriod = generalConfig.PlayerDisablePeriod,
				DistinctTraderCount = generalConfig.DistinctTraderCount,
				BailNormalRequireGemMultiplier = generalConfig.BailNormalRequireGemMultiplier,
				BailPremiumRequireGemMultiplier = generalConfig.BailPremiumRequireGemMultiplier,
				PoliceSuccessNormalRewardGem = generalConfig.PoliceSuccessNormalRewardGem,
				PoliceSuccessPremiumRewardGem = generalConfig.PoliceSuccessPremiumRewardGem,
				PoliceSuccessCount = generalConfig.PoliceSuccessCount,
				MailCoinMinValue = generalConfig.MailCoinMinValue,
				FacebookGemGain = generalConfig.FacebookGemGain,
				EventStartGachaRequirement = generalConfig.EventStartGachaRequirement,
				FiveStarGemGachaDuplicateToken = generalConfig.FiveStarGemGachaDuplicateToken,
				FourStarGemGachaDuplicateToken = generalConfig.FourStarGemGachaDuplicateToken,
				EventGachaUniqueMin = generalConfig.EventGachaUniqueMin,
				EventGachaUniqueMax = generalConfig.EventGachaUniqueMax,
				TokenGachaDuplicateGem = generalConfig.TokenGachaDuplicateGem,
				OfflineVaultCapPercentage = generalConfig.OfflineVaultCapPercentage,
				MailCoinCap = generalConfig.MailCoinCap,
				DailyBonusPlayerCustomDuplicateToken = generalConfig.DailyBonusPlayerCustomDuplicateToken,
				GemTapCountMin = generalConfig.GemTapCountMin,
				GemTapCountMax = generalConfig.GemTapCountMax,
				TokenTapCountMin = generalConfig.TokenTapCountMin,
				TokenTapCountMax = generalConfig.TokenTapCountMax,
				BaseTraderGemTradeChance = generalConfig.BaseTraderGemTradeChance,
				IndexChartRefreshInterval = generalConfig.IndexChartRefreshInterval,
				IndexTradingSuccessCount = generalConfig.IndexTradingSuccessCount,
				IndexTradingSuccessTokenReward = generalConfig.IndexTradingSuccessTokenReward,
				IndexTradingRefreshLearningCostPerMinute = generalConfig.IndexTradingRefreshLearningCostPerMinute,
				LendSuccessCount = generalConfig.LendSuccessCount,
				LendSuccessTokenReward = generalConfig.LendSuccessTokenReward,
				MinDefaultRate = generalConfig.MinDefaultRate,
				MaxDefaultRate = generalConfig.MaxDefaultRate,
				LenderRefreshHeartSpend = generalConfig.LenderRefreshHeartSpend,
				LendChartRefreshInterval = generalConfig.LendChartRefreshInterval,
				DecorationTraderMaxCoinMultiplier = generalConfig.DecorationTraderMaxCoinMultiplier,
				NewEvent = generalConfig.NewEvent,
				ActualBuffer = generalConfig.ActualBuffer,
				MaxTradeChance = generalConfig.MaxTradeChance,
				QuestRefreshTime = generalConfig.QuestRefreshTime,
				FirstStarterBundle = generalConfig.FirstStarterBundle,
			};
		}

		/// <summary>
		/// Returns one mapped object per stored row, in the order the table query yields them. An
		/// empty table gives an empty sequence, not null.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.GeneralConfig> GetAll()
		{
			// ToList runs the query here, so a failing read surfaces from GetAll itself rather
			// than later during enumeration.
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.GeneralConfig>().ToList();
			// Select is lazy: each enumeration of the result calls Map again and produces new
			// objects. Callers that enumerate twice get distinct instances and may want to
			// materialize the result once.
			return query.Select(new Func<IXNETEC.Models.DB.GeneralConfig, IXNETEC.Business.GeneralConfig>(Map));
		}
	}
}
