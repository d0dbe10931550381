using UnityEngine;

/// <summary>
/// The daily exhibition card as the quest congratulations panel shows it: a display copy, with
/// the quest buttons of the panel's card layout that the panel unhooks. Those buttons do what the
/// card's own do: skip the wait (prepone), collect (claim), play (fight), close the less-coins
/// panel, and the reward packs collect the reward.
/// </summary>
public partial class DailyQuestItem
{
	public GameObject m_SkipButton;
	public GameObject m_CollectTries;
	public GameObject m_CompleteButton;
	public GameObject m_PlayRevealButton;
	public GameObject m_OpenPack1;
	public GameObject m_OpenPack2;
	public GameObject m_OpenPack3;

	/// <summary>
	/// Sets the card for the congratulations panel, where it may stand without a quest (the
	/// exhibition alone); with a quest it is set as usual.
	/// </summary>
	public void SetQuest(bool open, Quest questPtr, QuestSet questSetPtr, bool congratsPanelCopy)
	{
		if(questPtr != null)
		{
			SetQuest(open, questPtr, questSetPtr);
			return;
		}

		m_ptrQuestInfo = null;
		m_ptrQuestSet = questSetPtr;
		m_DropUpIndicator.gameObject.SetActive(open);
		m_DropDownIndicator.gameObject.SetActive(!open);
	}

	public void SkipButtonClicked(GameObject obj)
	{
		PaidFightButtonPressed(obj);
	}

	public void CollectTriesButtonClicked(GameObject obj)
	{
		ClaimButtonPressed(obj);
	}

	public void CompleteButtonClicked(GameObject obj)
	{
		FightButtonPressed(obj);
	}

	public void LessCoinsPopupButtonClicked(GameObject obj)
	{
		LessCoinOkButtonClicked(obj);
	}

	public void OpenPack1Clicked(GameObject obj)
	{
		ClaimButtonPressed(obj);
	}

	public void OpenPack2Clicked(GameObject obj)
	{
		ClaimButtonPressed(obj);
	}

	public void OpenPack3Clicked(GameObject obj)
	{
		ClaimButtonPressed(obj);
	}
}
