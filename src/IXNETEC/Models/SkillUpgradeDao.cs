/*
 * Reads all SkillUpgrade rows and returns them as Business.SkillUpgrade objects, one per row, each
 * built by a private field-by-field copy.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class SkillUpgradeDao
	{
		public static IEnumerable<Business.SkillUpgrade> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.SkillUpgrade>().ToList();
			return table.Select(skillUpgrade => Map(skillUpgrade));
		}

		private static Business.SkillUpgrade Map(DB.SkillUpgrade skillUpgrade)
		{
			// Rows are not grouped or ordered by SkillId or Level; they come back in whatever
			// order the table query returns them.
			return new Business.SkillUpgrade()
			{
				SkillUpgradeId = skillUpgrade.SkillUpgradeId,
				SkillId = skillUpgrade.SkillId,
				Level = skillUpgrade.Level,
				CurrencyType = skillUpgrade.CurrencyType,
				CurrencyCost = skillUpgrade.CurrencyCost,
				Amount = skillUpgrade.Amount,
				Duration = skillUpgrade.Duration,
				CooldownTime = skillUpgrade.CooldownTime
			};
		}
	}
}
