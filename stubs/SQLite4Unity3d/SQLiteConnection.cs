// SQLite4Unity3d is sqlite-net under another namespace: its connection hands on to the NuGet package
// sqlite-net-pcl. The mapping attributes are aliased to sqlite-net's in src/Game.csproj.
namespace SQLite4Unity3d
{
    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath, bool storeDateTimeAsTicks = true)
            : base(databasePath, storeDateTimeAsTicks)
        {
        }

        public SQLiteConnection(string databasePath, SQLite.SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks = true)
            : base(databasePath, openFlags, storeDateTimeAsTicks)
        {
        }
    }
}
