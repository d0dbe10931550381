/// <summary>
/// A single-member enum; MAIN, with value 0, is its only value.
/// </summary>
public enum eAcitveControllerType
{
	MAIN,
}
