/*
 * Serializable container that groups the settings objects for four third-party SDK plugins.
 */
using UnityEngine;

	[System.Serializable]
	public class PluginInfo
	{
		public AdColonyInfo AdColonyInfo;
		public AdjustInfo AdjustInfo;
		public OneSignalInfo OneSignalInfo;
		public IronSourceInfo IronSourceInfo;
	}
