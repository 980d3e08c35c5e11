namespace IXNETEC.Business
{
    /// <summary>
    /// Stored in the save as its int value.
    /// </summary>
    public enum QuestType
    {
        Main,
        Dynamic,
        General,
        Tutorial
    }
}
