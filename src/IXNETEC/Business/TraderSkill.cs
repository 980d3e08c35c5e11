/*
 * Row type linking a trader to a skill unlocked at a given level, with a float Amount formatted
 * for display.
 */
using OutdatedSQLite;
using System;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TraderSkill)]
    public class TraderSkill
    {
        public int TraderSkillId { get; set; }
        public int TraderId { get; set; }
        public int SkillId { get; set; }

        private string _skillNameKey;
        public string SkillName
        {
            get
            {
                if(_skillNameKey == null)
                {
                    // Cached on first read and built from TraderId, so TraderId 4 gives
                    // TraderSkillName4.
                    _skillNameKey = string.Format("TraderSkillName{0}", TraderId);
                }
                return _skillNameKey;
            }
        }

        public int SkillUnlockLevel { get; set; }
        public float Amount { get; set; }
        public Skill Skill { get; set; }

        public string GetAmountStr()
        {
            // Fractions in (0, 1) scale by 100, so 0.25 shows 25. Amounts whose integer part is 1,
            // such as 1.5, also scale, to 150, unless SkillId is 206 or 405. Other values keep
            // their size, and the sign is dropped, so -0.3 shows 0.3.
            float a = Amount;
            if(Amount > 0 && Amount < 1)
            {
                a = a * 100;
            }
            else if((int)Amount == 1 && SkillId != 206 && SkillId != 405)
            {
                a = a * 100;
            }
            return Math.Abs(a).ToString();
        }
    }
}
