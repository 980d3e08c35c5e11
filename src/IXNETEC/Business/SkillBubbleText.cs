/*
 * Maps a skill id to a fixed short bubble string through a switch. Ids 105 to 111, 113 and 114
 * each have their own text. Every other id, including 112, falls through to the empty string, so
 * callers never get null.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    public class SkillBubbleText
    {
        public static string GetSkillBubbleText(int skillId)
        {
            string bubbleText = string.Empty;
            switch (skillId)
            {
                case 105: bubbleText = "叮!"; break;
                case 106: bubbleText = "自动交易!"; break;
                case 107: bubbleText = "重要交易!"; break;
                case 108: bubbleText = "激励!"; break;
                case 109: bubbleText = "学习、分享!"; break;
                case 110: bubbleText = "启发式领导!"; break;
                case 111: bubbleText = "荣誉!"; break;
                case 113: bubbleText = "宝石猎人!"; break;
                case 114: bubbleText = "仰望星空!"; break;
            }
            return bubbleText;
        }
    }
}
