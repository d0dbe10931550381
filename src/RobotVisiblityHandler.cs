using System;

/// <summary>
/// Decides which robots the shop lists: those the game knows by name.
/// </summary>
public class RobotVisiblityHandler
{
	static RobotVisiblityHandler instance;

	public static RobotVisiblityHandler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new RobotVisiblityHandler();
			}
			return instance;
		}
	}

	public bool RobotStatus(string robotName, int index)
	{
		return !string.IsNullOrEmpty(robotName) && Enum.IsDefined(typeof(eRobotCardName), robotName);
	}
}
