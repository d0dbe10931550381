/*
 * Shows one robot card in a 3D showcase. When the screen is pushed, ShowScreen calls SetRobot,
 * which builds the model, attaches its VFX and picks its shop entry; ShowScreen then fills the
 * stats, biography and synergy tabs and the buy table. If the previous screen was the upgrade card
 * screen, all shop and tab UI is hidden and the camera moves closer. ToggleScreen tweens the
 * bottom panels and the camera between half- and full-screen layouts. Purchases, wallet changes,
 * popups and Facebook login arrive through static events that are subscribed only while the
 * component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SecureData;
using System;
using I2.Loc;
using System.IO;

public class ShowCaseScreen : BaseScreen, IScreen
{
	public Transform m_showCaseScene;
	public Transform m_showCaseCamera;
	public Transform m_robotPos;
	public Transform m_VFXPos;
	public Transform m_basePos;
	public Camera m_GUICamera;
	public Transform m_showCaseAnimCamera;

	public Transform m_BG;
	/// <summary>
	/// Instance of the VFX prefab created by LoadVFX; ShowVFX reads its particle systems from here.
	/// </summary>
	private GameObject m_VfxPtr;
	/// <summary>
	/// Particle systems gathered by ShowVFX. PauseVFX iterates this list, so it must be created (in
	/// Start) before any pause runs.
	/// </summary>
	private List<ParticleSystem> m_VfxPartical;

	private ShopData m_shopData;
	private eRobotCardName m_RobotName;
	private NormalRobotConfig m_normalRobotConfig;
	/// <summary>
	/// Camera local position for the normal and panel layouts, and the one ResetObjectPos returns
	/// to. Its y of 0.9 matches the look-at height ShowScreen passes to the camera controller.
	/// </summary>
	private Vector3 cameraOrgPos = new Vector3 (0.0f, 0.9f, 4.5f);
	/// <summary>
	/// Closer camera position used only when panels are hidden: 0.5 lower and 1.0 nearer on z than
	/// cameraOrgPos.
	/// </summary>
	private Vector3 cameraNewPos = new Vector3 (0.0f, 0.4f, 3.5f);

	/// <summary>
	/// Local origin shared by the robot and VFX anchors. The base anchor sits 0.02 below it.
	/// </summary>
	private Vector3 robotSpawnPos = new Vector3 (0.0f, 0f, 0f);

	/// <summary>
	/// Shop entry for the shown robot, set in SetRobot. The buy table, the purchase popup and the
	/// gallery filename all read it.
	/// </summary>
	private ShopData.ShopItemData robotShopData;

	private UIButton m_BackButton;
	private UIButton m_StatsButton;
	private UIButton m_InfoButton;
	private UIButton m_SynergyButton;

	private GameObject stats_button_sel;
	private GameObject info_button_sel;
	private GameObject synergy_button_sel;

	private Transform m_StatsPanel;
	private Transform m_BiographyPanel;
	private Transform m_SynergyPanel;
	private DealerCameraController m_cameraScript;

	private Transform buy_table;
	private Transform digi_buy;
	private Transform gold_buy;
	private Transform iap_buy;

	private UILabel digi_points;
	private UILabel gold_points;

	private UILabel robot_name;
	private UILabel robot_type;

	/// <summary>
	/// Set true at the end of SetRobot and cleared on destroy or hide. ShowScreen sets up the
	/// camera and labels only when it is true.
	/// </summary>
	private bool isRobotCreated = false;
	/// <summary>
	/// True unless the screen was pushed from "upgrade_card_screen". It selects between the
	/// shop/tabs layout and the bare close-up layout in ShowScreen, SetRobot, TogglePanels,
	/// ResetObjectPos and DeviceBackKeyPressed.
	/// </summary>
	private bool showPanels = false;

	private Transform game_logo;
	private Transform camra_btn;

	private Transform ScreenToggleBtn;

	private UIButton m_FBLoginBtn;
	private UILabel m_FaceBookButton_text;
	private UILabel m_FB_Reward_text;

	/// <summary>
	/// Set by the camera button and consumed in LateUpdate. The capture coroutine clears it on
	/// entry, so one press starts one capture.
	/// </summary>
	private bool isTakingSnap;
	/// <summary>
	/// PNG bytes of the last capture. They are kept across a Facebook login round trip so
	/// fbLoginWithReAuth can still post them. DestroyRobotAndParticle clears them.
	/// </summary>
	private byte[] imageBytes;

	private Transform dirLightTrans;

	private TweenPosition bottomLeft_tweenPosition;
	private TweenPosition bottomRight_tweenPosition;

	/// <summary>
	/// Tracks which end of the toggle tween the layout is at. Only the tween finish callbacks and
	/// ResetObjectPos change it.
	/// </summary>
	private bool isInFullSceen = false;

	// Use this for initialization
	void Start ()
	{
		// GetAllHandler runs after base.Start, because it looks up children under the corner
		// anchors such as m_Topleft and m_BottomRight.
		base.Start ();
		GetAllHandler ();
		m_shopData = ShopData.Instance;
		// Created here because PauseVFX and ShowVFX iterate it without a null check.
		m_VfxPartical = new List<ParticleSystem> ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Handlers attach to static events, so they are added on enable and removed on disable. Each
	/// += here has a matching -= in OnDisable. Without that pairing, a hidden screen would keep
	/// receiving purchase, wallet and login callbacks.
	/// </summary>
	void OnEnable ()
	{
		InAppPurchase.purchaseSuccessfull += purchaseSuccessfull;
		PopUpController.PopUpDismiss += EnableTouch;
		PopUpController.PopUpOnScreen += DiableTouch;
		Wallet.digiPointsCredited += digiPointsChanged;
		Wallet.digiPointsDebited += digiPointsChanged;
		Wallet.goldPointsCredited += goldPointsChanged;
		Wallet.goldPointsDebited += goldPointsChanged;

		FacebookLogin.fbUserLoginFailed += fbLoginFailed;
		FacebookLogin.fbUserLogout += fbLogout;
		FacebookLogin.fbUserLoginWithReAuth += fbLoginWithReAuth;
		FacebookLogin.fbUserLoginWithoutReAuth += fbLoginWithoutReAuth;
		FacebookLogin.fbNetworkError += fbNetworkNotAvailable;
	}

	void OnDisable ()
	{
		InAppPurchase.purchaseSuccessfull -= purchaseSuccessfull;
		PopUpController.PopUpDismiss -= EnableTouch;
		PopUpController.PopUpOnScreen -= DiableTouch;
		Wallet.digiPointsCredited -= digiPointsChanged;
		Wallet.digiPointsDebited -= digiPointsChanged;
		Wallet.goldPointsCredited -= goldPointsChanged;
		Wallet.goldPointsDebited -= goldPointsChanged;

		FacebookLogin.fbUserLoginFailed -= fbLoginFailed;
		FacebookLogin.fbUserLogout -= fbLogout;
		FacebookLogin.fbUserLoginWithReAuth -= fbLoginWithReAuth;
		FacebookLogin.fbUserLoginWithoutReAuth -= fbLoginWithoutReAuth;
		FacebookLogin.fbNetworkError -= fbNetworkNotAvailable;
	}

	/// <summary>
	/// Runs when any popup is dismissed. During the tutorial, OnBuyClick moves the state from 4 to
	/// 4A when the purchase popup opens; dismissing that popup here moves it back to 4 and
	/// reprocesses it. After that, camera swiping is turned back on.
	/// </summary>
	void EnableTouch ()
	{
		if (Globals.IsFTUEActive && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A) {
			FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4;
			FtueController.Instance.ProcessCheckPoint ();
		}
		if (m_cameraScript != null) {
			m_cameraScript.StartSwipeController ();
		}
	}

	void DiableTouch (PopUpController.ButtonMode mode)
	{
		BlockTouch ();
	}

	/// <summary>
	/// Stops camera swiping so drags on a popup do not rotate the showcase. EnableTouch turns
	/// swiping back on.
	/// </summary>
	void BlockTouch ()
	{
		if (m_cameraScript != null) {
			m_cameraScript.StopSwipeController ();
		}
	}

	/// <summary>
	/// Fires for any successful purchase, not only this robot's. The model is removed first. During
	/// the tutorial, a purchase at checkpoint 1 advances to checkpoint 2, state 1, and the tutorial
	/// decides the next screen; otherwise this screen is popped.
	/// </summary>
	void purchaseSuccessfull (string productId, ePurchaseType purchaseType)
	{
		DestroyRobotAndParticle ();
		if (Globals.IsFTUEActive) {
			if (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1) {
				FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_2;
				FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1;
			}
		}

		if (Globals.IsFTUEActive) {
			FtueController.Instance.ProcessCheckPoint ();
		}
		else {
			m_MainMenuController.PopScreen ();
		}
	}

	/// <summary>
	/// Uses the new balance carried by the wallet event instead of rereading the wallet. ShowScreen
	/// sets the initial text from the wallet itself.
	/// </summary>
	void digiPointsChanged (int value)
	{
		if (digi_points != null) {
			digi_points.text = Globals.sym_silver_coin + Globals.silver_color + value + "[-]";
		}
	}

	void goldPointsChanged (int value)
	{
		if (gold_points != null) {
			gold_points.text = Globals.sym_gold_coin + Globals.gold_color + value + "[-]";
		}
	}

	//to get and assign all handlers;
	public void GetAllHandler ()
	{
		m_BackButton = m_Topleft.Find ("BackButton").GetComponent<UIButton> ();
		UIEventListener.Get (m_BackButton.gameObject).onClick += BackBtnPressed;

		m_StatsButton = Utility.FindTransform (m_BottomLeft, "stats_button").GetComponent<UIButton> ();
		UIEventListener.Get (m_StatsButton.gameObject).onClick += ShowStatsPanel;
		m_InfoButton = Utility.FindTransform (m_BottomLeft, "info_button").GetComponent<UIButton> ();
		UIEventListener.Get (m_InfoButton.gameObject).onClick += ShowBiographyPanel;
		m_SynergyButton = Utility.FindTransform (m_BottomLeft, "synergy_button").GetComponent<UIButton> ();
		UIEventListener.Get (m_SynergyButton.gameObject).onClick += ShowSynergyPanel;

		stats_button_sel = Utility.FindTransform (m_BottomLeft, "stats_button_sel").gameObject;
		info_button_sel = Utility.FindTransform (m_BottomLeft, "info_button_sel").gameObject;
		synergy_button_sel = Utility.FindTransform (m_BottomLeft, "synergy_button_sel").gameObject;

		digi_points = Utility.FindTransform (m_TopRight, "digi_points").GetComponent<UILabel> ();
		gold_points = Utility.FindTransform (m_TopRight, "gold_points").GetComponent<UILabel> ();

		m_StatsPanel = m_BottomLeft.Find ("BL/Stats");
		m_BiographyPanel = m_BottomLeft.Find ("BL/Biography");
		m_SynergyPanel = m_BottomLeft.Find ("BL/Synergy");
		m_cameraScript = m_showCaseCamera.GetComponent<DealerCameraController> ();

		buy_table = Utility.FindTransform (m_BottomRight, "buy_table");
		iap_buy = Utility.FindTransform (m_BottomRight, "0_iap_buy");
		digi_buy = Utility.FindTransform (m_BottomRight, "1_digi_buy");
		gold_buy = Utility.FindTransform (m_BottomRight, "2_gold_buy");
		// The click handler sits on the first child of each buy entry. OnBuyClick tells the
		// entries apart by that child's name, so the child names must contain "iap_buy",
		// "gold_buy" or "digi_buy".
		UIEventListener.Get (iap_buy.GetChild (0).gameObject).onClick += OnBuyClick;
		UIEventListener.Get (digi_buy.GetChild (0).gameObject).onClick += OnBuyClick;
		UIEventListener.Get (gold_buy.GetChild (0).gameObject).onClick += OnBuyClick;

		game_logo = Utility.FindTransform (m_Topleft, "game_logo");
		camra_btn = Utility.FindTransform (m_BottomRight, "camra_btn");
		UIEventListener.Get (camra_btn.gameObject).onClick += CameraButtonPressed;

		ScreenToggleBtn = Utility.FindTransform (m_BottomRight, "ScreenToggleBtn");
		UIEventListener.Get (ScreenToggleBtn.gameObject).onClick += ToggleScreen;

		bottomLeft_tweenPosition = Utility.FindTransform (m_BottomLeft, "BL").GetComponent<TweenPosition> ();
		bottomRight_tweenPosition = Utility.FindTransform (m_BottomRight, "BR").GetComponent<TweenPosition> ();

		m_FBLoginBtn = Utility.FindTransform (m_BottomRight, "fbloginbtn").GetComponent<UIButton> ();
		m_FaceBookButton_text = Utility.FindTransform (m_BottomRight, "fb_login_txt").GetComponent<UILabel> ();
		m_FB_Reward_text = Utility.FindTransform (m_BottomRight, "login_description").GetComponent<UILabel> ();
		// Each label gets its localization term for later language updates, and its text is filled
		// once right away.
		m_FaceBookButton_text.GetComponent<Localize> ().mTerm = "login_text";
		m_FB_Reward_text.GetComponent<Localize> ().mTerm = "fb_free_rewrd_txt";

		m_FaceBookButton_text.text = ScriptLocalization.Get ("login_text").ToUpper ();
		m_FB_Reward_text.text = ScriptLocalization.Get ("fb_free_rewrd_txt");

		dirLightTrans = m_showCaseScene.Find ("Directional light");

		// Both lookups below search for "tyrant_lock_msg" under m_Bottom separately. SetRobot
		// later shows or hides the same object.
		Utility.FindTransform (m_Bottom, "tyrant_lock_msg").GetComponent<Localize> ().mTerm = "tyrant_lock_msg";
		Utility.FindTransform (m_Bottom, "tyrant_lock_msg").GetComponent<UILabel> ().text = ScriptLocalization.Get ("tyrant_lock_msg");

		robot_name = Utility.FindTransform (m_BottomLeft, "robot_name").GetComponent<UILabel> ();
		robot_type = Utility.FindTransform (m_BottomLeft, "robot_type").GetComponent<UILabel> ();

		UIEventListener.Get (m_FBLoginBtn.gameObject).onClick += FbBtnPressed;
	}

	/// <summary>
	/// Hides the camera and Facebook buttons when publish rights are reported but the session is no
	/// longer valid. It only ever hides them; showing them again is left to the other layout code.
	/// </summary>
	void CheckFacebookPremissions ()
	{
		if (FacebookLogin.IsAutherizeForPublish && !FacebookLogin.Instance.IsSessionValid) {
			if (camra_btn != null) {
				camra_btn.gameObject.SetActive (false);
			}
			if (m_FBLoginBtn != null) {
				m_FBLoginBtn.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Only raises a flag. The capture itself starts in LateUpdate, after this frame's updates have
	/// run.
	/// </summary>
	void CameraButtonPressed (GameObject obj)
	{
		Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		isTakingSnap = true;
	}

	void MoreGameBtnPressed (GameObject obj)
	{
	}

	void FreeVideoCoinsBtnPressed (GameObject obj)
	{
	}

	void FreeCoinsBtnPressed (GameObject obj)
	{
	}

	/// <summary>
	/// The toggle button's collider is off while a half/full-screen tween is running; ToggleScreen
	/// turns it off and the finish callbacks turn it back on. Leaving during that window is refused
	/// so the tweens never finish on a popped screen. DeviceBackKeyPressed also comes through here.
	/// </summary>
	void BackBtnPressed (GameObject obj)
	{
		if (!ScreenToggleBtn.GetComponent<BoxCollider> ().enabled) {
			return;
		}
		DestroyRobotAndParticle ();
		if (Globals.IsFTUEActive) {
			FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3;
			FtueController.Instance.ProcessCheckPoint ();
		}
		else {
			m_MainMenuController.PopScreen ();
		}
	}

	/// <summary>
	/// Tears down the showcase. It removes only the first child of each anchor and drops any
	/// captured image. DestroyImmediate is used so childCount falls at once, before the following
	/// reset.
	/// </summary>
	void DestroyRobotAndParticle ()
	{
		isRobotCreated = false;
		if (m_robotPos.childCount > 0) {
			// Immediate destruction keeps a later GetChild(0) from returning the dying object.
			DestroyImmediate (m_robotPos.GetChild (0).gameObject);
		}
		if (m_VFXPos.childCount > 0) {
			DestroyImmediate (m_VFXPos.GetChild (0).gameObject);
		}
		imageBytes = null;
		// Repositions the anchors and camera for the current showPanels mode.
		ResetObjectPos ();
	}

	#region IScreen implementation

	public void InitScreen ()
	{
	}

	/// <summary>
	/// Robot data is read only on a push. Returning by a pop reuses the robot that is already
	/// built. On a push, obj must be a ShowCaseRobotStruct, or the cast throws
	/// InvalidCastException. index and subIndex are not used.
	/// </summary>
	public void ShowScreen (object obj, int index, int subIndex)
	{
		if (m_MainMenuController.ScreenAppearedThrough == ScreenAppear.THROUGH_PUSH) {
			ShowCaseRobotStruct robotData = (ShowCaseRobotStruct)obj;
			eRobotCardName robotName = robotData.robotName;
			showPanels = robotData.prevScreen != "upgrade_card_screen";
			SetRobot (robotName);
		}
		gameObject.SetActive (true);
		m_showCaseCamera.gameObject.SetActive (true);
		m_showCaseScene.gameObject.SetActive (true);
		m_BG.gameObject.SetActive (false);
		if (isRobotCreated) {
			// The camera orbits the spawn point and looks 0.9 above it, the same height as
			// cameraOrgPos.y. The four numbers are the swipe limits that ResetObjectPos and the
			// toggle callbacks later redefine.
			m_cameraScript.InitCameraController (
				Utility.FindTransform (m_showCaseScene, "Robot_Spawn"),
				Utility.FindTransform (m_showCaseScene, "Robot_Spawn").position + Vector3.up * 0.9f,
				-1.5f, -1f, 1.5f, 2.5f
			);

            robot_name.text = ScriptLocalization.Get (m_RobotName + "_name").ToUpper ();
			robot_type.text = ScriptLocalization.Get (GameProgressionController.Instance.GetRobotCardBasicInfo (m_RobotName).cardType + "_card");
			// The name and type labels are hidden only for the tyrant robot while the player owns
			// zero tyrant cards. Every other robot, or an owned tyrant, shows them.
			robot_name.gameObject.SetActive (!(m_RobotName == eRobotCardName.tyrant && !(PlayerGameData.Instance.GetRobotCardQuantity (eRobotCardName.tyrant) > 0)));
			robot_type.gameObject.SetActive (!(m_RobotName == eRobotCardName.tyrant && !(PlayerGameData.Instance.GetRobotCardQuantity (eRobotCardName.tyrant) > 0)));
			if (showPanels) {
				SetShowsceenData ();

				CreateStatsPanel ();
				CreateBiographyPanel ();
				CreateSynergyPanel ();
				// Stats is always the tab selected on entry. obj is not used by the handler, so
				// null is accepted.
				ShowStatsPanel (null);
				digi_points.gameObject.SetActive (true);
				gold_points.gameObject.SetActive (true);
				camra_btn.gameObject.SetActive (false);
				TogglePanels (true);
			} else {
                // Close-up mode raises the look-at point by 0.4 and moves the camera to
                // cameraNewPos. With the 0.9 from InitCameraController, the target ends 1.3 above
                // the spawn point.
                m_cameraScript.m_Vec3LookAtPos = m_cameraScript.m_Vec3LookAtPos + Vector3.up * 0.4f;
				m_showCaseCamera.localPosition = cameraNewPos;
				buy_table.gameObject.SetActive (false);
				m_FBLoginBtn.gameObject.SetActive (false);
				m_StatsPanel.gameObject.SetActive (false);
				m_BiographyPanel.gameObject.SetActive (false);
				m_SynergyPanel.gameObject.SetActive (false);
				digi_points.gameObject.SetActive (false);
				gold_points.gameObject.SetActive (false);
				camra_btn.gameObject.SetActive (false);
			}
			game_logo.gameObject.SetActive (false);

		}
		else {
			// No robot to frame, so any running VFX is frozen instead.
			PauseVFX ();
		}
		// Balances are refreshed on every show, since wallet events may have fired while the
		// screen was disabled and unsubscribed.
		digi_points.text = Globals.sym_silver_coin + Globals.silver_color + PlayerGameData.Instance.m_Wallet.DigiPoint.ToString () + "[-]";
		gold_points.text = Globals.sym_gold_coin + Globals.gold_color + PlayerGameData.Instance.m_Wallet.GoldPoint.ToString () + "[-]";
		CheckFacebookPremissions ();
	}

	/// <summary>
	/// Fills the buy table for robotShopData. An in-app item shows only the store price. Otherwise
	/// gold and digi entries each appear only for a positive price. The UITable is repositioned
	/// after children are toggled so the visible entries close up.
	/// </summary>
	private void SetShowsceenData ()
	{
		buy_table.gameObject.SetActive (true);
		if (robotShopData.m_ePurchaseType == ePurchaseType.INAPP) {
			gold_buy.gameObject.SetActive (false);
			digi_buy.gameObject.SetActive (false);
			iap_buy.gameObject.SetActive (true);
			// The store price string is looked up by product ID in ShopData's in-app list.
			Utility.FindTransform (iap_buy, "iap_value").GetComponent<UILabel> ().text = ShopData.Instance.m_InappProductList [robotShopData.m_ProductID];
			if (robotShopData.m_bIsOnDiscount) {
				Utility.FindTransform (iap_buy, "iap_offer_batch").gameObject.SetActive (true);
				Utility.FindTransform (iap_buy, "iap_offer_text").GetComponent<UILabel> ().text = robotShopData.m_strDiscountText + "%\nOFF";
			} else {
				Utility.FindTransform (iap_buy, "iap_offer_batch").gameObject.SetActive (false);
			}

			buy_table.GetComponent<UITable> ().repositionNow = true;
		} else {
			iap_buy.gameObject.SetActive (false);
			if ((int)robotShopData.m_PriceInCoins > 0) {
				gold_buy.gameObject.SetActive (true);
				if (robotShopData.m_bIsOnDiscount) {
					// The gold discount is parsed from its display text, so that text must be a
					// plain integer after trimming, or Convert.ToInt32 throws. Example: price 999
					// with text "20" gives 999 * 80 / 100 = 799 after integer division.
					int discount_value = System.Convert.ToInt32 (robotShopData.m_strDiscountText.Trim ());
					Utility.FindTransform (gold_buy, "gold_offer_batch").gameObject.SetActive (true);
					Utility.FindTransform (gold_buy, "gold_point_value").GetComponent<UILabel> ().text = Globals.sym_gold_coin + Globals.gold_color + ((int)robotShopData.m_PriceInCoins * (100 - discount_value) / 100) + "[-]";
					Utility.FindTransform (gold_buy, "gold_offer_text").GetComponent<UILabel> ().text = robotShopData.m_strDiscountText + "%\nOFF";
				} else {
					Utility.FindTransform (gold_buy, "gold_point_value").GetComponent<UILabel> ().text = Globals.sym_gold_coin + Globals.gold_color + robotShopData.m_PriceInCoins + "[-]";
					Utility.FindTransform (gold_buy, "gold_offer_batch").gameObject.SetActive (false);
				}
			} else {
				gold_buy.gameObject.SetActive (false);
			}
			if ((int)robotShopData.m_PriceInGrindCoins > 0) {
				digi_buy.gameObject.SetActive (true);
				// Digi uses a numeric discount field instead of parsing text. Example: price 500
				// with discount 10 gives 500 * 90 / 100 = 450.
				if ((int)robotShopData.m_DiscountInGrindCoins > 0) {
					Utility.FindTransform (digi_buy, "digi_offer_batch").gameObject.SetActive (true);
					Utility.FindTransform (digi_buy, "digi_point_value").GetComponent<UILabel> ().text = Globals.sym_silver_coin + Globals.silver_color + ((int)robotShopData.m_PriceInGrindCoins * (100 - (int)robotShopData.m_DiscountInGrindCoins) / 100) + "[-]";
					Utility.FindTransform (digi_buy, "digi_offer_text").GetComponent<UILabel> ().text = robotShopData.m_DiscountInGrindCoins + "%\nOFF";
				} else {
					Utility.FindTransform (digi_buy, "digi_point_value").GetComponent<UILabel> ().text = Globals.sym_silver_coin + Globals.silver_color + robotShopData.m_PriceInGrindCoins + "[-]";
					Utility.FindTransform (digi_buy, "digi_offer_batch").gameObject.SetActive (false);
				}
			} else {
				digi_buy.gameObject.SetActive (false);
			}

			// During the tutorial the digi option is hidden even when it has a price, leaving only
			// gold.
			if (Globals.IsFTUEActive) {
				digi_buy.gameObject.SetActive (false);
			}

			buy_table.GetComponent<UITable> ().repositionNow = true;
		}
	}

	/// <summary>
	/// The base column is fixed at level 1 and the "normal" rank. The max column comes from
	/// GetMaxAPS power and armor, floored to whole numbers, with the robot's MaxLevel and the
	/// "elite5" rank.
	/// </summary>
	private void CreateStatsPanel ()
	{
		//showcase_stats_panel

		StructRobotBasicInfo robotBasicInfo = GameProgressionController.Instance.GetRobotCardBasicInfo (m_RobotName);
		Utility.FindTransform (m_StatsPanel, "damage_base_value").GetComponent<UILabel> ().text = Globals.sym_damage + Globals.damage_color + Math.Floor (robotBasicInfo.damage).ToString () + "[-]";
		Utility.FindTransform (m_StatsPanel, "health_base_value").GetComponent<UILabel> ().text = Globals.sym_helth + Globals.health_color + Math.Floor (robotBasicInfo.health).ToString () + "[-]";
		Utility.FindTransform (m_StatsPanel, "level_base_value").GetComponent<UILabel> ().text = "1";
		Utility.FindTransform (m_StatsPanel, "rank_base_value").GetComponent<UILabel> ().text = ScriptLocalization.Get ("normal_text");
		Utility.FindTransform (m_StatsPanel, "damage_max_value").GetComponent<UILabel> ().text = Globals.sym_damage + Globals.damage_color + Math.Floor (robotBasicInfo.GetMaxAPS ().Power).ToString () + "[-]";
		Utility.FindTransform (m_StatsPanel, "health_max_value").GetComponent<UILabel> ().text = Globals.sym_helth + Globals.health_color + Math.Floor (robotBasicInfo.GetMaxAPS ().Armor).ToString () + "[-]";
		Utility.FindTransform (m_StatsPanel, "level_max_value").GetComponent<UILabel> ().text = robotBasicInfo.MaxLevel.ToString ();
		Utility.FindTransform (m_StatsPanel, "rank_max_value").GetComponent<UILabel> ().text = ScriptLocalization.Get ("elite5_text");
		Utility.FindTransform (m_StatsPanel, "stats_text").GetComponent<UILabel> ().text = ScriptLocalization.Get (robotBasicInfo.robotName + "_ability_text"); 

		// Scroll views are reset so new text starts at the top rather than where the last robot
		// left it.
		Utility.FindTransform (m_StatsPanel, "stats_area").GetComponent<UIScrollView> ().ResetPosition ();
	}

	private void CreateBiographyPanel ()
	{
		//showcase_biograhy_panel
		Utility.FindTransform (m_BiographyPanel, "biograhy_text").GetComponent<UILabel> ().text = ScriptLocalization.Get (m_RobotName + "_biograhy_text");
		Utility.FindTransform (m_BiographyPanel, "biograhy_area").GetComponent<UIScrollView> ().ResetPosition ();
	}

	/// <summary>
	/// Rebuilds one synergy card per matching team skill that has info and a robot list. Skills
	/// missing either are skipped.
	/// </summary>
	private void CreateSynergyPanel ()
	{
		//showcase_synergy_panel
		Transform grid_obj = Utility.FindTransform (m_SynergyPanel, "synergy_grid");
		// The loop ends only because NGUITools.Destroy detaches each child at once, which lowers
		// childCount.
		while (grid_obj.transform.childCount > 0)
			NGUITools.Destroy (grid_obj.transform.GetChild (0).gameObject);

		List<ePassiveSkills> skillList = PassiveSkills.Instance.GetMatchingTeamSkills (m_RobotName);
		if (skillList != null && skillList.Count > 0) {

			foreach (ePassiveSkills skill in skillList) {
				SkillInfo skillInfo = PassiveSkills.Instance.GetSkillInfo (skill);
				if (skillInfo != null) {
					if (skillInfo.robotList != null) {
						GameObject synergy_card = (GameObject)Instantiate (AssetBundles.LoadResource ("Prefabs/showcase_synergy_card", typeof(GameObject)));
						synergy_card.transform.parent = grid_obj;
						synergy_card.transform.localPosition = Vector3.zero;
						synergy_card.transform.localScale = Vector3.one;
						synergy_card.transform.rotation = Quaternion.identity;

						// The "0_" prefix is added to the instance name.
						synergy_card.name = "0_" + synergy_card.name;

						// Each card has three robot slots. Example: a skill with two robots fills
						// slots 0 and 1, and robot_2 is hidden. Robots beyond the third are not
						// shown.
						for (int i = 0; i < 3; i++) {
							if (i < skillInfo.robotList.Count) {
								eRobotCardName robotName = skillInfo.robotList [i];
								StructRobotBasicInfo robotBasicInfo = GameProgressionController.Instance.GetRobotCardBasicInfo (skillInfo.robotList [i]);
								Utility.FindTransform (synergy_card.transform, "robot_" + i).GetComponent<UISprite> ().spriteName = skillInfo.robotList [i].ToString ();
								Utility.FindTransform (synergy_card.transform, "robot_frame_" + i).GetComponent<UISprite> ().spriteName = robotBasicInfo.cardType.ToString ();
								Utility.FindTransform (synergy_card.transform, "robot_name_" + i).GetComponent<UILabel> ().text = ScriptLocalization.Get (robotBasicInfo.robotName + "_name").ToUpper ();
							} else {
								Utility.FindTransform (synergy_card.transform, "robot_" + i).gameObject.SetActive (false);
							}
						}

						Utility.FindTransform (synergy_card.transform, "synergy_heading").GetComponent<UILabel> ().text = ScriptLocalization.Get (skillInfo.skill + "_text");
						Utility.FindTransform (synergy_card.transform, "synergy_text").GetComponent<UILabel> ().text = ScriptLocalization.Get (skillInfo.skill + "_disc_text");
					}
				}
			}
			// The no-synergy message depends only on the list being non-empty, even if every skill
			// in it was skipped above.
			Utility.FindTransform (m_SynergyPanel, "no_synergy_msg").gameObject.SetActive (false);
		} else {
			Utility.FindTransform (m_SynergyPanel, "no_synergy_msg").gameObject.SetActive (true);
			Utility.FindTransform (m_SynergyPanel, "no_synergy_msg").GetComponent<UILabel> ().text = ScriptLocalization.Get ("showcase_no_synergy_msg");
		}
		Utility.FindTransform (m_SynergyPanel, "synergy_scroll_view").GetComponent<UIScrollView> ().ResetPosition ();
		grid_obj.GetComponent<UIGrid> ().repositionNow = true;
	}

	/// <summary>
	/// Reverses ShowScreen's visibility: the showcase camera and scene go off and the background
	/// comes back. The robot model is left under its anchor.
	/// </summary>
	public void HideScreen ()
	{
		ResetScreen ();
		gameObject.SetActive (false);
		m_showCaseCamera.gameObject.SetActive (false);
		m_showCaseScene.gameObject.SetActive (false);
		m_BG.gameObject.SetActive (true);
		isRobotCreated = false;
	}

	public void UpdateScreen ()
	{
	}

	public void ShowPanel (string strPanelName)
	{
	}

	public void HidePanel ()
	{
	}

	public string GetBackScreenName ()
	{
		return string.Empty;
	}

	public int GetIndex ()
	{
		return 0;
	}

	public int GetSubIndex ()
	{
		return 0;
	}

	void ResetScreen ()
	{
	}

	#endregion

	/// set robot anim (attack and idle) and show showcase screen
	void SetRobot (eRobotCardName robotName)
	{
		m_RobotName = robotName;
		RobotCardInfo card = new RobotCardInfo (robotName.ToString (), true);
		// The card is built with the garage arena and the DEALER animation category.
		m_normalRobotConfig = new NormalRobotConfig (card, eArena.garage_arena.ToString (), eGameAnimationCategoryMode.DEALER, ePlayerType.USER_ROBOT);
		robotShopData = ShopData.Instance.GetItemDataFromItemName (robotName.ToString ());
		if (m_robotPos.childCount > 0) {
			// Immediate destruction matters here: GetMaterialPointersForArmorMode later takes
			// GetChild(0), which must be the new torso and not the old one.
			DestroyImmediate (m_robotPos.GetChild (0).gameObject);
		}
		m_normalRobotConfig.Torso.parent = m_robotPos;
		m_normalRobotConfig.Torso.localPosition = new Vector3 (0, 0, 0);
		ShowRobotWeapon ();

		if (showPanels) {
			Utility.FindTransform (m_showCaseScene, "spcam").GetComponent<ShowcaseSpecialCamera> ().MakeCameraActive (robotName);
			Utility.FindTransform (m_showCaseScene, "spcam").GetComponent<ShowcaseSpecialCamera> ().delegateShowcaseAnimationOver = ShowcaseAnimationOver;
		} else {
		}

		// manual obj pos update done due showcase spcial camera
		ResetObjectPos ();

		// Loads the VFX after ResetObjectPos, so the prefab is placed at the reset anchor
		// position.
		LoadVFX ();

		// An unowned tyrant gets a darkened model, the lock message and no directional light. The
		// material swap is deferred through Invoke, so it runs on a later tick rather than inside
		// this call.
		if (PlayerGameData.Instance.GetRobotCardQuantity (eRobotCardName.tyrant) <= 0 && robotName == eRobotCardName.tyrant) {
			Invoke ("GetMaterialPointersForArmorMode", 0.0f);
			Utility.FindTransform (m_Bottom, "tyrant_lock_msg").gameObject.SetActive (true);
			dirLightTrans.gameObject.SetActive (false);
		} else {
			Utility.FindTransform (m_Bottom, "tyrant_lock_msg").gameObject.SetActive (false);
			dirLightTrans.gameObject.SetActive (true);
		}

		isRobotCreated = true;
	}

	/// <summary>
	/// Only the robots listed below get weapons shown, each on a fixed body part; khan gets both
	/// hands. oyabun and any robot not listed show no weapon.
	/// </summary>
	public void ShowRobotWeapon ()
	{
		switch (m_RobotName) {
		case eRobotCardName.ronin:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.R_Hand);
			break;

		case eRobotCardName.hanzo:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.R_Hand);
			break;

		case eRobotCardName.stronghold:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.R_Hand);
			break;

		case eRobotCardName.thraex:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.L_Forearm);
			break;

		case eRobotCardName.khan:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.L_Hand);
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.R_Hand);
			break;

		case eRobotCardName.oyabun:
			break;

		case eRobotCardName.dreadbot:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.R_Hand);
			break;

		case eRobotCardName.secutor:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.L_Forearm);
			break;

		case eRobotCardName.myrmillo:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.L_Forearm);
			break;

		case eRobotCardName.siegelord:
			m_normalRobotConfig.ShowWeapons (eWeaponBodyPart.R_Hand);
			break;
		}
	}

	/// <summary>
	/// Replaces the first VFX child with the prefab named after the robot. If that asset does not
	/// load, a shared common prefab is used. ShowVFX is scheduled through Invoke instead of being
	/// called directly.
	/// </summary>
	public void LoadVFX ()
	{
		if (m_VFXPos.childCount > 0) {
			DestroyImmediate (m_VFXPos.GetChild (0).gameObject);
		}
		GameObject VFX_Prefab = (GameObject)AssetBundles.LoadResource ("robots/animation/showcase/VFX/" + m_RobotName.ToString () + "_showcase", null);
		if (VFX_Prefab != null) {
			m_VfxPtr = Instantiate (VFX_Prefab, m_VFXPos.position, Quaternion.identity);
		} else {
			m_VfxPtr = (GameObject)Instantiate (AssetBundles.LoadResource ("robots/animation/showcase/VFX/common_showcase", null), m_VFXPos.position, Quaternion.identity);
		}
		m_VfxPtr.transform.parent = m_VFXPos;
		Invoke ("ShowVFX", 0.0f);
	}

	void ShowVFX ()
	{
		// Clearing first keeps systems from an earlier robot out of the list.
		m_VfxPartical.Clear ();
		ParticleSystem[] vfx = m_VfxPtr.GetComponentsInChildren<ParticleSystem> ();
		if (vfx != null) {
			for (int i = 0; i < vfx.Length; i++) {
				m_VfxPartical.Add (vfx [i]);
			}
		}

		for (int i = 0; i < m_VfxPartical.Count; i++) {
			m_VfxPartical [i].Play ();
		}

		// The particles play for 0.23 seconds and are then paused, so the effect holds as a still
		// image.
		Invoke ("PauseVFX", 0.23f);
	}

	void PauseVFX ()
	{
		for (int i = 0; i < m_VfxPartical.Count; i++) {
			m_VfxPartical [i].Pause ();
		}
	}

	void ShowcaseAnimationOver ()
	{
	}

	/// <summary>
	/// In panel mode this shows or hides the stats, balances, back button and buy area together.
	/// The shown code calls it only with true, from ShowScreen. The Facebook check runs last so it
	/// can hide buttons this method just showed.
	/// </summary>
	void TogglePanels (bool val)
	{
		if (showPanels) {
			m_StatsPanel.gameObject.SetActive (val);
			digi_points.gameObject.SetActive (val);
			gold_points.gameObject.SetActive (val);
			m_BackButton.gameObject.SetActive (val);

			// The robot "duhh" is offered through Facebook login instead of the buy table until
			// that login has been done once. fbLoginWithReAuth then grants the card.
			if (m_RobotName == eRobotCardName.duhh && !(PlayerGameData.Instance.m_SettingData.DoneFB_Login)) {
					buy_table.gameObject.SetActive (false);
					m_FBLoginBtn.gameObject.SetActive (val);
			} else {
				buy_table.gameObject.SetActive (val);
				m_FBLoginBtn.gameObject.SetActive (false);
			}

			// An unowned tyrant hides stats and buying regardless of the branch above.
			if ((PlayerGameData.Instance.GetRobotCardQuantity (eRobotCardName.tyrant) <= 0) && m_RobotName == eRobotCardName.tyrant) {
				m_StatsPanel.gameObject.SetActive (false);
				buy_table.gameObject.SetActive (false);
			}
		}

		if (Globals.IsFTUEActive) {
			if (val) {
				FtueController.Instance.ProcessCheckPoint ();
			} else {
				FtueController.Instance.m_FtueMenu.HideMenuFtue ();
			}
		}

		CheckFacebookPremissions ();
	}

	/// <summary>
	/// The three tab handlers keep exactly one panel and one selection highlight active. Each also
	/// forces the back button on.
	/// </summary>
	void ShowStatsPanel (GameObject obj)
	{
		Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);

		stats_button_sel.SetActive (true);
		info_button_sel.SetActive (false);
		synergy_button_sel.SetActive (false);
		m_StatsPanel.gameObject.SetActive (true);
		m_BiographyPanel.gameObject.SetActive (false);
		m_SynergyPanel.gameObject.SetActive (false);
		m_BackButton.gameObject.SetActive (true);
		Utility.FindTransform (m_StatsPanel, "stats_area").GetComponent<UIScrollView> ().ResetPosition ();
	}

	void ShowBiographyPanel (GameObject obj)
	{
		Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
	
		stats_button_sel.SetActive (false);
		info_button_sel.SetActive (true);
		synergy_button_sel.SetActive (false);
		m_StatsPanel.gameObject.SetActive (false);
		m_BiographyPanel.gameObject.SetActive (true);
		m_SynergyPanel.gameObject.SetActive (false);
		m_BackButton.gameObject.SetActive (true);
		Utility.FindTransform (m_BiographyPanel, "biograhy_area").GetComponent<UIScrollView> ().ResetPosition ();
	}

	void ShowSynergyPanel (GameObject obj)
	{
		Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_synergy_active);
	
		stats_button_sel.SetActive (false);
		info_button_sel.SetActive (false);
		synergy_button_sel.SetActive (true);
		m_StatsPanel.gameObject.SetActive (false);
		m_BiographyPanel.gameObject.SetActive (false);
		m_SynergyPanel.gameObject.SetActive (true);
		m_BackButton.gameObject.SetActive (true);
		Utility.FindTransform (m_SynergyPanel, "synergy_grid").GetComponent<UIGrid> ().repositionNow = true;
		Utility.FindTransform (m_SynergyPanel, "synergy_scroll_view").GetComponent<UIScrollView> ().ResetPosition ();
	}

	/// <summary>
	/// During tutorial state 4, opening a purchase popup moves to state 4A; EnableTouch undoes this
	/// on dismiss. The purchase type comes from the clicked object's name. Swiping stops while the
	/// popup is open.
	/// </summary>
	public void OnBuyClick (GameObject obj)
	{
		if (Globals.IsFTUEActive && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4) {
			FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4A;
			FtueController.Instance.ProcessCheckPoint ();
		}

		Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		
		if (obj.name.Contains ("iap_buy")) {
			InAppPurchase.Instance.ShowProductPurchasePopup (robotShopData.m_ProductID, ePurchaseType.INAPP);
			BlockTouch ();
		} else if (obj.name.Contains ("gold_buy")) {
			InAppPurchase.Instance.ShowProductPurchasePopup (robotShopData.m_ProductID, ePurchaseType.GOLD_POINTS);
			BlockTouch ();
		} else if (obj.name.Contains ("digi_buy")) {
			InAppPurchase.Instance.ShowProductPurchasePopup (robotShopData.m_ProductID, ePurchaseType.DIGI_POINTS);
			BlockTouch ();
		}
	}

	public void BackButtonPressed ()
	{
	}

	/// <summary>
	/// A running special-camera animation is stopped before leaving, and then the normal back path
	/// is used, so the toggle-tween guard still applies.
	/// </summary>
	public void DeviceBackKeyPressed ()
	{
		if (showPanels && Utility.FindTransform (m_showCaseScene, "spcam").GetComponent<ShowcaseSpecialCamera> ().IsAnimationPlaying ()) {
			Utility.FindTransform (m_showCaseScene, "spcam").GetComponent<ShowcaseSpecialCamera> ().StopAnimation ();
		}
		BackBtnPressed (m_BackButton.gameObject);
	}

	/// <summary>
	/// Darkens the robot's own materials, the ones whose name contains "&lt;robot&gt;_mat". It sets
	/// their main texture to the loaded "Atlases/dummy" texture and their reflection multiplier to
	/// zero. Skinned and plain mesh renderers are handled the same way. Reading Renderer.materials
	/// gives per-renderer material instances, so only this model changes. It assumes the model is
	/// child 0 of m_robotPos.
	/// </summary>
	public void GetMaterialPointersForArmorMode ()
	{
		Transform robotHolder = m_robotPos.GetChild (0);
		Texture black = (Texture)AssetBundles.LoadResource ("Atlases/dummy", null, typeof(Texture));
		string imperial_mat_name = m_RobotName.ToString () + "_mat";

		SkinnedMeshRenderer[] sKinnedMeshRenderer = robotHolder.GetComponentsInChildren<SkinnedMeshRenderer> ();
		if (sKinnedMeshRenderer != null) {
			for (int i = 0; i < sKinnedMeshRenderer.Length; i++) {
				for (int j = 0; j < sKinnedMeshRenderer [i].materials.Length; j++) {
					if (sKinnedMeshRenderer [i].materials [j].name.Contains (imperial_mat_name)) {
						sKinnedMeshRenderer [i].materials [j].SetTexture ("_MainTex", black);
						sKinnedMeshRenderer [i].materials [j].SetFloat ("_ReflectionMultiplier", 0.0f);
					}
				}
			}	
		}

		MeshRenderer[] _meshRenderer = robotHolder.GetComponentsInChildren<MeshRenderer> ();
		if (_meshRenderer != null) {
			for (int i = 0; i < _meshRenderer.Length; i++) {
				for (int j = 0; j < _meshRenderer [i].materials.Length; j++) {
					if (_meshRenderer [i].materials [j].name.Contains (imperial_mat_name)) {
						_meshRenderer [i].materials [j].SetTexture ("_MainTex", black);
						_meshRenderer [i].materials [j].SetFloat ("_ReflectionMultiplier", 0.0f);
					}
				}
			}
		}
	}

	/// <summary>
	/// The capture starts in LateUpdate after the flag is set. The coroutine clears the flag on its
	/// first step, so it is not started again.
	/// </summary>
	void LateUpdate ()
	{
		if (isTakingSnap) {
			StartCoroutine (TakeScreenShot ());
		}
	}

	/// <summary>
	/// Hides the back and camera buttons and shows the logo, then waits for the end of the frame so
	/// the UI shows those changes. It renders the active 3D camera and then the GUI camera into one
	/// render texture and reads it into a PNG. If neither the showcase camera nor the special
	/// animation camera is enabled, no image is taken.
	/// </summary>
	private IEnumerator TakeScreenShot ()
	{
		isTakingSnap = false;
		m_BackButton.gameObject.SetActive (false);
		camra_btn.gameObject.SetActive (false);
		game_logo.gameObject.SetActive (true);
		yield return new WaitForEndOfFrame ();

		Camera m_camGarage = m_showCaseCamera.GetComponent<Camera> ();
		Camera m_camGarageSpecial = m_showCaseAnimCamera.GetComponent<Camera> ();

		if (m_camGarage.enabled) {
			Texture2D screenShot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			RenderTexture rt = new RenderTexture (Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);

			// ReadPixels copies from the active render texture. This texture must stay active
			// until that read is done, and is released only afterward.
			RenderTexture.active = rt;
			m_camGarage.targetTexture = rt;
			m_camGarage.allowHDR = true;
			m_camGarage.Render ();
			m_camGarage.allowHDR = false;
			m_camGarage.targetTexture = null;


			// The GUI camera draws over the same texture after the scene, so the logo appears in
			// the image.
			m_GUICamera.targetTexture = rt;
			m_GUICamera.allowHDR = true;
			m_GUICamera.Render ();
			m_GUICamera.allowHDR = false;
			m_GUICamera.targetTexture = null;

			screenShot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			RenderTexture.active = null;
			Destroy (rt);
			// Encode texture into PNG
			imageBytes = screenShot.EncodeToPNG ();

			// Waiting one more frame before restoring the buttons keeps them hidden for the whole
			// capture frame.
			yield return new WaitForEndOfFrame ();
			m_BackButton.gameObject.SetActive (true);
			camra_btn.gameObject.SetActive (false);
			game_logo.gameObject.SetActive (false);
			ShareSnapShotOnFB ();
		} else if (m_camGarageSpecial.enabled) {
			Texture2D screenShot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			RenderTexture rt = new RenderTexture (Screen.width, Screen.height, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);

			RenderTexture.active = rt;
			m_camGarageSpecial.targetTexture = rt;
			m_camGarageSpecial.allowHDR = true;
			m_camGarageSpecial.Render ();
			m_camGarageSpecial.allowHDR = false;
			m_camGarageSpecial.targetTexture = null;


			m_GUICamera.targetTexture = rt;
			m_GUICamera.allowHDR = true;
			m_GUICamera.Render ();
			m_GUICamera.allowHDR = false;
			m_GUICamera.targetTexture = null;

			screenShot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			RenderTexture.active = null;
			Destroy (rt);
			// Encode texture into PNG
			imageBytes = screenShot.EncodeToPNG ();

			yield return new WaitForEndOfFrame ();
			m_BackButton.gameObject.SetActive (true);
			camra_btn.gameObject.SetActive (false);
			game_logo.gameObject.SetActive (false);
			ShareSnapShotOnFB ();
		}
	}

	/// <summary>
	/// With no network, an error popup is shown and the image stays in imageBytes. If publish
	/// rights exist, the image is posted at once. Otherwise a login is started if Facebook is
	/// ready; after the login, the fbLoginWithReAuth event posts the stored bytes. If Facebook is
	/// not yet initialised, nothing happens.
	/// </summary>
	private void ShareSnapShotOnFB ()
	{
		if (!Utility.CheckInternetConnection ()) {
			PopUpController.Instance.ShowMsgPopUp (PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get ("error_text").ToUpper (), ScriptLocalization.Get ("no_network_msg"));
			return;
		}
		Debug.Log ("FB ShareSnapShotOnFB() : FacebookLogin.IsAutherizeForPublish : " + FacebookLogin.IsAutherizeForPublish);
		if (FacebookLogin.IsAutherizeForPublish) {
			fbPostImage ();
		} else {
			Debug.Log ("FB panelcontroller IsFacebookInitialised ==> " + FacebookLogin.Instance.IsFacebookInitialised);
			if (FacebookLogin.Instance.IsFacebookInitialised) {
				Debug.Log ("FB panelcontroller IsSessionValid ==> " + FacebookLogin.Instance.IsSessionValid);
				FacebookLogin.Instance.Login ((bool status) => {
					if (status) {
						Debug.Log ("FB Login Status : " + status);
					} else {
						Debug.Log ("FB Login Status : " + status);
					}
				});
			}
		}
	}

	/// <summary>
	/// Writes imageBytes as a PNG into a DCIM/Camera folder reached by climbing four levels above
	/// persistentDataPath. The filename is the uppercased package display name plus a timestamp.
	/// Any exception from the write is caught and ignored, so a failure produces no message.
	/// </summary>
	private IEnumerator SaveSnapShotToGallery ()
	{
		string dirName = Application.persistentDataPath + "/../../../../DCIM/Camera/";
		// This cuts off the trailing slash so Directory.Exists and Path.Combine get a plain folder
		// path.
		dirName = dirName.Substring (0, dirName.LastIndexOf ("/"));
		if (!Directory.Exists (dirName)) {
			Directory.CreateDirectory (dirName);
		}
		if (Debug.isDebugBuild) {
			Debug.Log (dirName);
		}

		string filename = string.Format (robotShopData.m_PackageDisplayName.ToUpper () + "_{0}.png", System.DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss"));
		string filepathName = Path.Combine (dirName, filename);
		yield return new WaitForEndOfFrame ();

		bool refreshCamera = false;
		try {
			var file = new FileStream (filepathName, FileMode.OpenOrCreate, FileAccess.Write);
			file.Write (imageBytes, 0, imageBytes.Length);
			if (Debug.isDebugBuild) {
				Debug.Log (string.Format ("Took screenshot to: {0}", filename));
			}
			file.Close ();
			refreshCamera = true;
		} catch (Exception) {
		}
	}

	#region Resetting Objects

	/// <summary>
	/// Returns the anchors and camera to their start, and sets the camera's final world yaw to
	/// 180°. In panel mode it also rewinds both panel tweens and the camera tween to the
	/// half-screen layout and redefines the swipe limits with -1. Otherwise it places the panels at
	/// their tweens' end (full-screen) positions, uses the -2 limits and turns off the special
	/// animation camera.
	/// </summary>
	public void ResetObjectPos ()
	{
		if (showPanels) {
			isInFullSceen = false;
			m_robotPos.localPosition = robotSpawnPos;
			m_VFXPos.localPosition = robotSpawnPos;
			m_basePos.localPosition = new Vector3 (robotSpawnPos.x, robotSpawnPos.y - 0.02f, robotSpawnPos.z);
			m_showCaseCamera.localPosition = cameraOrgPos;
			m_showCaseCamera.rotation = Quaternion.identity;
			m_showCaseCamera.localEulerAngles = Vector3.zero;
			m_showCaseCamera.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
			Utility.FindTransform (m_showCaseScene, "specialcamera").localPosition = cameraOrgPos;
			ScreenToggleBtn.GetChild (0).GetComponent<UISprite> ().spriteName = "full_screen_icon";
			m_cameraScript.ReDefineSwipeController (-1.5f, -1f, 1.5f, 2.5f);
			bottomLeft_tweenPosition.PlayForward ();
			bottomRight_tweenPosition.PlayForward ();
			bottomLeft_tweenPosition.enabled = false;
			bottomRight_tweenPosition.enabled = false;
			bottomLeft_tweenPosition.ResetToBeginning ();
			bottomRight_tweenPosition.ResetToBeginning ();
			// The camera tween is re-based on the reset position, so a later tween starts from
			// here.
			TweenPosition _tweenPosition = m_showCaseCamera.gameObject.GetComponent<TweenPosition> ();
			_tweenPosition.from = m_showCaseCamera.transform.localPosition;
			_tweenPosition.to = m_showCaseCamera.transform.localPosition + m_showCaseCamera.transform.forward * 1f;
			_tweenPosition.ResetToBeginning ();
		} else {
			bottomLeft_tweenPosition.transform.localPosition = bottomLeft_tweenPosition.to;
			bottomRight_tweenPosition.transform.localPosition = bottomRight_tweenPosition.to;
			m_robotPos.localPosition = robotSpawnPos;
			m_VFXPos.localPosition = robotSpawnPos;
			m_basePos.localPosition = new Vector3 (robotSpawnPos.x, robotSpawnPos.y - 0.02f, robotSpawnPos.z);
			m_showCaseCamera.localPosition = cameraOrgPos;
			m_showCaseCamera.rotation = Quaternion.identity;
			m_showCaseCamera.localEulerAngles = Vector3.zero;
			m_showCaseCamera.eulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
			m_cameraScript.ReDefineSwipeController (-1.5f, -2f, 1.5f, 2.5f);
			m_showCaseAnimCamera.GetComponent<Camera> ().enabled = false;
		}	

		// The toggle button exists only in panel mode. Orbiting is re-enabled in both modes.
		ScreenToggleBtn.gameObject.SetActive (showPanels);
		m_cameraScript.rotateCamera = true;
	}

	/// <summary>
	/// Turns off the toggle button's collider and camera rotation until the panel tween finishes.
	/// The matching callback then restores them. Full screen moves the camera 1 forward and 0.4 up
	/// along its own axes; going back subtracts the same amounts, so one round trip returns to the
	/// start. Only the bottom-left tween carries the finish callback.
	/// </summary>
	public void ToggleScreen (GameObject obj)
	{
		ScreenToggleBtn.GetComponent<BoxCollider> ().enabled = false;
		m_cameraScript.rotateCamera = false;
		if (isInFullSceen) {
			bottomLeft_tweenPosition.AddOnFinished (HalfScreenReached);
			bottomLeft_tweenPosition.PlayReverse ();
			bottomRight_tweenPosition.PlayReverse ();

			TweenPosition _tweenPosition = m_showCaseCamera.gameObject.GetComponent<TweenPosition> ();
			_tweenPosition.from = m_showCaseCamera.transform.localPosition;
			_tweenPosition.to = m_showCaseCamera.transform.localPosition - m_showCaseCamera.transform.forward * 1f - m_showCaseCamera.transform.up * 0.4f;
			_tweenPosition.ResetToBeginning ();
			_tweenPosition.PlayForward ();
		} else {
			bottomLeft_tweenPosition.AddOnFinished (FullScreenReached);
			bottomLeft_tweenPosition.PlayForward ();
			bottomRight_tweenPosition.PlayForward ();
			if (Globals.IsFTUEActive) {
				FtueController.Instance.m_FtueMenu.HideRobotBuyButtonAnim ();
			}
			TweenPosition _tweenPosition = m_showCaseCamera.gameObject.GetComponent<TweenPosition> ();
			_tweenPosition.from = m_showCaseCamera.transform.localPosition;
			_tweenPosition.to = m_showCaseCamera.transform.localPosition + m_showCaseCamera.transform.forward * 1f + m_showCaseCamera.transform.up * 0.4f;
			_tweenPosition.ResetToBeginning ();
			_tweenPosition.PlayForward ();
		}
	}

	public void setOwnRobotShowCase ()
	{
	}

	/// <summary>
	/// Marks full screen and raises the look-at point by 0.4 to match the camera's rise. The swipe
	/// limits change to the -2 set. Then the collider and rotation turned off by ToggleScreen are
	/// re-enabled.
	/// </summary>
	public void FullScreenReached ()
	{
		isInFullSceen = true;
		bottomLeft_tweenPosition.RemoveOnFinished (new EventDelegate (FullScreenReached));
		ScreenToggleBtn.GetComponent<BoxCollider> ().enabled = true;
		ScreenToggleBtn.GetChild (0).GetComponent<UISprite> ().spriteName = "normal_screen_icon";
		m_cameraScript.m_Vec3LookAtPos = m_cameraScript.m_Vec3LookAtPos + Vector3.up * 0.4f;
		m_cameraScript.ReDefineSwipeController (-1.5f, -2f, 1.5f, 2.5f);
		m_cameraScript.rotateCamera = true;
	}

	/// <summary>
	/// The mirror of FullScreenReached: it lowers the look-at point by 0.4 and restores the -1
	/// limits. During the tutorial it brings back the buy-button animation that ToggleScreen hid.
	/// </summary>
	public void HalfScreenReached ()
	{
		isInFullSceen = false;
		bottomLeft_tweenPosition.RemoveOnFinished (new EventDelegate (HalfScreenReached));
		ScreenToggleBtn.GetComponent<BoxCollider> ().enabled = true;
		ScreenToggleBtn.GetChild (0).GetComponent<UISprite> ().spriteName = "full_screen_icon";
		m_cameraScript.m_Vec3LookAtPos = m_cameraScript.m_Vec3LookAtPos - Vector3.up * 0.4f;
		m_cameraScript.ReDefineSwipeController (-1.5f, -1f, 1.5f, 2.5f);
		m_cameraScript.rotateCamera = true;
		if (Globals.IsFTUEActive) {
			FtueController.Instance.m_FtueMenu.ShowRobotBuyButtonAnim ();
		}
	}

	#endregion

	#region fb 

	/// <summary>
	/// This login uses the same path as the one in ShareSnapShotOnFB. The result arrives through
	/// the static login events below; the callback only logs it.
	/// </summary>
	private void FbBtnPressed (GameObject obj)
	{
		Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		if (Utility.CheckInternetConnection ()) {
			Debug.Log ("FB panelcontroller IsFacebookInitialised ==> " + FacebookLogin.Instance.IsFacebookInitialised);
			if (FacebookLogin.Instance.IsFacebookInitialised) {
				Debug.Log ("FB panelcontroller IsSessionValid ==> " + FacebookLogin.Instance.IsSessionValid);

				FacebookLogin.Instance.Login ((bool status) => {
					if (status) {
						Debug.Log ("FB Login Status : " + status);
					} else {
						Debug.Log ("FB Login Status : " + status);
					}
				});
			}
		} else {
			PopUpController.Instance.ShowMsgPopUp (PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get ("error_text").ToUpper (), ScriptLocalization.Get ("no_network_msg"));
		}
	}

	private void fbNetworkNotAvailable ()
	{
		Debug.Log ("FB panelcontroller fbNetworkNotAvailable");
		PopUpController.Instance.ShowMsgPopUp (PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get ("error_text").ToUpper (), ScriptLocalization.Get ("no_network_msg"));
	}

	private void fbLoginFailed ()
	{
		Debug.Log ("FB panelcontroller fbLoginFailed");
		PopUpController.Instance.ShowMsgPopUp (PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get ("error_text").ToUpper (), ScriptLocalization.Get ("fb_login_failed"));
	}

	private void fbLogout ()
	{
		Debug.Log ("FB panelcontroller fbLogout");

		// The label reads logout or login depending on whether publish rights are still reported.
		m_FaceBookButton_text.text = ScriptLocalization.Get ((FacebookLogin.IsAutherizeForPublish) ? "logout_text" : "login_text").ToUpper ();
	}

	/// <summary>
	/// The first successful login with publish rights grants one "duhh" card, records the login and
	/// leaves the screen with a success popup. That path clears imageBytes, so the fbPostImage call
	/// that follows posts nothing. On later logins, a pending capture is posted.
	/// </summary>
	private void fbLoginWithReAuth ()
	{
		Debug.Log ("FB panelcontroller fbLoginWithReAuth : " + PlayerGameData.Instance.m_SettingData.DoneFB_Login + " isUserLoggedIn>>" + FacebookLogin.IsAutherizeForPublish);
		if (!PlayerGameData.Instance.m_SettingData.DoneFB_Login && FacebookLogin.IsAutherizeForPublish) {
			PlayerGameData.Instance.m_SettingData.DoneFB_Login = true;
			PlayerGameData.Instance.IncreaseRobotCardByValue (eRobotCardName.duhh);
			DestroyRobotAndParticle ();
			m_MainMenuController.PopScreen ();
			PopUpController.Instance.ShowMsgPopUp (PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get ("success_text").ToUpper (), ScriptLocalization.Get ("fb_login_success") + "\n" + ScriptLocalization.Get ("fb_duhh_unlocked"));
		} else {
		}
		CheckFacebookPremissions ();
		fbPostImage ();
	}

	private void fbLoginWithoutReAuth ()
	{
		Debug.Log ("FB panelcontroller fbLogout fbLoginWithoutReAuth");
	}

	/// <summary>
	/// Posting needs both a valid session and captured bytes; without either, nothing is sent.
	/// </summary>
	private void fbPostImage ()
	{
		Debug.Log ("FB imageBytes : " + imageBytes);
		Debug.Log ("FB imageBytes : FacebookLogin.Instance.IsSessionValid : " + FacebookLogin.Instance.IsSessionValid);
		if (!FacebookLogin.Instance.IsSessionValid) {
			return;
		}
		if (imageBytes != null) {
			FacebookLogin.Instance.FacebookImagePosting (m_RobotName, imageBytes);
		}
	}

	/// <summary>
	/// A non-null error shows a failure popup. Otherwise the robot's share count goes up, the
	/// Being_Social achievement is updated with the new total count, and a success popup is shown.
	/// </summary>
	private void FBcompletionHandler (string error, object result)
	{
		if (error != null) {
			Debug.Log ("FBcompletionHandler error " + error);
			PopUpController.Instance.ShowMsgPopUp (PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get ("fb_img_post_failed_heading").ToUpper (), ScriptLocalization.Get ("fb_img_post_failed"));
		} else {
			Debug.Log ("FBcompletionHandler success ");
			StatsData.Instance.IncreaseImageSharedValue (m_RobotName);
			StatsData.Instance.AcheivementFacebookImageSaved (ACHIEVEMENTS.Being_Social, StatsData.Instance.GetImageSharedCount ());
			PopUpController.Instance.ShowMsgPopUp (PopUpController.ButtonMode.WITHOUT_BUTTONS, ScriptLocalization.Get ("fb_img_post_success_heading").ToUpper (), ScriptLocalization.Get ("fb_img_posted"));
		}
	}

	#endregion
}
