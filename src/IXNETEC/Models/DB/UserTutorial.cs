/*
 * Maps rows of the user_tutorial table through SQLite4Unity3d. TutorialName and
 * RequireTutorialName are plain strings, so any link between tutorials is matched by name, not by
 * key.
 */
using Melsatra.Data;
using SQLite4Unity3d;
using UnityEngine;

namespace IXNETEC.Models.DB
{
    [Table("user_tutorial")]
    public class UserTutorial : IDataAccessObject
    {
        [PrimaryKey, AutoIncrement]
        [Column("user_tutorial_id")]
        public int UserTutorialId { get; set; }

        [Column("tutorial_name")]
        public string TutorialName { get; set; }
        
        [Column("require_tutorial_name")]
        public string RequireTutorialName { get; set; }
        
        [Column("action_type")]
        public string ActionType { get; set; }
    }
}
