/*
 * Maps rows of player_custom to objects, with each column attribute written on the same line as
 * its property.
 */
using SQLite4Unity3d;
using System;

namespace IXNETEC.Models.DB
{
    [Table("player_custom")]
    public class PlayerCustom : Melsatra.Data.IDataAccessObject
    {
        
        [AutoIncrement, PrimaryKey, Column("player_custom_id")] public int PlayerCustomId { set; get; }
        [Column("sequence")] public int Sequence { set; get; }
        [Column("item_name")] public string ItemName { set; get; }
        [Column("gender")] public string Gender { set; get; }
        [Column("type")] public string Type { set; get; }
        /// <summary>
        /// SkillId is a plain int column with no declared link to the skill table.
        /// </summary>
        [Column("skill_id")] public int SkillId { set; get; }
        [Column("skill_amount")] public float SkillAmount { set; get; }
        [Column("skill_rank")] public int SkillRank { set; get; }
        [Column("unlock_type")] public string UnlockType { set; get; }
        /// <summary>
        /// UnlockValue is stored as a string even when it holds a number, so any code that reads it
        /// has to parse it.
        /// </summary>
        [Column("unlock_value")] public string UnlockValue { set; get; }
        [Column("image_name")] public string ImageName { set; get; }
        
    }
}
