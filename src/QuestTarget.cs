using System;

/// <summary>
/// The game events that quest targets count: fight ends, robot rank-ups, and special-power
/// unlocks and upgrades. Each Fire method announces its event to the quest listeners.
/// </summary>
public class QuestTarget
{
	public enum Result
	{
		None,
		Won,
		Lost
	}

	public static event Action<int, int, Result> OnFightEndEvent;
	public static event Action<eRobotCardName, eRobotRanks> OnRobotRankUpEvent;
	public static event Action<eRobotCardName, eSpecialPowerType> OnUnlockSPEvent;
	public static event Action<eRobotCardName, eSpecialPowerType, int> OnUpgradeSPEvent;

	public static void FireOnFightEndEvent(int playerIndex, int opponentIndex, Result result)
	{
		if(OnFightEndEvent != null)
		{
			OnFightEndEvent(playerIndex, opponentIndex, result);
		}
	}

	public static void FireOnRobotRankUpEvent(eRobotCardName robot, eRobotRanks rank)
	{
		if(OnRobotRankUpEvent != null)
		{
			OnRobotRankUpEvent(robot, rank);
		}
	}

	public static void FireOnUnlockSPEvent(eRobotCardName robot, eSpecialPowerType unlockedUpTo)
	{
		if(OnUnlockSPEvent != null)
		{
			OnUnlockSPEvent(robot, unlockedUpTo);
		}
	}

	public static void FireOnUpgradeSPEvent(eRobotCardName robot, eSpecialPowerType spType, int damageLevel)
	{
		if(OnUpgradeSPEvent != null)
		{
			OnUpgradeSPEvent(robot, spType, damageLevel);
		}
	}
}
