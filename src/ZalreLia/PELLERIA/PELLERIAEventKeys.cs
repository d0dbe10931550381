/*
 * Defines constant string keys for event fields: name, timestamp, subevent, currency type, value
 * and balance, referral URL and network status, plus the two status values.
 */
namespace ZalreLia.PELLERIA
{
    sealed class PELLERIAEventKeys
    {
        public const string NAME = "Name";
        public const string TIME_STAMP = "Timestamp";
        public const string SUB_EVENT_NAME = "Subevent";

        //currency event
        public const string CURRENCY_TYPE = "CurrencyType";
        public const string CURRENCY_VALUE = "CurrencyValue";
        public const string ACCOUNT_BALANCE = "AccountBalance";

        public const string REFERRAL_URL = "ReferralUrl";
        
        //Network Status event
        public const string NETWORK_STATUS = "NetworkStatus";
        /// <summary>
        /// These two are values rather than key names, and unlike the other constants here they are
        /// lowercase.
        /// </summary>
        public const string OFFLINE = "offline";
        public const string ONLINE = "online";
    }
}
