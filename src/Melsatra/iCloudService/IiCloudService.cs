using System;


namespace Melsatra.iCloudService
{
  public interface IiCloudService
  {
    /// <summary>
    /// Replaces the player's cloud record with data; cb gets whether it was stored.
    /// </summary>
    void AddDataToCloud(iCloudStoreData data, Action<bool> cb);

    /// <summary>
    /// cb gets the player's cloud record, or null when there is none or the cloud is not available.
    /// </summary>
    void GetFileFromCloud(Action<iCloudStoreData> cb);
  }
}
