namespace Melsatra.EventService
{
  /// <summary>
  /// One running event as the server lists it. Times are server time in Unix seconds.
  /// </summary>
  public class ServerEventInfo
  {
    public int EventId { get; set; }
    public bool Iap { get; set; }
    public long StartBuyTime { get; set; }
    public long EndTime { get; set; }
  }
}
