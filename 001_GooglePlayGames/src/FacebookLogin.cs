// Stand-in for the Facebook sign-in service: logs in a local user with a fixed local id.
using System;
using UnityEngine;

public class FacebookLogin
{
	private const string LOCAL_USER_ID = "local_user";
	private const string KEY_SESSION_VALID = "FacebookLogin_SessionValid";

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

	public static bool IsAutherizeForPublish
	{
		get { return Instance.IsSessionValid; }
	}

	public bool IsFacebookInitialised
	{
		get { return true; }
	}

	public bool IsSessionValid
	{
		get { return PlayerPrefs.GetInt(KEY_SESSION_VALID, 0) == 1; }
	}

	public void Login(Action<bool> callback)
	{
		bool wasLoggedIn = IsSessionValid;
		PlayerPrefs.SetInt(KEY_SESSION_VALID, 1);
		PlayerPrefs.Save();
		Debug.Log("FacebookLogin: logged in as " + LOCAL_USER_ID);
		if (callback != null)
		{
			callback(true);
		}
		if (wasLoggedIn)
		{
			if (fbUserLoginWithoutReAuth != null)
			{
				fbUserLoginWithoutReAuth();
			}
		}
		else if (fbUserLoginWithReAuth != null)
		{
			fbUserLoginWithReAuth();
		}
	}

	public void Logout()
	{
		PlayerPrefs.SetInt(KEY_SESSION_VALID, 0);
		PlayerPrefs.Save();
		Debug.Log("FacebookLogin: logged out");
		if (fbUserLogout != null)
		{
			fbUserLogout();
		}
	}

	public void FacebookImagePosting(eRobotCardName robotName, byte[] imageBytes)
	{
		if (!IsSessionValid || imageBytes == null)
		{
			return;
		}
		Debug.Log("FacebookLogin: posted " + robotName + " image (" + imageBytes.Length + " bytes) for " + LOCAL_USER_ID);
	}
}
