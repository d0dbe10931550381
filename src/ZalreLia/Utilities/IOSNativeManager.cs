/*
 * Declares static extern entry points into native functions linked into the app binary itself,
 * which the "__Internal" library name selects. The class holds no state, so callers invoke each
 * function directly.
 */
using System.Runtime.InteropServices;

namespace ZalreLia.Utilities
{
    internal class IOSNativeManager
    {
        [DllImport ("__Internal")]
        public static extern bool _IsNotificationEnabled();

        [DllImport ("__Internal")]
        public static extern void _ConfigurePushNotification(string iOS_gameId, string pushServerUrl);


        /// <summary>
        /// Each of these three getters returns a managed string that the runtime's default
        /// marshalling builds from the native return value.
        /// </summary>
        [DllImport ("__Internal")]
        public static extern string _GetRemoteNotificationFileData();

        [DllImport ("__Internal")]
        public static extern string _GetLocalNotificationFileData();

        [DllImport ("__Internal")]
        public static extern string _GetRewardNotificationFileData();

        /// <summary>
        /// Both scheduling calls take the time as a long and an int id.
        /// </summary>
        [DllImport ("__Internal")]
        public static extern void _ScheduleLocalNoti_URL(string message, string urlToLaunch, string dataForDeveloper, int id, long timeInMillis);

        [DllImport ("__Internal")]
        public static extern void _ScheduleLocalNoti_Message(string message, string dataForDeveloper, int id, long timeInMillis);


        [DllImport ("__Internal")]
        public static extern void _CancelLocalNotification(int pushId);
    }
}
