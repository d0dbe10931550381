using System;

/// <summary>
/// Armor (health) and power (damage) of a robot card.
/// </summary>
[Serializable]
public class APS
{
	private float m_fArmor;
	private float m_fPower;

	public APS()
	{
	}

	public APS(float armor, float power)
	{
		m_fArmor = armor;
		m_fPower = power;
	}

	public float Armor
	{
		get { return m_fArmor; }
		set { m_fArmor = value; }
	}

	public float Power
	{
		get { return m_fPower; }
		set { m_fPower = value; }
	}

	/// <summary>
	/// Armor and power summed as one figure.
	/// </summary>
	public float Stats
	{
		get { return m_fArmor + m_fPower; }
	}

	public void UpdateHealthAndDamage(float armor, float power)
	{
		m_fArmor = armor;
		m_fPower = power;
	}
}
