/*
 * Device-info classes built on DeviceInfoAndroid: one empty subclass and an Amazon variant that
 * reports the Amazon platform.
 */
using ZalreLia.Utilities;
using UnityEngine;

namespace ZalreLia.Utilities
{
    public class DeviceInfo : DeviceInfoAndroid
    {
    }
    public class DeviceInfoAmazon : DeviceInfoAndroid
    {
        private static DeviceInfoAmazon _instance;
        /// <summary>
        /// Creates the Amazon instance and registers it with DeviceInfoManager only on the first
        /// call, and later calls return that same object.
        /// </summary>
        public static DeviceInfoAndroid Initialize()
        {
            if (_instance == null)
            {
                _instance = new DeviceInfoAmazon();
                DeviceInfoManager.Initialize(_instance);
            }
            return _instance;
        }
        public override ZalreLia.Plateform GetPlatform()
        {
            return ZalreLia.Plateform.Amazon;
        }
    }
}
