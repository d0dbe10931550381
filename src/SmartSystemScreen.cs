using System;
using UnityEngine;

/// <summary>
/// The smart system's suggestion ("smart_system_screen"): pushed by SmartSystem with its status
/// "COND,SUB,robot,card", it shows that suggestion's popup, whose buttons lead on or pop it.
/// </summary>
public class SmartSystemScreen : BaseScreen, IScreen
{
	public void InitScreen()
	{
	}

	public void ShowScreen(object obj, int index, int subIndex)
	{
		gameObject.SetActive(true);
		string status = obj as string;
		if (string.IsNullOrEmpty(status))
		{
			return;
		}
		string[] values = status.Split(',');
		SmartSystem.Instance.ShowPopUp((SmartSystem.eSmartSystemConditions)Enum.Parse(typeof(SmartSystem.eSmartSystemConditions), values[0]),
			(SmartSystem.eSmartSystemSubConditions)Enum.Parse(typeof(SmartSystem.eSmartSystemSubConditions), values[1]),
			(eRobotCardName)Enum.Parse(typeof(eRobotCardName), values[2]), (values.Length > 3 && values[3].Length > 0) ? values[3] : null);
	}

	public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	public void UpdateScreen()
	{
	}

	public void ShowPanel(string strPanelName)
	{
	}

	public void HidePanel()
	{
	}

	public string GetBackScreenName()
	{
		return string.Empty;
	}

	public int GetIndex()
	{
		return 0;
	}

	public int GetSubIndex()
	{
		return 0;
	}

	public void BackButtonPressed()
	{
		m_MainMenuController.PopScreen();
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
