/*
 * Notification hooks: Init and ScheduleLocalNotification have empty bodies, and the static receive
 * handler only logs the message.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IXNETEC.Services
{
    public class NotificationService
    {
        public void Init(string appId, string googleProjectId = null)
        {
        }

        static void OnNotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive)
        {
            Debug.Log("recevie notification: " + message);
        }

        public void ScheduleLocalNotification()
        {
        }
    }
}
