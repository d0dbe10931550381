using UnityEngine;

/// <summary>
/// Drives a fighting robot's moves: the quick-time-event move it is playing, its upper block and
/// its health.
/// </summary>
public class AnimationController : MonoBehaviour
{
	public HealthSystem HealthSystemReference;

	private eCharacterState m_eQTEAction = eCharacterState.None;
	private bool m_bIsUpperBlocked = false;

	public void ExecuteQTE(eCharacterState action)
	{
		m_eQTEAction = action;
	}

	public void StopQTE()
	{
		m_eQTEAction = eCharacterState.None;
	}

	public void UnblockUpperblock()
	{
		m_bIsUpperBlocked = false;
	}
}
