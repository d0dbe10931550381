/*
 * Turns the asset bundle list XML into AssetsBundleInfo entries, using the base reader's XPath
 * lookups and a set of static string converters for the field values.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class AssetBundleXmlReader : ABXMLReaderBase
{

    public AssetBundleXmlReader(string a_path, eParserType a_resourceType, bool a_shouldCheckLocal)
        : base(a_path, a_resourceType, a_shouldCheckLocal)
    {

    }

    /// <summary>
    /// Appends one entry per child of Root/Asset_Bundles, reading each field by a path built from
    /// that child's element name; the list is not cleared first.
    /// </summary>
    public void FillAllABData(ref List<AssetsBundleInfo> m_list)
    {
        List<string> NodeList = GetAllChildrenNodeNamesList("Root/Asset_Bundles");
        for (int index = 0; index < NodeList.Count; index++)
        {
            AssetsBundleInfo m_info = new AssetsBundleInfo();
            m_info.BundleName = GetDataForNode("Root/Asset_Bundles/"+NodeList[index]+"/Name");
            m_info.BundleType = GetEnumFromString<eAssetBundleType>(GetDataForNode("Root/Asset_Bundles/" + NodeList[index] + "/Type"));
            m_info.IsEssential = GetBoolFromString(GetDataForNode("Root/Asset_Bundles/" + NodeList[index] + "/Essential"));
            m_info.BundleVersion = GetIntFromString(GetDataForNode("Root/Asset_Bundles/" + NodeList[index] + "/Version"));
            m_info.SceneList = GetDataForNode("Root/Asset_Bundles/" + NodeList[index] + "/SceneList");

            m_list.Add(m_info);
        }
    }


    public static T GetEnumFromString<T>(string a_value)
    {
        try
        {
            return (T)Enum.Parse(typeof(T), a_value, true);
        }
        catch
        {
            Debug.LogError("Cannot find "+a_value +" in "+ typeof(T).ToString()+" enum : Returning 0 index value");
        }
        // The fallback parses "0" as a numeric value, which gives the member whose value is 0,
        // after the failure has been logged.
        return (T)Enum.Parse(typeof(T), "0");
    }

    public static bool GetBoolFromString(string a_value)
    {
        // Only the exact upper-case YES is true; yes, NO and the NULL sentinel for a missing node
        // all give false.
        if (a_value == "YES")
        {
            return true;
        }
        return false;
    }

    public static int GetIntFromString(string a_value)
    {
        // A missing node yields the NULL sentinel, which Convert.ToInt32 rejects with a
        // FormatException.
        return Convert.ToInt32(a_value);
    }

    public static uint GetUIntFromString(string a_value)
    {
        return Convert.ToUInt32(a_value);
    }

    public static float GetFloatFromString(string a_value)
    {
        // Invariant culture makes "1.5" parse the same whatever the device locale.
        return float.Parse(a_value, CultureInfo.InvariantCulture);
    }
}
