using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZalreLia.GameBalancing;
using ZalreLia.Utilities;

namespace ZalreLia.GameVariables
{
	public static class GameVariableAPI
	{
		private static readonly Dictionary<string, string> m_Variables = new Dictionary<string, string>();
		private static readonly List<CDNFileInfo> m_Files = new List<CDNFileInfo>();

		public static void Initialize(string gameId, string url, bool shouldDownloadNewsFeedImages, Action callback, bool isNewsFeedsEnabled)
		{
			throw new NotImplementedException("J33");
		}

		public static IEnumerator IsAnyRequiredFileChangeOnServer(string gameId, string url, GameBalancingPlugin.OnGameBalancingFilesQueryComplete callback, bool isNewsFeedsEnabled)
		{
			throw new NotImplementedException("J33");
		}

		public static void DownloadNonRequiredFiles()
		{
			throw new NotImplementedException("J33");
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
				return JsonSchema.GetLocalFileData(fileName, isLocalFileEncrypted);
			}
			string data = File.ReadAllText(path);
			return isLocalFileEncrypted ? CryptoUtil.DecryptData(data) : data;
		}

		public static byte[] GetFileData_Bytes(string fileName, bool isLocalFileEncrypted)
		{
			string path = GetDownloadedFilePath(fileName);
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
