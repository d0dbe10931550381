/*
 * Wraps the Facebook SDK behind a lazily created singleton whose constructor calls FB.Init. Login
 * checks the connection first, then asks for the publish permission. It reports the outcome both
 * through the caller's callback and through one of the static events, chosen by comparing the
 * permission before and after the login. Logout and the photo post act on the SDK's current
 * session, and each event is raised only when it has subscribers.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// The game's Facebook session over the Facebook SDK: logs in asking to publish, tells whether
/// that login newly granted publishing (re-authorised) or found it granted, logs out, and posts a
/// robot's picture.
/// </summary>
public class FacebookLogin
{
	public const string PublishPermission = "publish_actions";

	public static event Action fbUserLoginFailed;
	public static event Action fbUserLogout;
	public static event Action fbUserLoginWithReAuth;
	public static event Action fbUserLoginWithoutReAuth;
	public static event Action fbNetworkError;

	private static FacebookLogin m_Instance;

	public static FacebookLogin Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new FacebookLogin();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// True only when a current access token exists and lists PublishPermission among its
	/// permissions, so a logged-out session reads false.
	/// </summary>
	public static bool IsAutherizeForPublish
	{
		get
		{
			AccessToken token = AccessToken.CurrentAccessToken;
			return token != null && new List<string>(token.Permissions).Contains(PublishPermission);
		}
	}

	public bool IsFacebookInitialised
	{
		get { return FB.IsInitialized; }
	}

	public bool IsSessionValid
	{
		get { return FB.IsLoggedIn; }
	}

	private FacebookLogin()
	{
		FB.Init();
	}

	public void Login(Action<bool> callback)
	{
		if (!Utility.CheckInternetConnection())
		{
			Raise(fbNetworkError);
			callback(false);
			return;
		}
		// Sampled before the login so the events can be told apart: for example, false here and
		// true afterwards raises fbUserLoginWithReAuth, while true here raises
		// fbUserLoginWithoutReAuth.
		bool wasAutherized = IsAutherizeForPublish;
		FB.LogInWithPublishPermissions(new string[] { PublishPermission }, result =>
		{
			if (result.AccessToken == null)
			{
				Raise(fbUserLoginFailed);
				callback(false);
				return;
			}
			// On success the callback runs before the event, while on failure the event runs
			// first.
			callback(true);
			Raise((IsAutherizeForPublish && !wasAutherized) ? fbUserLoginWithReAuth : fbUserLoginWithoutReAuth);
		});
	}

	public void Logout()
	{
		FB.LogOut();
		Raise(fbUserLogout);
	}

	public void FacebookImagePosting(eRobotCardName robotName, byte[] imageBytes)
	{
		if (!IsSessionValid || imageBytes == null)
		{
			return;
		}
		Dictionary<string, string> form = new Dictionary<string, string>();
		form["caption"] = robotName.ToString();
		form["image"] = Convert.ToBase64String(imageBytes);
		FB.API("me/photos", HttpMethod.POST, result => Debug.Log("FacebookLogin: posted " + robotName + " image: " + result.RawResult), form);
	}

	private static void Raise(Action fbEvent)
	{
		if (fbEvent != null)
		{
			fbEvent();
		}
	}
}
