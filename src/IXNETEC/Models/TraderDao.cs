/*
 * Reads every Trader row through the shared static connection and returns Business.Trader objects.
 * GetAll materialises the table with ToList, then a lazy Select passes each row to the private
 * Map, which copies twenty-two fields one to one.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class TraderDao
	{
		public static IEnumerable<Business.Trader> GetAll()
		{
			// Because the whole table is read here, an empty table yields an empty sequence, and a
			// failing query throws from this call rather than later during enumeration.
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.Trader>().ToList();
			return table.Select(trader => Map(trader));
		}

		/// <summary>
		/// The type, grade, rank and currency fields stay as stored values.
		/// </summary>
		private static Business.Trader Map(DB.Trader trader)
		{
			// UnlockWorldMapId is copied as a key, with no lookup of the map it names.
			return new Business.Trader()
			{
				TraderId = trader.TraderId,
				TraderType = trader.TraderType,
				TraderGrade = trader.TraderGrade,
				TraderRank = trader.TraderRank,
				Platform = trader.Platform,
				Body = trader.Body,
				MaxLevel = trader.MaxLevel,
				BaseAccuracy = trader.BaseAccuracy,
				BaseEarnCoin = trader.BaseEarnCoin,
				EarnCoinPeriod = trader.EarnCoinPeriod,
				EarnLearningPeriod = trader.EarnLearningPeriod,
				FrenzyCoinPerSecond = trader.FrenzyCoinPerSecond,
				GetchaChance = trader.GetchaChance,
				TradeSuccessRewardChance = trader.TradeSuccessRewardChance,
				TradeSuccessRewardCurrencyType = trader.TradeSuccessRewardCurrencyType,
				TradeSuccessRewardCurrencyAmount = trader.TradeSuccessRewardCurrencyAmount,
				TradeSuccessLearningMultiplier = trader.TradeSuccessLearningMultiplier,
				TradeFailLearningMultiplier = trader.TradeFailLearningMultiplier,
				TradeFailDisablePeriod = trader.TradeFailDisablePeriod,
				MovementSpeed = trader.MovementSpeed,
				RecommendGem = trader.RecommendGem,
				UnlockWorldMapId = trader.UnlockWorldMapId,
			};
		}
	}
}
