/*
 * Static device facts: the platform comes from the DeviceInfoAndroid registered by Initialize and
 * falls back to Android before registration, while the build version and device id come straight
 * from Unity.
 */
using UnityEngine;

namespace ZalreLia.Utilities
{
	public static class DeviceInfoManager
	{
		public static string language = string.Empty;

		private static DeviceInfoAndroid m_DeviceInfo;

		public static void Initialize(DeviceInfoAndroid deviceInfo)
		{
			m_DeviceInfo = deviceInfo;
		}

		internal static ZalreLia.Plateform GetPlatform()
		{
			return m_DeviceInfo != null ? m_DeviceInfo.GetPlatform() : ZalreLia.Plateform.Android;
		}

		public static string GetBuildVersion()
		{
			return Application.version;
		}

		public static string GetDeviceUniqueIdentifier()
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
}
