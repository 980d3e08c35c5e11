namespace Melsatra.MailService
{
  /// <summary>
  /// A server mail as the save keeps it. MailId is the save's own id for the mail; Taken marks a
  /// mail whose rewards the game has received, so it is never listed or granted again.
  /// </summary>
  [Table("server_mail")]
  public class ServerMailRecord
  {
    [PrimaryKey, AutoIncrement, Column("mail_id")]
    public int MailId { get; set; }
    [SQLite.Unique, Column("server_mail_id")]
    public int ServerMailId { get; set; }
    [Column("title")]
    public string Title { get; set; }
    [Column("message")]
    public string Message { get; set; }
    [Column("mail_type")]
    public string MailType { get; set; }
    [Column("display_icon")]
    public string DisplayIcon { get; set; }
    [Column("sender_info")]
    public string SenderInfo { get; set; }
    /// <summary>
    /// The rewards as a JSON list of {"type", "value", "icon"}.
    /// </summary>
    [Column("rewards")]
    public string Rewards { get; set; }
    /// <summary>
    /// Server time in Unix seconds.
    /// </summary>
    [Column("received_time")]
    public long ReceivedTime { get; set; }
    [Column("taken")]
    public bool Taken { get; set; }
    [Column("taken_time")]
    public long TakenTime { get; set; }
  }
}
