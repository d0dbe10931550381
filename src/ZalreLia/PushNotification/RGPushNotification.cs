// Stand-in for the device's local push notifications: keeps the scheduled ones in memory and logs them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLia.PushNotification
{
	public static class RGPushNotification
	{
		/// <summary>
		/// Both maps are keyed by pnid and kept in step: scheduling writes to both, and cancelling
		/// removes from both.
		/// </summary>
		private static readonly Dictionary<int, PushNotificationData> m_ScheduledNotifications = new Dictionary<int, PushNotificationData>();
		private static readonly Dictionary<int, DateTime> m_ScheduledTimes = new Dictionary<int, DateTime>();

		public static void ScheduleLocalNotification(PushNotificationData data, long milliseconds)
		{
			// The fire time is local now plus the delay, so 60000 ms lands one minute ahead and a
			// negative delay gives a time already past.
			DateTime fireTime = DateTime.Now.AddMilliseconds(milliseconds);
			// Scheduling a pnid that is already present overwrites its data and fire time rather
			// than adding a second entry.
			m_ScheduledNotifications[data.pnid] = data;
			m_ScheduledTimes[data.pnid] = fireTime;
			Debug.Log("RGPushNotification: scheduled " + data.pnid + " at " + fireTime.ToString("u") + ": " + data.message + " [" + data.pushData + "]");
		}

		public static void CancelLocalNotification(int pnid)
		{
			// An unknown pnid does nothing and logs nothing.
			if (m_ScheduledNotifications.Remove(pnid))
			{
				m_ScheduledTimes.Remove(pnid);
				Debug.Log("RGPushNotification: cancelled " + pnid);
			}
		}
	}
}
