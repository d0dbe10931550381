/*
 * Holds plugin switches, per-platform game ids and service URLs. Its static helpers read the game
 * id from ProjectManager's instance, look up game variables, and give the local data folder that
 * GameVariableAPI saves downloads under.
 */
using System;
using UnityEngine;
using ZalreLia.GameVariables;
using ZalreLia.Utilities;

namespace ZalreLia
{
	public class PluginsManager
	{
		internal static ProjectNames selectedProject = ProjectNames.TagTeam3_URF;

		internal bool isAnalyticsEnabled;
		internal bool isPricingPluginEnabled;
		internal bool isIAPVerificationEnabled;
		internal bool isGameBalancingPluginEnabled;
		internal bool isPushNotificationEnabled;

		internal string gameIdAndroid = string.Empty;
		internal string gameIdIOS = string.Empty;
		internal string gameIdAmazon = string.Empty;

		internal string pelleriaCheckUrl = string.Empty;
		internal string pricingToolUrl = string.Empty;
		internal string gameVariableApiUrl = string.Empty;
		internal string iapVerificationUrl = string.Empty;
		internal string androidProjectId = string.Empty;
		internal string pushNotificationUrl = string.Empty;

		public static string gameId
		{
			get { return ProjectManager.GetInstance().GameId; }
		}

		internal string GameId
		{
			get
			{
				// Amazon devices get the Amazon id; every other platform gets the Android id.
				if (DeviceInfoManager.GetPlatform() == Plateform.Amazon)
				{
					return gameIdAmazon;
				}
				return gameIdAndroid;
			}
		}

		internal string GetDefaultUrlToSendPELLERIA()
		{
			Uri checkUri;
			if (string.IsNullOrEmpty(pelleriaCheckUrl) || !Uri.TryCreate(pelleriaCheckUrl, UriKind.Absolute, out checkUri))
			{
				return string.Empty;
			}
			// Keeps the scheme, host and port, drops the path and query, and adds a trailing
			// slash; an empty or relative URL gives an empty string.
			return checkUri.GetLeftPart(UriPartial.Authority) + "/";
		}

		public static string GetVariableValue(string variableName)
		{
			string value = GameVariableAPI.GetVariableValue(variableName);
			// An unknown or null variable name comes back as an empty string.
			return value ?? string.Empty;
		}

		public static string GetZalreLiaDataFolderPath()
		{
			return Application.persistentDataPath + "/ZalreLia";
		}
	}
}
