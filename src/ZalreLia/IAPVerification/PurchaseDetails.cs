/*
 * Holds the details of one store purchase and turns them into a flat JSON object of string values.
 * convertToJSONString passes each field with its fixed key through AddValue, which drops null or
 * empty values, then serializes the collected pairs, logs the text and returns it.
 */
using ZalreLia.AnalyticsEvents;
using ZalreLia.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace ZalreLia.IAPVerification
{
    public class PurchaseDetails
    {
        private const string KEY_JSON_ORDER_ID = "orderId";
        private const string KEY_JSON_PACKAGE_NAME = "packageName";
        private const string KEY_JSON_PRODUCT_ID = "productId";
        private const string KEY_JSON_PURCHASE_TIME = "purchaseTime";
        private const string KEY_JSON_DEVELOPER_PAYLOAD = "developerPayload";
        private const string KEY_JSON_PURCHASE_STATE = "purchaseState";
        private const string KEY_JSON_PURCHASE_TOKEN = "purchaseToken";

        /// <summary>
        /// Neither constructor sets these three, so unless they are assigned before
        /// convertToJSONString runs, they are left out of the JSON.
        /// </summary>
        internal string productId;
        internal string packageName;
        internal string purchaseToken;

        public string orderId;
        public string purchaseTime;
        public string developerPayload;
        public string purchaseState;

        public PurchaseDetails()
        {
        }

        public PurchaseDetails(string orderId, string purchaseTime, string developerPayload, string purchaseState)
        {
            this.orderId = orderId;
            this.purchaseTime = purchaseTime;
            this.developerPayload = developerPayload;
            this.purchaseState = purchaseState;
        }

        /// <summary>
        /// Each call builds a fresh dictionary, so repeated calls never hit duplicate keys. With
        /// orderId "A1" and every other field null, the result holds only the orderId pair.
        /// </summary>
        internal string convertToJSONString()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            AddValue(dict, KEY_JSON_ORDER_ID, orderId);
            AddValue(dict, KEY_JSON_PACKAGE_NAME, packageName);
            AddValue(dict, KEY_JSON_PRODUCT_ID, productId);
            AddValue(dict, KEY_JSON_PURCHASE_TIME, purchaseTime);
            AddValue(dict, KEY_JSON_DEVELOPER_PAYLOAD, developerPayload);
            AddValue(dict, KEY_JSON_PURCHASE_STATE, purchaseState);
            AddValue(dict, KEY_JSON_PURCHASE_TOKEN, purchaseToken);
            string jsonStr = Json.Serialize(dict);

            RelianceAPILogs.Log("RG_IAP_Verification", "Product Purchase Details: " + jsonStr);
            return jsonStr;
        }

        private void AddValue(Dictionary<string, string> dict, string key, string value)
        {
            // Null and empty are treated alike: the key is left out rather than written with an
            // empty value, and a log line names it.
            if (string.IsNullOrEmpty(value))
            {
                RelianceAPILogs.Log("RG_IAP_Verification", "Value is Null or Empty for " + key);
                return;
            }

            dict.Add(key, value);
        }
    }
}
