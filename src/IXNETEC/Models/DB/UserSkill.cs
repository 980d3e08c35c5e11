using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーのスキル
    [Table("user_skill")]
    public class UserSkill : IDataAccessObject
    {
        // ユーザーのスキルID
        [AutoIncrement, PrimaryKey, Column("user_skill_id")]
        public int UserSkillId { get; set; }
        // スキルID
        [Column("skill_id")]
        public int SkillId { get; set; }
        // 習得レベル
        [Column("level")]
        public int Level { get; set; }
        // 行動タイプ
        [Column("action_type")]
        public string ActionType { get; set; }
        // 行動の残り時間
        [Column("action_remain_time")]
        public int ActionRemainTime { get; set; }
        // ワールドマップID
        [Column("world_map_id")]
        public int WorldMapId { get; set; }
    }
}
