/*
 * Maps rows of skill_upgrade to objects, one row per skill id and level with its cost and values.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("skill_upgrade")]
    public class SkillUpgrade : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("skill_upgrade_id")]
        public int SkillUpgradeId { set; get; }
        /// <summary>
        /// SkillId and Level each carry their own Indexed attribute, so the library builds two
        /// separate indexes rather than one on the pair, and nothing stops duplicate
        /// skill-and-level rows.
        /// </summary>
        [Indexed, Column("skill_id")]
        public int SkillId { set; get; }
        [Indexed, Column("level")]
        public int Level { set; get; }
        [Column("currency_type")]
        public string CurrencyType { set; get; }
        [Column("currency_cost")]
        public long CurrencyCost { set; get; }
        [Column("amount")]
        public float Amount { set; get; }
        [Column("duration")]
        public int Duration { set; get; }
        [Column("cooldown_time")]
        public int CooldownTime { set; get; }
    }
}
