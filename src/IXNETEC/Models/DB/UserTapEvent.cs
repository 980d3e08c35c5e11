using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
	// ユーザーのタップイベント
    [Table("user_tap_event")]
    public class UserTapEvent : IDataAccessObject
    {
        // ユーザーのタップイベントID
        [AutoIncrement, PrimaryKey, Column("user_tap_event_id")]
        public int UserTapEventId { get; set; }
        // 順序
        [Column("sequence")]
        public int Sequence { get; set; }
        // 作動回数
        [Column("amount")]
        public long Amount { get; set; }
        // 作動に必要な回数
        [Column("require_amount")]
        public long RequireAmount { get; set; }
        // 行動タイプ
        [Column("action_type")]
        public string ActionType { get; set; }
        // 行動の残り時間
        [Column("action_remain_time")]
        public int ActionRemainTime { get; set; }
        // クールダウンの時にクリックの回数を0にする
        [Column("need_reset")]
        public bool NeedReset { get; set; }
        // ワールドマップID
        [Column("world_map_id")]
        public int WorldMapId { get; set; }
    }
}
