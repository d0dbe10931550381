// Stand-in for the Facebook SDK: Graph API calls answered for the local user (no friends); callbacks run at once.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			GraphResult result = Graph(query, method);
			Debug.Log("FB.API " + method + " " + query + " -> " + result.RawResult);
			if (callback != null)
			{
				callback(result);
			}
		}

		static GraphResult Graph(string query, HttpMethod method)
		{
			string path = query == null ? string.Empty : query;
			int queryStart = path.IndexOf('?');
			if (queryStart >= 0)
			{
				path = path.Substring(0, queryStart);
			}
			path = path.Trim('/');
			if (method == HttpMethod.GET && path == "me/friends")
			{
				return new GraphResult("{\"data\":[],\"summary\":{\"total_count\":0}}");
			}
			return new GraphResult("{\"error\":{\"message\":\"unsupported request " + method + " /" + path + "\"}}");
		}
	}
}
