/*
 * Reads all TaskGroup rows and returns Business.TaskGroup objects one per row, so several rows
 * that share a GroupId each come back separately.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class TaskGroupDao
	{
		public static IEnumerable<Business.TaskGroup> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.TaskGroup>().ToList();
			return table.Select(tg => Map(tg));
		}

        private static Business.TaskGroup Map(DB.TaskGroup tg)
		{
			// TaskId, TypeId1 and TypeId2 are copied as plain values, and nothing is looked up.
			return new Business.TaskGroup()
			{
				TaskGroupId = tg.TaskGroupId,
				GroupId = tg.GroupId,
                TaskId = tg.TaskId,
                Type = tg.Type,
                TypeId1 = tg.TypeId1,
                TypeId2 = tg.TypeId2,
                TaskAmount = tg.TaskAmount
			};
		}
	}
}
