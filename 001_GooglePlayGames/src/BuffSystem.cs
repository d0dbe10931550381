using System.Collections.Generic;

/// <summary>
/// The buffs: a Buff for each type, and the buffs placed in the slots for the next fight.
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
	private List<Buff> m_ActiveBuffList = new List<Buff>();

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
	/// Takes the buffs of the first slotCount slots (NONE is an empty slot) as active for the next
	/// fight; each one used is taken from the player's buff cards, and the cards are saved.
	/// </summary>
	public void InitActiveBuffList(int slotCount, eBuffs[] slotBuffs)
	{
		m_ActiveBuffList.Clear();
		for (int i = 0; i < slotCount && slotBuffs != null && i < slotBuffs.Length; i++)
		{
			if (slotBuffs[i] == eBuffs.NONE)
			{
				continue;
			}
			if (SecureData.PlayerGameData.Instance.DecreaseBuffCardByValue(slotBuffs[i], 1))
			{
				m_ActiveBuffList.Add(GetBuff(slotBuffs[i]));
			}
		}
		SecureData.PlayerGameData.Instance.SaveToPrefs();
	}
}
