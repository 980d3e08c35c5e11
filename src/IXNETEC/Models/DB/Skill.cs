/*
 * Maps rows of the skill table to objects, with an id that SQLite assigns on insert.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("skill")]
    public class Skill : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("skill_id")]
        public int SkillId { set; get; }
        [Column("name")]
        public string Name { set; get; }
        [Column("description")]
        public string Description { set; get; }
        /// <summary>
        /// RequireSkillId and RequireCompetitionId are plain int columns with no declared foreign
        /// key, so any link to other rows depends on the code that reads them.
        /// </summary>
        [Column("require_skill_id")]
        public int RequireSkillId { set; get; }
        [Column("require_skill_level")]
        public int RequireSkillLevel { set; get; }
        [Column("require_competition_id")]
        public int RequireCompetitionId { set; get; }
        [Column("skill_type")]
        public string SkillType { set; get; }
        [Column("icon")]
        public string Icon { set; get; }
        /// <summary>
        /// DisplayLocation is kept as free text.
        /// </summary>
        [Column("display_location")]
        public string DisplayLocation { set; get; }
    }
}
