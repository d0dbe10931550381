using System;
using System.Collections.Generic;

/// <summary>
/// The table of support cards. Each card's robot and type come from its eSupportCardID name:
/// "common_HealthCard1" is a common health card, "bubbles_DamageCard" a damage card for bubbles.
/// Its boost comes from SupportCardData/support_card_info.txt, one "cardId,percentage" a line (a
/// fraction: 0.1 is 10%); a card not in the file boosts nothing.
/// </summary>
public class SupportCardInfo
{
	/// <summary>
	/// Number of cards each robot has of its own (health, damage, battery regeneration).
	/// </summary>
	public const int CaregoryCards = 3;

	private const string COMMON_PREFIX = "common";

	private static SupportCardInfo m_Instance;

	public static SupportCardInfo Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new SupportCardInfo();
			}
			return m_Instance;
		}
	}

	private Dictionary<eSupportCardID, StructSupportCard> m_SupportCardTable = new Dictionary<eSupportCardID, StructSupportCard>();

	private SupportCardInfo()
	{
		foreach (eSupportCardID id in Enum.GetValues(typeof(eSupportCardID)))
		{
			if (id == eSupportCardID.None)
			{
				continue;
			}
			StructSupportCard card = CreateCard(id);
			if (card != null)
			{
				m_SupportCardTable[id] = card;
			}
		}
		foreach (string line in Utility.GetFileData("SupportCardData/support_card_info.txt"))
		{
			string[] values = Globals.Split(line, ',', true);
			if (line.StartsWith("#") || values.Length < 2)
			{
				continue;
			}
			StructSupportCard card = GetSupportCardDetail((eSupportCardID)Enum.Parse(typeof(eSupportCardID), values[0].Trim()));
			if (card != null)
			{
				card.Percentage = Globals.ConvertToFloat(values[1]);
			}
		}
	}

	private static StructSupportCard CreateCard(eSupportCardID id)
	{
		string name = id.ToString();
		int split = name.IndexOf('_');
		if (split <= 0)
		{
			return null;
		}
		string owner = name.Substring(0, split);
		string kind = name.Substring(split + 1);

		StructSupportCard card = new StructSupportCard();
		card.SupportCardId = id;
		if (kind.StartsWith("HealthCard"))
		{
			card.SupportCardType = eSupportCardType.Health;
		}
		else if (kind.StartsWith("DamageCard"))
		{
			card.SupportCardType = eSupportCardType.Damage;
		}
		else if (kind.StartsWith("XPCard"))
		{
			card.SupportCardType = eSupportCardType.XP;
		}
		else if (kind.StartsWith("BatteryRegenCard"))
		{
			card.SupportCardType = eSupportCardType.Battery_Regeneration;
		}
		else if (kind.StartsWith("CoinsCard"))
		{
			card.SupportCardType = eSupportCardType.coins;
		}
		else
		{
			return null;
		}

		if (owner == COMMON_PREFIX)
		{
			card.SupportCardInfluenceType = eSupportCardInfluenceType.All_Robots;
		}
		else
		{
			eRobotCardName robot;
			if (!Enum.TryParse(owner, out robot))
			{
				return null;
			}
			card.SupportCardInfluenceType = eSupportCardInfluenceType.Catagery_Robots;
			card.m_RobotNameList.Add(robot);
		}
		return card;
	}

	public StructSupportCard GetSupportCardDetail(eSupportCardID id)
	{
		StructSupportCard card;
		m_SupportCardTable.TryGetValue(id, out card);
		return card;
	}

	/// <summary>
	/// The robot's own cards (not the common ones), owned or not.
	/// </summary>
	public List<StructSupportCard> GetSupportCardListForRobot(eRobotCardName robot)
	{
		List<StructSupportCard> list = new List<StructSupportCard>();
		foreach (StructSupportCard card in m_SupportCardTable.Values)
		{
			if (card.SupportCardInfluenceType != eSupportCardInfluenceType.All_Robots && card.RobotNameList.Contains(robot))
			{
				list.Add(card);
			}
		}
		return list;
	}

	/// <summary>
	/// The robot's own cards that the player owns.
	/// </summary>
	public List<StructSupportCard> GetOwnedSupportCardListForRobot(eRobotCardName robot)
	{
		List<StructSupportCard> list = new List<StructSupportCard>();
		foreach (StructSupportCard card in GetSupportCardListForRobot(robot))
		{
			if (SecureData.PlayerGameData.Instance.GetSupportCardQuantity(card.SupportCardId) > 0)
			{
				list.Add(card);
			}
		}
		return list;
	}

	/// <summary>
	/// The summed boost, as a fraction, of the owned cards of this type that work for the robot and
	/// are boosted for the fight (GameProgressionController.BoostSupportCardNameList), common cards
	/// included.
	/// </summary>
	public float GetBoostPercentageForRobot(eRobotCardName robot, eSupportCardType type)
	{
		float boost = 0f;
		foreach (StructSupportCard card in m_SupportCardTable.Values)
		{
			if (card.SupportCardType == type && card.IsForRobot(robot) && SecureData.PlayerGameData.Instance.GetSupportCardQuantity(card.SupportCardId) > 0
				&& GameProgressionController.Instance.BoostSupportCardNameList.Contains(card.SupportCardId))
			{
				boost += card.Percentage;
			}
		}
		return boost;
	}
}
