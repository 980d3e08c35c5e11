/*
 * Tracks one player's quest: its UserTask objects indexed by user task id, by task group id and,
 * on demand, by task id, along with the quest state. Tasks are registered through AddUserTask.
 * StartQuest resets every task and saves each one and then the quest through the DAO classes.
 * CheckChangeToFinishState moves a started quest to Finished once every task is Finished, and
 * IsQuestCanGetReward reports that state. The lookup dictionaries are created lazily, so they are
 * never null when read through their properties.
 */
using System.Collections.Generic;
using System.Linq;

namespace IXNETEC.Business
{
	/**
	 * A Quest is a collection of UserTask it contains, because of the criterion of a Task is finish when
	 * do a certain action certain time. So a Quest is also a collection of Task that player taking to do.
	 * In order to fulfil the requirement of the Quest, user have to finish all the Task in the Quest list
	 **/
	public class UserQuest
	{

		public int QuestId { get; set; }
		public QuestType QuestType { get; set; }
        public QuestState QuestState { get; set; }
		public Quest Quest { get; set; }
		/// <summary>
		/// Primary store, keyed by UserTaskId; adding a second task with the same id replaces the
		/// first.
		/// </summary>
		private Dictionary<int, UserTask> _userTaskDictionary;
		/// <summary>
		/// Maps RefTaskGroupId to UserTaskId, so each group holds one task; RemoveTaskRef deletes
		/// through this map.
		/// </summary>
		private Dictionary<int, int> _taskGroupIdToUserTaskIdDictionary;
		/// <summary>
		/// Cache filled by GetUserTaskIdByTaskId; AddUserTask and RemoveTaskRef do not update
		/// entries already in it.
		/// </summary>
		private Dictionary<int, List<int>> _taskIdToUserTaskIdList;
        private HashSet<int> _taskIdExist;

        private Dictionary<int, UserTask> UserTaskDictionary {
			get {
				if (_userTaskDictionary == null) {
					_userTaskDictionary = new Dictionary<int, UserTask> ();
				}
				return _userTaskDictionary;
			}

		}

		private Dictionary<int, int> TaskGroupIdToUserTaskIdDictionary {
			get {
				if (_taskGroupIdToUserTaskIdDictionary == null) {
					_taskGroupIdToUserTaskIdDictionary = new Dictionary<int, int> ();
				}
				return _taskGroupIdToUserTaskIdDictionary;
			}

		}

		private Dictionary<int, List<int>> TaskIdToUserTaskIdList {
			get {
				if (_taskIdToUserTaskIdList == null) {
					_taskIdToUserTaskIdList = new Dictionary<int, List<int>> ();
				}
				return _taskIdToUserTaskIdList;
			}

		}
        public IEnumerable<UserTask> AllUserTask {
            get 
            {
                return UserTaskDictionary.Values;
            }

        }

        /// <summary>
        /// Built from the tasks present at its first read and then kept, so tasks added or removed
        /// afterwards do not change the set.
        /// </summary>
        public HashSet<int> TaskIdExist
        {
            get
            {
                if (_taskIdExist == null) {
                    _taskIdExist = new HashSet<int>();
                    foreach (UserTask ut in UserTaskDictionary.Values) {
                        if (!_taskIdExist.Contains(ut.TaskId)) {
                            _taskIdExist.Add(ut.TaskId);
                        }
                    }
                }
                return _taskIdExist;
            }
		}

        private string _questTitleKey;

        public string QuestTitleKey {
			get {
				if (_questTitleKey == null) {
					// QuestId 7 gives "MainQuestTitle7"; the key is cached, so a later QuestId
					// change is not reflected.
					_questTitleKey = string.Format ("MainQuestTitle{0}", QuestId);
				}
				return _questTitleKey;
			}
		}

		/// <summary>
		/// The first call for a taskId computes and caches the list; an id with no tasks caches and
		/// returns an empty list.
		/// </summary>
		public List<int> GetUserTaskIdByTaskId(int taskId) {
			if (!TaskIdToUserTaskIdList.ContainsKey (taskId)) {
				TaskIdToUserTaskIdList [taskId] = UserTaskDictionary.Values.Where (x => x.TaskId == taskId).Select(x => x.UserTaskId).ToList();
			}
			return TaskIdToUserTaskIdList [taskId];
		}

        public void AddUserTask(UserTask ut) {
			// If an earlier task used the same RefTaskGroupId, the group map now points to this
			// task, while the earlier task stays in UserTaskDictionary.
			UserTaskDictionary [ut.UserTaskId] = ut;
            TaskGroupIdToUserTaskIdDictionary [ut.RefTaskGroupId] = ut.UserTaskId;
        }

        public UserTask GetUserTask(int userTaskId) {
            if (UserTaskDictionary.ContainsKey(userTaskId)) {
                    return UserTaskDictionary [userTaskId];
				}
            return null;
        }

        public UserTask GetUserTaskByTaskGroupId(int taskGroupId) {
            if (TaskGroupIdToUserTaskIdDictionary.ContainsKey(taskGroupId)) {
                int userTaskId = TaskGroupIdToUserTaskIdDictionary [taskGroupId];
                if (UserTaskDictionary.ContainsKey (userTaskId)) {
                    return UserTaskDictionary [userTaskId];
                }
            }
            return null;
        }

        /// <summary>
        /// The key is a task group id; both the group mapping and the user task it points to are
        /// dropped, and an unknown key does nothing.
        /// </summary>
        public void RemoveTaskRef(int key) {
            if (TaskGroupIdToUserTaskIdDictionary.ContainsKey (key)) {
                int userTaskId = TaskGroupIdToUserTaskIdDictionary [key];
                TaskGroupIdToUserTaskIdDictionary.Remove (key);
                if (UserTaskDictionary.ContainsKey (userTaskId)) {
                    UserTaskDictionary.Remove (userTaskId);
                }
            }
        }

		public int[] GetTaskGroupIdList() {
			return TaskGroupIdToUserTaskIdDictionary.Keys.ToArray<int>();
		}

		public void StartQuest() {
			QuestState = QuestState.Started;
            foreach (UserTask ut in AllUserTask) {
                ut.TaskState = TaskState.Started;
				// Every task restarts from zero progress, and each task is saved before the quest
				// itself.
				ut.TotalAmount = 0;
                IXNETEC.Models.UserTaskDao.Save(ut);
            }
			IXNETEC.Models.UserQuestDao.Save(this);
		}

		public bool CheckChangeToFinishState() {
			
			// Only a Started quest can move to Finished, so a call after success returns false; a
			// started quest with no tasks finishes at once.
			if (QuestState == QuestState.Started) {
				foreach (UserTask ut in UserTaskDictionary.Values) {
					if (ut.TaskState != TaskState.Finished) {
						return false;
					}
				}
				QuestState = QuestState.Finished;
                IXNETEC.Models.UserQuestDao.Save(this);
				return true;
			}
			return false;
		}

		public bool IsQuestCanGetReward () {
			return QuestState == QuestState.Finished;
		}

	}
}
