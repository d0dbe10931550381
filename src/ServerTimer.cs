using System;
using System.Collections;
using UnityEngine;
using SecureData;
using ZalreLia;

/// <summary>
/// The daily timer that paces the daily exhibition. The server's time comes from
/// "&lt;gameVariableApiUrl&gt;servertime/&lt;game id&gt;" (JSON {"server_time": unix seconds}); each timer
/// lasts one UTC day of that time and its id is the day number. Without a network connection, or
/// when the server does not answer, the timer reports an error instead. It counts down every frame
/// from the server time and announces the expiry together with the next timer.
/// </summary>
public class ServerTimer : MonoBehaviour
{
	public static ServerTimer Instance;

	public static event Action<long, TimerData> OnTimerExpiredEvent;
	public static event Action<TimerData> OnTimerUpdateEvent;
	public static event Action<long, string> OnTimerErrorEvent;
	public static event Action<long> OnTimeRemainingCheckEvent;

	private TimerData m_CurrentTimer = null;
	private bool m_bIsErrorOccured = false;
	private double m_dTimeRemaining = -1;
	private string m_strTimeRemaining = string.Empty;
	private TimeSpan m_ServerClockOffset = TimeSpan.Zero;

	public static void Init()
	{
		if(Instance == null)
		{
			GameObject timerObject = new GameObject("ServerTimer");
			DontDestroyOnLoad(timerObject);
			timerObject.AddComponent<ServerTimer>();
		}
	}

	void Awake()
	{
		Instance = this;
	}

	public long CurrentTimerId
	{
		get { return (m_CurrentTimer != null) ? m_CurrentTimer.TimerId : -1; }
	}

	public bool IsErrorOccured
	{
		get { return m_bIsErrorOccured; }
	}

	/// <summary>
	/// Milliseconds left on the current timer; -1 while no timer is known.
	/// </summary>
	public double TimeRemaining
	{
		get { return m_dTimeRemaining; }
	}

	public string TimeReminingStr
	{
		get { return m_strTimeRemaining; }
	}

	/// <summary>
	/// Asks for the current timer. Listeners first hear that the remaining time is being checked,
	/// then either the timer update or the error.
	/// </summary>
	public void GetCurrentTimerDetails()
	{
		if(OnTimeRemainingCheckEvent != null)
		{
			OnTimeRemainingCheckEvent(CurrentTimerId);
		}

		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			TimerError("No internet connection");
			return;
		}
		StartCoroutine(FetchServerTime());
	}

	IEnumerator FetchServerTime()
	{
		PluginsManager plugins = ProjectManager.GetInstance();
		WWW www = new WWW(plugins.gameVariableApiUrl + "servertime/" + plugins.GameId, null, null);
		yield return www;
		Hashtable data = string.IsNullOrEmpty(www.error) ? T3Json.jsonDecode(www.text) as Hashtable : null;
		if(data == null || !data.ContainsKey("server_time"))
		{
			TimerError(string.IsNullOrEmpty(www.error) ? "No server time" : www.error);
			yield break;
		}

		DateTime serverTime = DateTime.UnixEpoch.AddSeconds(Convert.ToDouble(data["server_time"]));
		m_ServerClockOffset = serverTime - DateTime.UtcNow;
		m_bIsErrorOccured = false;
		m_CurrentTimer = CreateTimer(ServerNow);
		UpdateTimeRemaining();
		if(OnTimerUpdateEvent != null)
		{
			OnTimerUpdateEvent(m_CurrentTimer);
		}
	}

	private DateTime ServerNow
	{
		get { return DateTime.UtcNow + m_ServerClockOffset; }
	}

	private void TimerError(string error)
	{
		m_bIsErrorOccured = true;
		m_dTimeRemaining = -1;
		m_strTimeRemaining = string.Empty;
		if(OnTimerErrorEvent != null)
		{
			OnTimerErrorEvent(CurrentTimerId, error);
		}
	}

	void Update()
	{
		if(m_CurrentTimer == null || m_bIsErrorOccured)
		{
			return;
		}

		UpdateTimeRemaining();
		if(m_dTimeRemaining <= 0)
		{
			long expiredTimerId = m_CurrentTimer.TimerId;
			m_CurrentTimer = CreateTimer(ServerNow);
			UpdateTimeRemaining();
			if(OnTimerExpiredEvent != null)
			{
				OnTimerExpiredEvent(expiredTimerId, m_CurrentTimer);
			}
		}
	}

	private TimerData CreateTimer(DateTime utcNow)
	{
		TimerData timer = new TimerData();
		timer.TimerId = (long)(utcNow.Date - DateTime.UnixEpoch).TotalDays;
		timer.EndTime = utcNow.Date.AddDays(1);
		return timer;
	}

	private void UpdateTimeRemaining()
	{
		TimeSpan left = m_CurrentTimer.EndTime - ServerNow;
		m_dTimeRemaining = left.TotalMilliseconds;
		if(left < TimeSpan.Zero)
		{
			left = TimeSpan.Zero;
		}
		m_strTimeRemaining = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}
}
