/*
 * Loads all TapEvent rows and returns Business.TapEvent objects. The private Map copies the id,
 * the sequence, two multipliers, three cooldown portion-and-multiplier pairs and the cooldown
 * time.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class TapEventDao
	{
		public static IEnumerable<Business.TapEvent> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.TapEvent>().ToList();
			return table.Select(tapEvent => Map(tapEvent));
		}

		private static Business.TapEvent Map(DB.TapEvent tapEvent)
		{
			// Each numbered CooldownPortion is copied together with the CooldownMultiplier of the
			// same number, and the pairs are neither checked nor combined here.
			return new Business.TapEvent()
			{
				TapEventId = tapEvent.TapEventId,
				Sequence = tapEvent.Sequence,
				CoinTapMultiplier = tapEvent.CoinTapMultiplier,
				TraderEarnCoinMultiplier = tapEvent.TraderEarnCoinMultiplier,
				CooldownPortion1 = tapEvent.CooldownPortion1,
				CooldownMultiplier1 = tapEvent.CooldownMultiplier1,
				CooldownPortion2 = tapEvent.CooldownPortion2,
				CooldownMultiplier2 = tapEvent.CooldownMultiplier2,
				CooldownPortion3 = tapEvent.CooldownPortion3,
				CooldownMultiplier3 = tapEvent.CooldownMultiplier3,
				CoolDownTime = tapEvent.CoolDownTime
			};
		}
	}
}
