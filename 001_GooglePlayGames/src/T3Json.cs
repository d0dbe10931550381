using System.Collections;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class T3Json
{
	public static object jsonDecode(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		try
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				return ToTableObject(JToken.ReadFrom(reader));
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	public static string jsonEncode(object json)
	{
		try
		{
			return JsonConvert.SerializeObject(json);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object ToTableObject(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
			{
				Hashtable table = new Hashtable();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					table[property.Name] = ToTableObject(property.Value);
				}
				return table;
			}
			case JTokenType.Array:
			{
				ArrayList list = new ArrayList();
				foreach (JToken item in (JArray)token)
				{
					list.Add(ToTableObject(item));
				}
				return list;
			}
			case JTokenType.Integer:
			case JTokenType.Float:
				return token.Value<double>();
			case JTokenType.Boolean:
				return token.Value<bool>();
			case JTokenType.String:
				return token.Value<string>();
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return token.ToString(Formatting.None);
		}
	}
}
