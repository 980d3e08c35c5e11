/*
 * Row type linking a TraderId to a dialog string of a given TraderDialogType.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TraderDialog)]
    public class TraderDialog
    {
        public int TraderDialogId { get; set; }
        public int TraderId { get; set; }
        public string TraderDialogType { get; set; }
        public string Dialog { get; set; }
    }
}
