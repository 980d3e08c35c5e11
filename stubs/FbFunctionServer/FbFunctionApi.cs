// Stands in for the studio's Facebook-function server, whose fbSave_<version> and fbGetSave_<version>
// functions keep a player's progress by Facebook user id. The client's requests are plain calls;
// saves are files in the server's folder (GAME_SERVER_DIR, else a folder under the user's home), so
// any install signed in as the same player finds them. The update time is the file's, on the local
// clock. An empty game code or user id, or an address that is not the called function, is refused.
using System;
using System.IO;

namespace FbFunctionServer
{
    public static class FbFunctionApi
    {
        private static string Folder
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_SERVER_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game-player-server");
                }
                return Path.GetFullPath(dir);
            }
        }

        /// <summary>The save file of a player for the version that follows the function's name in the url.</summary>
        private static string SavePath(string url, string function, string gameCode, string fbId)
        {
            var name = url.Substring(url.LastIndexOf('/') + 1);
            if (!name.StartsWith(function, StringComparison.Ordinal) || string.IsNullOrEmpty(gameCode) || string.IsNullOrEmpty(fbId))
            {
                return null;
            }
            return Path.Combine(Folder, "fbSave", name.Substring(function.Length), gameCode, fbId + ".json");
        }

        /// <summary>fbSave_: keeps data as the player's save; gives its update time in Unix seconds, 0 when refused.</summary>
        public static long Save(string url, string gameCode, string fbId, string data)
        {
            var path = SavePath(url, "fbSave_", gameCode, fbId);
            if (path == null || data == null)
            {
                return 0;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, data);
            return new DateTimeOffset(File.GetLastWriteTimeUtc(path)).ToUnixTimeSeconds();
        }

        /// <summary>fbGetSave_: the player's save and its update time (null and 0 when none); false when refused.</summary>
        public static bool GetSave(string url, string gameCode, string fbId, out string data, out long updatedTime)
        {
            data = null;
            updatedTime = 0;
            var path = SavePath(url, "fbGetSave_", gameCode, fbId);
            if (path == null)
            {
                return false;
            }
            if (File.Exists(path))
            {
                data = File.ReadAllText(path);
                updatedTime = new DateTimeOffset(File.GetLastWriteTimeUtc(path)).ToUnixTimeSeconds();
            }
            return true;
        }
    }
}
