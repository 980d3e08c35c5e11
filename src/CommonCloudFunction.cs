/*
 * Packs the local database file and chosen PlayerPrefs values into an iCloudStoreData for cloud
 * saving, and writes such data back. Both directions copy only keys that are present. The version
 * value may come from either of two keys and is always written back under AppVersion.
 */
using System;
using System.IO;
using Melsatra.iCloudService;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonCloudFunction {

    /// <summary>
    /// The database path is under Application.streamingAssetsPath, and the file is attached only if
    /// it exists. With iCloudSave false, the stored sync timestamp is passed on unchanged instead
    /// of a new one.
    /// </summary>
    public static iCloudStoreData GetiCloudData(string dbFileName, bool iCloudSave = true)
    {
        string filePath = CommonUIFunction.GetFilePath(dbFileName);
        iCloudStoreData data = new iCloudStoreData();
        if (File.Exists(filePath))
        {
            data.AddFileValue(CommonString.CloudDB, filePath);
        }
        // The newer key wins; the older key's value is stored under the newer key name.
        if (PlayerPrefs.HasKey(CommonString.AppVersion))
        {
            data.AddStringValue(CommonString.AppVersion, PlayerPrefs.GetString(CommonString.AppVersion));
        }
        else if (PlayerPrefs.HasKey(CommonString.AppVersion_1_6_0))
        {
            data.AddStringValue(CommonString.AppVersion, PlayerPrefs.GetString(CommonString.AppVersion_1_6_0));
        }
        if (PlayerPrefs.HasKey(CommonString.HasCheatedKey))
        {
            data.AddIntValue(CommonString.HasCheatedKey, PlayerPrefs.GetInt(CommonString.HasCheatedKey));
        }
        if (PlayerPrefs.HasKey(CommonString.IsOldUserBefore1_3_0Key))
        {
            data.AddIntValue(CommonString.IsOldUserBefore1_3_0Key, PlayerPrefs.GetInt(CommonString.IsOldUserBefore1_3_0Key));
        }
        if (PlayerPrefs.HasKey(CommonString.StorePanelFacebookShareKey))
        {
            data.AddIntValue(CommonString.StorePanelFacebookShareKey, PlayerPrefs.GetInt(CommonString.StorePanelFacebookShareKey));
        }
        if (PlayerPrefs.HasKey(CommonString.LANGUAGE_SETTING))
        {
            data.AddIntValue(CommonString.LANGUAGE_SETTING, PlayerPrefs.GetInt(CommonString.LANGUAGE_SETTING));
        }
        if (PlayerPrefs.HasKey("fbAcceptedKey"))
        {
            data.AddStringValue("fbAcceptedKey", PlayerPrefs.GetString("fbAcceptedKey"));
        }
        if (PlayerPrefs.HasKey("fbRequestKey"))
        {
            data.AddStringValue("fbRequestKey", PlayerPrefs.GetString("fbRequestKey"));
        }

        // The timestamp is local time formatted with the current culture and saved as a string.
        if (iCloudSave)
        {
            
            string lastDate = DateTime.Now.ToString();
            data.AddStringValue(CommonString.LastiCloudDate, lastDate);
        }
        else
        {
            if (PlayerPrefs.HasKey(CommonString.LastiCloudDate))
            {
                data.AddStringValue(CommonString.LastiCloudDate, PlayerPrefs.GetString(CommonString.LastiCloudDate));
            }
        }

        return data;
    }

    /// <summary>
    /// Expects data shaped like GetiCloudData's output, with the database under CloudDB. The file
    /// is written first, so if the write throws, no PlayerPrefs change.
    /// </summary>
    public static void RestoreDataFromCloud(iCloudStoreData data, string dbFileName)
    {
        string filePath = CommonUIFunction.GetFilePath(dbFileName);
        byte[] fileData = data.GetFileByKey(CommonString.CloudDB);
        File.WriteAllBytes(filePath, fileData);

        if (data.HasAttKey(CommonString.AppVersion))
        {
            PlayerPrefs.SetString(CommonString.AppVersion, data.GetStringByKey(CommonString.AppVersion));
        }
        else if (data.HasAttKey(CommonString.AppVersion_1_6_0))
        {
            PlayerPrefs.SetString(CommonString.AppVersion, data.GetStringByKey(CommonString.AppVersion_1_6_0));
        }
        if (data.HasAttKey(CommonString.HasCheatedKey))
        {
            PlayerPrefs.SetInt(CommonString.HasCheatedKey, data.GetIntByKey(CommonString.HasCheatedKey));
        }
        if (data.HasAttKey(CommonString.IsOldUserBefore1_3_0Key))
        {
            PlayerPrefs.SetInt(CommonString.IsOldUserBefore1_3_0Key, data.GetIntByKey(CommonString.IsOldUserBefore1_3_0Key));
        }
        if (data.HasAttKey(CommonString.StorePanelFacebookShareKey))
        {
            PlayerPrefs.SetInt(CommonString.StorePanelFacebookShareKey, data.GetIntByKey(CommonString.StorePanelFacebookShareKey));
        }
        if (data.HasAttKey(CommonString.LANGUAGE_SETTING))
        {
            PlayerPrefs.SetInt(CommonString.LANGUAGE_SETTING, data.GetIntByKey(CommonString.LANGUAGE_SETTING));
        }
        if (data.HasAttKey(CommonString.LastiCloudDate))
        {
            PlayerPrefs.SetString(CommonString.LastiCloudDate, data.GetStringByKey(CommonString.LastiCloudDate));
        }
        if (data.HasAttKey("fbAcceptedKey"))
        {
            PlayerPrefs.SetString("fbAcceptedKey", data.GetStringByKey("fbAcceptedKey"));
        }
        if (data.HasAttKey("fbRequestKey"))
        {
            PlayerPrefs.SetString("fbRequestKey", data.GetStringByKey("fbRequestKey"));
        }

        // Writes the PlayerPrefs changes to storage now instead of at application quit.
        PlayerPrefs.Save();
    }
}
