/*
 * Row type pairing a TaskId with its TaskType string.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TaskList)]
    public class TaskList
    {
        public int TaskId { get; set; }
        public string TaskType { get; set; }
    }
}
