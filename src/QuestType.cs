using UnityEngine;

/// <summary>
/// Marks a quest item as a normal or a daily quest through ItemQuestType.
/// </summary>
public class QuestType : MonoBehaviour {

	public enum eQuestType
    {
        NORMAL_QUEST,
        DAILY_QUEST
    }

	private eQuestType m_eQuestType;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public eQuestType ItemQuestType
	{
		get
		{
			return m_eQuestType;
		}
		set
		{
			m_eQuestType = value;
		}
	}
}
