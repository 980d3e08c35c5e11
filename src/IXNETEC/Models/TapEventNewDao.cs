/*
 * Reads all TapEventNew rows and returns them as business objects through a private five-field
 * copy.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class TapEventNewDao
	{
		public static IEnumerable<Business.TapEventNew> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.TapEventNew>().ToList();
			return table.Select(tapEventNew => Map(tapEventNew));
		}

		private static Business.TapEventNew Map(DB.TapEventNew tapEventNew)
		{
			// MinRandCooldownTime and MaxRandCoolDownTime keep their own spellings on both types
			// and are copied without checking their order.
			return new Business.TapEventNew()
			{
				TapEventNewId = tapEventNew.TapEventNewId,
				CoinTapRequirement = tapEventNew.CoinTapRequirement,
				MaxJumpBound = tapEventNew.MaxJumpBound,
				MinRandCooldownTime = tapEventNew.MinRandCooldownTime,
				MaxRandCoolDownTime = tapEventNew.MaxRandCoolDownTime,
			};
		}
	}
}
