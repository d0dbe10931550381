using System.Collections.Generic;

/// <summary>
/// A set of quests inside a quest section, told by its NPC; it is done when every quest is
/// claimed or skipped.
/// </summary>
public class QuestSet
{
	public float Id;
	public int Section;
	public string NPCName = string.Empty;
	public List<Quest> QuestList = new List<Quest>();

	public int NoOfQuest
	{
		get { return QuestList.Count; }
	}

	public int NoOfQuestsCompleted
	{
		get
		{
			int count = 0;
			foreach(Quest quest in QuestList)
			{
				if(quest.IsCompleted)
					count++;
			}
			return count;
		}
	}

	public int NoOfQuestsWaitingForClaim
	{
		get
		{
			int count = 0;
			foreach(Quest quest in QuestList)
			{
				if(quest.IsWaitingForClaim)
					count++;
			}
			return count;
		}
	}

	public bool IsWaitingForClaim
	{
		get { return NoOfQuestsWaitingForClaim > 0; }
	}

	public bool IsCompleted
	{
		get { return QuestList.Count > 0 && NoOfQuestsCompleted == QuestList.Count; }
	}

	public Quest GetQuest(int id)
	{
		return QuestList.Find(q => q.Id == id);
	}
}
