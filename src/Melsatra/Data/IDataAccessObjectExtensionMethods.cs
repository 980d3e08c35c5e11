using SQLite4Unity3d;


namespace Melsatra.Data
{
  public static class IDataAccessObjectExtensionMethods
  {
    public static SQLiteConnection Connection { get; set; }

    public static IUnitOfWork UnitOfWork { get; set; }

    /// <summary>
    /// Inserts the row at once; an auto-increment id is written back into it.
    /// </summary>
    public static void Create(this IDataAccessObject obj)
    {
      Connection.Insert(obj);
    }

    /// <summary>
    /// Updates the row on the next unit-of-work commit, or at once when there is no unit of work.
    /// </summary>
    public static void Save(this IDataAccessObject obj)
    {
      if (UnitOfWork != null)
      {
        UnitOfWork.RegisterDirty(obj);
      }
      else
      {
        Connection.Update(obj);
      }
    }

    /// <summary>
    /// Deletes the row on the next unit-of-work commit, or at once when there is no unit of work.
    /// </summary>
    public static void Remove(this IDataAccessObject obj)
    {
      if (UnitOfWork != null)
      {
        UnitOfWork.RegisterRemoved(obj);
      }
      else
      {
        Connection.Delete(obj);
      }
    }
  }
}
