/// <summary>
/// Events sent through Messager.
/// </summary>
public enum GameEvent
{
    DailyRewardRevice,
    ButtonBGChange
}
