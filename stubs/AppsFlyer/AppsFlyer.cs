// Stand-in for the AppsFlyer attribution and analytics SDK (the static AppsFlyer class): it sends
// nothing, it logs each call through Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    private static string _appId;
    private static string _customerUserId;

    public static void setAppID(string appId)
    {
        _appId = appId;
        Debug.Log("AppsFlyer: app id " + appId);
    }

    public static void setCustomerUserID(string customerUserId)
    {
        _customerUserId = customerUserId;
        Debug.Log("AppsFlyer: customer user id " + customerUserId);
    }

    public static void trackAppLaunch()
    {
        Debug.Log("AppsFlyer: app launch of " + _appId + " by " + _customerUserId);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        var values = new List<string>();
        if (eventValues != null)
        {
            foreach (var pair in eventValues)
            {
                values.Add(pair.Key + "=" + pair.Value);
            }
        }
        Debug.Log("AppsFlyer: event " + eventName + " {" + string.Join(", ", values.ToArray()) + "}");
    }
}
