using CodeStage.AntiCheat.Storage;

namespace SecureData
{
	/// <summary>
	/// The player's settings: music and effect volumes, damage numbers and video button (held in
	/// Globals.bIsDamageButtonTick and Globals.bIsEnableVideoButtonTick), and whether the one-time
	/// Facebook login reward was given. Saved whenever they change.
	/// </summary>
	public class SettingData
	{
		private const string PREFS_KEY = "SETTING_DATA";

		public float m_TheamSound = 1f;
		public float m_EventSound = 1f;
		private bool m_bDoneFBLogin;

		public SettingData()
		{
			LoadFromPrefs();
		}

		public bool DoneFB_Login
		{
			get { return m_bDoneFBLogin; }
			set
			{
				m_bDoneFBLogin = value;
				SaveToPrefs();
			}
		}

		public void SetSettingValue(float theamSound, float eventSound, bool showDamage, bool enableVideo)
		{
			m_TheamSound = theamSound;
			m_EventSound = eventSound;
			Globals.bIsDamageButtonTick = showDamage;
			Globals.bIsEnableVideoButtonTick = enableVideo;
			SaveToPrefs();
		}

		/// <summary>
		/// Stored as "music|sfx|damage|video|fblogin", volumes in hundredths.
		/// </summary>
		public void SaveToPrefs()
		{
			string data = (int)System.Math.Round(m_TheamSound * 100f) + "|" + (int)System.Math.Round(m_EventSound * 100f) + "|" +
				(Globals.bIsDamageButtonTick ? 1 : 0) + "|" + (Globals.bIsEnableVideoButtonTick ? 1 : 0) + "|" + (m_bDoneFBLogin ? 1 : 0);
			ObscuredPrefs.SetString(PREFS_KEY, data);
		}

		private void LoadFromPrefs()
		{
			string data = ObscuredPrefs.GetString(PREFS_KEY, string.Empty);
			string[] parts = data.Split('|');
			if (parts.Length < 5)
			{
				return;
			}
			int value;
			if (int.TryParse(parts[0], out value))
			{
				m_TheamSound = value / 100f;
			}
			if (int.TryParse(parts[1], out value))
			{
				m_EventSound = value / 100f;
			}
			Globals.bIsDamageButtonTick = parts[2] == "1";
			Globals.bIsEnableVideoButtonTick = parts[3] == "1";
			m_bDoneFBLogin = parts[4] == "1";
		}
	}
}
