/*
 * Describes one analytics event: a name, a sub-event, currency fields and 25 free-form parameters,
 * plus a timestamp, network state and game version set internally. AppendSemiColonsInSubEvent
 * flattens the sub-event and all parameters into one semicolon-separated string, which
 * PELLERIAManager.SendPELLERIA forwards together with name. That string is cached in subEventName
 * for ToString.
 */
using System.Text;
using UnityEngine;
using ZalreLia.Utilities;

namespace ZalreLia.PELLERIA
{
    public class PELLERIAEventBase
    {
        #region VARIABLES

        /// <summary>
        /// Parameters default to empty strings, so unset slots still produce an empty field and
        /// later fields keep their positions.
        /// </summary>
        public string param_1 = string.Empty;
        public string param_2 = string.Empty;
        public string param_3 = string.Empty;
        public string param_4 = string.Empty;
        public string param_5 = string.Empty;
        public string param_6 = string.Empty;
        public string param_7 = string.Empty;
        public string param_8 = string.Empty;
        public string param_9 = string.Empty;
        public string param_10 = string.Empty;
        public string param_11 = string.Empty;
        public string param_12 = string.Empty;
        public string param_13 = string.Empty;
        public string param_14 = string.Empty;
        public string param_15 = string.Empty;
        public string param_16 = string.Empty;
        public string param_17 = string.Empty;
        public string param_18 = string.Empty;
        public string param_19 = string.Empty;
        public string param_20 = string.Empty;
        public string param_21 = string.Empty;
        public string param_22 = string.Empty;
        public string param_23 = string.Empty;
        public string param_24 = string.Empty;
        public string param_25 = string.Empty;

        public string name = string.Empty;
        public string subEvent = string.Empty;
        public string accountBalance = string.Empty;
        public string currencyName = string.Empty;
        public string currencyValue = string.Empty;
        internal string timeStamp = string.Empty;
        internal string networkState = string.Empty;
        internal string gameVersion = string.Empty;

        private string subEventName = string.Empty;
        #endregion

        #region CONSTRUCTORS

        public PELLERIAEventBase()
        {
            // Only this constructor records the network state. The internal one leaves
            // networkState empty and sets gameVersion instead.
            networkState = Util.IsNetworkAvailable() ? PELLERIAEventKeys.ONLINE : PELLERIAEventKeys.OFFLINE;
        }

        internal PELLERIAEventBase(string name, string subEvent, string currencyName, string currencyValue,
            string accountBalance, string timeStamp)
        {
            this.name = name;
            this.subEvent = subEvent;
            this.currencyName = currencyName;
            this.currencyValue = currencyValue;
            this.accountBalance = accountBalance;
            this.timeStamp = timeStamp;
            this.gameVersion = DeviceInfoManager.GetBuildVersion();
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Joins subEvent and param_1 to param_25 with ';' in that fixed order, giving 26 fields
        /// and 25 separators with none at the end. AppendFormat writes a null field as empty.
        /// Example: subEvent "buy", param_1 "gem" and the rest empty give "buy;gem" followed by 24
        /// semicolons.
        /// </summary>
        public string AppendSemiColonsInSubEvent(EventPriority eventPriority = EventPriority.NORMAL)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0};", subEvent)
                .AppendFormat("{0};", param_1)
            .AppendFormat("{0};", param_2)
            .AppendFormat("{0};", param_3)
            .AppendFormat("{0};", param_4)
            .AppendFormat("{0};", param_5)
            .AppendFormat("{0};", param_6)
            .AppendFormat("{0};", param_7)
            .AppendFormat("{0};", param_8)
            .AppendFormat("{0};", param_9)
            .AppendFormat("{0};", param_10)
            .AppendFormat("{0};", param_11)
            .AppendFormat("{0};", param_12)
            .AppendFormat("{0};", param_13)
            .AppendFormat("{0};", param_14)
            .AppendFormat("{0};", param_15)
            .AppendFormat("{0};", param_16)
            .AppendFormat("{0};", param_17)
            .AppendFormat("{0};", param_18)
            .AppendFormat("{0};", param_19)
            .AppendFormat("{0};", param_20)
            .AppendFormat("{0};", param_21)
            .AppendFormat("{0};", param_22)
            .AppendFormat("{0};", param_23)
            .AppendFormat("{0};", param_24)
            .AppendFormat("{0}", param_25);

            subEventName = sb.ToString();
            return subEventName;
        }

        /// <summary>
        /// Only builds the string. Sending goes through PELLERIAManager.SendPELLERIA.
        /// </summary>
        public void Send (EventPriority eventPriority = EventPriority.NORMAL)
        {
            AppendSemiColonsInSubEvent(eventPriority);
        }

        #endregion

        #region  OVERRIDE METHODS

        /// <summary>
        /// subEventName stays empty until AppendSemiColonsInSubEvent or Send has run, and
        /// timeStamp, networkState and gameVersion are left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("EventName:{0}, SubEvent:{1}, CurrencyName: {2}, CurrencyValue:{3}, AccountBalance{4}",
                name, subEventName, currencyName, currencyValue, accountBalance);
        }

        #endregion

    }

}
