// Stand-in for the Facebook SDK: Graph API and login result types, the access token kept on the device, callback delegates and HTTP method.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public delegate void InitDelegate();

	public enum HttpMethod
	{
		GET,
		POST,
	}

	public interface IResult
	{
		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	internal class GraphResult : IGraphResult
	{
		public string RawResult { get; private set; }

		public GraphResult(string rawResult)
		{
			RawResult = rawResult;
		}
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	internal class LoginResult : ILoginResult
	{
		public string RawResult { get; private set; }

		public AccessToken AccessToken { get; private set; }

		public LoginResult(AccessToken token)
		{
			AccessToken = token;
			RawResult = "{\"user_id\":\"" + token.UserId + "\"}";
		}
	}

	/// <summary>
	/// The logged-in user and the permissions granted, kept in the player prefs as the SDK keeps
	/// its token on the device.
	/// </summary>
	public class AccessToken
	{
		const string PrefsKey = "FB_ACCESS_TOKEN";

		public string UserId { get; private set; }

		public IEnumerable<string> Permissions { get; private set; }

		AccessToken(string userId, IEnumerable<string> permissions)
		{
			UserId = userId;
			Permissions = permissions;
		}

		public static AccessToken CurrentAccessToken
		{
			get
			{
				string[] saved = PlayerPrefs.GetString(PrefsKey, string.Empty).Split(';');
				return saved.Length == 2 ? new AccessToken(saved[0], saved[1].Split(',')) : null;
			}
		}

		internal static AccessToken Save(string userId, IEnumerable<string> permissions)
		{
			PlayerPrefs.SetString(PrefsKey, userId + ";" + string.Join(",", permissions));
			PlayerPrefs.Save();
			return CurrentAccessToken;
		}

		internal static void Clear()
		{
			PlayerPrefs.DeleteKey(PrefsKey);
			PlayerPrefs.Save();
		}
	}
}
