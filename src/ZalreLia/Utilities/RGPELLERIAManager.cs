// Stand-in for the PELLERIA analytics transport: each event is written with Debug.Log instead of being sent.
using System.Collections.Generic;
using UnityEngine;
using ZalreLia.PELLERIA;

namespace ZalreLia.Utilities
{
	public class RGPELLERIAManager : PELLERIAManager
	{
		private static RGPELLERIAManager m_Instance;

		/// <summary>
		/// Settings parsed from the default local JSON; null when that text fails to parse or is
		/// not a JSON object.
		/// </summary>
		private Dictionary<string, object> m_CheckData;

		public static void Initialize()
		{
			if (m_Instance == null)
			{
				m_Instance = new RGPELLERIAManager();
				SetInstance(m_Instance);
			}
			// Reloaded on every Initialize call, even when the instance already exists, so a
			// repeat call resets the settings to the defaults.
			m_Instance.m_CheckData = Json.Deserialize(DefaultPELLERIACheckJSONData.GetDefaultLocalRGAJSON()) as Dictionary<string, object>;
		}

		protected override void SendPELLERIA_Abstract(string eventName, string subEvent)
		{
			// An event is dropped unless ENABLED holds exactly "yes"; null settings, a missing key
			// or "Yes" all give a value that fails this test.
			if (Util.GetStringFromJson(m_CheckData, PELLERIAKeys.ENABLED, string.Empty) != "yes")
			{
				return;
			}
			Debug.Log(string.Format("PELLERIA {0}={1} {2}={3} {4}={5} to {6}",
				PELLERIAEventKeys.NETWORK_STATUS, Util.IsNetworkAvailable() ? PELLERIAEventKeys.ONLINE : PELLERIAEventKeys.OFFLINE,
				PELLERIAEventKeys.NAME, eventName,
				PELLERIAEventKeys.SUB_EVENT_NAME, subEvent,
				Util.GetStringFromJson(m_CheckData, PELLERIAKeys.URL_PELLERIA, string.Empty)));
		}
	}
}
