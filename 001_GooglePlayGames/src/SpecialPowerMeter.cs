using System;

/// <summary>
/// The special power meter of the fight HUD; it announces when a special-move quick-time event
/// starts (with its type) and stops (with the part it stopped on).
/// </summary>
public class SpecialPowerMeter
{
	public static event Action<eQTEType> OnSpecialQTEStarted;
	public static event Action<string> OnSpecialQTEStopped;
}
