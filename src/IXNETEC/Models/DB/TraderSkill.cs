/*
 * Maps a trader_skill row that links a trader id to a skill id and name, with the level that
 * unlocks the skill and a float amount.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("trader_skill")]
    public class TraderSkill : IDataAccessObject
    {
        [AutoIncrement, Column("trader_skill_id"), PrimaryKey]
        public int TraderSkillId { get; set; }

        /// <summary>
        /// Unlike in trader_dialog, the trader id here is not marked Indexed.
        /// </summary>
        [Column("trader_id")]
        public int TraderId { get; set; }

        [Column("skill_id")]
        public int SkillId { get; set; }

        [Column("skill_name")]
        public string SkillName { get; set; }

        [Column("skill_unlock_level")]
        public int SkillUnlockLevel { get; set; }

        [Column("amount")]
        public float Amount { get; set; }
    }
}
