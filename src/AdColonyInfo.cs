/*
 * Serializable holder for the ad service's app id, secret key and zone id.
 */
using System.Xml.Serialization;

[System.Serializable]
public class AdColonyInfo
{
    public string AppId;

    public string SecretKey;

    public string ZoneID;
}
