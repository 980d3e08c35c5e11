/*
 * Maps rows of the quest table to objects through SQLite4Unity3d's column attributes.
 */
using SQLite4Unity3d;
using System;

namespace IXNETEC.Models.DB
{
    [Table("quest")]
    public class Quest : Melsatra.Data.IDataAccessObject
    {
        /// <summary>
        /// PrimaryKey without AutoIncrement means SQLite does not assign QuestId, so each inserted
        /// row must carry its own unique id, and an insert that repeats an existing id fails.
        /// </summary>
        [PrimaryKey, Column("quest_id")]
        public int QuestId { set; get; }
        [Column("type")]
        public string Type { set; get; }
        [Column("location")]
        public int Location { set; get; }
        [Column("coin_unlock")]
        public long CoinUnlock { set; get; }
        [Column("prerequisite_quest_id ")]
        public int PrerequisiteQuestId { set; get; }
        [Column("task_group_id")]
        public int TaskGroupId { set; get; }
        [Column("reward_type")]
        public string RewardType { set; get; }
        /// <summary>
        /// Both reward amounts are long, so large rewards fit without overflow.
        /// </summary>
        [Column("reward_amount")]
        public long RewardAmount { set; get; }
        [Column("reward_amount_2")]
        public long RewardAmount2 { set; get; }
    }
}
