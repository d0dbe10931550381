using System.Collections.Generic;

/// <summary>
/// The buffs: a Buff for each type, and spending the buffs placed in the slots for the next fight.
/// </summary>
public class BuffSystem
{
	private static BuffSystem m_Instance;

	public static BuffSystem Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new BuffSystem();
			}
			return m_Instance;
		}
	}

	private Dictionary<eBuffs, Buff> m_Buffs = new Dictionary<eBuffs, Buff>();

	private BuffSystem()
	{
	}

	public Buff GetBuff(eBuffs buffType)
	{
		Buff buff;
		if (!m_Buffs.TryGetValue(buffType, out buff))
		{
			buff = new Buff(buffType);
			m_Buffs[buffType] = buff;
		}
		return buff;
	}

	/// <summary>
	/// Spends one of the player's buff cards for each buff in the first slotCount slots (NONE is an
	/// empty slot); PlayerGameData saves the cards.
	/// </summary>
	public void InitActiveBuffList(int slotCount, eBuffs[] slotBuffs)
	{
		for (int i = 0; i < slotCount && slotBuffs != null && i < slotBuffs.Length; i++)
		{
			if (slotBuffs[i] != eBuffs.NONE)
			{
				SecureData.PlayerGameData.Instance.DecreaseBuffCardByValue(slotBuffs[i], 1);
			}
		}
	}
}
