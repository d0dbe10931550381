/// <summary>
/// How the current menu screen came up: pushed anew, or shown again by popping the one above it.
/// </summary>
public enum ScreenAppear
{
	THROUGH_PUSH,
	THROUGH_POP
}
