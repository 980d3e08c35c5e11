/*
 * Maps user task data between the business object and the database row, converting QuestType and
 * TaskState to and from int. GetAll reads the table but leaves the static row cache as it is. Only
 * Create adds entries, so Save and Remove reuse a cached row only for tasks created earlier in the
 * same run. Loaded tasks get a fresh row object on each call.
 */
using IXNETEC.Models.DB;
using Melsatra.Data;
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Models
{
    public static class UserTaskDao
    {
        private static UserTask Map(IXNETEC.Business.UserTask userTask)
        {
            UserTask dbUserTask = _dbObjectDictionary.ContainsKey(userTask.UserTaskId) ? _dbObjectDictionary[userTask.UserTaskId] : new UserTask();
            dbUserTask.UserTaskId = userTask.UserTaskId;
            dbUserTask.TaskId = userTask.TaskId;
            // Stores the enum as its underlying int. An undefined value round-trips unchanged,
            // because casting an int to an enum never checks the value.
            dbUserTask.QuestType = (int)userTask.QuestType;
            dbUserTask.QuestId = userTask.QuestId;
            dbUserTask.TaskState = (int)userTask.TaskState;
            dbUserTask.TotalAmount = userTask.TotalAmount;
            dbUserTask.TypeId1 = userTask.TypeId1;
            dbUserTask.TypeId2 = userTask.TypeId2;
            dbUserTask.TaskAmount = userTask.TaskAmount;
            dbUserTask.TargetAmount = userTask.TargetAmount;
            dbUserTask.RefTaskGroupId = userTask.RefTaskGroupId;
            return dbUserTask;
        }
        private static IXNETEC.Business.UserTask Map(UserTask userTask)
        {
            // Casts the stored ints back to QuestType and TaskState, the reverse of the casts in
            // the other Map.
            return new IXNETEC.Business.UserTask
            {
                UserTaskId = userTask.UserTaskId,
                TaskId = userTask.TaskId,
                QuestType = (IXNETEC.Business.QuestType)userTask.QuestType,
                QuestId = userTask.QuestId,
                TaskState = (IXNETEC.Business.TaskState)userTask.TaskState,
                TotalAmount = userTask.TotalAmount,
                TypeId1 = userTask.TypeId1,
                TypeId2 = userTask.TypeId2,
                TaskAmount = userTask.TaskAmount,
                TargetAmount = userTask.TargetAmount,
                RefTaskGroupId = userTask.RefTaskGroupId,
            };
        }

        public static IEnumerable<IXNETEC.Business.UserTask> GetAll ()
        {
            List<UserTask> dbList = IDataAccessObjectExtensionMethods.Connection.Table<UserTask>().ToList();
            // No cache refresh here, unlike the other DAOs in this folder that rebuild their cache
            // inside GetAll.
            return dbList.Select (Map);
        }

        public static void Create(this IXNETEC.Business.UserTask userTask) {
            var dbUserTask = Map(userTask);
            dbUserTask.Create();
            // The cache fills only here, so it holds exactly the tasks created since the type was
            // first used, unless one of these calls has thrown.
            _dbObjectDictionary.Add(dbUserTask.UserTaskId, dbUserTask);
            userTask.UserTaskId = dbUserTask.UserTaskId;
        }
        public static void Save(this IXNETEC.Business.UserTask userTask) {
            var dbUserTask = Map(userTask);
            dbUserTask.Save();
        }
        public static void Remove (this IXNETEC.Business.UserTask userTask) {
            var dbUserTask = Map(userTask);
            dbUserTask.Remove();
        }

        private static Dictionary<int, UserTask> _dbObjectDictionary = new Dictionary<int, UserTask>();
    }
}
