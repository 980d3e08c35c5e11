/*
 * Loads every Skill row through the shared static connection and returns Business.Skill copies,
 * made field by field by the private Map.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class SkillDao
	{
		public static IEnumerable<Business.Skill> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.Skill>().ToList();
			return table.Select(skill => Map(skill));
		}

		private static Business.Skill Map(DB.Skill skill)
		{
			// RequireSkillId and RequireCompetitionId are copied as plain values, with no lookup
			// of the rows they name.
			return new Business.Skill()
			{
				SkillId = skill.SkillId,
				RequireSkillId = skill.RequireSkillId,
				RequireSkillLevel = skill.RequireSkillLevel,
				RequireCompetitionId = skill.RequireCompetitionId,
				SkillType = skill.SkillType,
				Icon = skill.Icon,
				DisplayLocation = skill.DisplayLocation
			};
		}
	}
}
