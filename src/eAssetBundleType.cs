/// <summary>
/// Asset bundle kinds: NONE is -1, then SCENE is 0 and RESOURCE is 1.
/// </summary>
public enum eAssetBundleType
{
	NONE = -1,
	SCENE,
	RESOURCE,
}
