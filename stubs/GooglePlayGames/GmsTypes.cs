// Stand-in for Google Play services bindings: status, pending result, API client and player stats.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
		public const int SUCCESS = 0;

		readonly int m_StatusCode;
		readonly string m_StatusMessage;

		public Status(int statusCode, string statusMessage = null)
		{
			m_StatusCode = statusCode;
			m_StatusMessage = statusMessage;
		}

		public int getStatusCode()
		{
			return m_StatusCode;
		}

		public string getStatusMessage()
		{
			return m_StatusMessage;
		}

		public bool isSuccess()
		{
			return m_StatusCode == SUCCESS;
		}
	}

	public class PendingResult<R>
	{
		R m_Result;
		bool m_IsReady;

		public bool isReady()
		{
			return m_IsReady;
		}

		public void setResult(R result)
		{
			m_Result = result;
			m_IsReady = true;
		}

		public R getResult()
		{
			return m_Result;
		}
	}

	public class GoogleApiClient
	{
		bool m_Connected;

		public void connect()
		{
			m_Connected = true;
		}

		public void disconnect()
		{
			m_Connected = false;
		}

		public bool isConnected()
		{
			return m_Connected;
		}
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class PlayerStats
	{
		readonly int m_DaysSinceLastPlayed;
		readonly int m_NumberOfPurchases;
		readonly int m_NumberOfSessions;

		public PlayerStats(int daysSinceLastPlayed, int numberOfPurchases, int numberOfSessions)
		{
			m_DaysSinceLastPlayed = daysSinceLastPlayed;
			m_NumberOfPurchases = numberOfPurchases;
			m_NumberOfSessions = numberOfSessions;
		}

		public int getDaysSinceLastPlayed()
		{
			return m_DaysSinceLastPlayed;
		}

		public int getNumberOfPurchases()
		{
			return m_NumberOfPurchases;
		}

		public int getNumberOfSessions()
		{
			return m_NumberOfSessions;
		}
	}

	public class Stats_LoadPlayerStatsResultObject
	{
		readonly Com.Google.Android.Gms.Common.Api.Status m_Status;
		readonly PlayerStats m_PlayerStats;

		public Stats_LoadPlayerStatsResultObject(Com.Google.Android.Gms.Common.Api.Status status, PlayerStats playerStats)
		{
			m_Status = status;
			m_PlayerStats = playerStats;
		}

		public Com.Google.Android.Gms.Common.Api.Status getStatus()
		{
			return m_Status;
		}

		public PlayerStats getPlayerStats()
		{
			return m_PlayerStats;
		}
	}
}
