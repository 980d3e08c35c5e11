/*
 * Loads every TapSequence row and returns Business.TapSequence objects, copying the id, the
 * sequence, the gem and token tap-count bounds and both reward amounts.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class TapSequenceDao
	{
		public static IEnumerable<Business.TapSequence> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.TapSequence>().ToList();
			return table.Select(ts => Map(ts));
		}

		private static Business.TapSequence Map(DB.TapSequence ts)
		{
			// Minimum and maximum tap counts are copied as stored, with no check that the minimum
			// does not exceed the maximum.
			return new Business.TapSequence()
			{
				TapSequenceId = ts.TapSequenceId,
				Sequence = ts.Sequence,
				GemMinTapCount = ts.GemMinTapCount,
				GemMaxTapCount = ts.GemMaxTapCount,
				TokenMinTapCount = ts.TokenMinTapCount,
				TokenMaxTapCount = ts.TokenMaxTapCount,
				GemRewardAmount = ts.GemRewardAmount,
				TokenRewardAmount = ts.TokenRewardAmount
			};
		}
	}
}
