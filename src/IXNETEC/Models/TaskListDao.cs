/*
 * Loads every TaskList row and returns Business.TaskList objects that carry only their TaskId and
 * TaskType.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class TaskListDao
	{
		public static IEnumerable<Business.TaskList> GetAll()
		{
			// The table is read in full before any mapping takes place.
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.TaskList>().ToList();
			return table.Select(tg => Map(tg));
		}

		private static Business.TaskList Map(DB.TaskList tg)
		{
			return new Business.TaskList()
			{
				TaskId = tg.TaskId,
				TaskType = tg.TaskType,
			};
		}
	}
}
