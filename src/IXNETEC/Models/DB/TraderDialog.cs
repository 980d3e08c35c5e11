/*
 * Maps a trader_dialog row that holds one dialog string for a trader id and a dialog type.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("trader_dialog")]
    public class TraderDialog : IDataAccessObject
    {
        [AutoIncrement, Column("trader_dialog_id"), PrimaryKey]
        public int TraderDialogId { get; set; }

        /// <summary>
        /// Both lookup columns are Indexed, so SQLite4Unity3d creates indexes for them when it
        /// creates the table.
        /// </summary>
        [Column("trader_id"), Indexed]
        public int TraderId { get; set; }

        [Column("trader_dialog_type"), Indexed]
        public string TraderDialogType { get; set; }

        [Column("dialog")]
        public string Dialog { get; set; }
    }
}
