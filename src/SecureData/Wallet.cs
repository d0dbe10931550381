/*
 * Holds three balances in ObscuredInt fields, loaded from three ObscuredPrefs keys when the object
 * is built. A successful call changes one balance, writes all three back through SaveToPrefs, and
 * then raises that currency's static credit or debit event. A refused call returns false before
 * any field, pref or event is touched.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

namespace SecureData
{
	/// <summary>
	/// The player's gold points, digi points and energy units. Every change is saved at once and
	/// announced with the new balance; a debit larger than the balance fails and changes nothing.
	/// </summary>
	public class Wallet
	{
		private const string GOLD_KEY = "WALLET_GOLD_POINTS";
		private const string DIGI_KEY = "WALLET_DIGI_POINTS";
		private const string ENERGY_KEY = "WALLET_ENERGY_UNITS";

		/// <summary>
		/// These events are static, so listeners hear changes from any Wallet instance. Handlers
		/// receive the balance after the change, not the amount.
		/// </summary>
		public static event Action<int> goldPointsCredited;
		public static event Action<int> goldPointsDebited;
		public static event Action<int> digiPointsCredited;
		public static event Action<int> digiPointsDebited;
		public static event Action<int> energyCredited;
		public static event Action<int> energyDebited;

		private ObscuredInt m_GoldPoint;
		private ObscuredInt m_DigiPoint;
		private ObscuredInt m_EnergyUnits;

		public Wallet()
		{
			LoadFromPrefs();
		}

		public ObscuredInt GoldPoint
		{
			get { return m_GoldPoint; }
		}

		public ObscuredInt DigiPoint
		{
			get { return m_DigiPoint; }
		}

		public ObscuredInt EnergyUnits
		{
			get { return m_EnergyUnits; }
		}

		/// <summary>
		/// Credits gold (GOLD_POINTS) or digi points (DIGI_POINTS). Other purchase types and
		/// negative values are refused.
		/// </summary>
		public bool IncreaseCoinsByValue(int value, ePurchaseType purchaseType, eProcessType processType)
		{
			if (value < 0)
			{
				return false;
			}
			switch (purchaseType)
			{
				case ePurchaseType.GOLD_POINTS:
					m_GoldPoint = m_GoldPoint + value;
					// The save runs before the event, so a listener that reloads from prefs
					// already sees the new balance.
					SaveToPrefs();
					if (goldPointsCredited != null)
					{
						goldPointsCredited(m_GoldPoint);
					}
					return true;
				case ePurchaseType.DIGI_POINTS:
					m_DigiPoint = m_DigiPoint + value;
					SaveToPrefs();
					if (digiPointsCredited != null)
					{
						digiPointsCredited(m_DigiPoint);
					}
					return true;
			}
			// Any other purchase type, such as INAPP, reaches this point and returns false without
			// saving.
			return false;
		}

		public bool DecreaseCoinsByValue(int value, ePurchaseType purchaseType, eProcessType processType)
		{
			if (value < 0)
			{
				return false;
			}
			switch (purchaseType)
			{
				case ePurchaseType.GOLD_POINTS:
					// An equal balance passes: 50 gold minus 50 leaves 0 and returns true. 50
					// minus 51 returns false with no save or event.
					if (m_GoldPoint < value)
					{
						return false;
					}
					m_GoldPoint = m_GoldPoint - value;
					SaveToPrefs();
					if (goldPointsDebited != null)
					{
						goldPointsDebited(m_GoldPoint);
					}
					return true;
				case ePurchaseType.DIGI_POINTS:
					if (m_DigiPoint < value)
					{
						return false;
					}
					m_DigiPoint = m_DigiPoint - value;
					SaveToPrefs();
					if (digiPointsDebited != null)
					{
						digiPointsDebited(m_DigiPoint);
					}
					return true;
			}
			return false;
		}

		public bool IncreaseEnergyUnitsByValue(int value, eProcessType processType)
		{
			if (value < 0)
			{
				return false;
			}
			m_EnergyUnits = m_EnergyUnits + value;
			SaveToPrefs();
			if (energyCredited != null)
			{
				energyCredited(m_EnergyUnits);
			}
			return true;
		}

		public bool DecreaseEnergyUnitsByValue(int value, eProcessType processType)
		{
			// One return covers both a negative amount and an overdraft, so the caller cannot tell
			// them apart.
			if (value < 0 || m_EnergyUnits < value)
			{
				return false;
			}
			m_EnergyUnits = m_EnergyUnits - value;
			SaveToPrefs();
			if (energyDebited != null)
			{
				energyDebited(m_EnergyUnits);
			}
			return true;
		}

		public void SaveToPrefs()
		{
			// All three balances are written on every save, whichever one changed.
			ObscuredPrefs.SetInt(GOLD_KEY, m_GoldPoint);
			ObscuredPrefs.SetInt(DIGI_KEY, m_DigiPoint);
			ObscuredPrefs.SetInt(ENERGY_KEY, m_EnergyUnits);
		}

		public void LoadFromPrefs()
		{
			// With nothing stored, each balance starts at 0.
			m_GoldPoint = ObscuredPrefs.GetInt(GOLD_KEY, 0);
			m_DigiPoint = ObscuredPrefs.GetInt(DIGI_KEY, 0);
			m_EnergyUnits = ObscuredPrefs.GetInt(ENERGY_KEY, 0);
		}
	}
}
