/*
 * Parses local time strings in one fixed format and compares them with DateTime.Now for the past,
 * running and remaining-time checks.
 */
using System;
using System.Globalization;

/// <summary>
/// Compares challenge times ("yyyy/MM/dd HH:mm", local time) with the current time.
/// </summary>
public class TimeUtility
{
	private static TimeUtility instance = null;

	public static TimeUtility Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new TimeUtility();
			}
			return instance;
		}
	}

	private DateTime Parse(string time)
	{
		// Surrounding spaces are trimmed; any other format makes ParseExact throw a
		// FormatException.
		return DateTime.ParseExact(time.Trim(), "yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
	}

	public bool IsItPast(string time)
	{
		return Parse(time) <= DateTime.Now;
	}

	public bool IsCurrentlyRunning(string startTime, string endTime)
	{
		DateTime now = DateTime.Now;
		// Start is inclusive and end is exclusive, so at the exact end minute the challenge no
		// longer counts as running.
		return Parse(startTime) <= now && now < Parse(endTime);
	}

	public TimeSpan GetRemainingTime(string time)
	{
		TimeSpan remaining = Parse(time) - DateTime.Now;
		return (remaining < TimeSpan.Zero) ? TimeSpan.Zero : remaining;
	}

	public bool isFutureChallengeVisible(string visibilityTime)
	{
		return IsItPast(visibilityTime);
	}
}
