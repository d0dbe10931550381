using System.IO;
using UnityEngine;

/// <summary>
/// Reads a comma-separated table as plain text, from the packaged content or from the saved data
/// folder ("&lt;path&gt;.csv").
/// </summary>
public class CSVReader
{
	private string m_strRawData = string.Empty;

	public CSVReader(string a_path, ABXMLReaderBase.eParserType a_resourceType)
	{
		if(a_resourceType == ABXMLReaderBase.eParserType.LOCAL_DATA)
		{
			string filePath = Application.persistentDataPath + "/" + a_path + ".csv";
			if(File.Exists(filePath))
			{
				m_strRawData = File.ReadAllText(filePath);
			}
		}
		else if(a_resourceType == ABXMLReaderBase.eParserType.RESOURCE)
		{
			TextAsset textAsset = AssetBundles.LoadResource(a_path, null, typeof(TextAsset)) as TextAsset;
			if(textAsset != null)
			{
				m_strRawData = textAsset.text;
			}
		}
	}

	public string GetRawData()
	{
		return m_strRawData;
	}
}
