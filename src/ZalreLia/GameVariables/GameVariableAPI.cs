/*
 * Keeps the game variables and the list of server data files from a JSON reply, and downloads
 * those files into the GameBalancing folder. Initialize first loads the saved reply from disk so
 * that values exist offline. When online, it then fetches a fresh reply, saves it, downloads the
 * launch-required files, runs the callback and asks GameBalancingPlugin for the rest. Each file's
 * downloaded version is kept in player prefs, and comparing it with the reply's version decides
 * what to fetch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using ZalreLia.GameBalancing;
using ZalreLia.Utilities;

namespace ZalreLia.GameVariables
{
	public static class GameVariableAPI
	{
		private const string KEY_VARIABLES = "variables";
		private const string KEY_FILES = "files";
		private const string KEY_FILE_NAME = "name";
		private const string KEY_FILE_URL = "url";
		private const string KEY_FILE_VERSION = "version";
		private const string KEY_FILE_REQUIRED = "isRequiredOnLaunch";
		private const string SAVED_REPLY_FILE = "game_variables.json";

		private static readonly Dictionary<string, string> m_Variables = new Dictionary<string, string>();
		private static readonly List<CDNFileInfo> m_Files = new List<CDNFileInfo>();
		/// <summary>
		/// Raw server entries by file name, kept so that DownloadFiles can read each file's URL and
		/// version after ReadReply has run.
		/// </summary>
		private static readonly Dictionary<string, Dictionary<string, object>> m_ServerFiles = new Dictionary<string, Dictionary<string, object>>();

		public static void Initialize(string gameId, string url, bool shouldDownloadNewsFeedImages, Action callback, bool isNewsFeedsEnabled)
		{
			m_Variables.Clear();
			m_Files.Clear();
			// Replaying the saved reply means the variables and file flags are ready even when the
			// download below never happens.
			ReadReply(ReadSavedFile(SAVED_REPLY_FILE), false);
			if (string.IsNullOrEmpty(url) || !Util.IsNetworkAvailable())
			{
				ZalreLiaLogs.Log("GameVariableAPI.Initialize()->>Offline, using the saved game variables");
				if (callback != null)
				{
					callback();
				}
				return;
			}
			// A static class cannot run coroutines itself, so the download runs on
			// RGUnityManager.unityManager.
			RGUnityManager.unityManager.StartCoroutine(DownloadVariables(gameId, url, callback));
		}

		public static IEnumerator IsAnyRequiredFileChangeOnServer(string gameId, string url, GameBalancingPlugin.OnGameBalancingFilesQueryComplete callback, bool isNewsFeedsEnabled)
		{
			WWW www = new WWW(url + gameId, null, null);
			yield return www;
			bool changed = false;
			if (string.IsNullOrEmpty(www.error))
			{
				// ReadReply here replaces the in-memory variables and file list without saving the
				// reply. For example, a required file stored as version 3 while the server lists 4
				// makes this true; a failed request reports false.
				changed = ReadReply(www.text, true) && m_Files.Exists(file => file.isRequiredOnLaunch && file.isFileChangedOnServer);
			}
			callback(changed);
		}

		public static void DownloadNonRequiredFiles()
		{
			RGUnityManager.unityManager.StartCoroutine(DownloadFiles(false));
		}

		private static IEnumerator DownloadVariables(string gameId, string url, Action callback)
		{
			WWW www = new WWW(url + gameId, null, null);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				ZalreLiaLogs.Log("GameVariableAPI.DownloadVariables()->>" + www.error);
			}
			else if (ReadReply(www.text, true))
			{
				// The reply is saved only after it parses, so a bad reply does not overwrite the
				// saved one. The callback then waits for the required-file pass to finish.
				SaveFile(SAVED_REPLY_FILE, www.text);
				yield return RGUnityManager.unityManager.StartCoroutine(DownloadFiles(true));
			}
			// The callback and the non-required download run even after a failed request, and the
			// saved state stays in use.
			if (callback != null)
			{
				callback();
			}
			GameBalancingPlugin.DownloadNonRequiredFiles();
		}

		private static IEnumerator DownloadFiles(bool requiredOnLaunch)
		{
			// Iterates a copy because ReadReply can clear and refill m_Files while this coroutine
			// is waiting on a download.
			foreach (CDNFileInfo file in m_Files.ToArray())
			{
				// A file is fetched only in its own pass and only if it is missing or changed; a
				// downloaded file whose version matches the server's is skipped.
				if (file.isRequiredOnLaunch != requiredOnLaunch || (file.isFileDownloaded && !file.isFileChangedOnServer))
				{
					continue;
				}
				Dictionary<string, object> serverFile = m_ServerFiles[file.name];
				WWW www = new WWW(Util.GetStringFromJson(serverFile, KEY_FILE_URL, string.Empty), null, null);
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
					ZalreLiaLogs.Log("GameVariableAPI.DownloadFiles()->>" + file.name + ": " + www.error);
					// A failed file keeps its flags, so it stays pending for a later pass while
					// the loop moves on to the next file.
					continue;
				}
				SaveFile(file.name, www.text);
				// The version is recorded only after the file has been written to disk.
				RGPlayerPref.SetString(FileVersionKey(file.name), Util.GetStringFromJson(serverFile, KEY_FILE_VERSION, string.Empty));
				file.isFileDownloaded = true;
				file.isFileChangedOnServer = false;
				if (GameBalancingPlugin.OnFileDownloadComplete != null)
				{
					GameBalancingPlugin.OnFileDownloadComplete(file.name);
				}
			}
			if (requiredOnLaunch)
			{
				// Only the required pass updates the overall flag and fires the all-required
				// event, and only when the plugin reports that every required file is done.
				GameBalancingPlugin.isAllRequiredFilesDownload = GameBalancingPlugin.IsAllRequiredFilesDownloadComplete();
				if (GameBalancingPlugin.isAllRequiredFilesDownload && GameBalancingPlugin.OnAllRequiredFilesDownloadComplete != null)
				{
					GameBalancingPlugin.OnAllRequiredFilesDownloadComplete();
				}
			}
		}

		/// <summary>
		/// The reply: {"variables": {name: value}, "files": [{"name", "url", "version", "isRequiredOnLaunch": "Y"/"N"}]}.
		/// A file counts as changed on the server when its version differs from the downloaded one.
		/// </summary>
		private static bool ReadReply(string reply, bool fromServer)
		{
			Dictionary<string, object> json = Json.Deserialize(reply) as Dictionary<string, object>;
			// An unparsable reply returns before anything is cleared, so the earlier variables and
			// files stay in place.
			if (json == null)
			{
				if (fromServer)
				{
					ZalreLiaLogs.Log("GameVariableAPI.ReadReply()->>Not a game variables reply: " + reply);
				}
				return false;
			}
			m_Variables.Clear();
			Dictionary<string, object> variables = Util.GetObjectFromJson(json, KEY_VARIABLES, null) as Dictionary<string, object>;
			if (variables != null)
			{
				foreach (KeyValuePair<string, object> pair in variables)
				{
					m_Variables[pair.Key] = pair.Value != null ? pair.Value.ToString() : null;
				}
			}
			m_Files.Clear();
			m_ServerFiles.Clear();
			List<object> files = Util.GetObjectFromJson(json, KEY_FILES, null) as List<object>;
			if (files != null)
			{
				foreach (object entry in files)
				{
					Dictionary<string, object> serverFile = entry as Dictionary<string, object>;
					string name = Util.GetStringFromJson(serverFile, KEY_FILE_NAME, string.Empty);
					if (string.IsNullOrEmpty(name))
					{
						continue;
					}
					string version = RGPlayerPref.GetString(FileVersionKey(name), null);
					CDNFileInfo file = new CDNFileInfo();
					file.name = name;
					// Y or y marks a file as required; a missing or any other value means it is
					// not required.
					file.isRequiredOnLaunch = Util.GetStringFromJson(serverFile, KEY_FILE_REQUIRED, "N").ToUpper() == "Y";
					// A file counts as downloaded only when it has both a stored version and a
					// file on disk, so deleting the file makes it download again.
					file.isFileDownloaded = version != null && File.Exists(GetDownloadedFilePath(name));
					// A never-downloaded file has a null version, which differs from any server
					// version, even an empty one, so it counts as changed.
					file.isFileChangedOnServer = version != Util.GetStringFromJson(serverFile, KEY_FILE_VERSION, string.Empty);
					m_Files.Add(file);
					m_ServerFiles[name] = serverFile;
				}
			}
			return true;
		}

		private static string FileVersionKey(string fileName)
		{
			return "rg_game_balancing_file_version_" + fileName;
		}

		private static string ReadSavedFile(string fileName)
		{
			string path = GetDownloadedFilePath(fileName);
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		private static void SaveFile(string fileName, string data)
		{
			string path = GetDownloadedFilePath(fileName);
			Util.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, data);
		}

		public static string GetVariableValue(string variableName)
		{
			string value;
			if (variableName != null && m_Variables.TryGetValue(variableName, out value))
			{
				return value;
			}
			return null;
		}

		public static List<CDNFileInfo> GetAllFilesInfo()
		{
			return m_Files;
		}

		public static List<CDNFileInfo> GetAllRequiredFilesInfo()
		{
			return m_Files.FindAll(file => file.isRequiredOnLaunch);
		}

		public static CDNFileInfo GetFileInfo(string fileName)
		{
			return m_Files.Find(file => file.name == fileName);
		}

		public static string GetFileData(string fileName, bool isLocalFileEncrypted)
		{
			string path = GetDownloadedFilePath(fileName);
			if (!File.Exists(path))
			{
				// Without a downloaded copy the bundled Resources file is used, and the encryption
				// flag applies to either source.
				return JsonSchema.GetLocalFileData(fileName, isLocalFileEncrypted);
			}
			string data = File.ReadAllText(path);
			return isLocalFileEncrypted ? CryptoUtil.DecryptData(data) : data;
		}

		public static byte[] GetFileData_Bytes(string fileName, bool isLocalFileEncrypted)
		{
			string path = GetDownloadedFilePath(fileName);
			// An unencrypted download is returned as raw bytes. In other cases the text is decoded
			// and re-encoded as UTF-8, and empty data gives null.
			if (File.Exists(path) && !isLocalFileEncrypted)
			{
				return File.ReadAllBytes(path);
			}
			string data = GetFileData(fileName, isLocalFileEncrypted);
			return string.IsNullOrEmpty(data) ? null : Encoding.UTF8.GetBytes(data);
		}

		private static string GetDownloadedFilePath(string fileName)
		{
			return Path.Combine(PluginsManager.GetZalreLiaDataFolderPath(), "GameBalancing", fileName);
		}
	}
}
