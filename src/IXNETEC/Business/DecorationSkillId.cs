namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the skills that decorations carry (the skill table's 4xx rows). The code names
    /// 402, 405, 406 and 407 by number where it uses them, and GoldenTablet is UserSkillId's.
    /// </summary>
    public class DecorationSkillId
    {
        public const int SpawnRateFrenzy = 403;
        public const int TraderCooldownReduction = 404;
    }
}
