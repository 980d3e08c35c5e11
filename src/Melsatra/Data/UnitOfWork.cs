using System.Collections.Generic;
using SQLite4Unity3d;


namespace Melsatra.Data
{
  public class UnitOfWork : IUnitOfWork
  {
    private readonly List<IDataAccessObject> _dirty = new List<IDataAccessObject>();
    private readonly List<IDataAccessObject> _removed = new List<IDataAccessObject>();

    public SQLiteConnection Connection { get; set; }

    public void RegisterDirty(IDataAccessObject obj)
    {
      if (!_dirty.Contains(obj) && !_removed.Contains(obj))
      {
        _dirty.Add(obj);
      }
    }

    public void RegisterRemoved(IDataAccessObject obj)
    {
      _dirty.Remove(obj);
      if (!_removed.Contains(obj))
      {
        _removed.Add(obj);
      }
    }

    /// <summary>
    /// Writes the pending updates, then the deletes. Without a connection nothing is written and
    /// the rows stay pending.
    /// </summary>
    public void Commit()
    {
      if (Connection == null)
      {
        return;
      }
      foreach (var obj in _dirty)
      {
        Connection.Update(obj);
      }
      foreach (var obj in _removed)
      {
        Connection.Delete(obj);
      }
      _dirty.Clear();
      _removed.Clear();
    }
  }
}
