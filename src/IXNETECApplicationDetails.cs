/*
 * Serializable application settings holding per-platform plugin info and an Android IAP key; the
 * ad, attribution and push service properties all read from AndroidPluginInfo, and
 * DefaultAdZoneKey is derived from its IronSource zones.
 */
using System;
using Melsatra;

[Serializable]
public class IXNETECApplicationDetails : ApplicationDetails
{
	/// <summary>
	/// Hides the base property; the cast throws if the current details are not
	/// IXNETECApplicationDetails.
	/// </summary>
	public static new IXNETECApplicationDetails CurrentDetails 
	{
		get { return (IXNETECApplicationDetails)ApplicationDetails.CurrentDetails; }
	}
	
	public AdColonyInfo AdcolonyInfo
	{
		get {return AndroidPluginInfo.AdColonyInfo;}
	}
	
	public AdjustInfo AdjustInfo
	{
		get {return AndroidPluginInfo.AdjustInfo;}
	}
	
	public OneSignalInfo OneSignalInfo
	{
		get {return AndroidPluginInfo.OneSignalInfo;}
	}
	
	public IronSourceInfo IronSourceInfo
	{
		get {return AndroidPluginInfo.IronSourceInfo;}
	}
	
	public string DefaultAdZoneKey
	{
		get
		{
			// Picks the first IronSource zone; an empty ZoneInfo array yields string.Empty instead
			// of an index error.
			if (IronSourceInfo.ZoneInfo.Length > 0)
			{
				return IronSourceInfo.ZoneInfo[0].ZoneID;
			}
			return string.Empty;
		}
	}
	
	
	public string AndroidIapKey;
	
	public PluginInfo IosPluginInfo;
	
	public PluginInfo AndroidPluginInfo;
	
	public PluginInfo AmazonPluginInfo;
}
