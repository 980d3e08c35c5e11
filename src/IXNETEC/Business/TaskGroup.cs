/*
 * Row type for TableName.TaskGroup linking a GroupId to a TaskId, with a Type string, two int type
 * ids and a float TaskAmount.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TaskGroup)]
    public class TaskGroup
    {
        public int TaskGroupId { get; set; }
        public int GroupId { get; set; }
        public int TaskId { get; set; }
        public string Type { get; set; }
        public int TypeId1 { get; set; }
        public int TypeId2 { get; set; }
        public float TaskAmount { get; set; }
    }
}
