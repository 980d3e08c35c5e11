/*
 * Reads the Quest table and turns each row into a Business.Quest through a private copy of nine
 * fields.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class QuestDao
	{
		public static IEnumerable<Business.Quest> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.Quest>().ToList();
			return table.Select(quest => Map(quest));
		}

		private static Business.Quest Map(DB.Quest quest)
		{
			// PrerequisiteQuestId and TaskGroupId stay raw keys, and Map does not look up the
			// quests or task groups they refer to.
			return new Business.Quest()
			{
				QuestId = quest.QuestId,
				Type = quest.Type,
				Location = quest.Location,
				CoinUnlock = quest.CoinUnlock,
				PrerequisiteQuestId = quest.PrerequisiteQuestId,
				TaskGroupId = quest.TaskGroupId,
				RewardType = quest.RewardType,
				RewardAmount = quest.RewardAmount,
				RewardAmount2 = quest.RewardAmount2,
			};
		}
	}
}
