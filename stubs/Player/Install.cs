// The stand-in for installing the app: the build's StreamingAssets go into the install folder, and
// each X.gamedata.sql becomes the database X.gamedata (Unity's asset import) where that is missing or
// older than the .sql. A save is never shipped, so it is never overwritten.
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Install
    {
        public static void Run()
        {
            var source = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            var target = Application.streamingAssetsPath;
            Directory.CreateDirectory(target);
            if (!Directory.Exists(source)) return;
            foreach (var file in Directory.GetFiles(source))
            {
                var name = Path.GetFileName(file);
                if (name.EndsWith(".gamedata.sql", StringComparison.Ordinal))
                {
                    var database = Path.Combine(target, name.Substring(0, name.Length - ".sql".Length));
                    if (!File.Exists(database) || File.GetLastWriteTimeUtc(database) < File.GetLastWriteTimeUtc(file))
                    {
                        Build(database, File.ReadAllText(file));
                    }
                    continue;
                }
                var copy = Path.Combine(target, name);
                if (!File.Exists(copy) || File.GetLastWriteTimeUtc(copy) < File.GetLastWriteTimeUtc(file))
                {
                    File.Copy(file, copy, true);
                }
            }
        }

        private static void Build(string database, string script)
        {
            var building = database + ".building";
            File.Delete(building);
            using (var connection = new SQLite.SQLiteConnection(building))
            {
                var result = SQLitePCL.raw.sqlite3_exec(connection.Handle, script, out var error);
                if (result != SQLitePCL.raw.SQLITE_OK)
                {
                    throw new InvalidOperationException("Building " + Path.GetFileName(database) + " failed: " + error);
                }
            }
            File.Move(building, database, true);
        }
    }
}
