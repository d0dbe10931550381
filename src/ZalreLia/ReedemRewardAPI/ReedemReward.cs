/*
 * Redeems a reward id and reports the outcome through a callback. Reedem builds a
 * ReedemRewardData, which reloads that id's saved state from RGPlayerPref. If storage shows the
 * reward collected, the result carries E003 and no request is made. Otherwise, with network
 * available, a coroutine on RGUnityManager posts a JSON request and parses the decrypted reply;
 * without network the result carries E000. Every path starts an acknowledgement attempt and then
 * calls the delegate. ReedemRewardData writes most property changes to storage at once, so the
 * state outlasts the session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ZalreLia.Utilities;
using UnityEngine;


namespace ZalreLia.ReedemRewardAPI
{
    public class ReedemReward
    {
        /* Java Script Object Notation Keys */
        const string KEY_JSON_UNIQUE_ID = "uniqueId";
        /// <summary>
        /// Field names used both in the request body built by GetDataToSend and in the decrypted
        /// server reply.
        /// </summary>
        const string KEY_JSON_GAME_ID = "gameId";
        const string KEY_JSON_REDEEM_ID = "redeemId";
        const string KEY_JSON_REQUEST_TYPE = "requestType";
        const string KEY_JSON_STATUS = "status";
        const string KEY_JSON_DEVELOPER_DATA = "developerData";
        const string KEY_JSON_ERROR_CODE = "code";
        const string KEY_JSON_ERROR_MSG = "message";

        /// <summary>
        /// Local Storage source.
        /// </summary>
        internal static string dataPath;

        /// <summary>
        /// Server url.
        /// </summary>
        static string url;

        /// <summary>
        /// Result data variable.
        /// </summary>
        ReedemRewardData result;

        /// <summary>
        /// Receives the final result, either straight from Reedem or from CheckFromServer once the
        /// reply is handled.
        /// </summary>
        public delegate void ReedemRewardDelegate(ReedemRewardData result);

        /// <summary>
        /// Runs once before the class is first used and fixes the relative folder name and the
        /// endpoint that both requests post to.
        /// </summary>
        static ReedemReward()
        {
            dataPath = "/ReedemData/";
            url = "https://api.rewards-service.example/rewardsapi/redeemReward";
            ZalreLiaLogs.Log($"Url for Reedem reward API: {url}");
        }

        /// <summary>
        /// delegateMethod is not stored; callers pass it on to CheckFromServer or CallDelegate
        /// themselves.
        /// </summary>
        private ReedemReward(string id, ReedemRewardDelegate delegateMethod)
        {
            if (String.IsNullOrEmpty(dataPath))
            {
                // Builds the folder path under the plugin data folder and creates that directory.
                dataPath = $"{PluginsManager.GetZalreLiaDataFolderPath() }/{dataPath}";
                ZalreLiaLogs.Log($"Data Path for Reedem reward API: {dataPath}");
                Util.CreateDirectory(dataPath);
            }
            result = new ReedemRewardData(id);
        }

        public static void Reedem(string id, ReedemRewardDelegate delegateMethod)
        {
            ZalreLiaLogs.Log("Start calling Reedem Reward");
            ReedemReward reedemReward = new ReedemReward(id, delegateMethod);

            try
            {
                // True only when stored state shows the reward already collected; the result then
                // carries E003 and no server request is made.
                if (reedemReward.result.IsValidRewardExistInLocalStorage())
                {
                    ZalreLiaLogs.Log("Is Local reward valid true");
                }
                else
                {
                    if (Util.IsNetworkAvailable())
                    {
                        ZalreLiaLogs.Log("Start Checking Reedem Data from server");
                        // Returning here hands the acknowledgement and the delegate call to the
                        // coroutine, so they are not also run by the lines below.
                        RGUnityManager.unityManager.StartCoroutine(reedemReward.CheckFromServer(id, delegateMethod));
                        return;
                    }
                    else
                    {
                        // The ErrorCode setter also sets IsError to true, which makes
                        // SendAckToServer skip the acknowledgement.
                        reedemReward.result.ErrorCode = Error.E000;
                    }
                }
            }
            catch (Exception e)
            {
                reedemReward.result.ErrorCode = Error.E000;
                ZalreLiaLogs.LogException(e);
            }
            // The acknowledgement is started before the delegate runs, but it completes later
            // because it waits on a network request.
            RGUnityManager.unityManager.StartCoroutine(reedemReward.SendAckToServer(reedemReward.result));
            reedemReward.CallDelegate(delegateMethod, reedemReward.result);
        }

        /// <summary>
        /// Posts the redeem request (including requestType), waits for it, then either parses the
        /// reply or marks the result E000. After that it starts the acknowledgement and calls the
        /// delegate.
        /// </summary>
        private IEnumerator CheckFromServer(string id, ReedemRewardDelegate delegateMethod)
        {
            string dataToSend = GetDataToSend(id, false);
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");

            // Passing a body makes WWW send a POST with the JSON as UTF-8 bytes.
            WWW www = new WWW(url, Encoding.UTF8.GetBytes(dataToSend), headers);

            // Suspends the coroutine until the request finishes or fails.
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                ZalreLiaLogs.Log("Start parsing Serevr Data");
                ParseServerResponse(www.text);
            }
            else
            {
                ZalreLiaLogs.Log($"Error in Network Connection: {www.error}");
                result.ErrorCode = Error.E000;
            }

            RGUnityManager.unityManager.StartCoroutine(SendAckToServer(result));
            CallDelegate(delegateMethod, result);
            yield return null;
        }

        /// <summary>
        /// Sends the acknowledgement server.
        /// </summary>
        /// <returns>The to server.</returns>
        /// <param name="rewardResult">Reward result.</param>
        private IEnumerator SendAckToServer(ReedemRewardData rewardResult)
        {
            ZalreLiaLogs.Log("Call Ack Sending to Server");

            if (!rewardResult.IsError && !rewardResult.DidSendAckToServer && Util.IsNetworkAvailable())
            {
                ZalreLiaLogs.Log("Start Ack Sending to Server");
                string dataToSend = GetDataToSend(rewardResult.Id, true);
                Dictionary<string, string> headers = new Dictionary<string, string>();
                headers.Add("Content-Type", "application/json");
                WWW www = new WWW(url, Encoding.UTF8.GetBytes(dataToSend), headers);
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    ZalreLiaLogs.Log($"Ack Response from Server: {www.text}");
                    string decryptedData = CryptoUtil.DecryptData(www.text);
                    // A plain substring test on the lowercased decrypted text: for example
                    // {"status":"OK"} becomes {"status":"ok"}, which contains both "status" and
                    // "ok", so the acknowledgement counts as sent.
                    if (decryptedData != null && decryptedData.ToLower().Contains(KEY_JSON_STATUS) && decryptedData.ToLower().Contains("ok"))
                    {
                        result.DidSendAckToServer = true;
                    }
                    else
                    {
                        result.DidSendAckToServer = false;
                    }
                }
                else
                {
                    ZalreLiaLogs.Log($"Ack Response from Server: {www.error}");
                    result.DidSendAckToServer = false;
                }
            }
            else
            {
                ZalreLiaLogs.Log("No ack to Server, Ack Already Send or ID Have Error");
            }
            yield return null;
        }

        /// <summary>
        /// Parses the server response.
        /// </summary>
        /// <param name="text">Text.</param>
        private void ParseServerResponse(string text)
        {
            ZalreLiaLogs.Log($"ParseServerResponse->>Server response: {text}");
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    text = CryptoUtil.DecryptData(text);

                    Dictionary<string, object> parsedResult = Json.Deserialize(text) as Dictionary<string, object>;

                    if (parsedResult != null)
                    {
                        string status = Util.GetStringFromJson(parsedResult, KEY_JSON_STATUS, string.Empty);
                        if (!string.IsNullOrEmpty(status))
                        {
                            ZalreLiaLogs.Log($"ParseServerResponse->>Status : {status}");
                            if (status.ToLower().Equals("ok"))
                            {
                                result.IsError = false;
                                result.DeveloperData = Util.GetStringFromJson(parsedResult, KEY_JSON_DEVELOPER_DATA, string.Empty);
                            }
                            else if (status.ToLower().Equals("error"))
                            {
                                result.IsError = true;
                                // The description is set before ErrorCode, so the setter keeps the
                                // server message instead of filling in the enum's default
                                // description.
                                result.ErrorDesc = Util.GetStringFromJson(parsedResult, KEY_JSON_ERROR_MSG, string.Empty);
                                string errorCode = Util.GetStringFromJson(parsedResult, KEY_JSON_ERROR_CODE, string.Empty);
                                if (!string.IsNullOrEmpty(errorCode))
                                {
                                    // Enum.Parse matches the text to an Error member name, so
                                    // "E003" gives Error.E003. Unknown text throws, and the catch
                                    // below turns that into E000.
                                    result.ErrorCode = (Error)Enum.Parse(typeof(Error), errorCode);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ZalreLiaLogs.LogException(e);
                result.ErrorCode = Error.E000;
            }
        }
        /// <summary>
        /// Gets the data to send.
        /// </summary>
        /// <returns>The data to send.</returns>
        string GetDataToSend(string id, bool isAckReq)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            dictionary.Add(KEY_JSON_UNIQUE_ID, ZalreLia.Utilities.DeviceInfoManager.GetDeviceUniqueIdentifier());
            dictionary.Add(KEY_JSON_GAME_ID, PluginsManager.gameId);
            dictionary.Add(KEY_JSON_REDEEM_ID, id);
            if (!isAckReq) dictionary.Add(KEY_JSON_REQUEST_TYPE, "reedemReward");

            string jsonData = Json.Serialize(dictionary);

            ZalreLiaLogs.Log("Data To Send: " + jsonData);

            return jsonData;
        }

        /// <summary>
        /// Calls the delegate
        /// </summary>
        /// <param name="delegateMethod">Delegate method.</param>
        /// <param name="result">Result.</param>
        void CallDelegate(ReedemRewardDelegate delegateMethod, ReedemRewardData result)
        {
            if (result.IsCollected)
            {
                result.DeveloperData = null;
            }
            ZalreLiaLogs.Log("Returning Reward Result to Developer: " + result.ToString());
            delegateMethod(result);
        }
    }

    /// <summary>
    /// In-memory copy of one redeem id's state; most setters write the new value to RGPlayerPref
    /// under keys built from the id.
    /// </summary>
    public class ReedemRewardData
    {
        string keyDidSendAckToServer;
        string keyIsCollected;
        string keyDeveloperData;
        string keyIsError;
        string keyReedemId;

        string developerData = null;
        string errorDesc = null;
        Error errorCode = Error.E000;
        bool isCollected;
        /// <summary>
        /// This default is replaced in the constructor by the stored value.
        /// </summary>
        bool isError = true;
        bool didSendAckToServer;
        string id;
        string keyErrorCode;

        /// <summary>
        /// Storage keys embed the id, so id "abc" uses keys such as
        /// "rg_abc_RedeemReward_IsCollected", "rg_abc_ErrorCode" and "rg_abc".
        /// </summary>
        public ReedemRewardData(string id)
        {
            keyDidSendAckToServer = $"rg_{id}_RedeemReward_DidSendAckToServer";
            keyIsCollected = $"rg_{id}_RedeemReward_IsCollected";
            keyDeveloperData = $"rg_{id}_RedeemReward_DeveloperData";
            keyIsError = $"rg_{id}_RedeemReward_IsError";
            keyErrorCode = $"rg_{id}_ErrorCode";
            keyReedemId = $"rg_{id}";
            // The Id setter writes keyReedemId, so IsRewardExistInStorage returns true for any id
            // once an object for it has been built.
            Id = id;

            isCollected = RGPlayerPref.GetBool(keyIsCollected, false);
            didSendAckToServer = RGPlayerPref.GetBool(keyDidSendAckToServer, false);
            developerData = RGPlayerPref.GetString(keyDeveloperData, null);
            IsError = RGPlayerPref.GetBool(keyIsError, false);
            // Going through the ErrorCode setter sets IsError to true and stores it, so a newly
            // built object reports IsError true whatever the previous line loaded. The code is
            // cast from the stored int, which is 0 when absent.
            ErrorCode = (Error)RGPlayerPref.GetInt(keyErrorCode, 0);
        }

        /// <summary>
        /// Returns true when the stored code is E003, or when the collected flag is set; in the
        /// second case the code becomes E003.
        /// </summary>
        internal bool IsValidRewardExistInLocalStorage()
        {
            if (IsRewardExistInStorage())
            {
                ZalreLiaLogs.Log($"{id}, Is reward Exist in Storage: true");
                if (errorCode == Error.E003)
                {
                    ZalreLiaLogs.Log("Reward Already Collected");
                    return true;
                }

                if (isCollected)
                {
                    ZalreLiaLogs.Log("Is reward collected: true");
                    ErrorCode = Error.E003;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id
        {
            get
            {
                return id;
            }
            internal set
            {
                id = value;
                RGPlayerPref.SetString(keyReedemId, value);
            }
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        /// <value>The error code.</value>
        public Error ErrorCode
        {
            get
            {
                return errorCode;
            }
            internal set
            {
                errorCode = value;
                IsError = true;
                RGPlayerPref.SetInt(keyErrorCode, (int)value);
                // Fills the description from the enum only when none is set and the code's int
                // value is above 0; an existing description is kept.
                errorDesc = (string.IsNullOrEmpty(errorDesc) && (int)value > 0) ? Util.GetDescription(value) : errorDesc;
            }
        }

        /// <summary>
        /// Gets the developer data.
        /// </summary>
        /// <value>The developer data.</value>
        public string DeveloperData
        {
            get
            {
                return developerData;
            }
            internal set
            {
                developerData = value;
                RGPlayerPref.SetString(keyDeveloperData, value);
            }
        }

        /// <summary>
        /// Gets the error desc.
        /// </summary>
        /// <value>The error desc.</value>
        public string ErrorDesc
        {
            get
            {
                return errorDesc;
            }
            internal set
            {
                errorDesc = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is error.
        /// </summary>
        /// <value><c>true</c> if this instance is error; otherwise, <c>false</c>.</value>
        public bool IsError
        {
            get
            {
                return isError;
            }
            internal set
            {
                isError = value;
                RGPlayerPref.SetBool(keyIsError, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is collected.
        /// </summary>
        /// <value><c>true</c> if this instance is collected; otherwise, <c>false</c>.</value>
        public bool IsCollected
        {
            get
            {
                return isCollected;
            }
            // This is the only public setter here, so outside code can mark the reward collected;
            // the flag is stored at once.
            set
            {
                isCollected = value;
                RGPlayerPref.SetBool(keyIsCollected, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ZalreLia.ReedemRewardAPI.ReedemRewardData"/> did send ack to server.
        /// </summary>
        /// <value><c>true</c> if did send ack to server; otherwise, <c>false</c>.</value>
        public bool DidSendAckToServer
        {
            get
            {
                // Reads storage on every access, not the field, so it reflects writes made through
                // any object with the same id.
                return RGPlayerPref.GetBool(keyDidSendAckToServer, false);
            }
            internal set
            {
                didSendAckToServer = value;
                RGPlayerPref.SetBool(keyDidSendAckToServer, value);
            }
        }

        internal bool IsRewardExistInStorage()
        {
            return RGPlayerPref.HasKey(keyReedemId);
        }

        /// <summary>
        /// Snapshot used by ToString for logging and for the result text handed to the developer.
        /// </summary>
        public Dictionary<string, object> ToDictonary()
        {
            return new Dictionary<string, object>
            {
                {"Id", id },
                {"DeveloperData", DeveloperData },
                {"IsCollected", IsCollected },
                {"IsError", IsError },
                {"ErrorCode", ErrorCode },
                {"ErrorDesc", ErrorDesc},
                {"DidSendAckToServer",DidSendAckToServer }
            };
        }

        public override string ToString()
        {
            return Json.Serialize(ToDictonary());
        }
    }
}
