using System;
using UnityEngine;

/// <summary>
/// Base of the menu and in-fight screens: the anchor roots the screen's widgets hang under, the menu
/// controller that pushes and pops it, and the language choice.
/// </summary>
public class BaseScreen : MonoBehaviour
{
	public const string LangaugePrefsKey = "CurrentLangauge";

	public MainMenuContoller m_MainMenuController;

	public Transform m_Center;
	public Transform m_Bottom;
	public Transform m_Left;
	public Transform m_Topleft;
	public Transform m_TopRight;
	public Transform m_BottomLeft;
	public Transform m_BottomRight;

	protected void Start()
	{
		if (m_MainMenuController == null)
		{
			m_MainMenuController = MainMenuContoller.Instance;
		}
	}

	/// <summary>
	/// The saved language if there is one, else the device language when the game has it, else
	/// English. The choice is saved so the settings screen can mark it.
	/// </summary>
	public static void SelectDefaultLangauge()
	{
		eLangauges langauge = eLangauges.English;
		if (PlayerPrefs.HasKey(LangaugePrefsKey))
		{
			langauge = (eLangauges)PlayerPrefs.GetInt(LangaugePrefsKey);
		}
		else
		{
			eLangauges deviceLangauge;
			if (Enum.TryParse<eLangauges>(Application.systemLanguage.ToString(), out deviceLangauge))
			{
				langauge = deviceLangauge;
			}
		}
		if (!Enum.IsDefined(typeof(eLangauges), langauge))
		{
			langauge = eLangauges.English;
		}
		ChangeLangauge(langauge);
	}

	public static void ChangeLangauge(eLangauges langauge)
	{
		PlayerPrefs.SetInt(LangaugePrefsKey, (int)langauge);
		PlayerPrefs.Save();
		I2.Loc.LocalizationManager.CurrentLanguage = langauge.ToString();
	}
}
