/// <summary>
/// How far a robot's hits reach, read from the "Hit-Reach" line of its robot info file.
/// </summary>
public enum RobotHitReachType
{
	SHORT,
	MEDIUM,
	LONG,
}
