using System.Collections.Generic;

/// <summary>
/// The quests of one tier: an ordered list of quest sets played one after the other.
/// </summary>
public class QuestSection
{
	public int Section;
	public List<QuestSet> QuestSets = new List<QuestSet>();

	public int NoOfQuestSets
	{
		get { return QuestSets.Count; }
	}

	public int NoOfQuestSetsCompleted
	{
		get
		{
			int count = 0;
			foreach(QuestSet set in QuestSets)
			{
				if(set.IsCompleted)
					count++;
			}
			return count;
		}
	}

	public bool IsCompleted
	{
		get { return QuestSets.Count > 0 && NoOfQuestSetsCompleted == QuestSets.Count; }
	}
}
