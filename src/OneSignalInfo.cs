/*
 * A serializable holder for the OneSignal app id and the Google project id.
 */
using UnityEngine;

[System.Serializable]
public class OneSignalInfo
{
	public string AppId;

	public string GoogleProjectId;
}
