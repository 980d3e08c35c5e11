/*
 * Holds one task's progress within a quest; ChangeToFinishState marks the task Finished, sets
 * TotalAmount to the goal and saves it.
 */
namespace IXNETEC.Business
{
	/**
	 * A Task is collection tidbits of individual actions that a user have to do, to fulfil the quest 
	 **/
    public class UserTask
    {
		public int UserTaskId { get; set; }
        
		public int TaskId { get; set; }
        public QuestType QuestType { get; set; }
		public int QuestId { get; set; }
        public TaskState TaskState { get; set; }
		public double TotalAmount { get; set; }
        public int TypeId1 { get; set; }
        public int TypeId2 { get; set; }
        public double TaskAmount { get; set; }
        public double TargetAmount { get; set; }
        public int RefTaskGroupId { get; set; }
			
		/// <summary>
		/// The goal is the product of two factors: TaskAmount 5 and TargetAmount 3 give 15.
		/// </summary>
		public double FinalReachAmount {
			get {
				return TaskAmount * TargetAmount;
			}
		}

		private string _taskDescKey;

		public string TaskDescKey {
			get {
				if (_taskDescKey == null) {
					// TaskId 12 gives "TaskDescription12"; the key is cached, so a later TaskId
					// change is not reflected.
					_taskDescKey = string.Format ("TaskDescription{0}", TaskId);
				}
				return _taskDescKey;
			}
		}

		public void ChangeToFinishState() {
			TaskState = TaskState.Finished;
			TotalAmount = FinalReachAmount;
            IXNETEC.Models.UserTaskDao.Save(this);
        }

    }
}
