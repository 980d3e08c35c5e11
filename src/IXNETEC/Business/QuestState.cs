namespace IXNETEC.Business
{
    /// <summary>
    /// A quest's progress, in order. Stored in the save as its int value.
    /// </summary>
    public enum QuestState
    {
        Locked,
        Ready,
        Started,
        Finished,
        Rewarded,
        CoolDown
    }
}
