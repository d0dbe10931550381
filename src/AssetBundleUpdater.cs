using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the asset-bundle list (a copy saved in persistentDataPath, else the packaged one) and
/// downloads each essential bundle from the bundle server into persistentDataPath; a partly
/// downloaded file is resumed.
/// </summary>
public class AssetBundleUpdater : MonoBehaviour
{
	public const string BundleListName = "AssetBundleList";

	public string m_ServerURL = "http://assetbundles/";
	public List<AssetsBundleInfo> m_BundleList = new List<AssetsBundleInfo>();

	void Start()
	{
		AssetBundleXmlReader reader = new AssetBundleXmlReader(BundleListName, ABXMLReaderBase.eParserType.LOCAL_DATA, true);
		reader.FillAllABData(ref m_BundleList);
		if (!Utility.CheckInternetConnection())
		{
			return;
		}
		foreach (AssetsBundleInfo info in m_BundleList)
		{
			if (info.IsEssential)
			{
				gameObject.AddComponent<ABDownloader>().DownloadABFileASync(m_ServerURL + info.BundleName, Application.persistentDataPath + "/" + info.BundleName);
			}
		}
	}
}
