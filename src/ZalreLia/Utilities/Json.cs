/*
 * Serializes objects with Json.NET and parses JSON text into plain .NET values: objects become
 * Dictionary<string, object>, arrays become List<object>, integers become long and floats become
 * double. Deserialize returns null for null, empty or malformed input instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZalreLia.Utilities
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		public static object Deserialize(string json)
		{
			if (string.IsNullOrEmpty(json))
			{
				return null;
			}
			try
			{
				using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
				{
					// With None, an ISO-looking date string stays a string rather than becoming a
					// DateTime token.
					reader.DateParseHandling = DateParseHandling.None;
					return ToPlainObject(JToken.ReadFrom(reader));
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		/// <summary>
		/// Recurses through nested objects and arrays, so every level comes out as dictionaries,
		/// lists and primitives.
		/// </summary>
		private static object ToPlainObject(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
				{
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					foreach (JProperty property in ((JObject)token).Properties())
					{
						dictionary[property.Name] = ToPlainObject(property.Value);
					}
					return dictionary;
				}
				case JTokenType.Array:
				{
					List<object> list = new List<object>();
					foreach (JToken item in (JArray)token)
					{
						list.Add(ToPlainObject(item));
					}
					return list;
				}
				case JTokenType.Integer:
					// An integer such as 5 becomes a boxed long 5, not an int, so callers must
					// unbox it as long.
					return token.Value<long>();
				case JTokenType.Float:
					return token.Value<double>();
				case JTokenType.Boolean:
					return token.Value<bool>();
				case JTokenType.String:
					return token.Value<string>();
				case JTokenType.Null:
				case JTokenType.Undefined:
					// JSON null gives a C# null, which Util.GetObjectFromJson treats the same as a
					// missing key.
					return null;
				default:
					// Any other token kind becomes its compact JSON text.
					return token.ToString(Formatting.None);
			}
		}
	}
}
