/// <summary>
/// Names four body parts, head at 0 through torso at 3. MAX_LENGTH is their count, 4.
/// </summary>
public enum eDecalTextureName
{
	head,
	legs,
	hands,
	torso,
	MAX_LENGTH
}
