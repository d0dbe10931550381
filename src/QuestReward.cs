/*
 * Fills a quest reward panel from the QuestItem given to SetPointer. Update rewrites the hint
 * label every frame, showing a red skip warning while the item's skip panel is open.
 * ShowRewardObject hides every reward visual, then enables, textures and labels only the one that
 * matches the reward type. Texts are built from localization keys and wrapped in NGUI color tags
 * such as "[FFC441]...[-]". RewardAnimCompleted waits one second, then asks the
 * QuestMenuController given to SetQuestMenuController to open the next remaining quest or the
 * congratulations panel. Both the item and the controller must be set before Update,
 * ShowRewardObject or OpenQuest run, because these read them without checks.
 */
using UnityEngine;

public class QuestReward : MonoBehaviour {

    public Transform m_QuestRewardBg;
    public UILabel m_QuestRewardName;
    public UILabel m_QuestHintDescription;
    public UILabel m_QuestRewardHeading;

    public GameObject m_Reward_GO;

    public Transform m_RewardClaimBg;
	public UILabel m_QuestRewardClaimedText;

	public UITexture m_RobotCard;
	public UITexture m_SupportCard;
	public UITexture m_RobotCardShadow;
	public UITexture m_SupportCardShadow;
	public Transform m_DigiCoins;
	public Transform m_GoldCoins;
	public Transform m_EnergyCard;
	public Transform m_Buff;


	// quest_item which contains the reward
	public QuestItem m_ptrQuestItem;

	// buff stuff
	public UISprite m_BuffIcon;
    public UILabel m_BuffName;

    public UISprite m_supportCardIcon;
    public UISprite m_supportCardIconShadow;

	private QuestMenuController m_QuestMenuController = null;
    public UISprite m_genericSupportCardIcon;
    void Start () {
        // The claim background starts hidden.
        m_RewardClaimBg.gameObject.SetActive(false);
    }

    void Update()
    {
        if (m_ptrQuestItem.bSkippedPanelOpen)
        {
            m_QuestHintDescription.text = "[FF0000]" +  I2.Loc.ScriptLocalization.Get("skip_reward_warning") + "[-]";
        }
        else
        {
            // The hint key is the quest's TextId plus "_hint"; for example, TextId "q1" gives
            // "q1_hint". An empty result clears the label.
            string hintText = I2.Loc.ScriptLocalization.Get(m_ptrQuestItem.m_ptrQuestInfo.TextId + "_hint");
            if (!string.IsNullOrEmpty(hintText))
            {
                m_QuestHintDescription.text = "[EEB437]" + I2.Loc.ScriptLocalization.Get("hint_text").ToUpper() + "[-]" + hintText;
            }
            else
            {
                m_QuestHintDescription.text = string.Empty;
            }
        }
    }

	public void SetPointer( QuestItem item)
	{
		m_ptrQuestItem = item;
	}

	public void SetQuestMenuController(QuestMenuController ptr)
	{
		m_QuestMenuController = ptr;
	}
	public void ShowRewardObject()
	{
		// Every reward visual is hidden first, so at most one ends up active, and with no reward
		// data nothing is shown.
		m_RobotCard.gameObject.SetActive(false);
		m_SupportCard.gameObject.SetActive(false);
		m_DigiCoins.gameObject.SetActive(false);
		m_GoldCoins.gameObject.SetActive(false);
		m_EnergyCard.gameObject.SetActive(false);
		m_Buff.gameObject.SetActive(false);

		if( m_ptrQuestItem.RewardData == null)
			return;

        // An empty hint leaves the label untouched here, and Update rewrites this label every
        // frame with its own color.
        string hintText = I2.Loc.ScriptLocalization.Get(m_ptrQuestItem.m_ptrQuestInfo.TextId + "_hint");
        if (!string.IsNullOrEmpty(hintText))
        {
            m_QuestHintDescription.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("hint_text").ToUpper() + "[-]" + hintText;
        }

		switch(m_ptrQuestItem.RewardData.RewardTypes)
		{

		case eRewardTypes.RobotCard:
			m_RobotCard.gameObject.SetActive(true);
            m_QuestRewardHeading.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("reward_text") + "[-]";
			// The lowercased robot card enum name serves both as the localization key prefix and
			// as the texture name under "RobotCardsBig/"; the shadow reuses the same texture.
			m_QuestRewardName.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get(m_ptrQuestItem.RewardData.RobotCardName.ToString().ToLower() + "_name") + "[-]";

            m_RobotCard.mainTexture = AssetBundles.LoadResource("RobotCardsBig/" + m_ptrQuestItem.RewardData.RobotCardName.ToString().ToLower(), typeof(Texture2D)) as Texture2D;
			m_RobotCardShadow.mainTexture = AssetBundles.LoadResource("RobotCardsBig/" + m_ptrQuestItem.RewardData.RobotCardName.ToString().ToLower(), typeof(Texture2D)) as Texture2D;

			// The "*" placeholder in the localized completion text is replaced by the colored
			// reward name, and the heading is appended after it.
			m_QuestRewardClaimedText.text = I2.Loc.ScriptLocalization.Get( "quest_completed_text").Replace("*",m_QuestRewardName.text) + m_QuestRewardHeading.text;
			break;

		case eRewardTypes.SupportCard:
			m_SupportCard.gameObject.SetActive(true);
            m_QuestRewardHeading.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("reward_text") + "[-]";
            // The name key comes from the lowercased reward type, so SupportCard gives
            // "supportcard_text".
            m_QuestRewardName.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get(m_ptrQuestItem.RewardData.RewardTypes.ToString().ToLower() + "_text") + "[-]";
			StructSupportCard data = SupportCardInfo.Instance.GetSupportCardDetail(m_ptrQuestItem.RewardData.SupportCardID);

			m_QuestRewardClaimedText.text = I2.Loc.ScriptLocalization.Get( "quest_completed_text").Replace("*",m_QuestRewardName.text);

            string spriteName = string.Empty;

            // A support card type not listed here leaves spriteName empty, which produces the
            // sprite name "support__icon".
            switch (data.SupportCardType)
            {
                case eSupportCardType.Health:
                    spriteName = "armour";
                    break;

                case eSupportCardType.Battery_Regeneration:
                    spriteName = "energy";
                    break;

                case eSupportCardType.coins:
                    spriteName = "coin";
                    break;

                case eSupportCardType.Damage:
                    spriteName = "power";
                    break;


                case eSupportCardType.XP:
                    spriteName = "xp";
                    break;
            }

            // Common cards show the generic icon over the empty card texture; other cards hide the
            // generic icon and show the type icon over the art of their first robot.
            if (data.SupportCardInfluenceType == eSupportCardInfluenceType.Common)
            {
                m_supportCardIcon.gameObject.SetActive(false);
                m_supportCardIconShadow.gameObject.SetActive(false);
                m_genericSupportCardIcon.spriteName = "support_" + spriteName + "_icon";

                m_SupportCard.mainTexture = AssetBundles.LoadResource("RobotCardsBig/supportcard_empty", typeof(Texture2D)) as Texture2D;
			    m_SupportCardShadow.mainTexture = AssetBundles.LoadResource("RobotCardsBig/supportcard_empty", typeof(Texture2D)) as Texture2D;
            }
            else
            {
                m_genericSupportCardIcon.gameObject.SetActive(false);
                m_supportCardIcon.spriteName = "support_" + spriteName + "_icon";
                m_supportCardIconShadow.spriteName = "support_" + spriteName + "_icon";

                // Reads the first entry of m_RobotNameList, so a non-common card needs at least
                // one robot name.
                m_SupportCard.mainTexture = AssetBundles.LoadResource("RobotCardsBig/" + data.m_RobotNameList[0].ToString().ToLower(), typeof(Texture2D)) as Texture2D;
                m_SupportCardShadow.mainTexture = AssetBundles.LoadResource("RobotCardsBig/" + data.m_RobotNameList[0].ToString().ToLower(), typeof(Texture2D)) as Texture2D;
            }
			break;

		case eRewardTypes.DigiPoint:
			m_DigiCoins.gameObject.SetActive(true);
            // The quantity follows the coin symbol and color; for example, Quantity 50 gives the
            // localized "reward" text, then ": ", then the symbol, the color and "50[-]".
            m_QuestRewardHeading.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("reward_text") + ": [-]" + Globals.sym_silver_coin + Globals.silver_color + m_ptrQuestItem.RewardData.Quantity + "[-]";
            m_QuestRewardName.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get(m_ptrQuestItem.RewardData.RewardTypes.ToString().ToLower() + "_text") + "[-]";
			m_QuestRewardClaimedText.text = I2.Loc.ScriptLocalization.Get( "quest_completed_text").Replace("*"," [-]" + Globals.sym_silver_coin + Globals.silver_color + m_ptrQuestItem.RewardData.Quantity + "[-]");

			break;

		case eRewardTypes.GoldPoint:
			m_GoldCoins.gameObject.SetActive(true);
            m_QuestRewardHeading.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("reward_text") + ": [-]" + Globals.sym_gold_coin + Globals.gold_color + m_ptrQuestItem.RewardData.Quantity + "[-]";
            m_QuestRewardName.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get(m_ptrQuestItem.RewardData.RewardTypes.ToString().ToLower() + "_text") + "[-]";
			m_QuestRewardClaimedText.text = I2.Loc.ScriptLocalization.Get( "quest_completed_text").Replace("*","[-]" + Globals.sym_gold_coin + Globals.gold_color + m_ptrQuestItem.RewardData.Quantity + "[-]");

			break;

		case eRewardTypes.EnergyCard:
			m_EnergyCard.gameObject.SetActive(true);
            m_QuestRewardHeading.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("reward_text") + ": [-]" + Globals.sym_energy + Globals.energy_color + m_ptrQuestItem.RewardData.Quantity + "[-]";
            m_QuestRewardName.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get(m_ptrQuestItem.RewardData.RewardTypes.ToString().ToLower() + "_text") + "[-]";
			m_QuestRewardClaimedText.text = I2.Loc.ScriptLocalization.Get( "quest_completed_text").Replace("*","[-]" + Globals.sym_energy + Globals.energy_color + m_ptrQuestItem.RewardData.Quantity + "[-]");

			break;

		case eRewardTypes.Buff:
			m_Buff.gameObject.SetActive(true);
			// The buff sprite name is the lowercased BuffID name, while the title key uses the
			// BuffID name unchanged plus "_title".
			m_BuffIcon.spriteName = m_ptrQuestItem.RewardData.BuffID.ToString().ToLower();
            m_BuffName.text = I2.Loc.ScriptLocalization.Get(m_ptrQuestItem.RewardData.BuffID.ToString() + "_title");
            m_QuestRewardHeading.text ="[FFC441]" + I2.Loc.ScriptLocalization.Get("reward_text") + ": [-]";
            m_QuestRewardName.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("buff_text") + "[-]";
            m_QuestRewardClaimedText.text = I2.Loc.ScriptLocalization.Get("quest_completed_text").Replace("*", m_QuestRewardName.text);

			break;
		}
    }

	public void RewardAnimCompleted()
	{
		// The one-second delay gives the reward a moment on screen before the next quest or the
		// congratulations panel opens.
		this.Invoke("OpenQuest", 1.0f);
	}

	void OpenQuest()
	{
		// A result of -1 means no quest remains; any other value is passed to OpenQuestItem as the
		// quest to open.
		int NextQuest= m_QuestMenuController.IsThereAnyQuestRemaining();
		if(NextQuest != -1)
		{
			m_QuestMenuController.OpenQuestItem(NextQuest);
		}
		else
		{
			m_QuestMenuController.LoadCongratulationsPanel();
		}
	}

}
