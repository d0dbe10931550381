/// <summary>
/// XML reader for packaged or saved data files; the same reader as ABXMLReaderBase, which already
/// loads packaged files through AssetBundles.LoadResource.
/// </summary>
public class XMLReaderBase : ABXMLReaderBase
{
	public XMLReaderBase(string a_path, eParserType a_resourceType, bool a_shouldCheckLocal, bool a_isAssetBundle)
		: base(a_path, a_resourceType, a_shouldCheckLocal)
	{
	}
}
