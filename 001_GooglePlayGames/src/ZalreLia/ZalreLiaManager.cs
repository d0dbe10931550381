using System;
using UnityEngine;
using ZalreLia.CPPHelper;
using ZalreLia.PELLERIA;
using ZalreLia.Utilities;

namespace ZalreLia
{
	public static class ZalreLiaManager
	{
		private const string KEY_PUSH_REGISTERED = "rg_push_notification_registered";

		public static void SendAnalyticsEvent(string eventName, string subEvent, string currencyName = "", string currencyValue = "", string accountBalance = "")
		{
			PluginsManager pluginsManager = ProjectManager.GetInstance();
			if (!pluginsManager.isAnalyticsEnabled)
			{
				return;
			}

			string timeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
			PELLERIAEventBase pelleriaEvent = new PELLERIAEventBase(eventName, subEvent, currencyName, currencyValue, accountBalance, timeStamp);

			ZalreLiaCPPManager.SendPELLERIAEvent(pelleriaEvent.name, pelleriaEvent.subEvent, pelleriaEvent.currencyName, pelleriaEvent.currencyValue, pelleriaEvent.accountBalance);

			Debug.Log(string.Format("PELLERIA {0}={1} {2}={3} {4}={5} {6}={7} {8}={9} {10}={11} {12}={13}",
				PELLERIAEventKeys.NAME, pelleriaEvent.name,
				PELLERIAEventKeys.SUB_EVENT_NAME, pelleriaEvent.subEvent,
				PELLERIAEventKeys.CURRENCY_TYPE, pelleriaEvent.currencyName,
				PELLERIAEventKeys.CURRENCY_VALUE, pelleriaEvent.currencyValue,
				PELLERIAEventKeys.ACCOUNT_BALANCE, pelleriaEvent.accountBalance,
				PELLERIAEventKeys.TIME_STAMP, pelleriaEvent.timeStamp,
				InfoKeys.GAME_VERSION, pelleriaEvent.gameVersion));
		}

		public static void RegisterRGPushNotification()
		{
			PluginsManager pluginsManager = ProjectManager.GetInstance();
			if (!pluginsManager.isPushNotificationEnabled)
			{
				return;
			}
			RGPlayerPref.SetBool(KEY_PUSH_REGISTERED, true);
			ZalreLiaLogs.Log("ZalreLiaManager.RegisterRGPushNotification()->>Registered with " + pluginsManager.pushNotificationUrl + " for game " + pluginsManager.GameId);
		}
	}
}
