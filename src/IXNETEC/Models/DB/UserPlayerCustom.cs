using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーのキャラクターのカスタム
    [Table("user_player_custom")]
    public class UserPlayerCustom : IDataAccessObject
    {
        // ユーザーのキャラクターのカスタムID
        [PrimaryKey, Column("player_custom_id")]
        public int PlayerCustomId { get; set; }
        // 所有状態
        [Column("owned")]
        public int Owned { get; set; }
        // 着用状態
        [Column("wear")]
        public bool Wear { get; set; }
    }
}
