using System;
using System.Collections.Generic;

/// <summary>
/// The buffs: a Buff for each type from "BuffData/buff_data.txt" (buff, frame colour, whether it
/// lasts a set time; '#' lines are comments), and spending the buffs placed in the slots for the
/// next fight.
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
		foreach (string line in Utility.GetFileData("BuffData/buff_data.txt"))
		{
			string[] values = Globals.Split(line, ',', true);
			if (line.StartsWith("#") || values.Length < 3)
			{
				continue;
			}
			Buff buff = new Buff((eBuffs)Enum.Parse(typeof(eBuffs), values[0].Trim()));
			buff.buffColor = values[1].Trim();
			buff.isThisTimeBase = values[2].Trim() == "1";
			m_Buffs[buff.m_eBuffType] = buff;
		}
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
