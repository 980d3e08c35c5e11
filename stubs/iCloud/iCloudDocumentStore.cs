// Stands in for the platform's iCloud store (the native call that keeps a document in the player's
// iCloud container): documents are files in an "iCloud" folder under Application.persistentDataPath.
// It is always available, and each call answers at once.
using System;
using System.IO;
using UnityEngine;

namespace iCloud
{
    public static class iCloudDocumentStore
    {
        private static string Folder { get { return Path.Combine(Application.persistentDataPath, "iCloud"); } }

        public static bool IsAvailable { get { return true; } }

        /// <summary>Writes the whole document, replacing an earlier one; cb gets whether it was written.</summary>
        public static void Save(string name, byte[] data, Action<bool> cb)
        {
            var ok = false;
            try
            {
                Directory.CreateDirectory(Folder);
                var path = Path.Combine(Folder, name);
                var temp = path + ".tmp";
                File.WriteAllBytes(temp, data);
                File.Move(temp, path, true);
                ok = true;
                Debug.Log("iCloud: saved " + name + " (" + data.Length + " bytes)");
            }
            catch (Exception e)
            {
                Debug.LogWarning("iCloud: cannot save " + name + ": " + e.Message);
            }
            if (cb != null) cb(ok);
        }

        /// <summary>cb gets the document's bytes, or null when there is none.</summary>
        public static void Load(string name, Action<byte[]> cb)
        {
            byte[] data = null;
            var path = Path.Combine(Folder, name);
            try
            {
                if (File.Exists(path)) data = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                Debug.LogWarning("iCloud: cannot load " + name + ": " + e.Message);
            }
            if (cb != null) cb(data);
        }
    }
}
