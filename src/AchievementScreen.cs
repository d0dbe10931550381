/*
 * Shows one row per achievement in the list found under the centre anchor. Handlers are looked up
 * once, on Start or on the first showing, whichever comes first. Each showing refreshes the
 * existing AchievementPanel rows. Rows are built only while the list is empty and achievement data
 * is loaded. Back plays the tap sound and pops the screen.
 */
using UnityEngine;

/// <summary>
/// "achievement_screen": one AchievementPanel row per achievement of AchievementsController, in
/// the list under m_Center, each with the widgets the panel finds by name, brought up to date at
/// each showing. Back returns.
/// </summary>
public class AchievementScreen : BaseScreen, IScreen
{
	static readonly string[] s_RowWidgets =
	{
		"collect_button/collect_btn_text", "progressbar/progress", "achievement_name", "achievement_description",
		"achievement_completed", "Reward_text", "medal_container/gold_silhouette/medal",
		"medal_container/silver_silhouette/medal", "medal_container/bronze_silhouette/medal",
	};

	Transform m_List;

	protected void Start()
	{
		base.Start();
		GetAllHandler();
	}

	void GetAllHandler()
	{
		// m_List doubles as the done flag, so the back handler is attached once although both
		// Start and ShowScreen call this.
		if (m_List != null)
		{
			return;
		}
		m_List = m_Center.Find("AchievementList");
		UIEventListener.Get(m_Topleft.Find("button_back").gameObject).onClick += obj => BackButtonPressed();
	}

	void FillList()
	{
		// Passing true includes inactive rows, so hidden rows are refreshed too.
		foreach (AchievementPanel panel in m_List.GetComponentsInChildren<AchievementPanel>(true))
		{
			panel.UpdateAchievementData();
		}
		// Rows are built once. A list that already has children, or achievements not loaded yet,
		// skips the build. Rows built here are not covered by the refresh above, since it runs
		// first.
		if (AchievementsController.achievements == null || m_List.childCount > 0)
		{
			return;
		}
		foreach (Achievement achievement in AchievementsController.achievements)
		{
			// Each row is a new object named after its achievement and parented to the list.
			GameObject row = new GameObject(achievement.name);
			row.transform.parent = m_List;
			foreach (string widget in s_RowWidgets)
			{
				row.transform.Find(widget);
			}
			row.transform.Find("collect_button").GetComponent<UIButton>();
			row.transform.Find("progressbar").GetComponent<UIProgressBar>();
			// The panel is bound to its achievement, which it uses on later refreshes.
			row.AddComponent<AchievementPanel>().SetAchievementReference(achievement);
		}
	}

	public void InitScreen()
	{
	}

	public void ShowScreen(object obj, int index, int subIndex)
	{
		GetAllHandler();
		gameObject.SetActive(true);
		FillList();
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
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		m_MainMenuController.PopScreen();
	}

	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
}
