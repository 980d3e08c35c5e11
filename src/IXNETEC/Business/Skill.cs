/*
 * One skill with its prerequisite skill and level, required competition, skill type, icon and
 * display location. Name and description are keys built from SkillId on first read and then
 * cached. The nested Type and Category enums each fix a number for a single entry.
 */
namespace IXNETEC.Business
{
    public class Skill
    {
        public enum Type
        {
            LendReturnPeriodReduce = 128
        }

        /// <summary>
        /// Skill groups by the world map whose skills they are; the loans' return skills are
        /// map 5's.
        /// </summary>
        public enum Category
        {
            Return = 5
        }

        public int SkillId
        {
            get;set;
        }
        string _nameKey;
        /// <summary>
        /// For SkillId 12 this gives "SkillName12", and Description gives "SkillDescription12".
        /// Neither is rebuilt if SkillId changes later.
        /// </summary>
        public string Name
        {
            get
            {
                if (_nameKey == null)
                {
                    _nameKey = string.Format("SkillName{0}", SkillId);
                }
                return _nameKey;
            }
        }
        string _description;
        public string Description
        {
            get
            {
                if (_description == null)
                {
                    _description = string.Format("SkillDescription{0}", SkillId);
                }
                return _description;
            }
        }
        public int RequireSkillId
        {
            get;set;
        }
        public int RequireSkillLevel
        {
            get;set;
        }
        public int RequireCompetitionId
        {
            get;set;
        }
        public string SkillType
        {
            get;set;
        }
        public string Icon
        {
            get;set;
        }
        public string DisplayLocation
        {
            get;set;
        }
    }
}
