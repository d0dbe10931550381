/// <summary>
/// How the AI tags its robots in and out of a tag-team fight.
/// </summary>
public class AITaggingController
{
	public enum AI_Type
	{
		NORMAL,
	}
}
