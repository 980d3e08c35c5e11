using UnityEngine;

/// <summary>
/// Serializable settings record for the IronSource ad service: the app key and the named ad zones.
/// </summary>
[System.Serializable]
public class IronSourceInfo
{
	public string AppId;

	public IronSourceZoneInfo[] ZoneInfo;
}

[System.Serializable]
public class IronSourceZoneInfo
{
	public string Name;

	public string ZoneID;
}
