using UnityEngine;

/// <summary>
/// One line of the in-fight tutorial task list: the move to perform and a tick once it is done.
/// </summary>
public class TickItem : MonoBehaviour
{
	UILabel m_Text;
	GameObject m_Tick;

	public void GetHandler()
	{
		m_Text = Utility.FindTransform(transform, "text").GetComponent<UILabel>();
		m_Tick = Utility.FindTransform(transform, "tick").gameObject;
	}

	public void StartIntro(string text)
	{
		m_Text.text = text;
		m_Tick.SetActive(false);
	}

	public void ShowTick()
	{
		m_Tick.SetActive(true);
	}

	public void ResetTick()
	{
		m_Tick.SetActive(false);
	}
}
