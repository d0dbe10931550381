/*
 * One notification's payload; RGPushNotification keys its schedule by pnid.
 */
namespace ZalreLia
{
	public class PushNotificationData
	{
		public int pnid;
		public string message;
		public string pushData;
	}
}
