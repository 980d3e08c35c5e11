using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーのキャラクター
    [Table("user_player")]
    public class UserPlayer : IDataAccessObject
    {
        // ユーザーのキャラクターID
        [AutoIncrement, PrimaryKey, Column("user_player_id")]
        public int UserPlayerId { get; set; }
        // キャラクターID
        [Column("player_character_id")]
        public int PlayerCharacterId { get; set; }
        // 行動タイプ
        [Column("action_type")]
        public string ActionType { get; set; }
        // 行動の残り時間
        [Column("action_remain_time")]
        public int ActionRemainTime { get; set; }
    }
}
