using UnityEngine;

/// <summary>
/// The quest menu's scene and prefab parts that its scripts find by name: the badge under the
/// quest button, the NPC line's label in the NPC text box, each panel's tier tabs as one toggle
/// group, the panel tweens (the quest button's played by the controller alone, as the click
/// is its image's) and their finished callbacks, and the quest row prefabs
/// (Prefabs/quest_item, Prefabs/quest_reward) with their buttons and effects wired as the prefabs
/// would be. QuestSystemEvents passes the quest system's events on to the controller.
/// </summary>
public static class QuestMenuPrefabs
{
	static GameObject s_QuestItem;
	static GameObject s_QuestReward;

	public static void Build(GameObject questMenu)
	{
		QuestMenuController controller = questMenu.GetComponent<QuestMenuController>();
		Transform questButton = questMenu.transform.Find("QuestButton");
		questButton.Find("quest_badge/quest_badge_count").GetComponent<UILabel>();
		Transform questPanel = questMenu.transform.Find("QuestPanel");
		UIPlayTween panelTween = questButton.GetComponent<UIPlayTween>();
		panelTween.tweenTarget = questPanel.gameObject;
		panelTween.enabled = false;
		Wire(questPanel.GetComponent<TweenPosition>(), controller, "QuestPanelOpened", true);
		Wire(questMenu.transform.Find("SectionCompletedPanel").GetComponent<TweenPosition>(), controller, "QuestCompletedCongralutionsPanelOpened", true);
		Wire(questMenu.transform.Find("NPC_CharacterPanel/npc").GetComponent<TweenPosition>(), controller, "NPC_CharacterAppeared", true);
		questMenu.transform.Find("NPC_CharacterPanel").GetComponent<UIPlayTween>().tweenTarget = questMenu.transform.Find("NPC_CharacterPanel/npc").gameObject;
		controller.NPC_Dialoguetext.transform.parent = questMenu.transform.Find("NPC_CharacterPanel/npc/textbox");
		controller.NPC_Dialoguetext.gameObject.name = "dailogue";
		for (int i = 0; i < 9; i++)
		{
			questPanel.Find("ButtonPanel/Scroll View/TierGrid/tierbtn_" + i).GetComponent<UIToggle>().group = 5;
			questMenu.transform.Find("SectionCompletedPanel/ButtonPanel/Scroll View/TierGrid/tierbtn_" + i).GetComponent<UIToggle>().group = 6;
		}
		questMenu.AddComponent<QuestSystemEvents>();

		BuildQuestItem((GameObject)AssetBundles.LoadResource("Prefabs/quest_item", typeof(GameObject)));
		BuildQuestReward((GameObject)AssetBundles.LoadResource("Prefabs/quest_reward", typeof(GameObject)));
	}

	static void BuildQuestItem(GameObject prefab)
	{
		if (prefab == s_QuestItem)
		{
			return;
		}
		s_QuestItem = prefab;
		Transform bg = prefab.transform.Find("quest_bg");
		bg.GetComponent<UIPlayTween>();
		prefab.GetComponent<QuestType>();
		prefab.GetComponent<TweenScale>();
		QuestItem item = prefab.GetComponent<QuestItem>();
		item.m_SkipButton.transform.parent = bg;
		item.m_ClaimButton.transform.parent = bg;
		item.m_CompleteQuestButton.transform.parent = bg;
		Wire(bg.Find("quest_skip_bg").GetComponent<TweenPosition>(), item, "SkipPanelAnimationOver");
		Wire(bg.Find("quest_less_coins_bg").GetComponent<TweenPosition>(), item, "LessCoinsPanelAnimationOver");
		Wire(item.m_Completed_Effect, item, "ClaimButtonAnimOver");
		Wire(item.m_Completed_Effect, item, "ClaimCompletedAnimOver");
		Wire(item.m_Skipped_Effect, item, "SkipSymbolAnimFinish");
	}

	static void BuildQuestReward(GameObject prefab)
	{
		if (prefab == s_QuestReward)
		{
			return;
		}
		s_QuestReward = prefab;
		prefab.GetComponent<TweenScale>();
		prefab.transform.Find("quest_reward_bg").GetComponent<TweenScale>();
		QuestReward reward = prefab.GetComponent<QuestReward>();
		Wire(reward.m_RewardClaimBg.GetComponent<TweenScale>(), reward, "RewardAnimCompleted");
		reward.m_RewardClaimBg.GetComponent<TweenScale>().enabled = true;
	}

	/// <summary>
	/// Stops the tween until the game plays it and has the method called when it finishes, in the
	/// scene object and in each copy made of the prefab.
	/// </summary>
	static void Wire(UITweener tween, MonoBehaviour target, string method, bool inScene = false)
	{
		tween.enabled = false;
		TweenFinishedCall call = tween.gameObject.AddComponent<TweenFinishedCall>();
		call.m_Tween = tween;
		call.m_Target = target;
		call.m_Method = method;
		if (inScene)
		{
			call.Register();
		}
	}
}

/// <summary>
/// A tween's finished callback as a prefab holds it: the target and method, registered when the
/// object comes alive.
/// </summary>
public class TweenFinishedCall : MonoBehaviour
{
	internal UITweener m_Tween;
	internal MonoBehaviour m_Target;
	internal string m_Method;

	bool m_Registered;

	void Awake()
	{
		if (m_Tween != null)
		{
			Register();
		}
	}

	public void Register()
	{
		if (!m_Registered)
		{
			m_Registered = true;
			m_Tween.AddOnFinished(new EventDelegate(m_Target, m_Method));
		}
	}
}

/// <summary>
/// Passes the quest system's events on to the quest menu controller on the same object while it
/// is enabled.
/// </summary>
public class QuestSystemEvents : MonoBehaviour
{
	QuestMenuController m_Controller;

	void OnEnable()
	{
		m_Controller = GetComponent<QuestMenuController>();
		QuestSystem.OnSectionActivated += m_Controller.OnQuestSystemSectionActivated;
		QuestSystem.OnSectionCompletedEvent += m_Controller.OnQuestSystemSectionCompletedEvent;
		QuestSystem.OnSetActivatedEvent += m_Controller.OnQuestSystemSetActivatedEvent;
		QuestSystem.OnSetCompletedEvent += m_Controller.OnQuestSystemSetCompletedEvent;
		QuestSystem.OnQuestProgressEvent += m_Controller.OnQuestSystemQuestProgressEvent;
		QuestSystem.OnQuestCompletedEvent += m_Controller.OnQuestSystemQuestCompletedEvent;
		QuestSystem.OnQuestReadyForClaimEvent += m_Controller.OnQuestSystemQuestReadyForClaimEvent;
	}

	void OnDisable()
	{
		QuestSystem.OnSectionActivated -= m_Controller.OnQuestSystemSectionActivated;
		QuestSystem.OnSectionCompletedEvent -= m_Controller.OnQuestSystemSectionCompletedEvent;
		QuestSystem.OnSetActivatedEvent -= m_Controller.OnQuestSystemSetActivatedEvent;
		QuestSystem.OnSetCompletedEvent -= m_Controller.OnQuestSystemSetCompletedEvent;
		QuestSystem.OnQuestProgressEvent -= m_Controller.OnQuestSystemQuestProgressEvent;
		QuestSystem.OnQuestCompletedEvent -= m_Controller.OnQuestSystemQuestCompletedEvent;
		QuestSystem.OnQuestReadyForClaimEvent -= m_Controller.OnQuestSystemQuestReadyForClaimEvent;
	}
}
