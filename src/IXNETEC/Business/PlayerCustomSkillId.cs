namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the skills that player customizations carry (the skill table's 3xx rows). The code names
    /// 301, 302, 306 and 308 by number where it uses them.
    /// </summary>
    public class PlayerCustomSkillId
    {
        public const int FirstLevelUp = 303;
        public const int HideBonus = 304;
        public const int SpawnRateFrenzy = 305;
        public const int TraderCooldownReduction = 307;
    }
}
