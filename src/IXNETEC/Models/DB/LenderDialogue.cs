/*
 * Maps rows of lender_dialogue to objects, one per text entry; LenderId is a plain int column
 * here, with no index or foreign key declared on it.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("lender_dialogue")]
    public class LenderDialogue : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("lender_dialogue_id")]
        public int LenderDialogueId { set; get; }
        [Column("lender_id")]
        public int LenderId { set; get; }
        [Column("TextType")]
        public string TextType { set; get; }
        [Column("Text")]
        public string Text { set; get; }
    }
}
