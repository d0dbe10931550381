// Stand-in for the Facebook SDK: logs in a local user with a fixed local id and the asked permissions; Graph API calls answered for that user (no friends, photos accepted); callbacks run at once.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public const string LocalUserId = "local_user";

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			// A saved token never expires in this stub, unlike the SDK, whose login check also
			// requires an unexpired token.
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		/// <summary>
		/// Works even if Init was never called, unlike the SDK, which throws when FB.Init has not
		/// run.
		/// </summary>
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback = null)
		{
			LoginResult result = new LoginResult(AccessToken.Save(LocalUserId, permissions));
			Debug.Log("FB.LogInWithPublishPermissions -> " + result.RawResult);
			if (callback != null)
			{
				callback(result);
			}
		}

		public static void LogOut()
		{
			AccessToken.Clear();
		}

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
			if (method == HttpMethod.POST && path == "me/photos" && IsLoggedIn)
			{
				return new GraphResult("{\"id\":\"" + LocalUserId + "_photo\"}");
			}
			return new GraphResult("{\"error\":{\"message\":\"unsupported request " + method + " /" + path + "\"}}");
		}
	}
}
