/// <summary>
/// The kind of robot body a robot card uses.
/// </summary>
public enum RobotType
{
	NORMAL,
}
