namespace IXNETEC.Business
{
    /// <summary>
    /// Stored in the save as its int value. Quest.QuestType reads a quest row's Type as Main or
    /// Dynamic; UserService starts and rewards the main line as General and restores it at launch
    /// as Tutorial, so the three names are one value.
    /// </summary>
    public enum QuestType
    {
        Main,
        Dynamic,
        General = Main,
        Tutorial = Main
    }
}
