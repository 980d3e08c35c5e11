/*
 * Maps one row of the user_task table to an object through SQLite4Unity3d attributes. The Table
 * attribute names the table, and each Column attribute names the column its property reads and
 * writes, so renaming a property leaves the stored schema unchanged.
 */
using Melsatra.Data;
using SQLite4Unity3d;
using UnityEngine;

namespace IXNETEC.Models.DB
{
    [Table("user_task")]
    public class UserTask : IDataAccessObject
    {
        /// <summary>
        /// The database assigns this id when a row is inserted.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        [Column("user_task_id")]
        public int UserTaskId { get; set; }

        [Column("task_id")]
        public int TaskId { get; set; }

        [Column("quest_type")]
        public int QuestType { get; set; }

        [Column("quest_id")]
        public int QuestId { get; set; }

        [Column("task_state")]
        public int TaskState { get; set; }

        [Column("total_amount")]
        public double TotalAmount { get; set; }

        [Column("type_id_1")]
        public int TypeId1 { get; set; }

        [Column("type_id_2")]
        public int TypeId2 { get; set; }

        [Column("task_amount")]
        public double TaskAmount { get; set; }

        [Column("target_amount")]
        public double TargetAmount { get; set; }
        
        [Column("ref_task_group_id")]
        public int RefTaskGroupId { get; set; }
    }
}
