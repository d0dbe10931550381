using UnityEngine;

/// <summary>
/// The fight scene's menu root ("ingame_menu"): shows one of its screens (its children) by name
/// and pauses or resumes the HUD's fight timer.
/// </summary>
public class InGameController : MonoBehaviour
{
	public HUDScreen m_objHUDScreen;

	private bool m_bIsHUDTimerPaused = false;

	public void ShowScreen(string screenName)
	{
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(child.name == screenName);
		}
	}

	public void PauseHUDTimer()
	{
		m_bIsHUDTimerPaused = true;
	}

	public void ResumeHUDTimer()
	{
		m_bIsHUDTimerPaused = false;
	}
}
