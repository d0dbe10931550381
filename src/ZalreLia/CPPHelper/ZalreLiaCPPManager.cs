/*
 * Connects Unity's lifecycle and game events to the native "zalrelia" library through P/Invoke.
 * Initialize creates a GameObject whose Awake stores the instance, keeps it across scenes and
 * reads the game-info and blocked-devices resources. Awake then sets up the Android helpers and,
 * outside the editor, passes the debug flag, the Java context and those resource strings to the
 * native plugins manager. It ends by restoring any saved PB user id. Pause, resume and quit go to
 * the matching native entry points, and analytics setup sends custom headers before the native
 * initialization call.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;
using ZalreLia.Utilities;

namespace ZalreLia.CPPHelper
{
	/// <summary>
	/// Singleton bridge to the native "zalrelia" library that stays alive across scene loads.
	/// Native calls are skipped in the editor.
	/// </summary>
	public class ZalreLiaCPPManager : MonoBehaviour
	{
        /// <summary>
        /// Library name shared by every DllImport below; the native binary must export each listed
        /// EntryPoint name.
        /// </summary>
        private const string dllImportValue = "zalrelia";

        /// <summary>
        /// Assigned in Awake and checked by Initialize, so a second Initialize call does not build
        /// another GameObject.
        /// </summary>
        private static ZalreLiaCPPManager _instance;


        [DllImport(dllImportValue, EntryPoint = "_OnPause")]
        private static extern void _OnPause();

        [DllImport(dllImportValue, EntryPoint = "_OnResume")]
        private static extern void _OnResume();

        [DllImport(dllImportValue, EntryPoint = "_OnApplicationQuit")]
        private static extern void _OnApplicationQuit();

        [DllImport(dllImportValue, EntryPoint = "_SetDebugFlag")]
        private static extern void _SetDebugFlag(bool value);

        [DllImport(dllImportValue, EntryPoint = "_InitializePluginsManager")]
        private static extern void _InitializePluginsManager(string gameId);

        [DllImport(dllImportValue, EntryPoint = "_InitializePluginsManagerWithBlockedDevices")]
        private static extern void _InitializePluginsManagerWithBlockedDevices(string gameId, string blockedDevices);

        [DllImport(dllImportValue, EntryPoint = "_InitializePELLERIA")]
        private static extern void _InitializePELLERIA(string gameId, string pelleriaCheckUrl, string defaultUrlToSendPELLERIA, string configDataForInit);

        [DllImport(dllImportValue, EntryPoint = "_SetCustomHeadersForPELLERIA")]
        private static extern void _SetCustomHeadersForPELLERIA(string jsonArrayOfHeaders);

        [DllImport(dllImportValue, EntryPoint = "_SendEvent")]
        private static extern void _SendEvent(string eventName, string subEvent, string currencyName, string currencyValue, string accountBalance);

        [DllImport(dllImportValue, EntryPoint = "_SetPBUserId")]
        private static extern void _SetPBUserId(string pbUserId);


        public static void Initialize()
        {
            // AddComponent on a new active GameObject runs Awake immediately, so _instance is
            // already set when this method returns.
            if (_instance != null)
                return;

            GameObject gameObject = new GameObject("ZalreLiaCPPManager");
            gameObject.AddComponent<ZalreLiaCPPManager>();
        }

        void Awake()
        {
            _instance = this;

            DontDestroyOnLoad(this);

            // The string read for the resource that GetFileName picks is what the native plugins
            // manager receives as its gameId argument.
            var path = ZalreLia.Utilities.Util.ReadFileFromResourceFolder("SeldeTroData/rg_plugins_config_info/" + GetFileName());

			string blockedDevicesArrayJson = ZalreLia.Utilities.Util.ReadFileFromResourceFolder("SeldeTroData/rg_plugins_config_info/blocked_ios_devices.json");

				// These Android helpers are set up before the editor check, so they also run
				// inside the editor.
				DeviceInfoAndroid.Initialize();
				RGAndroidNativeManager.Initilize();

            if (!Application.isEditor)
            {
                // The debug flag and the Java context are pushed before the native plugins manager
                // is initialized, so both are in place when it starts.
                SetDebugFlag(ZalreLiaLogs.DebugLogEnabled);

                SetContextForJavaPlugin();

                _InitializePluginsManagerWithBlockedDevices(path, blockedDevicesArrayJson);
            }      

            // Runs after native initialization; if no PB user id has been stored, nothing is sent.
            SetSavedPBUserIdToNative();
        }

        /// <summary>
        /// Unity passes true when the app goes to the background and false when it returns, and
        /// each case maps to one native call.
        /// </summary>
        void OnApplicationPause(bool isPaused)
        {
            if (Application.isEditor)
                return;

            if (isPaused)
            {
                _OnPause();
            }
            else
            {
                _OnResume();
            }
        }

        void OnApplicationQuit()
        {
            if (Application.isEditor)
                return;

            _OnApplicationQuit();
        }

        /// <summary>
        /// Loads every asset under the config folder and keeps the name of the last one containing
        /// "rg_game_info". If several match, the last in load order wins, and if none match the
        /// result is an empty string. Each loaded asset is unloaded again.
        /// </summary>
        static string GetFileName()
        {
            string fileName = string.Empty;

            Object[] textFiles = Resources.LoadAll("SeldeTroData/rg_plugins_config_info/");

            foreach (Object fileObject in textFiles)
            {
                if (fileObject.name.Contains("rg_game_info"))
                {
                    fileName = fileObject.name;
                }

                Resources.UnloadAsset(fileObject);
            }

            Debug.Log("FileName: " + fileName);

            return fileName;
        }

        static void SetContextForJavaPlugin()
        {
            if (Application.isEditor)
                return;

            ZalreLia.Utilities.AndroidNativeManager.CallStatic("com.seldetro.plugins.utilities.Util", "setContext", ZalreLia.Utilities.AndroidNativeManager.GetContextForAndroid());
        }

        static void SetDebugFlag(bool value)
        {
            if (Application.isEditor)
                return;
            
            _SetDebugFlag(value);
        }

        internal static void InitializeRGAnalytics()
        {
            if (Application.isEditor)
                return;
            
            // A missing or empty variable becomes an empty string, so the Contains and Replace
            // calls below never see null.
            var configDataForInit = PluginsManager.GetVariableValue("RG_PLUGINS_PELLERIA_CONFIG_DATA");
			configDataForInit = string.IsNullOrEmpty(configDataForInit) ? string.Empty : configDataForInit;

			// Every backslash is removed, so escaped JSON such as {\"a\":1} reaches native as
			// {"a":1}.
			if (configDataForInit.Contains(@"\"))
			{
				configDataForInit = configDataForInit.Replace(@"\", string.Empty);
			}

            // Custom headers reach native before _InitializePELLERIA runs.
            SetCustomHeadersForPELLERIA();

           // The game id comes from PluginsManager and both URLs come from ProjectManager's
           // singleton.
           _InitializePELLERIA(PluginsManager.gameId, ProjectManager.GetInstance().pelleriaCheckUrl, ProjectManager.GetInstance().GetDefaultUrlToSendPELLERIA(), configDataForInit);
        }

        /// <summary>
        /// Reads the game config JSON found by GetGameConfigFilePath and parses it into a
        /// dictionary. Headers go to native only when parsing succeeds and the custom-headers key
        /// is present. The value's ToString text is sent, and otherwise nothing is sent.
        /// </summary>
        internal static void SetCustomHeadersForPELLERIA()
		{
            if (Application.isEditor)
                return;

			string gameIdInfostring = Util.ReadFileFromResourceFolder("SeldeTroData/rg_plugins_config_info/" + GetGameConfigFilePath());
            Debug.LogError(gameIdInfostring);
			Dictionary<string, object> gameConfigInfo = JsonHelper.DeserializeObject<Dictionary<string, object>>(gameIdInfostring);
			if (gameConfigInfo != null)
			{
                object customPELLERIAHeaders = Util.GetObjectFromJson(gameConfigInfo, "customHeadersForAlibaba", null);

				if (customPELLERIAHeaders != null)
				{
                    _SetCustomHeadersForPELLERIA(customPELLERIAHeaders.ToString());
				}
			}
		}

        /// <summary>
        /// Forwards an event to native unchanged; in the editor it does nothing.
        /// </summary>
        public static void SendPELLERIAEvent(string eventName, string subEventName, string currencyName, string currencyValue, string accountBalance)
        {
            if (Application.isEditor)
            {
                return;
            }

            _SendEvent(eventName, subEventName, currencyName, currencyValue, accountBalance);
        }

        /// <summary>
        /// Null or empty ids are ignored, so they never overwrite a stored id.
        /// </summary>
        public static void SetPBUserId(string pbUserId)
        {
            if (Application.isEditor || string.IsNullOrEmpty(pbUserId))
                return;

            // The id is persisted before it goes to native, so SetSavedPBUserIdToNative can send
            // it again on the next Awake.
            RGPlayerPref.SetString("RG_PLUGINS_PB_USER_ID_FOR_PELLERIA", pbUserId);
            _SetPBUserId(pbUserId);
        }

        public static void SetSavedPBUserIdToNative()
        {
            // An empty-string default means "nothing stored", and the guard below then skips the
            // native call.
            string pbIdKey = RGPlayerPref.GetString("RG_PLUGINS_PB_USER_ID_FOR_PELLERIA", string.Empty);

			ZalreLiaLogs.Log("ZalreLiaCPPManager.SetSavedPBUserIdToNative()->>Setting to native" + (pbIdKey ?? "null"));

            if (!string.IsNullOrEmpty(pbIdKey))
                _SetPBUserId(pbIdKey);
        }

        /// <summary>
        /// Uses the same search as GetFileName (last asset whose name contains "rg_game_info", or
        /// empty) but logs through ZalreLiaLogs.LogImportant.
        /// </summary>
        static string GetGameConfigFilePath()
        {
			string fileName = string.Empty;

			Object[] textFiles = Resources.LoadAll("SeldeTroData/rg_plugins_config_info/");

			foreach (Object fileObject in textFiles)
			{
				if (fileObject.name.Contains("rg_game_info"))
				{
					fileName = fileObject.name;
				}

				Resources.UnloadAsset(fileObject);
			}
            ZalreLia.Utilities.ZalreLiaLogs.LogImportant("FileName: " + fileName);

			return fileName;
        }      
	}
}
