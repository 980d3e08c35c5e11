using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SQLite4Unity3d;


namespace Melsatra.Data
{
  /// <summary>
  /// Opens the player's save and reaches the game's config file through the same connection. The
  /// save holds the user tables: the row classes whose names start with "User".
  /// </summary>
  public class TTBSQLiteDatabaseService
  {
    private const string ConfigSchema = "app";

    public event Action<SQLiteConnection> Connected;
    public event Action Disconnected;

    public SQLiteConnection Connection { get; private set; }
    public string UserFileName { get; private set; }
    public string AppFileName { get; private set; }

    public string GetFilePath(string fileName)
    {
      return CommonUIFunction.GetFilePath(fileName);
    }

    public void Init(string userFileName, string appFileName)
    {
      UserFileName = userFileName;
      AppFileName = appFileName;
      Connect();
    }

    /// <summary>
    /// A save that does not exist yet is created with the user tables.
    /// </summary>
    public void Connect()
    {
      if (Connection != null)
      {
        return;
      }
      var userPath = GetFilePath(UserFileName);
      var isNew = !File.Exists(userPath);
      Directory.CreateDirectory(Path.GetDirectoryName(userPath));
      Connection = new SQLiteConnection(userPath, SQLite.SQLiteOpenFlags.ReadWrite | SQLite.SQLiteOpenFlags.Create);
      Connection.Execute("ATTACH DATABASE ? AS " + ConfigSchema, GetFilePath(AppFileName));
      if (isNew)
      {
        CreateUserTables();
      }
      if (Connected != null)
      {
        Connected(Connection);
      }
    }

    public void Disconnect()
    {
      if (Connection == null)
      {
        return;
      }
      Connection.Close();
      Connection = null;
      if (Disconnected != null)
      {
        Disconnected();
      }
    }

    /// <summary>
    /// Brings a save written by an earlier version up to date: missing user tables are created and
    /// missing columns added.
    /// </summary>
    public void Upgrade(IList<int> previousVersion)
    {
      CreateUserTables();
    }

    private void CreateUserTables()
    {
      foreach (var type in UserTableTypes())
      {
        Connection.CreateTable(type);
      }
    }

    private static IEnumerable<Type> UserTableTypes()
    {
      return typeof(TTBSQLiteDatabaseService).Assembly.GetTypes()
        .Where(t => t.IsClass && !t.IsAbstract && typeof(IDataAccessObject).IsAssignableFrom(t) && t.Name.StartsWith("User"))
        .OrderBy(t => t.FullName);
    }
  }
}
