/// <summary>
/// One entry of the asset-bundle list; AssetBundleUpdater downloads essential entries.
/// </summary>
public class AssetsBundleInfo
{
	public string BundleName;
	public eAssetBundleType BundleType;
	public bool IsEssential;
	public int BundleVersion;
	public string SceneList;
}
