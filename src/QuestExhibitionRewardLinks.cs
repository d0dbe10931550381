/// <summary>
/// The links of the exhibition reward card: the quest menu and the exhibition card it belongs to.
/// </summary>
public partial class QuestExhibitionReward
{
	private QuestMenuController m_QuestMenuController;
	private DailyQuestItem m_ptrDailyQuestItem;

	public void SetQuestMenuController(QuestMenuController ptr)
	{
		m_QuestMenuController = ptr;
	}

	public void SetPointer(DailyQuestItem ptr)
	{
		m_ptrDailyQuestItem = ptr;
	}
}
