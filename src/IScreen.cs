/// <summary>
/// A menu screen that MainMenuContoller shows, hides and routes the back buttons to.
/// ShowScreen gets the push parameter, or on a pop the index and sub-index it reported before.
/// </summary>
public interface IScreen
{
	void InitScreen();
	void ShowScreen(object obj, int index, int subIndex);
	void HideScreen();
	void UpdateScreen();
	void ShowPanel(string strPanelName);
	void HidePanel();
	string GetBackScreenName();
	int GetIndex();
	int GetSubIndex();
	void BackButtonPressed();
	void DeviceBackKeyPressed();
}
