/*
 * Groups the string constants used as key names and event names in the analytics layer: server
 * check keys, lifecycle event names, per-event field keys and device info keys.
 */
namespace ZalreLia.PELLERIA
{
	/// <summary>
	/// Key names for the server check JSON, used by DefaultPELLERIACheckJSONData. Changing a value
	/// breaks matching with stored or server data.
	/// </summary>
	internal sealed class PELLERIAKeys
	{
		//server key
		public const string STATUS = "status";
		public const string ENABLED = "enabled";
		public const string BULK_PELLERIA_EVENT_CAP = "bulkPelleriaEventCap"; 
		public const string OFFLINE_EVENT_LIMIT = "offlineEventLimit";
		public const string STATUS_VERSION = "statusversion";
		public const string MESSAGE = "message";
		public const string URL_PELLERIA = "pelleriaUrl";
		public const string EVENT_FILTER_VERSION = "eventFilterVersion";

		public const string VALID_EVENTS = "events";
		public const string VALID_EVENT_NAME = "eventName";
		public const string VALID_SUB_EVENTS = "subEvents";
		public const string VALID_SUB_EVENT_NAME = "subEventName";
	}

	internal sealed class PELLERIAEvents
	{
		//Events
		public const string EVENT_RESUME = "application_resume";
		public const string EVENT_PAUSE  = "application_pause";
		public const string EVENT_NEW_SESSION = "new_session";
		public const string EVENT_FIRST_LAUNCH = "firstLaunch";
		public const string EVENT_GAME_LAUNCH = "gameLaunch";
	}

	/// <summary>
	/// Field names for an event record. ONLINE and OFFLINE are also the values that
	/// PELLERIAEventBase stores in networkState, chosen by Util.IsNetworkAvailable.
	/// </summary>
	internal sealed class PELLERIAEventKeys
	{
		public const string NAME = "Name";
		public const string TIME_STAMP = "Timestamp";
		public const string SUB_EVENT_NAME = "Subevent";
		public const string CURRENCY_TYPE = "CurrencyType";
		public const string CURRENCY_VALUE = "CurrencyValue";
		public const string ACCOUNT_BALANCE = "AccountBalance";
		public const string REFERRAL_URL = "ReferralUrl";
		public const string NETWORK_STATUS = "NetworkStatus";
		public const string OFFLINE = "offline";
		public const string ONLINE = "online";

	}

	/// <summary>
	/// Unlike the other classes, these are static fields rather than const, so they are read at
	/// runtime and any code in the assembly can reassign them.
	/// </summary>
	internal sealed class InfoKeys{
		public static string DEVICE_ID = "DeviceID";
		public static string VENDOR_ID = "IdentifierForVendor";
		public static string DEVICE_UNIQUE_ID = "UniqueIdentifier";
		public static string MAC_ID = "MACId";
		public static string MAC_SHA1 = "MAC_SHA1";
		public static string PLATEFORM = "Platform";
		public static string DEVICE = "Device";
		public static string SESSIONS = "Sessions";
		public static string GAME_VERSION = "GameVersion";
		public static string GAME_ID = "GameID";

	}

}
