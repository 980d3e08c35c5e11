using System;
using System.Collections.Generic;
using System.IO;
using Melsatra.MailService.MiniJSON;


namespace Melsatra.iCloudService
{
  /// <summary>
  /// One cloud record: named values (strings and ints) and named files. A file's bytes are read
  /// when it is added, so later changes to the file are not in the record.
  /// </summary>
  public class iCloudStoreData
  {
    private const string AttributesKey = "att";
    private const string FilesKey = "file";

    private Dictionary<string, object> _attributes = new Dictionary<string, object>();
    private Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();

    public void AddFileValue(string key, string filePath)
    {
      _files[key] = File.ReadAllBytes(filePath);
    }

    public void AddStringValue(string key, string value)
    {
      _attributes[key] = value;
    }

    public void AddIntValue(string key, int value)
    {
      _attributes[key] = (long) value;
    }

    public bool HasFileKey(string key)
    {
      return _files.ContainsKey(key);
    }

    public bool HasAttKey(string key)
    {
      return _attributes.ContainsKey(key);
    }

    /// <summary>
    /// Null when the record holds no file under key.
    /// </summary>
    public byte[] GetFileByKey(string key)
    {
      byte[] data;
      return _files.TryGetValue(key, out data) ? data : null;
    }

    /// <summary>
    /// Null when the record holds no value under key.
    /// </summary>
    public string GetStringByKey(string key)
    {
      object value;
      return _attributes.TryGetValue(key, out value) && value != null ? Convert.ToString(value) : null;
    }

    /// <summary>
    /// 0 when the record holds no value under key.
    /// </summary>
    public int GetIntByKey(string key)
    {
      object value;
      return _attributes.TryGetValue(key, out value) && value != null ? Convert.ToInt32(value) : 0;
    }

    /// <summary>
    /// The record as text: a JSON object with the values under "att" and the files, in base64,
    /// under "file".
    /// </summary>
    public string GetiCloudString()
    {
      var files = new Dictionary<string, object>();
      foreach (var file in _files)
      {
        files[file.Key] = Convert.ToBase64String(file.Value);
      }
      var record = new Dictionary<string, object>
      {
        { AttributesKey, _attributes },
        { FilesKey, files }
      };
      return Json.Serialize(record);
    }

    /// <summary>
    /// Replaces this record's content with the record written by GetiCloudString. Text that is
    /// not such a record leaves the record empty and gives false.
    /// </summary>
    public bool EncodeFromiCloudString(string text)
    {
      _attributes = new Dictionary<string, object>();
      _files = new Dictionary<string, byte[]>();

      var record = Json.Deserialize(text) as Dictionary<string, object>;
      if (record == null)
      {
        return false;
      }

      object attributes;
      if (record.TryGetValue(AttributesKey, out attributes) && attributes is Dictionary<string, object>)
      {
        foreach (var attribute in (Dictionary<string, object>) attributes)
        {
          _attributes[attribute.Key] = attribute.Value;
        }
      }

      object files;
      if (record.TryGetValue(FilesKey, out files) && files is Dictionary<string, object>)
      {
        foreach (var file in (Dictionary<string, object>) files)
        {
          var base64 = file.Value as string;
          if (base64 == null)
          {
            continue;
          }
          try
          {
            _files[file.Key] = Convert.FromBase64String(base64);
          }
          catch (FormatException)
          {
            return false;
          }
        }
      }
      return true;
    }
  }
}
