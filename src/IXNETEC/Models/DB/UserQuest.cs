using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
	// 指揮書
    [Table("user_quest")]
    public class UserQuest : Melsatra.Data.IDataAccessObject
    {
        // 指揮書ID
        [PrimaryKey, Column("quest_id")]
        public int QuestId { get; set; }
        // 指揮書の種類
        [Column("quest_type")]
        public int QuestType { get; set; }
        // 指揮書の状態
        [Column("quest_state")]
        public int QuestState { get; set; }
    }
}
