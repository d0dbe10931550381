/*
 * Turns Json.Deserialize's tree of Dictionary and List into Hashtable and ArrayList, recursing
 * into each nested value, so callers can index decoded data as tables. Encoding passes the object
 * straight to Json.Serialize and gives null on a JsonException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using ZalreLia.Utilities;

/// <summary>
/// JSON as Hashtable / ArrayList / double / bool / string, read through ZalreLia.Utilities.Json.
/// </summary>
public static class T3Json
{
	public static object jsonDecode(string json)
	{
		return ToTableObject(Json.Deserialize(json));
	}

	public static string jsonEncode(object json)
	{
		try
		{
			return Json.Serialize(json);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object ToTableObject(object value)
	{
		Dictionary<string, object> dictionary = value as Dictionary<string, object>;
		if (dictionary != null)
		{
			Hashtable table = new Hashtable();
			foreach (KeyValuePair<string, object> pair in dictionary)
			{
				table[pair.Key] = ToTableObject(pair.Value);
			}
			return table;
		}
		List<object> list = value as List<object>;
		if (list != null)
		{
			ArrayList array = new ArrayList();
			foreach (object item in list)
			{
				array.Add(ToTableObject(item));
			}
			return array;
		}
		// Integer values arrive as long and are widened to double, so 5 becomes 5.0.
		if (value is long)
		{
			return Convert.ToDouble(value);
		}
		return value;
	}
}
