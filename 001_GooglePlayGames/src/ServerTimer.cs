using System;
using UnityEngine;
using SecureData;

/// <summary>
/// The daily timer that paces the daily exhibition. Each timer lasts one UTC day; its id is the
/// day number. Without a network connection the timer reports an error instead. It counts down
/// every frame and announces the expiry together with the next timer.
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
			m_bIsErrorOccured = true;
			m_dTimeRemaining = -1;
			m_strTimeRemaining = string.Empty;
			if(OnTimerErrorEvent != null)
			{
				OnTimerErrorEvent(CurrentTimerId, "No internet connection");
			}
			return;
		}

		m_bIsErrorOccured = false;
		m_CurrentTimer = CreateTimer(DateTime.UtcNow);
		UpdateTimeRemaining();
		if(OnTimerUpdateEvent != null)
		{
			OnTimerUpdateEvent(m_CurrentTimer);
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
			m_CurrentTimer = CreateTimer(DateTime.UtcNow);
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
		TimeSpan left = m_CurrentTimer.EndTime - DateTime.UtcNow;
		m_dTimeRemaining = left.TotalMilliseconds;
		if(left < TimeSpan.Zero)
		{
			left = TimeSpan.Zero;
		}
		m_strTimeRemaining = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}
}
