/*
 * Drives one shared popup window on an NGUI root. A lazily created singleton loads the popup
 * prefab, and Start caches its panels, labels and buttons. Each Show method switches on one
 * content panel, fills its texts, image and prices, then hands off to ButtonSetup, which lays out
 * and styles the buttons, marks the popup active, plays the open scale tween and raises
 * PopUpOnScreen. A click or the device back key goes through OnButtonPressed, which closes the
 * window via HideAll and then reports the button and its purchase type to the per-popup delegate
 * and the PopUpButtonPressed event. Start must have run before any Show call.
 */
using System;
using I2.Loc;
using UnityEngine;

/// <summary>
/// Every panel, label and button is found by a fixed child name in Start and in the Show methods,
/// so renaming objects in the prefab makes those lookups fail with null references.
/// </summary>
public class PopUpController : MonoBehaviour
{
	/// <summary>
	/// Chooses which of the left, right, center and free buttons ButtonSetup shows. NONE matches no
	/// case there, so the buttons keep whatever visibility the previous popup left. The close
	/// button is set separately by each Show method.
	/// </summary>
	public enum ButtonMode
	{
		NONE,
		WITHOUT_BUTTONS,
		WITH_LEFT_BUTTON,
		WITH_RIGHT_BUTTON,
		WITH_CENTER_BUTTON,
		WITH_LEFT_RIGHT_BUTTON,
		WITH_LEFT_RIGHT_FREE_BUTTON
	}

	/// <summary>
	/// Selects button coordinates in ButtonSetup; only SMALL_POPUP and BIG_POPUP move anything, so
	/// NONE and SYNERGY_POPUP leave the buttons where they were.
	/// </summary>
	public enum ButtonPlacement
	{
		NONE,
		SMALL_POPUP,
		BIG_POPUP,
		SYNERGY_POPUP
	}

	/// <summary>
	/// Values 0 to 4 must match the methodIndex that Start gives the left, right, free, center and
	/// close buttons, because OnButtonPressed casts the index straight to this enum. The same index
	/// also selects an entry of btnType.
	/// </summary>
	public enum ButtonType
	{
		NONE = -1,
		LEFT,
		RIGHT,
		FREE,
		CENTER,
		CLOSE,
		CUSTOM_1,
		CUSTOM_2,
		CUSTOM_3
	}

	/// <summary>
	/// Type of the public m_PopUpPendingMode field.
	/// </summary>
	public enum DisplayMode
	{
		NONE,
		SHOW_POPUP,
		SHOW_SPUPGRADEPOPUP,
		SHOW_PURCHASEPOPUP
	}

	/// <summary>
	/// Only two underlying values exist: ST_DEFAULT and ENABLED are aliases of NORMAL (0), and
	/// GREEN_SML of HIGHLIGHTED (1). ButtonSetup only tests a state against zero, so any nonzero
	/// value styles the button as highlighted.
	/// </summary>
	public enum ButtonStates
	{
		NORMAL,
		HIGHLIGHTED,
		ST_DEFAULT = NORMAL,
		ENABLED = NORMAL,
		GREEN_SML = HIGHLIGHTED
	}

	/// <summary>
	/// Per-popup callback. It receives the pressed button and the purchase type stored for that
	/// button's index, or -1 when no type applies.
	/// </summary>
	public delegate void OnPopUpButtonPressed(ButtonType buttonPressed, int buttonType);

	/// <summary>
	/// Backing field for Instance, set the first time Instance or Init runs.
	/// </summary>
	private static PopUpController instance = null;

	/// <summary>
	/// Added at runtime in Start on the Center object. Every content panel lives under it, and its
	/// TweenScale animates opening and closing.
	/// </summary>
	private UIAnchor m_CenterAnchor;

	private Transform m_CloseBtn;

	private Transform m_LeftBtn;

	private Transform m_RightBtn;

	private Transform m_CenterBtn;

	private Transform m_Free_Btn;

	private UILabel m_LeftBtn_Label;

	private UILabel m_RightBtn_Label;

	private UILabel m_CenterBtn_Label;

	private UILabel m_Free_Btn_Label;

	private UISprite m_LeftBtn_Sprite;

	private UISprite m_RightBtn_Sprite;

	private UISprite m_CenterBtn_Sprite;

	private UISprite m_m_Free_Btn_Sprite;

	/// <summary>
	/// Small background whose header_text child is the title bar of the small popups.
	/// </summary>
	private Transform m_MainPopUpBg;

	/// <summary>
	/// Big background whose header_text child is the title of the big popups.
	/// </summary>
	private Transform m_BigPopUpBg;

	private Transform m_MsgPopUp;

	private Transform m_ImgMsgPopUp;

	private Transform m_SellPopUp;

	private Transform m_SpUpgradeCompletePopUp;

	private Transform m_SpUpgradePurchasePopUp;

	private Transform m_customPackPurchasePopUp;

	private Transform m_packContentPopup;

	private Transform m_PurchasePopUp;

	private Transform m_RankUp;

	private UILabel damage;

	private UILabel health;

	private UILabel rank;

	private UILabel upgradeDamage;

	private UILabel upgradeHealth;

	private UILabel upgradeRank;

	private UILabel rankUpMsg;

	private UILabel popMsg1;

	/// <summary>
	/// One-time deal tag inside the purchase panel, shown by ShowOneTimeDealTag and hidden only by
	/// HideAll.
	/// </summary>
	private Transform one_time_tag;

	private UILabel m_TitleBarMsg;

	private UILabel m_BigPopupTitle;

	/// <summary>
	/// Parent for the image passed to the Show methods; HideAll destroys its first child.
	/// </summary>
	private Transform m_CardHolder;

	/// <summary>
	/// Assigned by ShowPackContentPopUp and null until a pack popup is first shown; HideAll and
	/// OnFinishedCalled only act on it once it is set.
	/// </summary>
	private UIGrid packContentGrid;

	/// <summary>
	/// Copied from the close flag in ButtonSetup. When it is true, the back key presses the close
	/// button instead of a mode-specific one.
	/// </summary>
	private bool m_CloseButtonEnabled;

	/// <summary>
	/// Set false by every Show method and true while OnButtonPressed closes the popup.
	/// </summary>
	private bool m_IsClosing;

	/// <summary>
	/// True from ButtonSetup until HideAll, reset or ForceClose clears it.
	/// </summary>
	public bool m_IsPopUpActive;

	public bool m_IsPopUpNonOveridable;

	/// <summary>
	/// Purchase type per button index, stored by the purchase Show methods. OnButtonPressed reads
	/// the entry for the pressed button and then clears the array.
	/// </summary>
	private int[] btnType;

	/// <summary>
	/// Scale tween on the center panel. ButtonSetup plays it forward, and OnButtonPressed and
	/// ForceClose play it in reverse, each with its own delay and duration.
	/// </summary>
	private TweenScale m_TweenScaleAnim;

	public bool m_IsPopPending;

	public DisplayMode m_PopUpPendingMode;

	public ButtonMode mode;

	/// <summary>
	/// Last button reported to listeners; starts as NONE (-1).
	/// </summary>
	private ButtonType m_eButtonPressed = ButtonType.NONE;

	public int buttonsCnt;

	/// <summary>
	/// Set by ButtonSetup and cleared by HideAll. HideAll reads it first, so PopUpDismiss fires
	/// once per shown popup even if HideAll runs again.
	/// </summary>
	public bool bIsOnScreen;

	public bool bDismissOnEscapeKey;

	public string popup_tag;

	/// <summary>
	/// Static, so a single callback exists for whichever popup is showing. Each Show method
	/// overwrites it, and ForceClose clears it so no callback fires for a forced close.
	/// </summary>
	protected static OnPopUpButtonPressed OnButtonPressedDelegate;

	/// <summary>
	/// Full-screen background, enabled by ButtonSetup and disabled by HideAll.
	/// </summary>
	private Transform trans_bg;

	private UILabel m_Pop2TopMsg;

	private UILabel m_MinDamageVal;

	private UILabel m_MinDamageProjectedVal;

	private UILabel m_MaxDamageVal;

	private UILabel m_MaxDamageProjectedVal;

	private UIProgressBar m_Progessbar;

	/// <summary>
	/// Creating the singleton loads the popup prefab, parents it under the first UIRoot whose name
	/// contains "2D" (it stays at the scene root if none matches), and adds this component.
	/// AddComponent runs Awake at once, but Unity calls Start later, so the cached references are
	/// still null if a Show method runs straight after creation.
	/// </summary>
	public static PopUpController Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject popupObject = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/PopUp/Popup_1", typeof(GameObject)));
				popupObject.name = "PopUp_1";
				if (UIRoot.list != null)
				{
					foreach (UIRoot uiRoot in UIRoot.list)
					{
						// Matches by substring, and the first root found wins.
						if (uiRoot.gameObject.name.Contains("2D"))
						{
							popupObject.transform.parent = uiRoot.transform;
							break;
						}
					}
				}
				popupObject.transform.localPosition = Vector3.zero;
				popupObject.transform.localScale = new Vector3(1f, 1f, 1f);
				popupObject.transform.rotation = Quaternion.identity;
				instance = (PopUpController)popupObject.AddComponent(typeof(PopUpController));
			}
			return instance;
		}
	}

	/// <summary>
	/// Raised at the end of ButtonSetup with the button mode of the popup being shown.
	/// </summary>
	public static event Action<ButtonMode> PopUpOnScreen;

	/// <summary>
	/// Raised by OnButtonPressed after the per-popup delegate, with the same button and purchase
	/// type.
	/// </summary>
	public static event Action<ButtonType, int> PopUpButtonPressed;

	/// <summary>
	/// Raised by HideAll only when a popup was on screen, before the on-screen flags are cleared.
	/// </summary>
	public static event Action PopUpDismiss;

	/// <summary>
	/// Private, so instances come only from the AddComponent call in Instance.
	/// </summary>
	private PopUpController()
	{
	}

	/// <summary>
	/// Forces the singleton to exist ahead of first use and resets its position and rotation; a
	/// second call does nothing.
	/// </summary>
	public static void Init()
	{
		if (instance == null)
		{
			instance = Instance;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Centres the root on its parent with no rotation; it runs inside the AddComponent call in
	/// Instance.
	/// </summary>
	private void Awake()
	{
		base.transform.localPosition = Vector3.zero;
		base.transform.rotation = Quaternion.identity;
	}

	/// <summary>
	/// Caches every panel, label, sprite and button by fixed child names, wires the clicks, hooks
	/// the tween's finish callback and ends closed through HideAll. Every Show method and
	/// ButtonSetup depends on the fields set here.
	/// </summary>
	private void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
		m_CenterAnchor = base.transform.Find("Center").gameObject.AddComponent<UIAnchor>();
		m_MainPopUpBg = base.transform.Find("Center/popupbg");
		m_BigPopUpBg = base.transform.Find("Center/bigPopupbg");
		m_CardHolder = base.transform.Find("Center/CardHolder");
		Transform buttons = base.transform.Find("Center/Buttons");
		m_LeftBtn = buttons.Find("Left_Btn");
		m_CenterBtn = buttons.Find("Center_Btn");
		m_RightBtn = buttons.Find("Right_Btn");
		m_CloseBtn = buttons.Find("Close_Btn");
		m_Free_Btn = buttons.Find("Free_Btn");
		m_LeftBtn_Label = m_LeftBtn.GetComponentInChildren<UILabel>();
		m_CenterBtn_Label = m_CenterBtn.GetComponentInChildren<UILabel>();
		m_RightBtn_Label = m_RightBtn.GetComponentInChildren<UILabel>();
		m_Free_Btn_Label = m_Free_Btn.GetComponentInChildren<UILabel>();
		m_LeftBtn_Sprite = m_LeftBtn.GetComponent<UISprite>();
		m_CenterBtn_Sprite = m_CenterBtn.GetComponent<UISprite>();
		m_RightBtn_Sprite = m_RightBtn.GetComponent<UISprite>();
		m_m_Free_Btn_Sprite = m_Free_Btn.GetComponent<UISprite>();
		// These indices are the ButtonType values OnButtonPressed casts back to: left 0, right 1,
		// free 2, center 3, close 4.
		m_LeftBtn.GetComponent<UIButton>().methodIndex = 0;
		m_CenterBtn.GetComponent<UIButton>().methodIndex = 3;
		m_RightBtn.GetComponent<UIButton>().methodIndex = 1;
		m_CloseBtn.GetComponent<UIButton>().methodIndex = 4;
		m_Free_Btn.GetComponent<UIButton>().methodIndex = 2;
		// All five buttons share one handler, which tells them apart by methodIndex.
		UIEventListener.Get(m_LeftBtn.gameObject).onClick += OnButtonPressed;
		UIEventListener.Get(m_CenterBtn.gameObject).onClick += OnButtonPressed;
		UIEventListener.Get(m_RightBtn.gameObject).onClick += OnButtonPressed;
		UIEventListener.Get(m_CloseBtn.gameObject).onClick += OnButtonPressed;
		UIEventListener.Get(m_Free_Btn.gameObject).onClick += OnButtonPressed;
		m_MsgPopUp = m_CenterAnchor.transform.Find("MsgPopUp");
		m_ImgMsgPopUp = m_CenterAnchor.transform.Find("ImgMsgPopUp");
		m_SellPopUp = m_CenterAnchor.transform.Find("SellPopUp");
		m_SpUpgradeCompletePopUp = m_CenterAnchor.transform.Find("SpUpgradeCompletePopUp");
		m_SpUpgradePurchasePopUp = m_CenterAnchor.transform.Find("SpUpgradePurchasePopUp");
		m_customPackPurchasePopUp = m_CenterAnchor.transform.Find("customPackPurchasePopUp");
		m_packContentPopup = m_CenterAnchor.transform.Find("packContentPopup");
		m_PurchasePopUp = m_CenterAnchor.transform.Find("PurchasePopUp");
		m_TitleBarMsg = m_MainPopUpBg.Find("header_text").GetComponent<UILabel>();
		m_BigPopupTitle = m_BigPopUpBg.Find("header_text").GetComponent<UILabel>();
		m_RankUp = m_PurchasePopUp.transform.Find("rankup");
		one_time_tag = m_PurchasePopUp.transform.Find("one_time_tag");
		// Puts the deal tag four depth steps above this popup's own panel, so it draws over the
		// purchase content.
		one_time_tag.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 4;
		Transform paramValueGrid = Utility.FindTransform(base.transform, "grid_param_value");
		Transform upgradeValueGrid = Utility.FindTransform(base.transform, "grid_upgrade_value");
		// The current and upgraded value labels share names, so each lookup is scoped to its own
		// grid to tell them apart.
		rank = Utility.FindTransform(paramValueGrid, "0_rank_value").GetComponent<UILabel>();
		damage = Utility.FindTransform(paramValueGrid, "1_damage_value").GetComponent<UILabel>();
		health = Utility.FindTransform(paramValueGrid, "2_health_value").GetComponent<UILabel>();
		upgradeRank = Utility.FindTransform(upgradeValueGrid, "0_rank_value").GetComponent<UILabel>();
		upgradeDamage = Utility.FindTransform(upgradeValueGrid, "1_damage_value").GetComponent<UILabel>();
		upgradeHealth = Utility.FindTransform(upgradeValueGrid, "2_health_value").GetComponent<UILabel>();
		rankUpMsg = Utility.FindTransform(m_RankUp, "msg").GetComponent<UILabel>();
		// The label the purchase Show methods fill as popMsg1. ShowRankUpDetails moves its text
		// into the rank-up message.
		popMsg1 = Utility.FindTransform(m_PurchasePopUp, "popMsg1").GetComponent<UILabel>();
		// Needs at least one UIRoot. list[0] is used even when it is not the "2D" root the popup
		// was parented to.
		m_CenterAnchor.container = UIRoot.list[0].gameObject;
		trans_bg = base.transform.Find("transparentBg");
		// The tween calls OnFinishedCalled by name through this EventDelegate, so renaming that
		// method breaks the callback without a compile error.
		EventDelegate finishedCallback = new EventDelegate(this, "OnFinishedCalled");
		m_TweenScaleAnim = m_CenterAnchor.transform.GetComponent<TweenScale>();
		// Puts the center panel at the tween's start scale before the popup is first shown.
		m_TweenScaleAnim.ResetToBeginning();
		m_TweenScaleAnim.onFinished.Add(finishedCallback);
		trans_bg.gameObject.SetActive(false);
		// bIsOnScreen is still false here, so PopUpDismiss is not raised. HideAll still calls into
		// the quest and main menu controllers, so they must be reachable when the popup starts.
		HideAll();
	}

	/// <summary>
	/// Full close. It removes spawned content, hides every panel, the rank-up block, the deal tag,
	/// the close button and the background, raises PopUpDismiss if a popup was showing, and clears
	/// the active flags. Unlike HideAllPopups, it also turns the VFX camera back on (ButtonSetup
	/// turned it off), unless the quest menu's auto-open pane is active.
	/// </summary>
	private void HideAll()
	{
		// Only the first child of the card holder is destroyed, and Destroy takes effect at the
		// end of the frame, so the image stays a child until then.
		if (m_CardHolder.childCount > 0)
		{
			UnityEngine.Object.Destroy(m_CardHolder.GetChild(0).gameObject);
		}
		if (packContentGrid != null && packContentGrid.transform.childCount > 0)
		{
			// The loop ends only because each NGUITools.Destroy call detaches the child from the
			// grid at once. A plain Destroy would leave childCount unchanged until the end of the
			// frame.
			while (packContentGrid.transform.childCount > 0)
			{
				NGUITools.Destroy(packContentGrid.transform.GetChild(0).gameObject);
			}
		}
		m_MainPopUpBg.gameObject.SetActive(false);
		m_BigPopUpBg.gameObject.SetActive(false);
		m_MsgPopUp.gameObject.SetActive(false);
		m_ImgMsgPopUp.gameObject.SetActive(false);
		m_SellPopUp.gameObject.SetActive(false);
		m_SpUpgradeCompletePopUp.gameObject.SetActive(false);
		m_SpUpgradePurchasePopUp.gameObject.SetActive(false);
		m_customPackPurchasePopUp.gameObject.SetActive(false);
		m_packContentPopup.gameObject.SetActive(false);
		m_PurchasePopUp.gameObject.SetActive(false);
		m_RankUp.gameObject.SetActive(false);
		one_time_tag.gameObject.SetActive(false);
		m_CloseBtn.gameObject.SetActive(false);
		// Checked before bIsOnScreen is cleared below, so a second HideAll in a row does not raise
		// the event again.
		if (bIsOnScreen && PopUpController.PopUpDismiss != null)
		{
			PopUpController.PopUpDismiss();
		}
		m_IsPopUpActive = false;
		bIsOnScreen = false;
		trans_bg.gameObject.SetActive(false);
		// Pairs with the HandleVFXCamera(false) call at the end of ButtonSetup.
		if (!QuestMenuController.Instance.IsAutoOpenPaneActivated())
		{
			MainMenuContoller.Instance.HandleVFXCamera(true);
		}
	}

	private void Update()
	{
	}

	/// <summary>
	/// Clears the popup flags and deactivates every direct child of the popup root, including the
	/// Center container and the background.
	/// </summary>
	private void reset()
	{
		m_IsPopUpActive = false;
		bIsOnScreen = false;
		bDismissOnEscapeKey = false;
		m_IsPopUpNonOveridable = false;
		buttonsCnt = 0;
		popup_tag = null;
		foreach (Transform child in base.transform)
		{
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Closes without reporting a button. It plays a quick 0.1 s reverse tween, hides everything
	/// through HideAll (which can still raise PopUpDismiss), and drops the per-popup delegate so no
	/// callback fires. PopUpButtonPressed is not raised, and btnType is left as the last purchase
	/// popup set it.
	/// </summary>
	public void ForceClose()
	{
		m_TweenScaleAnim.delay = 0f;
		m_TweenScaleAnim.duration = 0.1f;
		m_TweenScaleAnim.PlayReverse();
		HideAll();
		bDismissOnEscapeKey = false;
		m_IsPopUpNonOveridable = false;
		OnButtonPressedDelegate = null;
		m_IsPopUpActive = false;
		buttonsCnt = 0;
	}

	/// <summary>
	/// Hides only the backgrounds and content panels, so one popup can replace another without
	/// destroying cards, raising PopUpDismiss or touching the VFX camera. It does not hide the
	/// rank-up block or the one-time tag; only HideAll does.
	/// </summary>
	private void HideAllPopups()
	{
		m_MainPopUpBg.gameObject.SetActive(false);
		m_BigPopUpBg.gameObject.SetActive(false);
		m_MsgPopUp.gameObject.SetActive(false);
		m_ImgMsgPopUp.gameObject.SetActive(false);
		m_SellPopUp.gameObject.SetActive(false);
		m_SpUpgradeCompletePopUp.gameObject.SetActive(false);
		m_SpUpgradePurchasePopUp.gameObject.SetActive(false);
		m_customPackPurchasePopUp.gameObject.SetActive(false);
		m_packContentPopup.gameObject.SetActive(false);
		m_PurchasePopUp.gameObject.SetActive(false);
	}

	/// <summary>
	/// Text-only popup on the small background. buttonText and btnStates may stay null only for
	/// modes with no labelled button, because ButtonSetup indexes them for every other mode. A null
	/// title hides the header bar; any other title is shown upper-cased.
	/// </summary>
	public void ShowMsgPopUp(ButtonMode dispMode, string titlemsg, string msg, bool enableCloseBtn = false, string[] buttonText = null, ButtonStates[] btnStates = null, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_MainPopUpBg.gameObject.SetActive(true);
		m_MsgPopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(enableCloseBtn);
		UILabel pop1TopMsgLabel = Utility.FindTransform(m_MsgPopUp, "Pop1TopMsg").GetComponent<UILabel>();
		pop1TopMsgLabel.gameObject.SetActive(true);
		pop1TopMsgLabel.text = msg;
		if (titlemsg == null)
		{
			m_TitleBarMsg.gameObject.SetActive(false);
		}
		else
		{
			m_TitleBarMsg.gameObject.SetActive(true);
			m_TitleBarMsg.text = titlemsg.ToUpper();
		}
		// Stored before ButtonSetup, so the new popup's buttons report to this delegate and
		// replace any earlier one.
		OnButtonPressedDelegate = buttonPressedDelegate;
		ButtonSetup(dispMode, buttonText, btnStates, false, false, enableCloseBtn, ButtonPlacement.SMALL_POPUP);
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
	}

	/// <summary>
	/// Small popup with up to three message lines beside an image, where each null message hides
	/// its label. imageTrans is moved under the card holder, centred, and scaled by scale in x and
	/// y with z left at 1. The card holder's first child is what HideAll later destroys.
	/// </summary>
	public void ShowImgMsgPopUp(ButtonMode dispMode, string titlemsg, string msg1, string msg2, string msg3, bool enableCloseBtn, string[] buttonText, ButtonStates[] btnStates, Transform imageTrans, float scale = 1f, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_MainPopUpBg.gameObject.SetActive(true);
		m_ImgMsgPopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(enableCloseBtn);
		m_TitleBarMsg.gameObject.SetActive(titlemsg != null);
		if (titlemsg != null)
		{
			m_TitleBarMsg.text = titlemsg.ToUpper();
		}
		UILabel pop2Msg1Label = Utility.FindTransform(m_ImgMsgPopUp, "pop2Msg1").GetComponent<UILabel>();
		pop2Msg1Label.gameObject.SetActive(msg1 != null);
		if (msg1 != null)
		{
			pop2Msg1Label.text = msg1;
		}
		UILabel pop2Msg2Label = Utility.FindTransform(m_ImgMsgPopUp, "pop2Msg2").GetComponent<UILabel>();
		pop2Msg2Label.gameObject.SetActive(msg2 != null);
		if (msg2 != null)
		{
			pop2Msg2Label.text = msg2;
		}
		UILabel pop2Msg3Label = Utility.FindTransform(m_ImgMsgPopUp, "pop2Msg3").GetComponent<UILabel>();
		pop2Msg3Label.gameObject.SetActive(msg3 != null);
		if (msg3 != null)
		{
			pop2Msg3Label.text = msg3;
		}
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		imageTrans.localScale = new Vector3(scale, scale, 1f);
		imageTrans.rotation = Quaternion.identity;
		OnButtonPressedDelegate = buttonPressedDelegate;
		ButtonSetup(dispMode, buttonText, btnStates, true, false, enableCloseBtn, ButtonPlacement.SMALL_POPUP);
	}

	/// <summary>
	/// Fills the rank-up block of the purchase popup, but only when the card has no extra cards and
	/// is below RANK_SHINY; otherwise nothing changes. Call it after a purchase Show method, since
	/// it moves the text those methods put into popMsg1 into the rank-up message and blanks
	/// popMsg1.
	/// </summary>
	public void ShowRankUpDetails(PlayerRobotCardInfo cardInfo)
	{
		if (cardInfo != null && cardInfo.ExtraCards <= 0 && cardInfo.RobotRank < eRobotRanks.RANK_SHINY)
		{
			m_RankUp.gameObject.SetActive(true);
			// Current stats are floored for display, so power 152.7 shows as 152.
			damage.text = Math.Floor(cardInfo.CurrentAPS.Power).ToString();
			health.text = Math.Floor(cardInfo.CurrentAPS.Armor).ToString();
			// Rank names come from localization keys built from the enum name in lower case plus
			// "_text".
			rank.text = ScriptLocalization.Get(cardInfo.RobotRank.ToString().ToLower() + "_text");
			// Inside this block the rank is below RANK_SHINY, so the next rank is the following
			// enum value.
			eRobotRanks nextRank = cardInfo.RobotRank;
			if (nextRank < eRobotRanks.RANK_SHINY)
			{
				nextRank++;
			}
			// Projected stats are the current value times the promotion factor of the next rank,
			// then floored: power 150.4 with a factor of 1.5 gives 225.6, shown as 225.
			upgradeDamage.text = string.Format("{0}", Math.Floor((double)(cardInfo.CurrentAPS.Power * GameCalculation.Instance.GetPromotionMulFac(nextRank, cardInfo.RobotCardType))));
			upgradeHealth.text = string.Format("{0}", Math.Floor((double)(cardInfo.CurrentAPS.Armor * GameCalculation.Instance.GetPromotionMulFac(nextRank, cardInfo.RobotCardType))));
			upgradeRank.text = ScriptLocalization.Get(nextRank.ToString().ToLower() + "_text");
			rankUpMsg.text = popMsg1.text;
			popMsg1.text = string.Empty;
		}
	}

	/// <summary>
	/// Shows the deal tag over the purchase popup; only HideAll hides it again.
	/// </summary>
	public void ShowOneTimeDealTag()
	{
		one_time_tag.gameObject.SetActive(true);
	}

	/// <summary>
	/// Purchase popup whose price labels come from the shop data for productId. btnPurchaseType
	/// must not be null: one entry selects a single price display, while any other length uses the
	/// combined gold-or-digi display. The array is also kept in btnType, so the pressed button's
	/// index picks the purchase type reported to listeners.
	/// </summary>
	public void ShowPurchasePopUp(ButtonMode dispMode, string titlemsg, string msg1, string msg2, int[] btnPurchaseType, string[] buttonText, ButtonStates[] btnStates, Transform imageTrans, string productId, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_MainPopUpBg.gameObject.SetActive(true);
		m_PurchasePopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(true);
		m_TitleBarMsg.gameObject.SetActive(titlemsg != null);
		if (titlemsg != null)
		{
			m_TitleBarMsg.text = titlemsg.ToUpper();
		}
		UILabel popMsg1Label = Utility.FindTransform(m_PurchasePopUp, "popMsg1").GetComponent<UILabel>();
		popMsg1Label.gameObject.SetActive(msg1 != null);
		if (msg1 != null)
		{
			popMsg1Label.text = msg1;
		}
		UILabel popMsg2Label = Utility.FindTransform(m_PurchasePopUp, "popMsg2").GetComponent<UILabel>();
		popMsg2Label.gameObject.SetActive(msg2 != null);
		if (msg2 != null)
		{
			popMsg2Label.text = msg2;
		}
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		// Images in the small purchase popups are shown at a fixed 1.22 scale.
		imageTrans.localScale = new Vector3(1.22f, 1.22f, 1f);
		imageTrans.rotation = Quaternion.identity;
		SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemData(productId);
		Transform coinOnBtn = Utility.FindTransform(m_PurchasePopUp, "coin_on_btn");
		UILabel coin1DiscountLabel = Utility.FindTransform(m_PurchasePopUp, "Coin1_discount").GetComponent<UILabel>();
		UILabel coin1ValueLabel = Utility.FindTransform(m_PurchasePopUp, "Coin1_value").GetComponent<UILabel>();
		UILabel coin2DiscountLabel = Utility.FindTransform(m_PurchasePopUp, "Coin2_discount").GetComponent<UILabel>();
		UILabel coin2ValueLabel = Utility.FindTransform(m_PurchasePopUp, "Coin2_value").GetComponent<UILabel>();
		UILabel iapValueLabel = Utility.FindTransform(m_PurchasePopUp, "iap_value").GetComponent<UILabel>();
		Transform orText = Utility.FindTransform(m_PurchasePopUp, "or_text");
		btnType = btnPurchaseType;
		// An array of any length other than one yields -1 for the chain below, so it reaches the
		// final else branch.
		ePurchaseType purchaseType = ((btnPurchaseType.Length != 1) ? ((ePurchaseType)(-1)) : ((ePurchaseType)btnPurchaseType[0]));
		if (purchaseType == ePurchaseType.INAPP)
		{
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(false);
			coin1ValueLabel.gameObject.SetActive(false);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			iapValueLabel.gameObject.SetActive(true);
			// INAPP shows the store price string kept in m_InappProductList under the item's
			// product ID.
			iapValueLabel.text = SecureData.ShopData.Instance.m_InappProductList[itemData.m_ProductID];
		}
		else if (purchaseType == ePurchaseType.COINS)
		{
			iapValueLabel.gameObject.SetActive(false);
			coinOnBtn.gameObject.SetActive(msg2 != null);
			coin1DiscountLabel.gameObject.SetActive(itemData.m_bIsOnDiscount);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			if (itemData.m_bIsOnDiscount)
			{
				// The discount text is parsed as a whole percentage. Price 250 with "20" shows 250
				// struck through and 250 * 80 / 100 = 200. Integer division truncates, so 199 at
				// 15 percent gives 169.
				int discountPercent = Convert.ToInt32(itemData.m_strDiscountText.Trim());
				coin1DiscountLabel.text = Globals.sym_gold_coin + Globals.gold_color + itemData.m_PriceInCoins + "[-]";
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + (int)itemData.m_PriceInCoins * (100 - discountPercent) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + itemData.m_PriceInCoins + "[-]";
			}
			coinOnBtn.gameObject.SetActive(false);
		}
		else if (purchaseType == ePurchaseType.DIGI_POINTS)
		{
			iapValueLabel.gameObject.SetActive(false);
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(itemData.m_DiscountInGrindCoins > 0);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			if (itemData.m_DiscountInGrindCoins > 0)
			{
				coin1DiscountLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_PriceInGrindCoins + "[-]";
				// The digi-point discount is a numeric percentage field rather than text, with the
				// same truncating formula: 90 at 10 percent gives 81.
				coin1ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + (int)itemData.m_PriceInGrindCoins * (100 - (int)itemData.m_DiscountInGrindCoins) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_PriceInGrindCoins + "[-]";
			}
		}
		else
		{
			// Combined display: the gold price on the first line and the digi price on the second,
			// joined by the "or" text, each with its own discount handling.
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(itemData.m_bIsOnDiscount);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(true);
			iapValueLabel.gameObject.SetActive(false);
			if (itemData.m_bIsOnDiscount)
			{
				int discountPercent = Convert.ToInt32(itemData.m_strDiscountText.Trim());
				coin1DiscountLabel.text = Globals.sym_gold_coin + Globals.gold_color + itemData.m_PriceInCoins + "[-]";
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + (int)itemData.m_PriceInCoins * (100 - discountPercent) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + itemData.m_PriceInCoins + "[-]";
			}
			coin2DiscountLabel.gameObject.SetActive(itemData.m_DiscountInGrindCoins > 0);
			coin2ValueLabel.gameObject.SetActive(true);
			if (itemData.m_DiscountInGrindCoins > 0)
			{
				coin2DiscountLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_PriceInGrindCoins + "[-]";
				coin2ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + (int)itemData.m_PriceInGrindCoins * (100 - (int)itemData.m_DiscountInGrindCoins) / 100 + "[-]";
			}
			else
			{
				coin2ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_PriceInGrindCoins + "[-]";
			}
		}
		OnButtonPressedDelegate = buttonPressedDelegate;
		// Purchase popups always enable the close button, so the back key reports CLOSE for them.
		ButtonSetup(dispMode, buttonText, btnStates, true, false, true, ButtonPlacement.SMALL_POPUP);
	}

	/// <summary>
	/// Same layout as the other overload, but the price labels come from preformatted strings in
	/// priceStruct rather than from shop data. Entry 0 fills the first price, or the store price
	/// when it is priced as INAPP. Entry 1, if present, adds a second price after "or". With a null
	/// or empty priceStruct no price label is set here.
	/// </summary>
	public void ShowPurchasePopUp(ButtonMode dispMode, string titlemsg, string msg1, string msg2, int[] btnPurchaseType, string[] buttonText, ButtonStates[] btnStates, Transform imageTrans, string productId, PriceStructure[] priceStruct, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_MainPopUpBg.gameObject.SetActive(true);
		m_PurchasePopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(true);
		m_TitleBarMsg.gameObject.SetActive(titlemsg != null);
		if (titlemsg != null)
		{
			m_TitleBarMsg.text = titlemsg.ToUpper();
		}
		UILabel popMsg1Label = Utility.FindTransform(m_PurchasePopUp, "popMsg1").GetComponent<UILabel>();
		popMsg1Label.gameObject.SetActive(msg1 != null);
		if (msg1 != null)
		{
			popMsg1Label.text = msg1;
		}
		UILabel popMsg2Label = Utility.FindTransform(m_PurchasePopUp, "popMsg2").GetComponent<UILabel>();
		popMsg2Label.gameObject.SetActive(msg2 != null);
		if (msg2 != null)
		{
			popMsg2Label.text = msg2;
		}
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		imageTrans.localScale = new Vector3(1.22f, 1.22f, 1f);
		imageTrans.rotation = Quaternion.identity;
		SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemData(productId);
		Transform coinOnBtn = Utility.FindTransform(m_PurchasePopUp, "coin_on_btn");
		UILabel coin1DiscountLabel = Utility.FindTransform(m_PurchasePopUp, "Coin1_discount").GetComponent<UILabel>();
		UILabel coin1ValueLabel = Utility.FindTransform(m_PurchasePopUp, "Coin1_value").GetComponent<UILabel>();
		UILabel coin2DiscountLabel = Utility.FindTransform(m_PurchasePopUp, "Coin2_discount").GetComponent<UILabel>();
		UILabel coin2ValueLabel = Utility.FindTransform(m_PurchasePopUp, "Coin2_value").GetComponent<UILabel>();
		UILabel iapValueLabel = Utility.FindTransform(m_PurchasePopUp, "iap_value").GetComponent<UILabel>();
		Transform orText = Utility.FindTransform(m_PurchasePopUp, "or_text");
		btnType = btnPurchaseType;
		if (priceStruct != null && priceStruct.Length > 0)
		{
			if (priceStruct[0] != null)
			{
				if (priceStruct[0].picedIn == ePurchaseType.INAPP)
				{
					coin1DiscountLabel.gameObject.SetActive(false);
					coin1ValueLabel.gameObject.SetActive(false);
					orText.gameObject.SetActive(false);
					coin2DiscountLabel.gameObject.SetActive(false);
					coin2ValueLabel.gameObject.SetActive(false);
					iapValueLabel.gameObject.SetActive(true);
					iapValueLabel.text = priceStruct[0].originalPrice;
				}
				else
				{
					iapValueLabel.gameObject.SetActive(false);
					// A non-null discountPrice shows the original price struck through and the
					// discount price as the value.
					coin1DiscountLabel.gameObject.SetActive(priceStruct[0].discountPrice != null);
					coin1ValueLabel.gameObject.SetActive(true);
					if (priceStruct[0].discountPrice != null)
					{
						coin1DiscountLabel.text = priceStruct[0].originalPrice;
						coin1ValueLabel.text = priceStruct[0].discountPrice;
					}
					else
					{
						coin1ValueLabel.text = priceStruct[0].originalPrice;
					}
				}
			}
			// Without a second entry, the "or" text and second price are hidden, even after an
			// INAPP first entry.
			if (priceStruct.Length > 1 && priceStruct[1] != null)
			{
				orText.gameObject.SetActive(true);
				coin2DiscountLabel.gameObject.SetActive(priceStruct[1].discountPrice != null);
				coin2ValueLabel.gameObject.SetActive(true);
				if (priceStruct[1].discountPrice != null)
				{
					coin2DiscountLabel.text = priceStruct[1].originalPrice;
					coin2ValueLabel.text = priceStruct[1].discountPrice;
				}
				else
				{
					coin2ValueLabel.text = priceStruct[1].originalPrice;
				}
			}
			else
			{
				orText.gameObject.SetActive(false);
				coin2DiscountLabel.gameObject.SetActive(false);
				coin2ValueLabel.gameObject.SetActive(false);
			}
		}
		OnButtonPressedDelegate = buttonPressedDelegate;
		ButtonSetup(dispMode, buttonText, btnStates, true, false, true, ButtonPlacement.SMALL_POPUP);
	}

	/// <summary>
	/// Prices exactly like the priceStruct overload of ShowPurchasePopUp; it only differs in
	/// showing the image at scale 1 instead of 1.22.
	/// </summary>
	public void ShowSpUnlockPopUp(ButtonMode dispMode, string titlemsg, string msg1, string msg2, int[] btnPurchaseType, string[] buttonText, ButtonStates[] btnStates, Transform imageTrans, string productId, PriceStructure[] priceStruct, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_MainPopUpBg.gameObject.SetActive(true);
		m_PurchasePopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(true);
		m_TitleBarMsg.gameObject.SetActive(titlemsg != null);
		if (titlemsg != null)
		{
			m_TitleBarMsg.text = titlemsg.ToUpper();
		}
		UILabel popMsg1Label = Utility.FindTransform(m_PurchasePopUp, "popMsg1").GetComponent<UILabel>();
		popMsg1Label.gameObject.SetActive(msg1 != null);
		if (msg1 != null)
		{
			popMsg1Label.text = msg1;
		}
		UILabel popMsg2Label = Utility.FindTransform(m_PurchasePopUp, "popMsg2").GetComponent<UILabel>();
		popMsg2Label.gameObject.SetActive(msg2 != null);
		if (msg2 != null)
		{
			popMsg2Label.text = msg2;
		}
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		imageTrans.localScale = new Vector3(1f, 1f, 1f);
		imageTrans.rotation = Quaternion.identity;
		SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemData(productId);
		Transform coinOnBtn = Utility.FindTransform(m_PurchasePopUp, "coin_on_btn");
		UILabel coin1DiscountLabel = Utility.FindTransform(m_PurchasePopUp, "Coin1_discount").GetComponent<UILabel>();
		UILabel coin1ValueLabel = Utility.FindTransform(m_PurchasePopUp, "Coin1_value").GetComponent<UILabel>();
		UILabel coin2DiscountLabel = Utility.FindTransform(m_PurchasePopUp, "Coin2_discount").GetComponent<UILabel>();
		UILabel coin2ValueLabel = Utility.FindTransform(m_PurchasePopUp, "Coin2_value").GetComponent<UILabel>();
		UILabel iapValueLabel = Utility.FindTransform(m_PurchasePopUp, "iap_value").GetComponent<UILabel>();
		Transform orText = Utility.FindTransform(m_PurchasePopUp, "or_text");
		btnType = btnPurchaseType;
		if (priceStruct != null && priceStruct.Length > 0)
		{
			if (priceStruct[0] != null)
			{
				if (priceStruct[0].picedIn == ePurchaseType.INAPP)
				{
					coin1DiscountLabel.gameObject.SetActive(false);
					coin1ValueLabel.gameObject.SetActive(false);
					orText.gameObject.SetActive(false);
					coin2DiscountLabel.gameObject.SetActive(false);
					coin2ValueLabel.gameObject.SetActive(false);
					iapValueLabel.gameObject.SetActive(true);
					iapValueLabel.text = priceStruct[0].originalPrice;
				}
				else
				{
					iapValueLabel.gameObject.SetActive(false);
					coin1DiscountLabel.gameObject.SetActive(priceStruct[0].discountPrice != null);
					coin1ValueLabel.gameObject.SetActive(true);
					if (priceStruct[0].discountPrice != null)
					{
						coin1DiscountLabel.text = priceStruct[0].originalPrice;
						coin1ValueLabel.text = priceStruct[0].discountPrice;
					}
					else
					{
						coin1ValueLabel.text = priceStruct[0].originalPrice;
					}
				}
			}
			if (priceStruct.Length > 1 && priceStruct[1] != null)
			{
				orText.gameObject.SetActive(true);
				coin2DiscountLabel.gameObject.SetActive(priceStruct[1].discountPrice != null);
				coin2ValueLabel.gameObject.SetActive(true);
				if (priceStruct[1].discountPrice != null)
				{
					coin2DiscountLabel.text = priceStruct[1].originalPrice;
					coin2ValueLabel.text = priceStruct[1].discountPrice;
				}
				else
				{
					coin2ValueLabel.text = priceStruct[1].originalPrice;
				}
			}
			else
			{
				orText.gameObject.SetActive(false);
				coin2DiscountLabel.gameObject.SetActive(false);
				coin2ValueLabel.gameObject.SetActive(false);
			}
		}
		OnButtonPressedDelegate = buttonPressedDelegate;
		ButtonSetup(dispMode, buttonText, btnStates, true, false, true, ButtonPlacement.SMALL_POPUP);
	}

	/// <summary>
	/// Sell confirmation. It shows the item's sell price from shop data with the silver coin symbol
	/// and colour used for digi points elsewhere in this class.
	/// </summary>
	public void ShowSellPopUp(ButtonMode dispMode, string titlemsg, string msg1, bool enableCloseBtn, string[] buttonText, ButtonStates[] btnStates, Transform imageTrans, string productId, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_MainPopUpBg.gameObject.SetActive(true);
		m_SellPopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(enableCloseBtn);
		m_TitleBarMsg.gameObject.SetActive(titlemsg != null);
		if (titlemsg != null)
		{
			m_TitleBarMsg.text = titlemsg.ToUpper();
		}
		UILabel pop5Msg1Label = Utility.FindTransform(m_SellPopUp, "pop5Msg1").GetComponent<UILabel>();
		pop5Msg1Label.gameObject.SetActive(msg1 != null);
		if (msg1 != null)
		{
			pop5Msg1Label.text = msg1;
		}
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		imageTrans.localScale = new Vector3(1.22f, 1.22f, 1f);
		imageTrans.rotation = Quaternion.identity;
		SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemData(productId);
		UILabel coinValueLabel = Utility.FindTransform(m_SellPopUp, "coin_value").GetComponent<UILabel>();
		coinValueLabel.gameObject.SetActive(true);
		// The trailing "[-]" closes the NGUI colour tag opened by the colour prefix, and every
		// price label in this class is built the same way.
		coinValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_SellPriceInCoins + "[-]";
		OnButtonPressedDelegate = buttonPressedDelegate;
		ButtonSetup(dispMode, buttonText, btnStates, true, false, enableCloseBtn, ButtonPlacement.SMALL_POPUP);
	}

	/// <summary>
	/// Big popup confirming a special power upgrade. spUpgrade is both the index into the card's
	/// SpecialPowerInfoList and the eSpecialPowerType value, and localization keys number it from
	/// one: spUpgrade 0 reads the robot name plus "_sp1_title". Without a payload it shows the
	/// static values; with one it plays the before-and-after animation and prepares the upgrade
	/// VFX.
	/// </summary>
	public void ShowSpUpgradeCompletePopUp(ButtonMode dispMode, Transform imageTrans, PlayerRobotCardInfo cardInfo, int spUpgrade, string productId, string payload, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_BigPopUpBg.gameObject.SetActive(true);
		m_SpUpgradeCompletePopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(true);
		m_BigPopupTitle.gameObject.SetActive(true);
		m_BigPopupTitle.text = ScriptLocalization.Get(cardInfo.m_eRobotName + "_sp" + (spUpgrade + 1) + "_title");
		UILabel popMsg1Label = Utility.FindTransform(m_SpUpgradeCompletePopUp, "popMsg1").GetComponent<UILabel>();
		popMsg1Label.text = ScriptLocalization.Get(cardInfo.m_eRobotName + "_sp" + (spUpgrade + 1) + "_text");
		// Rewinds the upgrade text tween so it can play from the start.
		Utility.FindTransform(m_SpUpgradeCompletePopUp, "upgrade_full_text").GetComponent<TweenScale>().ResetToBeginning();
		GameObject valuesObject = Utility.FindTransform(m_SpUpgradeCompletePopUp, "values").gameObject;
		GameObject animObject = Utility.FindTransform(m_SpUpgradeCompletePopUp, "anim").gameObject;
		Transform vfxHolder1 = Utility.FindTransform(m_SpUpgradeCompletePopUp, "vfx_holder1");
		Transform vfxHolder2 = Utility.FindTransform(m_SpUpgradeCompletePopUp, "vfx_holder2");
		// Clears VFX left by an earlier show; only the first child of each holder is removed.
		if (vfxHolder1.childCount > 0)
		{
			UnityEngine.Object.Destroy(vfxHolder1.GetChild(0).gameObject);
		}
		if (vfxHolder2.childCount > 0)
		{
			UnityEngine.Object.Destroy(vfxHolder2.GetChild(0).gameObject);
		}
		// A product ID containing "full" marks an upgrade straight to level 10.
		bool isFullUpgrade = productId.Contains("full");
		if (payload == null)
		{
			animObject.SetActive(false);
			valuesObject.SetActive(true);
		}
		else
		{
			animObject.SetActive(true);
			valuesObject.SetActive(false);
			animObject.GetComponent<UIPlayTween>().Play(true);
			// With a payload, the animated values run from the earlier level (1 for a full
			// upgrade, otherwise DamageLevel - 1) to the level reached (10 for a full upgrade,
			// otherwise DamageLevel).
			float[] oldAnimMinMax = GameCalculation.Instance.GetSP_MinMaxDamage(cardInfo.CurrentAPS.Power, (eSpecialPowerType)spUpgrade, isFullUpgrade ? 1 : (cardInfo.m_objSpecialPower.SpecialPowerInfoList[spUpgrade].DamageLevel - 1));
			Utility.FindTransform(m_SpUpgradeCompletePopUp, "minDamage_old_anim").GetComponent<UILabel>().text = Math.Floor(oldAnimMinMax[0]).ToString();
			Utility.FindTransform(m_SpUpgradeCompletePopUp, "maxDamage_old_anim").GetComponent<UILabel>().text = Math.Floor(oldAnimMinMax[1]).ToString();
			float[] projAnimMinMax = GameCalculation.Instance.GetSP_MinMaxDamage(cardInfo.CurrentAPS.Power, (eSpecialPowerType)spUpgrade, isFullUpgrade ? 10 : cardInfo.m_objSpecialPower.SpecialPowerInfoList[spUpgrade].DamageLevel);
			Utility.FindTransform(m_SpUpgradeCompletePopUp, "minDamage_proj_anim").GetComponent<UILabel>().text = Math.Floor(projAnimMinMax[0]).ToString();
			Utility.FindTransform(m_SpUpgradeCompletePopUp, "maxDamage_proj_anim").GetComponent<UILabel>().text = Math.Floor(projAnimMinMax[1]).ToString();
			// The loaded VFX is instantiated and then cloned, one copy per holder. Both holders
			// are switched off, so the copies stay hidden until something enables them.
			GameObject upgradeVfx = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/sp_upgrade_vfx", typeof(GameObject)));
			if (upgradeVfx != null)
			{
				upgradeVfx.transform.parent = vfxHolder1.transform;
				upgradeVfx.transform.localPosition = Vector3.zero;
				upgradeVfx.transform.localScale = Vector3.one;
				upgradeVfx.transform.rotation = Quaternion.identity;
				GameObject upgradeVfxCopy = UnityEngine.Object.Instantiate(upgradeVfx, Vector3.zero, Quaternion.identity);
				upgradeVfxCopy.transform.parent = vfxHolder2.transform;
				upgradeVfxCopy.transform.localPosition = Vector3.zero;
				upgradeVfxCopy.transform.localScale = Vector3.one;
				upgradeVfxCopy.transform.rotation = Quaternion.identity;
				vfxHolder1.gameObject.SetActive(false);
				vfxHolder2.gameObject.SetActive(false);
			}
		}
		// Static values use the current DamageLevel, and the progress bar shows it out of 10, so
		// level 4 gives 0.4.
		float[] oldMinMax = GameCalculation.Instance.GetSP_MinMaxDamage(cardInfo.CurrentAPS.Power, (eSpecialPowerType)spUpgrade, cardInfo.m_objSpecialPower.SpecialPowerInfoList[spUpgrade].DamageLevel);
		Utility.FindTransform(m_SpUpgradeCompletePopUp, "minDamage_old").GetComponent<UILabel>().text = Math.Floor(oldMinMax[0]).ToString();
		Utility.FindTransform(m_SpUpgradeCompletePopUp, "maxDamage_old").GetComponent<UILabel>().text = Math.Floor(oldMinMax[1]).ToString();
		Utility.FindTransform(m_SpUpgradeCompletePopUp, "sp_progressBar").GetComponent<UIProgressBar>().value = cardInfo.m_objSpecialPower.SpecialPowerInfoList[spUpgrade].DamageLevel / 10f;
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		// Big popups show the image at 1.4 scale.
		imageTrans.localScale = new Vector3(1.4f, 1.4f, 1f);
		imageTrans.rotation = Quaternion.identity;
		OnButtonPressedDelegate = buttonPressedDelegate;
		// No button texts or states are passed, so dispMode must be one that shows no labelled
		// button.
		ButtonSetup(dispMode, null, null, true, true, true, ButtonPlacement.BIG_POPUP);
	}

	/// <summary>
	/// Offers the next special power level, or every remaining level when productId contains
	/// "full". It shows current and projected damage and builds gold and digi prices from the
	/// robot's upgrade cost table. It writes those prices onto the item data that GetItemData
	/// returns for productId, then uses the same price branches as ShowPurchasePopUp.
	/// </summary>
	public void ShowSpUpgradePurchasePopUp(ButtonMode dispMode, string msg2, int[] btnPurchaseType, string[] buttonText, ButtonStates[] btnStates, Transform imageTrans, string productId, string payload, PlayerRobotCardInfo cardInfo, int spUpgrade, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_BigPopUpBg.gameObject.SetActive(true);
		m_SpUpgradePurchasePopUp.gameObject.SetActive(true);
		bool isFullUpgrade = productId.Contains("full");
		m_CloseBtn.gameObject.SetActive(true);
		m_BigPopupTitle.gameObject.SetActive(true);
		m_BigPopupTitle.text = ScriptLocalization.Get(cardInfo.m_eRobotName + "_sp" + (spUpgrade + 1) + "_title");
		UILabel popMsg1Label = Utility.FindTransform(m_SpUpgradePurchasePopUp, "popMsg1").GetComponent<UILabel>();
		// A full upgrade replaces the power text with a general full-upgrade message.
		if (isFullUpgrade)
		{
			popMsg1Label.text = ScriptLocalization.Get("full_sp_upgrade_msg");
		}
		else
		{
			popMsg1Label.text = ScriptLocalization.Get(cardInfo.m_eRobotName + "_sp" + (spUpgrade + 1) + "_text");
		}
		UILabel popMsg2Label = Utility.FindTransform(m_SpUpgradePurchasePopUp, "popMsg2").GetComponent<UILabel>();
		popMsg2Label.gameObject.SetActive(msg2 != null);
		if (msg2 != null)
		{
			popMsg2Label.text = msg2;
		}
		GameObject valuesObject = Utility.FindTransform(m_SpUpgradePurchasePopUp, "values").gameObject;
		GameObject animObject = Utility.FindTransform(m_SpUpgradePurchasePopUp, "anim").gameObject;
		Transform vfxHolder1 = Utility.FindTransform(m_SpUpgradePurchasePopUp, "vfx_holder1");
		Transform vfxHolder2 = Utility.FindTransform(m_SpUpgradePurchasePopUp, "vfx_holder2");
		if (vfxHolder1.childCount > 0)
		{
			UnityEngine.Object.Destroy(vfxHolder1.GetChild(0).gameObject);
		}
		if (vfxHolder2.childCount > 0)
		{
			UnityEngine.Object.Destroy(vfxHolder2.GetChild(0).gameObject);
		}
		// The deal tag is shown only for a full upgrade.
		Utility.FindTransform(m_SpUpgradePurchasePopUp, "deal_tag").gameObject.SetActive(isFullUpgrade);
		int damageLevel = cardInfo.m_objSpecialPower.SpecialPowerInfoList[spUpgrade].DamageLevel;
		if (payload == null)
		{
			animObject.SetActive(false);
			valuesObject.SetActive(true);
		}
		else
		{
			animObject.SetActive(true);
			valuesObject.SetActive(false);
			animObject.GetComponent<UIPlayTween>().Play(true);
			// The animated values step from the previous level to the current DamageLevel.
			float[] oldAnimMinMax = GameCalculation.Instance.GetSP_MinMaxDamage(cardInfo.CurrentAPS.Power, (eSpecialPowerType)spUpgrade, damageLevel - 1);
			Utility.FindTransform(m_SpUpgradePurchasePopUp, "minDamage_old_anim").GetComponent<UILabel>().text = Math.Floor(oldAnimMinMax[0]).ToString();
			Utility.FindTransform(m_SpUpgradePurchasePopUp, "maxDamage_old_anim").GetComponent<UILabel>().text = Math.Floor(oldAnimMinMax[1]).ToString();
			float[] projAnimMinMax = GameCalculation.Instance.GetSP_MinMaxDamage(cardInfo.CurrentAPS.Power, (eSpecialPowerType)spUpgrade, damageLevel);
			Utility.FindTransform(m_SpUpgradePurchasePopUp, "minDamage_proj_anim").GetComponent<UILabel>().text = Math.Floor(projAnimMinMax[0]).ToString();
			Utility.FindTransform(m_SpUpgradePurchasePopUp, "maxDamage_proj_anim").GetComponent<UILabel>().text = Math.Floor(projAnimMinMax[1]).ToString();
			GameObject upgradeVfx = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/sp_upgrade_vfx", typeof(GameObject)));
			if (upgradeVfx != null)
			{
				upgradeVfx.transform.parent = vfxHolder1.transform;
				upgradeVfx.transform.localPosition = Vector3.zero;
				upgradeVfx.transform.localScale = Vector3.one;
				upgradeVfx.transform.rotation = Quaternion.identity;
				GameObject upgradeVfxCopy = UnityEngine.Object.Instantiate(upgradeVfx, Vector3.zero, Quaternion.identity);
				upgradeVfxCopy.transform.parent = vfxHolder2.transform;
				upgradeVfxCopy.transform.localPosition = Vector3.zero;
				upgradeVfxCopy.transform.localScale = Vector3.one;
				upgradeVfxCopy.transform.rotation = Quaternion.identity;
				vfxHolder1.gameObject.SetActive(false);
				vfxHolder2.gameObject.SetActive(false);
			}
		}
		float[] oldMinMax = GameCalculation.Instance.GetSP_MinMaxDamage(cardInfo.CurrentAPS.Power, (eSpecialPowerType)spUpgrade, damageLevel);
		Utility.FindTransform(m_SpUpgradePurchasePopUp, "minDamage_old").GetComponent<UILabel>().text = Math.Floor(oldMinMax[0]).ToString();
		Utility.FindTransform(m_SpUpgradePurchasePopUp, "maxDamage_old").GetComponent<UILabel>().text = Math.Floor(oldMinMax[1]).ToString();
		Transform maxArrow = Utility.FindTransform(m_SpUpgradePurchasePopUp, "maxArrow");
		Transform minArrow = Utility.FindTransform(m_SpUpgradePurchasePopUp, "minArrow");
		// Projected values are for the next level, or level 10 for a full upgrade, so at level 7
		// that is level 8 or 10.
		float[] projMinMax = GameCalculation.Instance.GetSP_MinMaxDamage(cardInfo.CurrentAPS.Power, (eSpecialPowerType)spUpgrade, (!isFullUpgrade) ? (damageLevel + 1) : 10);
		UILabel minDamageProjLabel = Utility.FindTransform(m_SpUpgradePurchasePopUp, "minDamage_proj").GetComponent<UILabel>();
		UILabel maxDamageProjLabel = Utility.FindTransform(m_SpUpgradePurchasePopUp, "maxDamage_proj").GetComponent<UILabel>();
		minDamageProjLabel.text = Math.Floor(projMinMax[0]).ToString();
		maxDamageProjLabel.text = Math.Floor(projMinMax[1]).ToString();
		Utility.FindTransform(m_SpUpgradePurchasePopUp, "sp_progressBar").GetComponent<UIProgressBar>().value = damageLevel / 10f;
		// The animated bar shows the target level out of 10: at level 7 it is 0.8 for one step or
		// 1.0 for a full upgrade.
		Utility.FindTransform(m_SpUpgradePurchasePopUp, "sp_progressBar_anim").GetComponent<UIProgressBar>().value = ((!isFullUpgrade) ? (damageLevel + 1) : 10) / 10f;
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_special_led_blink);
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		imageTrans.localScale = new Vector3(1.4f, 1.4f, 1f);
		imageTrans.rotation = Quaternion.identity;
		SecureData.ShopData.ShopItemData shopData = SecureData.ShopData.Instance.GetItemData(productId);
		SecureData.RobotCardInfo robotInfo = new SecureData.RobotCardInfo(cardInfo.RobotName, true);
		int totalGoldCost = 0;
		// The gold cost covers every level from the current one up to 9, so the table needs at
		// least 10 entries. At level 7 it sums entries 7, 8 and 9. The same sum is used for single
		// and full upgrades.
		for (int i = damageLevel; (float)i < 10f; i++)
		{
			totalGoldCost += robotInfo.m_SPMoveUpgradeCost[spUpgrade].m_iGold[i];
		}
		// These writes change the item data returned above, which the COINS and combined branches
		// below read back.
		shopData.m_PriceInCoins = totalGoldCost;
		shopData.m_bIsOnDiscount = false;
		if (!isFullUpgrade)
		{
			// A single upgrade is priced in digi points by the entry for the current level. A full
			// upgrade instead takes its discount percentage text from the table and leaves the
			// digi price as the shop data had it.
			shopData.m_PriceInGrindCoins = robotInfo.m_SPMoveUpgradeCost[spUpgrade].m_iDigiPoint[damageLevel];
		}
		else
		{
			shopData.m_strDiscountText = robotInfo.m_SPMoveUpgradeCost[spUpgrade].m_fDiscount;
			int discountPercent = Convert.ToInt32(shopData.m_strDiscountText.Trim());
			// Only a positive percentage turns the gold discount on.
			if (discountPercent > 0)
			{
				shopData.m_bIsOnDiscount = true;
			}
		}
		Transform coinOnBtn = Utility.FindTransform(m_SpUpgradePurchasePopUp, "coin_on_btn");
		UILabel coin1DiscountLabel = Utility.FindTransform(m_SpUpgradePurchasePopUp, "Coin1_discount").GetComponent<UILabel>();
		UILabel coin1ValueLabel = Utility.FindTransform(m_SpUpgradePurchasePopUp, "Coin1_value").GetComponent<UILabel>();
		UILabel coin2DiscountLabel = Utility.FindTransform(m_SpUpgradePurchasePopUp, "Coin2_discount").GetComponent<UILabel>();
		UILabel coin2ValueLabel = Utility.FindTransform(m_SpUpgradePurchasePopUp, "Coin2_value").GetComponent<UILabel>();
		UILabel iapValueLabel = Utility.FindTransform(m_SpUpgradePurchasePopUp, "iap_value").GetComponent<UILabel>();
		Transform orText = Utility.FindTransform(m_SpUpgradePurchasePopUp, "or_text");
		btnType = btnPurchaseType;
		ePurchaseType purchaseType = ((btnPurchaseType.Length != 1) ? ((ePurchaseType)(-1)) : ((ePurchaseType)btnPurchaseType[0]));
		if (purchaseType == ePurchaseType.INAPP)
		{
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(false);
			coin1ValueLabel.gameObject.SetActive(false);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			iapValueLabel.gameObject.SetActive(true);
			iapValueLabel.text = SecureData.ShopData.Instance.m_InappProductList[shopData.m_ProductID];
		}
		else if (purchaseType == ePurchaseType.COINS)
		{
			iapValueLabel.gameObject.SetActive(false);
			// Unlike ShowPurchasePopUp, the coin icon on the button here follows msg2 and stays
			// that way.
			coinOnBtn.gameObject.SetActive(msg2 != null);
			coin1DiscountLabel.gameObject.SetActive(shopData.m_bIsOnDiscount);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			if (shopData.m_bIsOnDiscount)
			{
				int discountPercent = Convert.ToInt32(shopData.m_strDiscountText.Trim());
				coin1DiscountLabel.text = Globals.sym_gold_coin + Globals.gold_color + shopData.m_PriceInCoins + "[-]";
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + (int)shopData.m_PriceInCoins * (100 - discountPercent) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + shopData.m_PriceInCoins + "[-]";
			}
		}
		else if (purchaseType == ePurchaseType.DIGI_POINTS)
		{
			iapValueLabel.gameObject.SetActive(false);
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(shopData.m_DiscountInGrindCoins > 0);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			if (shopData.m_DiscountInGrindCoins > 0)
			{
				coin1DiscountLabel.text = Globals.sym_silver_coin + Globals.silver_color + shopData.m_PriceInGrindCoins + "[-]";
				coin1ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + (int)shopData.m_PriceInGrindCoins * (100 - (int)shopData.m_DiscountInGrindCoins) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + shopData.m_PriceInGrindCoins + "[-]";
			}
		}
		else
		{
			coinOnBtn.gameObject.SetActive(msg2 != null);
			coin1DiscountLabel.gameObject.SetActive(shopData.m_bIsOnDiscount);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(true);
			iapValueLabel.gameObject.SetActive(false);
			if (shopData.m_bIsOnDiscount)
			{
				int discountPercent = Convert.ToInt32(shopData.m_strDiscountText.Trim());
				coin1DiscountLabel.text = Globals.sym_gold_coin + Globals.gold_color + shopData.m_PriceInCoins + "[-]";
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + (int)shopData.m_PriceInCoins * (100 - discountPercent) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + shopData.m_PriceInCoins + "[-]";
			}
			coin2DiscountLabel.gameObject.SetActive(shopData.m_DiscountInGrindCoins > 0);
			coin2ValueLabel.gameObject.SetActive(true);
			if (shopData.m_DiscountInGrindCoins > 0)
			{
				coin2DiscountLabel.text = Globals.sym_silver_coin + Globals.silver_color + shopData.m_PriceInGrindCoins + "[-]";
				coin2ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + (int)shopData.m_PriceInGrindCoins * (100 - (int)shopData.m_DiscountInGrindCoins) / 100 + "[-]";
			}
			else
			{
				coin2ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + shopData.m_PriceInGrindCoins + "[-]";
			}
		}
		robotInfo = null;
		OnButtonPressedDelegate = buttonPressedDelegate;
		ButtonSetup(dispMode, buttonText, btnStates, true, true, true, ButtonPlacement.BIG_POPUP);
	}

	/// <summary>
	/// Big purchase popup for a pack. It lists the pack contents as text grouped by category, then
	/// prices the pack from shop data the same way as ShowPurchasePopUp. titlemsg must not be null.
	/// The shop item's name must parse as an ePackCardID, and each content item's name as the enum
	/// of its category, or Enum.Parse throws.
	/// </summary>
	public void ShowCustomPackPurchasePopUp(ButtonMode dispMode, string titlemsg, string msg1, string msg2, int[] btnPurchaseType, string[] buttonText, ButtonStates[] btnStates, Transform imageTrans, string productId, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_BigPopUpBg.gameObject.SetActive(true);
		m_customPackPurchasePopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(true);
		m_BigPopupTitle.gameObject.SetActive(true);
		m_BigPopupTitle.text = titlemsg.ToUpper();
		UILabel popMsg1Label = Utility.FindTransform(m_customPackPurchasePopUp, "popMsg1").GetComponent<UILabel>();
		popMsg1Label.text = msg1;
		UILabel popMsg2Label = Utility.FindTransform(m_customPackPurchasePopUp, "popMsg2").GetComponent<UILabel>();
		popMsg2Label.gameObject.SetActive(msg2 != null);
		if (msg2 != null)
		{
			popMsg2Label.text = msg2;
		}
		SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemData(productId);
		UILabel contentsLabel = Utility.FindTransform(m_customPackPurchasePopUp, "Label1").GetComponent<UILabel>();
		SecureData.StructPackInfo packCardBasicInfo = GameProgressionController.Instance.GetPackCardBasicInfo((ePackCardID)Enum.Parse(typeof(ePackCardID), itemData.m_ItemName));
		// One slot per category, in display order: robots, power cards, gold, digi points, energy,
		// buffs. Any other category adds no text.
		string[] categoryTexts = new string[6];
		for (int i = 0; i < packCardBasicInfo.m_objPackContentsList.Count; i++)
		{
			switch (packCardBasicInfo.m_objPackContentsList[i].categoryName)
			{
			case eProductCategory.ROBOT_CARD:
			{
				string robotName = ScriptLocalization.Get(GameProgressionController.Instance.GetRobotCardBasicInfo((eRobotCardName)Enum.Parse(typeof(eRobotCardName), packCardBasicInfo.m_objPackContentsList[i].itemName)).robotName + "_name").ToUpper();
				// Entries within a slot join with ", ": two robots and 500 gold give two lines,
				// one with both robot names and one with the coloured 500 gold amount.
				categoryTexts[0] = ((categoryTexts[0] != null) ? (categoryTexts[0] + ", " + robotName + string.Empty) : (robotName + string.Empty));
				break;
			}
			case eProductCategory.SUPPORT_CARD:
			{
				StructSupportCard supportCardDetail = SupportCardInfo.Instance.GetSupportCardDetail((eSupportCardID)Enum.Parse(typeof(eSupportCardID), packCardBasicInfo.m_objPackContentsList[i].itemName));
				// Power cards aimed at all robots use the "all robots" text; any other card names
				// only the first robot in its list.
				string targetName = ((supportCardDetail.SupportCardInfluenceType != eSupportCardInflunceType.ALL) ? ScriptLocalization.Get(GameProgressionController.Instance.GetRobotCardBasicInfo(supportCardDetail.RobotNameList[0]).robotName + "_name") : ScriptLocalization.Get("all_robot_text"));
				string cardTypeName = string.Empty;
				// Coin-type support cards use the digi point name.
				cardTypeName = ((supportCardDetail.SupportCardType == eSupportCardType.coins) ? ScriptLocalization.Get("digipoint_text").ToUpper() : ScriptLocalization.Get(supportCardDetail.SupportCardType.ToString().ToLower() + "_text").ToUpper());
				string powerCardText = ScriptLocalization.Get("powercard_for_text");
				// The localized template marks the card type with "*" and the target with "_".
				powerCardText = powerCardText.Replace("*", cardTypeName);
				powerCardText = powerCardText.Replace("_", targetName);
				categoryTexts[1] = ((categoryTexts[1] != null) ? (categoryTexts[1] + ", " + powerCardText) : powerCardText);
				break;
			}
			case eProductCategory.GOLD_POINTS:
				categoryTexts[2] = ((categoryTexts[2] != null) ? (categoryTexts[2] + ", " + Globals.sym_gold_coin + Globals.gold_color + packCardBasicInfo.m_objPackContentsList[i].quantity + "[-]") : (Globals.sym_gold_coin + Globals.gold_color + packCardBasicInfo.m_objPackContentsList[i].quantity + "[-]"));
				break;
			case eProductCategory.DIGI_POINTS:
				categoryTexts[3] = ((categoryTexts[3] != null) ? (categoryTexts[3] + ", " + Globals.sym_silver_coin + Globals.silver_color + packCardBasicInfo.m_objPackContentsList[i].quantity + "[-]") : (Globals.sym_silver_coin + Globals.silver_color + packCardBasicInfo.m_objPackContentsList[i].quantity + "[-]"));
				break;
			case eProductCategory.ENERGY:
				categoryTexts[4] = ((categoryTexts[4] != null) ? (categoryTexts[4] + ", " + Globals.sym_energy + Globals.energy_color + packCardBasicInfo.m_objPackContentsList[i].quantity + "[-]") : (Globals.sym_energy + Globals.energy_color + packCardBasicInfo.m_objPackContentsList[i].quantity + "[-]"));
				break;
			case eProductCategory.BUFF:
			{
				// The first buff replaces the msg1 text with the buff message, and later buffs
				// leave it as it is.
				if (categoryTexts[5] == null)
				{
					popMsg1Label.text = ScriptLocalization.Get("add_buff_msg");
				}
				eBuffs buff = (eBuffs)Enum.Parse(typeof(eBuffs), packCardBasicInfo.m_objPackContentsList[i].itemName);
				// Buffs are listed one per line as quantity, " x ", then the localized title.
				categoryTexts[5] = ((categoryTexts[5] != null) ? (categoryTexts[5] + "\n" + packCardBasicInfo.m_objPackContentsList[i].quantity + " x " + ScriptLocalization.Get(buff.ToString() + "_title")) : (packCardBasicInfo.m_objPackContentsList[i].quantity + " x " + ScriptLocalization.Get(buff.ToString() + "_title")));
				break;
			}
			}
		}
		string contentsText = string.Empty;
		// Filled slots are joined in slot order, each followed by a newline.
		for (int j = 0; j < categoryTexts.Length; j++)
		{
			if (categoryTexts[j] != null)
			{
				contentsText = contentsText + categoryTexts[j] + "\n";
			}
		}
		// Drops the trailing newline. If no content entry matched a known category, contentsText is
		// empty and Substring(0, -1) throws ArgumentOutOfRangeException. A pack therefore needs at
		// least one listed item of a handled category.
		contentsText = contentsText.Substring(0, contentsText.Length - 1);
		contentsLabel.text = ScriptLocalization.Get("custom_pack_includes_text") + "\n" + contentsText;
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		imageTrans.localScale = new Vector3(1.4f, 1.4f, 1f);
		imageTrans.rotation = Quaternion.identity;
		Transform coinOnBtn = Utility.FindTransform(m_customPackPurchasePopUp, "coin_on_btn");
		// The coin icon is hidden before the price branches, and none of them shows it.
		coinOnBtn.gameObject.SetActive(false);
		UILabel coin1DiscountLabel = Utility.FindTransform(m_customPackPurchasePopUp, "Coin1_discount").GetComponent<UILabel>();
		UILabel coin1ValueLabel = Utility.FindTransform(m_customPackPurchasePopUp, "Coin1_value").GetComponent<UILabel>();
		UILabel coin2DiscountLabel = Utility.FindTransform(m_customPackPurchasePopUp, "Coin2_discount").GetComponent<UILabel>();
		UILabel coin2ValueLabel = Utility.FindTransform(m_customPackPurchasePopUp, "Coin2_value").GetComponent<UILabel>();
		UILabel iapValueLabel = Utility.FindTransform(m_customPackPurchasePopUp, "iap_value").GetComponent<UILabel>();
		Transform orText = Utility.FindTransform(m_customPackPurchasePopUp, "or_text");
		btnType = btnPurchaseType;
		ePurchaseType purchaseType = ((btnPurchaseType.Length != 1) ? ((ePurchaseType)(-1)) : ((ePurchaseType)btnPurchaseType[0]));
		if (purchaseType == ePurchaseType.INAPP)
		{
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(false);
			coin1ValueLabel.gameObject.SetActive(false);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			iapValueLabel.gameObject.SetActive(true);
			iapValueLabel.text = SecureData.ShopData.Instance.m_InappProductList[itemData.m_ProductID];
		}
		else if (purchaseType == ePurchaseType.COINS)
		{
			iapValueLabel.gameObject.SetActive(false);
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(itemData.m_bIsOnDiscount);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			if (itemData.m_bIsOnDiscount)
			{
				int discountPercent = Convert.ToInt32(itemData.m_strDiscountText.Trim());
				coin1DiscountLabel.text = Globals.sym_gold_coin + Globals.gold_color + itemData.m_PriceInCoins + "[-]";
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + (int)itemData.m_PriceInCoins * (100 - discountPercent) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + itemData.m_PriceInCoins + "[-]";
			}
		}
		else if (purchaseType == ePurchaseType.DIGI_POINTS)
		{
			iapValueLabel.gameObject.SetActive(false);
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(itemData.m_DiscountInGrindCoins > 0);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(false);
			coin2DiscountLabel.gameObject.SetActive(false);
			coin2ValueLabel.gameObject.SetActive(false);
			if (itemData.m_DiscountInGrindCoins > 0)
			{
				coin1DiscountLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_PriceInGrindCoins + "[-]";
				coin1ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + (int)itemData.m_PriceInGrindCoins * (100 - (int)itemData.m_DiscountInGrindCoins) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_PriceInGrindCoins + "[-]";
			}
		}
		else
		{
			coinOnBtn.gameObject.SetActive(false);
			coin1DiscountLabel.gameObject.SetActive(itemData.m_bIsOnDiscount);
			coin1ValueLabel.gameObject.SetActive(true);
			orText.gameObject.SetActive(true);
			iapValueLabel.gameObject.SetActive(false);
			if (itemData.m_bIsOnDiscount)
			{
				int discountPercent = Convert.ToInt32(itemData.m_strDiscountText.Trim());
				coin1DiscountLabel.text = Globals.sym_gold_coin + Globals.gold_color + itemData.m_PriceInCoins + "[-]";
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + (int)itemData.m_PriceInCoins * (100 - discountPercent) / 100 + "[-]";
			}
			else
			{
				coin1ValueLabel.text = Globals.sym_gold_coin + Globals.gold_color + itemData.m_PriceInCoins + "[-]";
			}
			coin2DiscountLabel.gameObject.SetActive(itemData.m_DiscountInGrindCoins > 0);
			coin2ValueLabel.gameObject.SetActive(true);
			if (itemData.m_DiscountInGrindCoins > 0)
			{
				coin2DiscountLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_PriceInGrindCoins + "[-]";
				coin2ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + (int)itemData.m_PriceInGrindCoins * (100 - (int)itemData.m_DiscountInGrindCoins) / 100 + "[-]";
			}
			else
			{
				coin2ValueLabel.text = Globals.sym_silver_coin + Globals.silver_color + itemData.m_PriceInGrindCoins + "[-]";
			}
		}
		OnButtonPressedDelegate = buttonPressedDelegate;
		ButtonSetup(dispMode, buttonText, btnStates, true, true, true, ButtonPlacement.BIG_POPUP);
	}

	/// <summary>
	/// Big popup that spawns one card or reward tile per pack entry into a grid. More than four
	/// entries make the grid scrollable: it pivots top-left, and every item gets a UIDragScrollView
	/// so dragging it scrolls the list. Four or fewer entries are centred. The grid is kept in
	/// packContentGrid so HideAll can destroy the items and OnFinishedCalled can rescale them.
	/// </summary>
	public void ShowPackContentPopUp(ButtonMode dispMode, string titlemsg, string msg1, string[] buttonText, ButtonStates[] btnStates, SecureData.StructPackInfo packInfo, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_BigPopUpBg.gameObject.SetActive(true);
		m_packContentPopup.gameObject.SetActive(true);
		// No close button here, and ButtonSetup is told the same, so the back key uses the mode's
		// button.
		m_CloseBtn.gameObject.SetActive(false);
		m_BigPopupTitle.gameObject.SetActive(true);
		m_BigPopupTitle.text = titlemsg.ToUpper();
		UILabel popMsg1Label = Utility.FindTransform(m_packContentPopup, "popMsg1").GetComponent<UILabel>();
		popMsg1Label.text = msg1;
		// Sets the center panel to full scale before layout, since the open and close tween
		// animates that scale.
		m_CenterAnchor.transform.localScale = Vector3.one;
		packContentGrid = Utility.FindTransform(m_packContentPopup, "Grid").GetComponent<UIGrid>();
		UIScrollView scrollView = packContentGrid.transform.parent.GetComponent<UIScrollView>();
		bool isScrollable = packInfo.m_objPackContentsList.Count > 4;
		packContentGrid.pivot = ((!isScrollable) ? UIWidget.Pivot.Center : UIWidget.Pivot.TopLeft);
		scrollView.contentPivot = ((!isScrollable) ? UIWidget.Pivot.Center : UIWidget.Pivot.TopLeft);
		Debug.Log("#### packInfo.m_objPackContentsList.Count=" + packInfo.m_objPackContentsList.Count);
		for (int i = 0; i < packInfo.m_objPackContentsList.Count; i++)
		{
			Debug.Log("#### packInfo.m_objPackContentsList[i].categoryName=" + packInfo.m_objPackContentsList[i].categoryName);
			switch (packInfo.m_objPackContentsList[i].categoryName)
			{
			case eProductCategory.ROBOT_CARD:
			{
				GameObject robotCard = Globals.InstantiateBasicRobotCard((eRobotCardName)Enum.Parse(typeof(eRobotCardName), packInfo.m_objPackContentsList[i].itemName), packContentGrid.transform, eCardType.POPUP, false).gameObject;
				robotCard.name = "0_" + packInfo.m_objPackContentsList[i].itemName;
				if (isScrollable)
				{
					robotCard.AddComponent<UIDragScrollView>();
				}
				break;
			}
			case eProductCategory.SUPPORT_CARD:
			{
				GameObject supportCard = Globals.InstantiateSuportCard((eSupportCardID)Enum.Parse(typeof(eSupportCardID), packInfo.m_objPackContentsList[i].itemName), packContentGrid.transform, eCardType.FIGHT_REWARD).gameObject;
				supportCard.name = "0_" + packInfo.m_objPackContentsList[i].itemName;
				supportCard.GetComponent<BoxCollider>().enabled = true;
				// The collider is enabled and sized to the widget so the card can take touches,
				// including drags that scroll the list.
				supportCard.GetComponent<BoxCollider>().size = new Vector3(supportCard.GetComponent<UIWidget>().width, supportCard.GetComponent<UIWidget>().height, 0f);
				if (isScrollable)
				{
					supportCard.AddComponent<UIDragScrollView>();
				}
				break;
			}
			case eProductCategory.ENERGY:
			{
				// Energy, gold and digi rewards use the same prefab and differ only in icon sprite
				// and coloured amount.
				GameObject energyItem = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
				energyItem.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = "energy_pack_1";
				energyItem.transform.Find("enegy_value").GetComponent<UILabel>().text = Globals.sym_energy + Globals.energy_color + packInfo.m_objPackContentsList[i].quantity + "[-]";
				energyItem.transform.parent = packContentGrid.transform;
				energyItem.transform.localPosition = Vector3.zero;
				energyItem.transform.localScale = Vector3.one;
				energyItem.transform.rotation = Quaternion.identity;
				if (isScrollable)
				{
					energyItem.AddComponent<UIDragScrollView>();
				}
				break;
			}
			case eProductCategory.GOLD_POINTS:
			{
				GameObject goldItem = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
				goldItem.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = "goldpoints_reward_01";
				goldItem.transform.Find("enegy_value").GetComponent<UILabel>().text = Globals.sym_gold_coin + Globals.gold_color + packInfo.m_objPackContentsList[i].quantity + "[-]";
				goldItem.transform.parent = packContentGrid.transform;
				goldItem.transform.localPosition = Vector3.zero;
				goldItem.transform.localScale = Vector3.one;
				goldItem.transform.rotation = Quaternion.identity;
				if (isScrollable)
				{
					goldItem.AddComponent<UIDragScrollView>();
				}
				break;
			}
			case eProductCategory.DIGI_POINTS:
			{
				GameObject digiPointsItem = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
				digiPointsItem.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = "digipoints_reward";
				digiPointsItem.transform.Find("enegy_value").GetComponent<UILabel>().text = Globals.sym_silver_coin + Globals.silver_color + packInfo.m_objPackContentsList[i].quantity + "[-]";
				digiPointsItem.transform.parent = packContentGrid.transform;
				digiPointsItem.transform.localPosition = Vector3.zero;
				digiPointsItem.transform.localScale = Vector3.one;
				digiPointsItem.transform.rotation = Quaternion.identity;
				if (isScrollable)
				{
					digiPointsItem.AddComponent<UIDragScrollView>();
				}
				break;
			}
			case eProductCategory.BUFF:
			{
				GameObject buffCard = Globals.InstantiateBuffCard((eBuffs)Enum.Parse(typeof(eBuffs), packInfo.m_objPackContentsList[i].itemName), packContentGrid.transform, eCardType.POPUP).gameObject;
				buffCard.name = "0_" + packInfo.m_objPackContentsList[i].itemName;
				buffCard.GetComponent<BoxCollider>().enabled = true;
				buffCard.GetComponent<BoxCollider>().size = new Vector3(buffCard.GetComponent<UIWidget>().width, buffCard.GetComponent<UIWidget>().height, 0f);
				buffCard.transform.localPosition = Vector3.zero;
				buffCard.transform.localScale = Vector3.one;
				buffCard.transform.rotation = Quaternion.identity;
				if (isScrollable)
				{
					buffCard.AddComponent<UIDragScrollView>();
				}
				break;
			}
			}
		}
		// Resets the scroll, places the items, and resets the scroll again so the view starts at
		// the new layout. It then flags the grid for one more repositioning on its next update.
		scrollView.ResetPosition();
		packContentGrid.Reposition();
		scrollView.ResetPosition();
		packContentGrid.repositionNow = true;
		OnButtonPressedDelegate = buttonPressedDelegate;
		// Not treated as an image popup, so the buttons use the centred big-popup positions.
		ButtonSetup(dispMode, buttonText, btnStates, false, true, false, ButtonPlacement.BIG_POPUP);
	}

	/// <summary>
	/// Same as the priceStruct overload of ShowPurchasePopUp, except that the coin icon on the
	/// button is hidden first.
	/// </summary>
	public void ShowSynergyBuyPopup(ButtonMode dispMode, string titlemsg, string msg1, string msg2, int[] btnPurchaseType, string[] buttonText, ButtonStates[] btnStates, Transform imageTrans, string productId, PriceStructure[] priceStruct, OnPopUpButtonPressed buttonPressedDelegate = null)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_popup);
		m_IsClosing = false;
		HideAllPopups();
		m_MainPopUpBg.gameObject.SetActive(true);
		m_PurchasePopUp.gameObject.SetActive(true);
		m_CloseBtn.gameObject.SetActive(true);
		m_TitleBarMsg.gameObject.SetActive(titlemsg != null);
		if (titlemsg != null)
		{
			m_TitleBarMsg.text = titlemsg.ToUpper();
		}
		UILabel popMsg1Label = Utility.FindTransform(m_PurchasePopUp, "popMsg1").GetComponent<UILabel>();
		popMsg1Label.gameObject.SetActive(msg1 != null);
		if (msg1 != null)
		{
			popMsg1Label.text = msg1;
		}
		UILabel popMsg2Label = Utility.FindTransform(m_PurchasePopUp, "popMsg2").GetComponent<UILabel>();
		popMsg2Label.gameObject.SetActive(msg2 != null);
		if (msg2 != null)
		{
			popMsg2Label.text = msg2;
		}
		m_CardHolder.gameObject.SetActive(true);
		imageTrans.parent = m_CardHolder;
		imageTrans.localPosition = Vector3.zero;
		imageTrans.localScale = new Vector3(1.22f, 1.22f, 1f);
		imageTrans.rotation = Quaternion.identity;
		SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemData(productId);
		Transform coinOnBtn = Utility.FindTransform(m_PurchasePopUp, "coin_on_btn");
		coinOnBtn.gameObject.SetActive(false);
		UILabel coin1DiscountLabel = Utility.FindTransform(m_PurchasePopUp, "Coin1_discount").GetComponent<UILabel>();
		UILabel coin1ValueLabel = Utility.FindTransform(m_PurchasePopUp, "Coin1_value").GetComponent<UILabel>();
		UILabel coin2DiscountLabel = Utility.FindTransform(m_PurchasePopUp, "Coin2_discount").GetComponent<UILabel>();
		UILabel coin2ValueLabel = Utility.FindTransform(m_PurchasePopUp, "Coin2_value").GetComponent<UILabel>();
		UILabel iapValueLabel = Utility.FindTransform(m_PurchasePopUp, "iap_value").GetComponent<UILabel>();
		Transform orText = Utility.FindTransform(m_PurchasePopUp, "or_text");
		btnType = btnPurchaseType;
		if (priceStruct != null && priceStruct.Length > 0)
		{
			if (priceStruct[0] != null)
			{
				if (priceStruct[0].picedIn == ePurchaseType.INAPP)
				{
					coin1DiscountLabel.gameObject.SetActive(false);
					coin1ValueLabel.gameObject.SetActive(false);
					orText.gameObject.SetActive(false);
					coin2DiscountLabel.gameObject.SetActive(false);
					coin2ValueLabel.gameObject.SetActive(false);
					iapValueLabel.gameObject.SetActive(true);
					iapValueLabel.text = priceStruct[0].originalPrice;
				}
				else
				{
					iapValueLabel.gameObject.SetActive(false);
					coin1DiscountLabel.gameObject.SetActive(priceStruct[0].discountPrice != null);
					coin1ValueLabel.gameObject.SetActive(true);
					if (priceStruct[0].discountPrice != null)
					{
						coin1DiscountLabel.text = priceStruct[0].originalPrice;
						coin1ValueLabel.text = priceStruct[0].discountPrice;
					}
					else
					{
						coin1ValueLabel.text = priceStruct[0].originalPrice;
					}
				}
			}
			if (priceStruct.Length > 1 && priceStruct[1] != null)
			{
				orText.gameObject.SetActive(true);
				coin2DiscountLabel.gameObject.SetActive(priceStruct[1].discountPrice != null);
				coin2ValueLabel.gameObject.SetActive(true);
				if (priceStruct[1].discountPrice != null)
				{
					coin2DiscountLabel.text = priceStruct[1].originalPrice;
					coin2ValueLabel.text = priceStruct[1].discountPrice;
				}
				else
				{
					coin2ValueLabel.text = priceStruct[1].originalPrice;
				}
			}
			else
			{
				orText.gameObject.SetActive(false);
				coin2DiscountLabel.gameObject.SetActive(false);
				coin2ValueLabel.gameObject.SetActive(false);
			}
		}
		OnButtonPressedDelegate = buttonPressedDelegate;
		ButtonSetup(dispMode, buttonText, btnStates, true, false, true, ButtonPlacement.SMALL_POPUP);
	}

	/// <summary>
	/// Common tail of every Show method. It records the mode and close flag, marks the popup active
	/// and on screen, and positions the close button, card holder and buttons. It then shows and
	/// styles the buttons for dispMode, plays the open tween, shows the background, raises
	/// PopUpOnScreen and turns off the VFX camera that HideAll turns back on.
	/// </summary>
	private void ButtonSetup(ButtonMode dispMode, string[] buttonText, ButtonStates[] btnStates, bool isImagePopup, bool isBigPopup, bool IsCloseBtnEnable, ButtonPlacement btnPlacement)
	{
		mode = dispMode;
		m_CloseButtonEnabled = IsCloseBtnEnable;
		m_IsPopUpActive = true;
		bIsOnScreen = true;
		// Big popups place the close button and card holder further out, for example close at
		// (415, 274) instead of (335, 230).
		m_CloseBtn.localPosition = (isBigPopup ? new Vector3(415f, 274f, 0f) : new Vector3(335f, 230f, 0f));
		m_CardHolder.localPosition = (isBigPopup ? new Vector3(-255f, -30f, 0f) : new Vector3(-215f, -30f, 0f));
		// With an image, the buttons shift right to clear the card on the left. NONE and
		// SYNERGY_POPUP match no case, and the free button is moved only for small popups.
		switch (btnPlacement)
		{
		case ButtonPlacement.BIG_POPUP:
			m_LeftBtn.localPosition = ((!isImagePopup) ? new Vector3(-220f, -215f, 0f) : new Vector3(-22f, -215f, 0f));
			m_CenterBtn.localPosition = ((!isImagePopup) ? new Vector3(0f, -215f, 0f) : new Vector3(130f, -215f, 0f));
			m_RightBtn.localPosition = ((!isImagePopup) ? new Vector3(220f, -215f, 0f) : new Vector3(258f, -215f, 0f));
			break;
		case ButtonPlacement.SMALL_POPUP:
			m_LeftBtn.localPosition = ((!isImagePopup) ? new Vector3(-172f, -168f, 0f) : new Vector3(-5.3f, -168f, 0f));
			m_CenterBtn.localPosition = ((!isImagePopup) ? new Vector3(0f, -168f, 0f) : new Vector3(112.15f, -168f, 0f));
			m_RightBtn.localPosition = ((!isImagePopup) ? new Vector3(172f, -168f, 0f) : new Vector3(233.7f, -168f, 0f));
			m_Free_Btn.localPosition = ((!isImagePopup) ? new Vector3(-172f, -168f, 0f) : new Vector3(-5.3f, -232f, 0f));
			break;
		}
		// Modes without a case here, such as NONE, leave the buttons as the previous popup set
		// them. Each listed mode reads one text and one state per shown button from index 0, so
		// WITH_LEFT_RIGHT_BUTTON needs two of each.
		switch (dispMode)
		{
		case ButtonMode.WITHOUT_BUTTONS:
			m_LeftBtn.gameObject.SetActive(false);
			m_CenterBtn.gameObject.SetActive(false);
			m_RightBtn.gameObject.SetActive(false);
			m_Free_Btn.gameObject.SetActive(false);
			break;
		case ButtonMode.WITH_LEFT_BUTTON:
			m_CenterBtn.gameObject.SetActive(false);
			m_RightBtn.gameObject.SetActive(false);
			m_Free_Btn.gameObject.SetActive(false);
			m_LeftBtn.gameObject.SetActive(true);
			m_LeftBtn_Label.text = buttonText[0];
			// State 0 (NORMAL) gives white text on "normal_btn", and any other state gives dark
			// text on "buy_btn". The UIButton's normalSprite is set as well, so the button returns
			// to the same sprite after hover or press.
			m_LeftBtn_Label.color = ((btnStates[0] != 0) ? new Color(0.27f, 0.2f, 0.11f) : new Color(1f, 1f, 1f));
			m_LeftBtn_Sprite.spriteName = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			m_LeftBtn_Sprite.GetComponent<UIButton>().normalSprite = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			break;
		case ButtonMode.WITH_CENTER_BUTTON:
			m_LeftBtn.gameObject.SetActive(false);
			m_RightBtn.gameObject.SetActive(false);
			m_Free_Btn.gameObject.SetActive(false);
			m_CenterBtn.gameObject.SetActive(true);
			m_CenterBtn_Label.text = buttonText[0];
			m_CenterBtn_Label.color = ((btnStates[0] != 0) ? new Color(0.27f, 0.2f, 0.11f) : new Color(1f, 1f, 1f));
			m_CenterBtn_Sprite.spriteName = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			m_CenterBtn.GetComponent<UIButton>().normalSprite = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			float labelWidthLimit = 145f;
			float buttonPadding = 100f;
			Debug.LogError("m_CenterBtn_Label.printedSize.x " + m_CenterBtn_Label.printedSize.x);
			// The center button widens when its printed label is wider than 145: width = 145 + 100
			// + overflow, so a 200-wide label gives 145 + 100 + 55 = 300. A narrower label leaves
			// the sprite at whatever width it already had.
			if (m_CenterBtn_Label.printedSize.x > labelWidthLimit)
			{
				float extraLabelWidth = m_CenterBtn_Label.printedSize.x - labelWidthLimit;
				m_CenterBtn_Sprite.width = (int)Math.Floor(labelWidthLimit + buttonPadding + extraLabelWidth);
				Debug.LogError("m_CenterBtn_Sprite.width " + m_CenterBtn_Sprite.width);
			}
			break;
		case ButtonMode.WITH_RIGHT_BUTTON:
			m_LeftBtn.gameObject.SetActive(false);
			m_CenterBtn.gameObject.SetActive(false);
			m_Free_Btn.gameObject.SetActive(false);
			m_RightBtn.gameObject.SetActive(true);
			m_RightBtn_Label.text = buttonText[0];
			m_RightBtn_Label.color = ((btnStates[0] != 0) ? new Color(0.27f, 0.2f, 0.11f) : new Color(1f, 1f, 1f));
			m_RightBtn_Sprite.spriteName = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			m_RightBtn_Sprite.GetComponent<UIButton>().normalSprite = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			break;
		case ButtonMode.WITH_LEFT_RIGHT_BUTTON:
			m_CenterBtn.gameObject.SetActive(false);
			m_Free_Btn.gameObject.SetActive(false);
			m_LeftBtn.gameObject.SetActive(true);
			m_LeftBtn_Label.text = buttonText[0];
			m_LeftBtn_Label.color = ((btnStates[0] != 0) ? new Color(0.27f, 0.2f, 0.11f) : new Color(1f, 1f, 1f));
			m_LeftBtn_Sprite.spriteName = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			m_LeftBtn_Sprite.GetComponent<UIButton>().normalSprite = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			m_RightBtn.gameObject.SetActive(true);
			m_RightBtn_Label.text = buttonText[1];
			m_RightBtn_Label.color = ((btnStates[1] != 0) ? new Color(0.27f, 0.2f, 0.11f) : new Color(1f, 1f, 1f));
			m_RightBtn_Sprite.spriteName = ((btnStates[1] != 0) ? "buy_btn" : "normal_btn");
			m_RightBtn_Sprite.GetComponent<UIButton>().normalSprite = ((btnStates[1] != 0) ? "buy_btn" : "normal_btn");
			break;
		case ButtonMode.WITH_LEFT_RIGHT_FREE_BUTTON:
			m_CenterBtn.gameObject.SetActive(false);
			m_LeftBtn.gameObject.SetActive(true);
			m_LeftBtn_Label.text = buttonText[0];
			m_LeftBtn_Label.color = ((btnStates[0] != 0) ? new Color(0.27f, 0.2f, 0.11f) : new Color(1f, 1f, 1f));
			m_LeftBtn_Sprite.spriteName = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			m_LeftBtn_Sprite.GetComponent<UIButton>().normalSprite = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			m_RightBtn.gameObject.SetActive(true);
			m_RightBtn_Label.text = buttonText[1];
			m_RightBtn_Label.color = ((btnStates[1] != 0) ? new Color(0.27f, 0.2f, 0.11f) : new Color(1f, 1f, 1f));
			m_RightBtn_Sprite.spriteName = ((btnStates[1] != 0) ? "buy_btn" : "normal_btn");
			m_RightBtn_Sprite.GetComponent<UIButton>().normalSprite = ((btnStates[1] != 0) ? "buy_btn" : "normal_btn");
			m_Free_Btn.gameObject.SetActive(true);
			m_Free_Btn_Label.text = ScriptLocalization.Get("free_text").ToUpper();
			// The free button takes its sprite from the left button's state, and its label stays
			// white either way.
			m_Free_Btn_Label.color = ((btnStates[0] != 0) ? new Color(1f, 1f, 1f) : new Color(1f, 1f, 1f));
			m_m_Free_Btn_Sprite.spriteName = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			m_m_Free_Btn_Sprite.GetComponent<UIButton>().normalSprite = ((btnStates[0] != 0) ? "buy_btn" : "normal_btn");
			break;
		}
		// Open tween: a 0.1 s delay, then 0.2 s forward from the start scale.
		m_TweenScaleAnim.delay = 0.1f;
		m_TweenScaleAnim.duration = 0.2f;
		m_TweenScaleAnim.ResetToBeginning();
		m_TweenScaleAnim.PlayForward();
		trans_bg.gameObject.SetActive(true);
		if (PopUpController.PopUpOnScreen != null)
		{
			PopUpController.PopUpOnScreen(dispMode);
		}
		MainMenuContoller.Instance.HandleVFXCamera(false);
	}

	/// <summary>
	/// Click handler for all five buttons; the index set in Start tells which one fired.
	/// </summary>
	private void OnButtonPressed(GameObject obj)
	{
		int methodIndex = obj.GetComponent<UIButton>().methodIndex;
		OnButtonPressed(methodIndex);
	}

	/// <summary>
	/// Can also be called directly with a ButtonType value, as DeviceBackKeyPressed does. It plays
	/// the 0.3 s closing tween, looks up the purchase type and closes the popup through HideAll.
	/// Only then does it run the delegate and the event, so a callback can open a follow-up popup
	/// without it being hidden. The delegate is not cleared and stays until the next Show or
	/// ForceClose.
	/// </summary>
	public void OnButtonPressed(int buttonIndex)
	{
		m_TweenScaleAnim.delay = 0f;
		m_TweenScaleAnim.duration = 0.3f;
		m_TweenScaleAnim.PlayReverse();
		m_IsClosing = true;
		m_eButtonPressed = (ButtonType)buttonIndex;
		int buttonPurchaseType = -1;
		// The purchase type comes from btnType at the same index. With {a, b} stored, the right
		// button (1) reports b, while close (4) is out of range and reports -1.
		if (buttonIndex >= 0 && btnType != null && buttonIndex < btnType.Length)
		{
			Debug.LogError("Arr len >>" + btnType.Length + " index>>" + buttonIndex);
			buttonPurchaseType = btnType[buttonIndex];
		}
		// Cleared before the callbacks, so a purchase popup opened from a callback keeps the
		// btnType it sets.
		btnType = null;
		if (m_IsClosing)
		{
			string playlistState = string.Empty;
			playlistState = GameProgressionController.Instance.m_controller.PlaylistState.ToString();
			// The playlist state is compared by its enum name, and a paused playlist resumes when
			// the popup closes.
			if (playlistState == "Paused")
			{
				GameProgressionController.Instance.m_controller.ResumePlaylist();
			}
			m_IsClosing = false;
			HideAll();
		}
		if (OnButtonPressedDelegate != null)
		{
			OnButtonPressedDelegate(m_eButtonPressed, buttonPurchaseType);
		}
		if (PopUpController.PopUpButtonPressed != null)
		{
			PopUpController.PopUpButtonPressed(m_eButtonPressed, buttonPurchaseType);
		}
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
	}

	/// <summary>
	/// Maps the back key to a button. It presses close (4) when the popup has a close button.
	/// Otherwise it presses right for the right and left-right modes, left, center, or free (2) for
	/// the free mode, and does nothing for WITHOUT_BUTTONS or NONE. It reads mode and
	/// m_CloseButtonEnabled as the last ButtonSetup left them and does not check m_IsPopUpActive.
	/// </summary>
	public void DeviceBackKeyPressed()
	{
		if (m_CloseButtonEnabled)
		{
			OnButtonPressed(4);
			return;
		}
		switch (mode)
		{
		case ButtonMode.WITH_RIGHT_BUTTON:
			OnButtonPressed(1);
			break;
		case ButtonMode.WITH_LEFT_BUTTON:
			OnButtonPressed(0);
			break;
		case ButtonMode.WITH_CENTER_BUTTON:
			OnButtonPressed(3);
			break;
		case ButtonMode.WITH_LEFT_RIGHT_BUTTON:
			OnButtonPressed(1);
			break;
		case ButtonMode.WITH_LEFT_RIGHT_FREE_BUTTON:
			OnButtonPressed(2);
			break;
		}
	}

	/// <summary>
	/// Called by name from the scale tween when it finishes in either direction. It sets each pack
	/// grid item back to unit scale, and only acts once a pack popup has set packContentGrid and
	/// the grid has children.
	/// </summary>
	public void OnFinishedCalled()
	{
		if (packContentGrid != null && packContentGrid.transform.childCount > 0)
		{
			for (int i = 0; i < packContentGrid.transform.childCount; i++)
			{
				packContentGrid.transform.GetChild(i).localScale = Vector3.one;
			}
		}
	}
}
