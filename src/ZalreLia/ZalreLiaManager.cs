/*
 * Entry points the game calls into the SDK: boot-time setup, analytics events and push
 * registration. Sending an event and registering for push both first fetch the shared
 * PluginsManager from ProjectManager.GetInstance, which builds it on first use, and both return
 * early when that feature's flag is off. An event goes both to ZalreLiaCPPManager and to
 * PELLERIAManager.SendPELLERIA.
 */
using System;
using ZalreLia.CPPHelper;
using ZalreLia.GameBalancing;
using ZalreLia.PELLERIA;
using ZalreLia.Utilities;

namespace ZalreLia
{
	public static class ZalreLiaManager
	{
		/// <summary>
		/// Saved flag key, set to true by RegisterRGPushNotification.
		/// </summary>
		private const string KEY_PUSH_REGISTERED = "rg_push_notification_registered";

		public static void SendAnalyticsEvent(string eventName, string subEvent, string currencyName = "", string currencyValue = "", string accountBalance = "")
		{
			PluginsManager pluginsManager = ProjectManager.GetInstance();
			if (!pluginsManager.isAnalyticsEnabled)
			{
				return;
			}

			PELLERIAEventBase pelleriaEvent = new PELLERIAEventBase();
			pelleriaEvent.name = eventName;
			pelleriaEvent.subEvent = subEvent;
			pelleriaEvent.currencyName = currencyName;
			pelleriaEvent.currencyValue = currencyValue;
			pelleriaEvent.accountBalance = accountBalance;
			// Whole seconds since the Unix epoch in UTC, stored as text.
			pelleriaEvent.timeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
			pelleriaEvent.gameVersion = DeviceInfoManager.GetBuildVersion();

			// The native side receives only the name, the sub-event and the three currency
			// strings, not the timestamp or the game version.
			ZalreLiaCPPManager.SendPELLERIAEvent(pelleriaEvent.name, pelleriaEvent.subEvent, pelleriaEvent.currencyName, pelleriaEvent.currencyValue, pelleriaEvent.accountBalance);
			PELLERIAManager.SendPELLERIA(pelleriaEvent);
		}

		/// <summary>
		/// Starts the SDK in the boot scene: device info and native helpers, the analytics transport,
		/// and the game variables download.
		/// </summary>
		public static void Initialize()
		{
			ZalreLiaCPPManager.Initialize();
			// The analytics transport instance is set up here, after the native helpers and before
			// the native analytics start.
			RGPELLERIAManager.Initialize();
			ZalreLiaCPPManager.InitializeRGAnalytics();
			GameBalancingPlugin.Initialize(I2.Loc.LocalizationManager.CurrentLanguage, false, null);
		}

		public static void RegisterRGPushNotification()
		{
			PluginsManager pluginsManager = ProjectManager.GetInstance();
			if (!pluginsManager.isPushNotificationEnabled)
			{
				return;
			}
			// The flag is saved only when push is enabled; this method sends no request and only
			// logs the URL and the game id.
			RGPlayerPref.SetBool(KEY_PUSH_REGISTERED, true);
			ZalreLiaLogs.Log("ZalreLiaManager.RegisterRGPushNotification()->>Registered with " + pluginsManager.pushNotificationUrl + " for game " + pluginsManager.GameId);
		}
	}
}
