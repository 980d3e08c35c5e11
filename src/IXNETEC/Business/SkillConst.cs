namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the player skills that the loans use.
    /// </summary>
    public class SkillConst
    {
        public enum Enum
        {
            Debt = 129,
            ShortenInterestReturnPeriod = 128
        }
    }
}
