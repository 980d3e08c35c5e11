using SQLite4Unity3d;


namespace Melsatra.Data
{
  /// <summary>
  /// Collects the rows saved or removed since the last Commit and writes them all at once.
  /// </summary>
  public interface IUnitOfWork
  {
    SQLiteConnection Connection { get; set; }

    void RegisterDirty(IDataAccessObject obj);

    void RegisterRemoved(IDataAccessObject obj);

    void Commit();
  }
}
