/*
 * Loads an XML document either from a .xml file under the app's persistent data folder or from a
 * TextAsset resource, then answers XPath queries on it. Every query method reads m_Xml, so they
 * only work once the constructor has loaded a document.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Xml;

public class ABXMLReaderBase
{
    public enum eParserType
    {
        RESOURCE,
        LOCAL_DATA,
        ONLINE_FILE,
        MAX
    }

    /// <summary>
    /// Sentinel returned by GetDataForNode when the path matches no node, so callers compare
    /// against it rather than null.
    /// </summary>
    public const string NULL = "NULL";

    public XmlDocument m_Xml;

    public ABXMLReaderBase(string a_path, eParserType a_resourceType, bool a_shouldCheckLocal)
    {
        if (a_resourceType == eParserType.LOCAL_DATA)
        {
            FileInfo fileInfo = new FileInfo(Application.persistentDataPath + "/" + a_path + ".xml");
            if (fileInfo.Exists)
            {
                using (StreamReader streamReader = fileInfo.OpenText())
                {
                    m_Xml = new XmlDocument();
                    // A null resolver keeps the loader from fetching external DTDs or entities
                    // referenced by the file.
                    m_Xml.XmlResolver = null;
                    m_Xml.Load(streamReader);
                }
            }
            else if (a_shouldCheckLocal)
            {
                // A missing local file falls back to the resource at the same path only when
                // a_shouldCheckLocal is set; otherwise m_Xml stays null.
                a_resourceType = eParserType.RESOURCE;
            }

        }

        if (a_resourceType == eParserType.RESOURCE)
        {

            TextAsset bundleListText = AssetBundles.LoadResource(a_path, null, typeof(TextAsset)) as TextAsset;

            m_Xml = new XmlDocument();
            m_Xml.XmlResolver = null;
            m_Xml.Load(new MemoryStream(bundleListText.bytes));
            
            // The bytes are already parsed into m_Xml, so the TextAsset can be released right
            // away.
            Resources.UnloadAsset(bundleListText);
            Resources.UnloadUnusedAssets();
        }
    }

    public string GetDataForNode(string a_path)
    {
        XmlNode dataNode = m_Xml.SelectSingleNode(a_path);
        string outText = dataNode != null ? dataNode.InnerText : null;
        if (outText != null)
        {
            return outText;
        }
        else
        {
            return NULL;
        }
    }
    /// <summary>
    /// Gathers the names of the direct children of every node matching a_path, in document order;
    /// for example, Root/Asset_Bundles holding &lt;A/&gt;&lt;B/&gt; gives [A, B], and text or
    /// comment children add #text-style names.
    /// </summary>
    public List<string> GetAllChildrenNodeNamesList(string a_path)
    {
        List<string> nodeNameList = new List<string>();
        XmlNodeList ABList = m_Xml.SelectNodes(a_path);
        for (int abIndex = 0; abIndex < ABList.Count; abIndex++)
        {
            foreach (XmlNode node in ABList[abIndex].ChildNodes)
            {
                nodeNameList.Add(node.Name);
            }
        }
        return nodeNameList;
    }

    /// <summary>
    /// Same walk as the names list, but it takes each child's InnerText.
    /// </summary>
    public List<string> GetAllChildrenNodeDataList(string a_path)
    {
        List<string> nodeDataList = new List<string>();
        XmlNodeList ABList = m_Xml.SelectNodes(a_path);
        for (int abIndex = 0; abIndex < ABList.Count; abIndex++)
        {
            foreach (XmlNode node in ABList[abIndex].ChildNodes)
            {
                nodeDataList.Add(node.InnerText);
            }
        }
        return nodeDataList;
    }
    public XmlNodeList GetAllChildrenXmlNodes(string a_path)
    {
        return m_Xml.SelectNodes(a_path);
    }

    public XmlNodeList GetElementsByTagName(string a_tag)
    {
        return m_Xml.GetElementsByTagName(a_tag);
    }

}
