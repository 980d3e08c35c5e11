/*
 * Maps a task_group row that links a group id to a task id, with a type string, two type ids and a
 * float amount.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("task_group")]
    public class TaskGroup : IDataAccessObject
    {
        /// <summary>
        /// Unlike most tables here, this key has no AutoIncrement, so each row must carry its own
        /// task_group_id before insert.
        /// </summary>
        [Column("task_group_id"), PrimaryKey] 
        public int TaskGroupId { get; set; }

        [Column("group_id")]
        public int GroupId { get; set; }

        [Column("task_id")]
        public int TaskId { get; set; }

        [Column("type")]
        public string Type { get; set; }

        [Column("type_id_1")]
        public int TypeId1 { get; set; }

        [Column("type_id_2")]
        public int TypeId2 { get; set; }

        [Column("task_amount")]
        public float TaskAmount { get; set; }
    }
}
