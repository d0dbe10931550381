using UnityEngine;

/// <summary>
/// The fight HUD; during the tutorial it introduces the extra team robots and the
/// special-power bar, each popping in from nothing.
/// </summary>
public class HUDScreen : MonoBehaviour
{
	public const float IntroduceTime = 0.3f;

	public GameObject m_TeamPlayers;
	public GameObject m_SpBar;

	public void IntroducePlayers()
	{
		Introduce(m_TeamPlayers);
	}

	public void IntroduceSpBar()
	{
		Introduce(m_SpBar);
	}

	void Introduce(GameObject part)
	{
		part.SetActive(true);
		part.transform.localScale = Vector3.zero;
		TweenScale.Begin(part, IntroduceTime, Vector3.one);
	}
}
