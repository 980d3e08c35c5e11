namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the skills that decorations carry (the skill table's 4xx rows).
    /// </summary>
    public class DecorationSkillId
    {
        public const int SpawnRateFrenzy = 403;
        public const int TraderCooldownReduction = 404;
    }
}
