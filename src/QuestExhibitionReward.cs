/*
 * Fills the daily exhibition's reward panel inside a quest row with one of two views. The versus
 * view shows both robot cards and names, and the reward view shows the silver reward amount.
 * UpdateDailyExibitionRewardPrefab picks the reward view when CurrentExhibition.IsWaitingForClaim
 * is true and the versus view otherwise. It does nothing when there is no current exhibition. The
 * two views switch m_QuestRewardBg and m_QuestVsBg on and off opposite each other.
 */
using UnityEngine;
using I2.Loc;

public partial class QuestExhibitionReward : MonoBehaviour
{
    public Transform m_QuestRewardBg;			// reference to the reward prefab bg.
    public UILabel m_QuestRewardName;			// reference to the new game reward type name label.
    public UILabel m_QuestRewardHeading;
	public GameObject m_Reward_GO;		        // reference to the new game reward sink or machine.
    public Transform m_RewardClaimBg;			// reference to the reward claim bg.
    public UILabel m_QuestRewardClaimedText;	// reference to the reward claimed text.
    public Transform m_DigiCoins;               // reference to the digi coins special reward text.
	public QuestItem m_ptrQuestItem;			// reference to the parent quest item.
	public Transform m_QuestVsBg;
	public UITexture m_VsPlayerRobot;
    public UITexture m_VsOpponentRobot;
    public UITexture m_PlayerRobotCardShadow;
    public UITexture m_OppRobotCardShadow;
    public UILabel m_PlayerName;
    public UILabel m_OppName;

    // Use this for initialization
    void Start ()
	{
        // The claim background starts hidden, and nothing in this class shows it again.
        m_RewardClaimBg.gameObject.SetActive(false);
    }

	void Update ()
    {

    }

	private void ShowVsObject(string playerRobotName, string oppRobotName)
    {
        m_QuestRewardBg.gameObject.SetActive(false);
        m_QuestVsBg.gameObject.SetActive(true);

        // Card textures are loaded by lowercased robot name under "RobotCardsBig/", so "Titan"
        // loads "RobotCardsBig/titan". The shadow uses the same texture as the card.
        m_VsPlayerRobot.mainTexture = (Texture2D)AssetBundles.LoadResource("RobotCardsBig/" + playerRobotName.ToLower(), typeof(Texture2D));
        m_VsOpponentRobot.mainTexture = (Texture2D)AssetBundles.LoadResource("RobotCardsBig/" + oppRobotName.ToLower(), typeof(Texture2D));

        m_PlayerRobotCardShadow.mainTexture = (Texture2D)AssetBundles.LoadResource("RobotCardsBig/" + playerRobotName.ToLower(), typeof(Texture2D));
        m_OppRobotCardShadow.mainTexture = (Texture2D)AssetBundles.LoadResource("RobotCardsBig/" + oppRobotName.ToLower(), typeof(Texture2D));

        // The localization key is the lowercased name plus "_name", and the localized result is
        // shown in upper case.
        m_PlayerName.text = ScriptLocalization.Get(playerRobotName.ToLower() + "_name").ToUpper();
        m_OppName.text = ScriptLocalization.Get(oppRobotName.ToLower() + "_name").ToUpper();
    }

    public void ShowRewardObject()
    {
        m_QuestRewardBg.gameObject.SetActive(true);
        m_QuestVsBg.gameObject.SetActive(false);
        m_DigiCoins.gameObject.SetActive(true);

        // The [FFC441] and [-] tags are NGUI label colour markup: the first opens a colour and the
        // second closes it. The reward value is wrapped in the silver coin symbol and colour.
        m_QuestRewardHeading.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("reward_text") +  ": [-]" + Globals.sym_silver_coin + Globals.silver_color + DailyExhibitionSystem.Instance.CurrentExhibition.Reward + "[-]";
        // "DigiPoint".ToLower() yields the key "digipoint_text".
        m_QuestRewardName.text = "[FFC441]" + I2.Loc.ScriptLocalization.Get("DigiPoint".ToLower() + "_text") + "[-]";
    }
    
    public void UpdateDailyExibitionRewardPrefab()
    {
        if(DailyExhibitionSystem.Instance.CurrentExhibition == null)
        {
            return;
        }
        if (DailyExhibitionSystem.Instance.CurrentExhibition.IsWaitingForClaim)
        {
            ShowRewardObject();
        }
        else
        {
            ShowVsObject(DailyExhibitionSystem.Instance.CurrentExhibition.PlayerCardInfo.RobotName, DailyExhibitionSystem.Instance.CurrentExhibition.OpponentCardInfo.RobotName); 
        }
    }
}
