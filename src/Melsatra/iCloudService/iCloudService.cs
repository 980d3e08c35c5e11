using System;
using System.Text;
using iCloud;
using UnityEngine;


namespace Melsatra.iCloudService
{
  /// <summary>
  /// Keeps one backup record per player in iCloud, as a single document holding the record's
  /// iCloud string.
  /// </summary>
  public class iCloudService : IiCloudService
  {
    private const string DocumentName = "melsatra_cloud_data.json";

    private bool _available;

    public void Init()
    {
      _available = iCloudDocumentStore.IsAvailable;
      if (!_available)
      {
        Debug.Log("iCloudService: iCloud is not available");
      }
    }

    public void AddDataToCloud(iCloudStoreData data, Action<bool> cb)
    {
      if (!_available || data == null)
      {
        if (cb != null)
        {
          cb(false);
        }
        return;
      }

      var bytes = Encoding.UTF8.GetBytes(data.GetiCloudString());
      iCloudDocumentStore.Save(DocumentName, bytes, cb);
    }

    public void GetFileFromCloud(Action<iCloudStoreData> cb)
    {
      if (!_available)
      {
        if (cb != null)
        {
          cb(null);
        }
        return;
      }

      iCloudDocumentStore.Load(DocumentName, bytes =>
      {
        iCloudStoreData data = null;
        if (bytes != null)
        {
          data = new iCloudStoreData();
          if (!data.EncodeFromiCloudString(Encoding.UTF8.GetString(bytes)))
          {
            Debug.LogWarning("iCloudService: the cloud record cannot be read");
            data = null;
          }
        }
        if (cb != null)
        {
          cb(data);
        }
      });
    }
  }
}
