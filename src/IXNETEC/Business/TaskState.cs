namespace IXNETEC.Business
{
    /// <summary>
    /// Stored in the save as its int value.
    /// </summary>
    public enum TaskState
    {
        Started,
        Finished
    }
}
