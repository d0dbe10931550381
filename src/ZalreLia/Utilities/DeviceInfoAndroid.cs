/*
 * The first Initialize call creates one DeviceInfoAndroid and registers it with DeviceInfoManager,
 * whose GetPlatform then asks it; later calls return that same instance.
 */
namespace ZalreLia.Utilities
{
	public class DeviceInfoAndroid
	{
		private static DeviceInfoAndroid _instance;

		public static DeviceInfoAndroid Initialize()
		{
			if (_instance == null)
			{
				_instance = new DeviceInfoAndroid();
				DeviceInfoManager.Initialize(_instance);
			}
			return _instance;
		}

		public virtual ZalreLia.Plateform GetPlatform()
		{
			return ZalreLia.Plateform.Android;
		}
	}
}
