/*
 * Maps a task_list row: a task id and its type string.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("task_list")]
    public class TaskList : IDataAccessObject
    {
        /// <summary>
        /// Not AutoIncrement, so the caller supplies the task id.
        /// </summary>
        [Column("task_id"), PrimaryKey] public
            int TaskId { get; set; }

        [Column("task_type")]
        public string TaskType { get; set; }
    }
}
