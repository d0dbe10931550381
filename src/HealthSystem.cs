using UnityEngine;

/// <summary>
/// A fighting robot's health.
/// </summary>
public class HealthSystem
{
	public float m_fMaxHealth;
	public float m_fCurrentHealth;

	public bool IsZeroHealth
	{
		get { return m_fCurrentHealth <= 0f; }
	}

	/// <summary>
	/// The health left as a fraction of the maximum, 0 to 1.
	/// </summary>
	public float GetHealthProgress()
	{
		if(m_fMaxHealth <= 0f)
		{
			return 0f;
		}
		return Mathf.Clamp01(m_fCurrentHealth / m_fMaxHealth);
	}
}
