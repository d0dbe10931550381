using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using ZalreLia.GameVariables;
using ZalreLia.Utilities;



namespace ZalreLia.GameBalancing
{
    /// <summary>
    /// Static facade over GameVariableAPI. All state is static, so each call acts on the whole app
    /// rather than on an instance.
    /// </summary>
    public sealed class GameBalancingPlugin
    {
        public delegate void OnGameBalancingFilesQueryComplete(bool result);
        public delegate void OnNewsFeedDownload(List<NewsFeed> newsFeedList, bool isNewsFeedAvail);
        public static Action OnGameBalancingInitializeComplete;
        public static Action OnAllRequiredFilesDownloadComplete;
        internal static bool isAllRequiredFilesDownload = false;
        public static Action<string> OnFileDownloadComplete;
        public static int timeOutFileDownload = 2;

        /// <summary>
        /// Check is build version changed.
        /// </summary>
        internal static bool IsBuildVersionChanged
        {
            // Comparing the live build version with the one stored by Initialize shows whether the
            // app was updated since the last run.
            get
            {
                var previousBuild = DeviceInfoManager.GetBuildVersion();

                var havekey = RGPlayerPref.HasKey("rg_plugin_game_balancing_build_version");
                // A stored key always differs from the "-1" fallback unless the build version
                // itself is "-1". So when no version has been saved yet, the build counts as
                // changed.
                var currentBuild = havekey ? RGPlayerPref.GetString("rg_plugin_game_balancing_build_version", null) : "-1";

                return previousBuild != currentBuild;
            }
        }

        /// <summary>
        /// Initialize Game Balancing Plugin.
        /// </summary>
        /// <param name="language">Language.</param>
        /// <param name="shouldDownloadNewsFeedImages">If set to <c>true</c> should download news feed images.</param>
        /// <param name="callback">Callback.</param>
        /// <param name="isNewsFeedsEnabled">If set to <c>true</c> news feed enabled.</param>

        public static void Initialize(string language, bool shouldDownloadNewsFeedImages, Action callback, bool isNewsFeedsEnabled = false)
        {
            // Handlers are added with +=, so calling Initialize twice registers the callback twice
            // and fires it twice.
            OnGameBalancingInitializeComplete += callback;
            DeviceInfoManager.language = language;

            // The delegate is read here, so handlers added to OnGameBalancingInitializeComplete
            // after this call are not passed on.
            GameVariableAPI.Initialize(ProjectManager.GetInstance().GameId, ProjectManager.GetInstance().gameVariableApiUrl, shouldDownloadNewsFeedImages, OnGameBalancingInitializeComplete, isNewsFeedsEnabled);

            // The current build is stored right after the fetch starts, so IsBuildVersionChanged
            // stays true only until Initialize runs again in this session.
            RGPlayerPref.SetString("rg_plugin_game_balancing_build_version", DeviceInfoManager.GetBuildVersion());

        }
        
        /// <summary>
        /// Gets a value indicating whether this <see cref="T:ZalreLia.GameBalancing.GameBalancingPlugin"/> is all required files download.
        /// </summary>
        /// <value><c>true</c> if is all required files download; otherwise, <c>false</c>.</value>
        public static bool IsAllRequiredFilesDownload
        {
            get { return isAllRequiredFilesDownload; }
        }

        /// <summary>
        /// Determines whether this instance is all required files download complete.
        /// </summary>
        /// <returns><c>true</c> if this instance is all required files download complete; otherwise, <c>false</c>.</returns>
        public static bool IsAllRequiredFilesDownloadComplete()
        {
            try
            {
                List<CDNFileInfo> allRequiredList = GameVariableAPI.GetAllRequiredFilesInfo();
                // A null list, or an exception thrown while reading it, falls through to true. A
                // missing schema therefore never holds the game at startup.
                if(allRequiredList != null){
                    foreach(CDNFileInfo file in allRequiredList)
                    {
                        ZalreLiaLogs.Log("FileName: "+file.name+", isRequiredOnLaunch: " + file.isRequiredOnLaunch+", isFileDownloaded: " + file.isFileDownloaded);
                    }
                    // Only files that are both marked required on launch and not yet downloaded
                    // block startup. A file that is not required and not downloaded does not block
                    // it.
                    bool result = allRequiredList.Any(x => !x.isFileDownloaded && x.isRequiredOnLaunch);
                    ZalreLiaLogs.Log("GameBalancingPlugin.IsAllRequiredFilesDownloaded()->>Returning: " + !result);
                    return !result;
                }
            }
            catch (Exception ex)
            {
                Debug.Log("GameBalancingPlugin.IsAllRequiredFilesDownloaded()->>Exception, Message: " + ex.Message);
            }

            // The fallback is also reached after an exception, so true here means nothing blocks
            // startup, not that the files were confirmed.
            Debug.Log("GameBalancingPlugin.IsAllRequiredFilesDownloaded()->>Returning: true");
            return true;
        }

        /// <summary>
        /// Determines whether this instance is all files downloaded.
        /// </summary>
        /// <returns><c>true</c> if this instance is all files downloaded; otherwise, <c>false</c>.</returns>
        public static bool IsAllFilesDownloaded()
        {
            try
            {
                List<CDNFileInfo> allfiles = GameVariableAPI.GetAllFilesInfo();
                if(allfiles != null){
                    // Any() on an empty list is false, so with no files at all this returns true.
                    bool result = allfiles.Any(x => !x.isFileDownloaded);
                    Debug.Log("GameBalancingPlugin.IsAllFilesDownloaded()->>Returning Result: " + !result);
                    return !result;
                }
            }
            catch (Exception ex)
            {
                Debug.Log("GameBalancingPlugin.IsAllFilesDownloaded()->>Exception, Message: " + ex.Message);
            }

            // As with the required check, a null list or an exception reports every file as
            // downloaded.
            Debug.Log("GameBalancingPlugin.IsAllFilesDownloaded()->>Returning: true");
            return true;
        }

        /// <summary>
        /// Determines whether file change on server
        /// </summary>
        /// <returns><c>true</c> if is file change on server; otherwise, <c>false</c>.</returns>
        ///  <param name="fileName">File name.</param>
        public static bool IsFileChangeOnServer(string fileName)
        {
            CDNFileInfo file = GameVariableAPI.GetFileInfo(fileName);
            if (file != null)
            {
                return file.isFileChangedOnServer;
            }

            // An unknown file name is reported as unchanged rather than throwing.
            Debug.Log("GameBalancingPlugin.IsAllRequiredFilesDownloaded()->>File not found in JsonSchema, Name:" + fileName);
            return false;
        }


        /// <summary>
        /// Determines whether this instance is any required file change on server
        /// </summary>
        /// <param name="callback">Callback to get fetch results</param>
        public static void IsAnyRequiredFileChangeOnServer(OnGameBalancingFilesQueryComplete callback)
        {
            try
            {
                // The server is asked only once every file is local and a MonoBehaviour host
                // exists to run the coroutine. Otherwise the callback gets false right away.
                if (IsAllFilesDownloaded() && RGUnityManager.unityManager != null)
                {
                    var url = ProjectManager.GetInstance().gameVariableApiUrl;
                    var gameId = ProjectManager.GetInstance().GameId;

                    // The return skips the synchronous false below. The coroutine is then
                    // responsible for calling the callback later.
                    RGUnityManager.unityManager.StartCoroutine(GameVariableAPI.IsAnyRequiredFileChangeOnServer(gameId, url, callback, false));
                    return;
                }
            }
            catch (Exception ex)
            {
                Debug.Log("GameBalancingPlugin.IsAnyRequiredFileChangeOnServer()->>Exception, Message: " + ex.Message);
            }

            Debug.Log("GameBalancingPlugin.IsAnyRequiredFileChangeOnServer()->>Returning: false");
            // The callback runs on the calling frame here, before this method returns, unlike the
            // coroutine path.
            callback(false);
        }

        /// <summary>
        /// Downloads the non required files.
        /// </summary>
        internal static void DownloadNonRequiredFiles()
        {
            GameVariableAPI.DownloadNonRequiredFiles();
        }

        /// <summary>
        /// Get Value of variable
        /// </summary>
        /// <returns>Variable Value as string</returns>
        /// <param name="variableName">Variable Name</param>
        public static string GetVariableValue(string variableName)
        {
            return GameVariableAPI.GetVariableValue(variableName);
        }

        /// <summary>
        /// Get Value of variable
        /// </summary>
        /// <returns>Variable Value with specified data type.</returns>
        /// <param name="variableName">Variable Name</param>
        /// <param name="defaultValue">Default value if variable value retrive is null</param>
        public static ReturnType GetVariableValue<ReturnType>(string variableName, ReturnType defaultValue = default(ReturnType))
        {
            string value = GetVariableValue(variableName);

            // defaultValue is passed through to Util.ConvertStringTo together with the value,
            // which may be null for an unknown variable.
            return Util.ConvertStringTo(value, defaultValue);
        }

        /// <summary>
        /// Get data of the downloaded file.
        /// </summary>
        /// <returns>File Content</returns>
        /// <param name="fileName">File name</param>
        public static string GetFileData(string fileName)
        {
            // Downloaded data is read as not encrypted by default.
            return GetFileData(fileName, false);
        }

        public static byte[] GetFileData_Bytes(string fileName, bool isLocalFileEncrypted = false)
        {
            return GameVariableAPI.GetFileData_Bytes(fileName, isLocalFileEncrypted);
        }

        /// <summary>
        /// Get data of the downloaded file
        /// </summary>
        /// <returns>File content</returns>
        /// <param name="fileName">File name</param>
        public static string GetFileData(string fileName, bool isLocalFileEncrypted)
        {
            return GameVariableAPI.GetFileData(fileName, isLocalFileEncrypted);
        }
        
        /// <summary>
        /// Get data of the default file.
        /// </summary>
        /// <returns>File content</returns>
        /// <param name="fileName">File name</param>
        /// <param name="isLocalFileEncrypted">is local file encrypted</param>
        public static string GetDefaultFileData(string fileName, bool isLocalFileEncrypted = false)
        {
            // Reads through JsonSchema.GetLocalFileData rather than the downloaded copy used by
            // GetFileData.
            return JsonSchema.GetLocalFileData(fileName, isLocalFileEncrypted);
        }
        
    }
}
