/*
 * Reads every PlayerCustom row from the shared static connection and returns Business.PlayerCustom
 * objects, each built by a private Map that copies ten columns unchanged.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class PlayerCustomDao
	{
		public static IEnumerable<Business.PlayerCustom> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<PlayerCustom>().ToList();

			// Select is lazy, so every enumeration of the result runs Map again over the loaded
			// list and yields new objects.
			return table.Select(playerCustom => Map(playerCustom));
		}

		private static Business.PlayerCustom Map(PlayerCustom playerCustom)
		{
			return new Business.PlayerCustom()
			{
				PlayerCustomId = playerCustom.PlayerCustomId,
				Sequence = playerCustom.Sequence,
				Gender = playerCustom.Gender,
				Type = playerCustom.Type,
				SkillId = playerCustom.SkillId,
				SkillAmount = playerCustom.SkillAmount,
				SkillRank = playerCustom.SkillRank,
				UnlockType = playerCustom.UnlockType,
				UnlockValue = playerCustom.UnlockValue,
				ImageName = playerCustom.ImageName
			};
		}
	}
}
