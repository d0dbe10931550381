/*
 * Drives an inbox popup and inbox button on a selection screen using static Globals flags.
 * GetAllHandler, run from Start, finds the popup, its badge and count label, and the inbox button
 * under this transform, then wires the button's click. ShowScreen raises the show-panel flag when
 * the inbox FTUE is pending outside the main FTUE. Update then reveals the popup once and fills in
 * the badge count. Clicking the button clears the inbox FTUE flags and opens the inbox reward
 * screen when online, or otherwise shows a no-network popup and hides the inbox popup.
 */
using UnityEngine;
using I2.Loc;

public class Tier2DSelectScreen : MonoBehaviour {

	private Transform  m_InboxPopup;		

    private UIButton   m_inboxRewardBtn;

    private UILabel m_qty;

    private Transform m_badge;

	void Start ()
	{
		// Must run before the FTUE check, because m_InboxPopup is assigned here.
		GetAllHandler();
        if(Globals.IsFTUEActive)
            m_InboxPopup.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () 
    {
        if (Globals.isInboxFtueShowPanel && Globals.IsInboxFTUEActive)
        {
            // Clearing this flag makes the condition false on later frames, so the reveal happens
            // once.
            Globals.IsInboxFTUEActive = false;
            if (m_InboxPopup != null)
            {
                m_InboxPopup.gameObject.SetActive(true);
            }

            m_qty.text = InboxRewardScreen.inboxCount.ToString();
            // A zero or negative count hides the badge, and nothing here turns it back on.
            if (InboxRewardScreen.inboxCount <= 0)
            {
                m_badge.gameObject.SetActive(false);
            }
        }
		
	}

    void OnEnable()
    {
        // On re-enable, the popup stays hidden unless ShowScreen flagged it for display.
        if (!Globals.isInboxFtueShowPanel)
        {
            if (m_InboxPopup != null)
            {
                m_InboxPopup.gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {

    }
	public void GetAllHandler()
	{
        m_InboxPopup = Utility.FindTransform(transform, "NPC_CharacterPanel");			

        // These paths are relative to the popup, so the badge and its count label live under it.
        m_qty = m_InboxPopup.transform.Find("button_inbox/icon/badge/qty").GetComponent<UILabel>();
        m_badge = m_InboxPopup.transform.Find("button_inbox/icon/badge").GetComponent<Transform>();

        m_inboxRewardBtn = (Utility.FindTransform(transform, "button_inbox")).gameObject.GetComponent<UIButton>();

        UIEventListener.Get(m_inboxRewardBtn.gameObject).onClick += new UIEventListener.VoidDelegate(OpenInboxRewardScreen);
	}

    void OpenInboxRewardScreen(GameObject obj)
    {
        // Flags are cleared after InitInboxFtueVariable so that Update does not reveal the popup
        // again.
        Globals.InitInboxFtueVariable();
        Globals.isInboxFtueShowPanel = false;
        Globals.IsInboxFTUEActive = false;
        if (Utility.CheckInternetConnection())
        {
            Debug.Log("------------------------- Tier2DSelectScreen : InitializeInboxSystem --------------------------");
            MainMenuContoller.Instance.obj_InboxRewardScreen.InitializeInboxSystem();
            MainMenuContoller.Instance.ShowInboxRewardScreen();
        }
        else
        {
            string[] btnTiteles = new string[] { ScriptLocalization.Get("ok_text").ToUpper() };
            PopUpController.ButtonStates[] btnEna = new PopUpController.ButtonStates[] { PopUpController.ButtonStates.ENABLED };
            GameObject lauren = (GameObject)GameObject.Instantiate(AssetBundles.LoadResource("Prefabs/LaurenImage", typeof(GameObject)));
            string msg = ScriptLocalization.Get("offline_msg");
            string viewMoreMsg = string.Empty;
            // NoConnectionCallBack has an empty body, so pressing OK triggers no further action
            // from this class.
            PopUpController.Instance.ShowImgMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("no_network_msg"), msg, viewMoreMsg, null, false, btnTiteles, btnEna, lauren.transform, 1.0f, NoConnectionCallBack);

            m_InboxPopup.gameObject.SetActive(false);
        }
    }

    void NoConnectionCallBack(PopUpController.ButtonType buttonPressed, int btnType)
    {

    }
	
public void InitScreen()
	{
		
	}
	public void ShowScreen(object obj, int index, int subIndex)
	{
        // The flag is set only when the main FTUE is off and the inbox FTUE is pending. Update
        // acts on it after the screen is activated below.
        if (!Globals.IsFTUEActive)
        {
            if (Globals.IsInboxFTUEActive)
            {
                Globals.isInboxFtueShowPanel = true;
            }
        }
		transform.gameObject.SetActive(true);
	}
	
	public void HideScreen()
	{
		transform.gameObject.SetActive(false);
	}
}
