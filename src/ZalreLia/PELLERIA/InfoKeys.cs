/*
 * Holds the string keys used for device and game identification values, such as device, vendor and
 * MAC identifiers, platform, session count, game version and game ID.
 */
namespace ZalreLia.PELLERIA
{
    sealed class InfoKeys
    {
        public static string DEVICE_ID = "DeviceID";
        public static string VENDOR_ID = "IdentifierForVendor";
        public static string DEVICE_UNIQUE_ID = "UniqueIdentifier";
        public static string MAC_ID = "MACId";
        public static string MAC_SHA1 = "MAC_SHA1";
        /// <summary>
        /// The field PLATEFORM holds the string "Platform", so stored data uses that spelling.
        /// </summary>
        public static string PLATEFORM = "Platform";
        public static string DEVICE = "Device";        
        public static string SESSIONS = "Sessions";
        public static string GAME_VERSION = "GameVersion";
        public static string GAME_ID = "GameID";
    }
}
