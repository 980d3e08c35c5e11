namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the skills that player customizations carry (the skill table's 3xx rows).
    /// </summary>
    public class PlayerCustomSkillId
    {
        public const int FirstLevelUp = 301;
        public const int HideBonus = 302;
        public const int SpawnRateFrenzy = 303;
        public const int TraderCooldownReduction = 304;
    }
}
