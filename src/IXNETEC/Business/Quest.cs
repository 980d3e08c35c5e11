/*
 * One quest with a type string, location, coin unlock, prerequisite quest, task group, and a
 * reward type with two amounts. The QuestType property turns the Type string into a QuestType
 * value.
 */
using System;

namespace IXNETEC.Business
{
    public class Quest
    {
        public int QuestId
        {
            get;set;
        }
        public string Type
        {
            get;set;
        }
        public int Location
        {
            get;set;
        }
        public long CoinUnlock
        {
            get;set;
        }
        public int PrerequisiteQuestId
        {
            get;set;
        }
        public int TaskGroupId
        {
            get;set;
        }
        public string RewardType
        {
            get;set;
        }
        public long RewardAmount
        {
            get;set;
        }
        public long RewardAmount2 { get; set; }

        /// <summary>
        /// Only the exact string "Main" gives Main. Any other value, including null or "main",
        /// gives Dynamic.
        /// </summary>
        public QuestType QuestType
        {
            get
            {
                if (Type == "Main")
                {
                    return IXNETEC.Business.QuestType.Main;
                }
                else
                {
                    return IXNETEC.Business.QuestType.Dynamic;
                }   
            }
        }
    }
}
