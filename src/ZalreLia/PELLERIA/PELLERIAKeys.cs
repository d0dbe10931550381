/*
 * Lists constant key strings for a status request: enabled flag, bulk event cap, offline event
 * limit, status version, message, URL and valid events with their subevents.
 */
namespace ZalreLia.PELLERIA
{
    sealed class PELLERIAKeys
    {
        //PELLERIA Status request
        public const string STATUS = "status";
        public const string ENABLED = "enabled";
        public const string BULK_PELLERIA_EVENT_CAP = "bulkEventCap";
        public const string OFFLINE_EVENT_LIMIT = "offlineEventLimit";
        /// <summary>
        /// The string "statusversion" is all lowercase, unlike the camel-case strings around it, so
        /// matching must use it exactly.
        /// </summary>
        public const string STATUS_VERSION = "statusversion";
        public const string MESSAGE = "message";
        public const string URL_PELLERIA = "pelleriaUrl";
        public const string EVENT_FILTER_VERSION = "eventFilterVersion";

        /// <summary>
        /// The VALID_ prefix is only in the field names; the strings themselves are "events",
        /// "eventName", "subEvents" and "subEventName".
        /// </summary>
        public const string VALID_EVENTS = "events";
        public const string VALID_EVENT_NAME = "eventName";
        public const string VALID_SUB_EVENTS = "subEvents";
        public const string VALID_SUB_EVENT_NAME = "subEventName";
       
    }
}
