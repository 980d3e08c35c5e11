using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class PlayerCustomDao
	{
		public static IEnumerable<Business.PlayerCustom> GetAll()
		{
			// The whole table is materialized first; the returned sequence maps rows lazily and
			// builds new objects on each enumeration.
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<PlayerCustom>().ToList();

			return table.Select(playerCustom => Map(playerCustom));
		}

		/// <summary>
		/// Integer columns are cast straight to enums with no range check, so an unknown code
		/// becomes an undefined enum value instead of failing.
		/// </summary>
		private static Business.PlayerCustom Map(PlayerCustom playerCustom)
		{
			return new Business.PlayerCustom()
			{
				PlayerCustomId = playerCustom.PlayerCustomId,
				Sequence = playerCustom.Sequence,
				Gender = (Business.Gender)playerCustom.Gender,
				Type = (Business.PlayerCustomType)playerCustom.Type,
				SkillId = playerCustom.SkillId,
				SkillAmount = playerCustom.SkillAmount,
				SkillRank = playerCustom.SkillRank,
				UnlockType = (Business.PlayerCustomUnlockType)playerCustom.UnlockType,
				UnlockValue = playerCustom.UnlockValue,
				ImageName = playerCustom.ImageName
			};
		}
	}
}
