/*
 * Runs a tabbed shop screen whose tabs fill scrolling grids with packs, robot cards, support
 * cards, buff cards and synergy packs, plus a separate robot grid used only while the tutorial
 * (FTUE) is active. ShowScreen picks the tab from the pushed argument or, on a pop, from
 * m_CurrentSubScreen, then calls ShowShopSubScreen. ShowShopSubScreen builds a grid through the
 * matching *Mode method and LoadItems the first time it is shown, then schedules ResetPosition to
 * size and rewind its scroll view. LoadItems names each card with a zero-padded index and an
 * underscore and hooks OnClick. OnClick then picks a Buy* method by the card's parent grid name,
 * and that method reads the item name back from the text after the first underscore.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopScreen : BaseScreen, IScreen 
{
	[SerializeField]
	private GameObject pack_root;
	
	[SerializeField]
	private GameObject robot_root;

	[SerializeField]
	private GameObject supportCard_root;

    [SerializeField]
    private GameObject buff_root;

    [SerializeField]
    private GameObject synergy_root;

    [SerializeField]
    private GameObject ftue_robot_root;

    /// <summary>
    /// Robot names for the tutorial grid, read by position in LoadItems; only the first ten are
    /// used, and each must parse as an eRobotCardName value.
    /// </summary>
    private List<string> ftueRobotShop = new List<string>()
        {   "kawaii",
            "hazmat",
            "ghostface",
            "zerog",
            "myrmillo",
            "jonnielaw",
            "cryobot",
            "brutalbarista",
            "depthcharge",
            "duhh",
            "dreadbot",
            "bubbles"
        };

	/// <summary>
	/// Tab buttons carry these values as ints in UIButton.methodIndex, and OnChange casts them
	/// back, so both sides use the same numbering.
	/// </summary>
	public enum ShopType
	{
		shopPacks,
		shopRobots,	
		shopSupportCard,
        synergyPacks,
        buffCard,
        ftueShopRobot
 	};

	/// <summary>
	/// Tab requested for the next ShowShopSubScreen call from ShowScreen; it is separate from
	/// m_CurrentSubScreen, which records the tab actually shown.
	/// </summary>
	ShopType s_Type;
	
	private UIButton buttonPack;
	private UIButton buttonRobortCard;	
	private UIButton buttonSupportCard;
    private UIButton buttonBuffCard;
    private UIButton buttonSynergyPack;

    /// <summary>
    /// Each holds the button of the last card hooked up in LoadItems; the click handlers are what
    /// matter, not these references.
    /// </summary>
    private UIButton button1;
	private UIButton button2;
	private UIButton button3;
	private UIButton button4;

	/// <summary>
	/// Written first thing in ShowShopSubScreen, so ResetPosition, which runs half a second later,
	/// and a later pop back to this screen both see the tab last shown.
	/// </summary>
	private ShopType m_CurrentSubScreen;

	/// <summary>
	/// Filled by the grid_robot branch of LoadItems when those robots are created; ShowScreen
	/// refreshes their card info on every show while they are non-null.
	/// </summary>
	private RobotCardHandler duhhHandle;
	private RobotCardHandler tyrantHandle;

    private UIScrollView m_ScrollView_robot;
	private UIGrid m_grid_robot;

	private UIScrollView m_ScrollView_pack;
	private UIGrid m_grid_pack;

	private UIScrollView m_ScrollView_support;
	private UIGrid m_grid_support;

	private UIScrollView m_ScrollView_buff;
	private UIGrid m_grid_buff;

	private UIScrollView m_ScrollView_ftue_robot;
    private UIGrid m_grid_ftue_robot;

    /// <summary>
    /// Scroll positions saved by ResetPosition after each rewind: the plain field for robots, 1 for
    /// packs, 2 for support cards and 3 for buffs.
    /// </summary>
    Vector3 startingScrollPosition= Vector3.zero;
	Vector3 startingScrollPosition1= Vector3.zero;
	Vector3 startingScrollPosition2= Vector3.zero;
	Vector3 startingScrollPosition3= Vector3.zero;
	Vector3 startingScrollPosition4= Vector3.zero;
    private Dictionary<string, string> waterfallConfig;
    static ZalreLia.AdMediation.AdMediationManager.OnAdRequestResult zc;

    /// <summary>
    /// GetAllHandler needs the m_Center and m_Bottom transforms, so it runs after the base Start.
    /// </summary>
    void Start() 
	{
		base.Start();
		GetAllHandler();
	}

	/// <summary>
	/// Subscriptions are paired with the removals in OnDisable, so the purchase events never hold
	/// this screen's handlers while it is inactive.
	/// </summary>
	void OnEnable()
	{
		SecureData.InAppPurchase.purchaseSuccessfull += purchaseSuccessfull;
		SecureData.InAppPurchase.purchaseFailed += purchaseFailed;

	}

	void OnDisable()
	{
		SecureData.InAppPurchase.purchaseSuccessfull -= purchaseSuccessfull;
		SecureData.InAppPurchase.purchaseFailed -= purchaseFailed;
	}

	void purchaseSuccessfull(string purchaseId, ePurchaseType purchaseType)
	{
		
	}

	void purchaseFailed(string purchaseId)
	{
		
	}
   
    /// <summary>
    /// Handles the result of a rewarded video for a free pack. On success it grants the contents of
    /// GACHA_PACK_12 as buff cards and shows them in a popup; on failure it shows a no-video
    /// message.
    /// </summary>
    void OnWaterfallAdShown(bool status)
    {
        if (status)
        {
            try
            {
                // Each content entry's itemName must match an eBuffs name, or Enum.Parse below
                // throws.
                SecureData.StructPackInfo l_gachaItems = GachaSystem.Instance.GetGachaItems(ePackCardID.GACHA_PACK_12, ePurchaseType.FREE);

                for (int j = 0; j < l_gachaItems.m_objPackContentsList.Count; j++)
                {
                    Debug.Log("categoryName>>" + l_gachaItems.m_objPackContentsList[j].categoryName
                            + " itemName>>" + l_gachaItems.m_objPackContentsList[j].itemName
                            + " quantity>>" + l_gachaItems.m_objPackContentsList[j].quantity
                            );

                    // An exception from any entry is caught below, so entries processed before it
                    // stay granted while the later ones and the popup are skipped.
                    eBuffs lbuffName = (eBuffs)System.Enum.Parse(typeof(eBuffs), l_gachaItems.m_objPackContentsList[j].itemName);

                    // Each content entry adds as many buffs as the quantity the entry lists.
                    SecureData.PlayerGameData.Instance.IncreaseBuffCardByValue(lbuffName, l_gachaItems.m_objPackContentsList[j].quantity);
                }

                PopUpController.ButtonMode buttonMode = PopUpController.ButtonMode.WITH_CENTER_BUTTON;
                string[] buttonText = { "Collect" };
                PopUpController.ButtonStates[] buttonStates = { PopUpController.ButtonStates.ST_DEFAULT };
                string heading = I2.Loc.ScriptLocalization.Get("congratulations_text").ToUpper();
                string description = I2.Loc.ScriptLocalization.Get("you_received_text");

                if (l_gachaItems != null)
                {
                    PopUpController.Instance.ShowPackContentPopUp(buttonMode, heading, description, buttonText, buttonStates, l_gachaItems);
                }

                Debug.Log("RG WaterFall Rewarded Video Pack Ad Shown !!");
            }
            catch (Exception)
            {
                // Swallows every exception from the grant and the popup, so a failure shows
                // nothing to the player and only logs.
                Debug.Log("Not Able To Release Pack Due To Crash !!");
            }
        }
        else
        {
            Debug.Log("RG WaterFall Rewarded Video Pack : No Ad Available !!");

            // Popup with no buttons; the final true argument is passed through to PopUpController.
            PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS, I2.Loc.ScriptLocalization.Get("no_video_text").ToUpper(), I2.Loc.ScriptLocalization.Get("no_video_availiable_text"), true);
        }
    }

    /// <summary>
    /// Looks up the five scroll views and their grids under m_Center and the tab buttons under
    /// m_Bottom by child name. A renamed object in the scene makes Find return null, and the
    /// GetComponent call that follows then throws.
    /// </summary>
    public void GetAllHandler()
    {
        m_ScrollView_robot = m_Center.Find("robot_scroll_view").GetComponent<UIScrollView>();
        m_grid_robot = m_ScrollView_robot.transform.Find("grid_robot").GetComponent<UIGrid>();

        m_ScrollView_pack = m_Center.Find("pack_scroll_view").GetComponent<UIScrollView>();
        m_grid_pack = m_ScrollView_pack.transform.Find("grid_pack").GetComponent<UIGrid>();

        m_ScrollView_support = m_Center.Find("support_scroll_view").GetComponent<UIScrollView>();
        m_grid_support = m_ScrollView_support.transform.Find("grid_support").GetComponent<UIGrid>();

        m_ScrollView_buff = m_Center.Find("buff_scroll_view").GetComponent<UIScrollView>();
        m_grid_buff = m_ScrollView_buff.transform.Find("grid_buff").GetComponent<UIGrid>();

        m_ScrollView_ftue_robot = m_Center.Find("ftue_robot_scroll_view").GetComponent<UIScrollView>();
        m_grid_ftue_robot = m_ScrollView_ftue_robot.transform.Find("ftue_grid_robot").GetComponent<UIGrid>();

        // Utility.FindTransform is used for the tabs, while the grids are found as direct children
        // through Transform.Find.
        buttonPack = Utility.FindTransform(m_Bottom, "PacksButton").gameObject.GetComponent<UIButton>();
        buttonRobortCard = Utility.FindTransform(m_Bottom, "RobotsButton").gameObject.GetComponent<UIButton>();
        buttonSupportCard = Utility.FindTransform(m_Bottom, "SupportCardsButton").gameObject.GetComponent<UIButton>();
        buttonBuffCard = Utility.FindTransform(m_Bottom, "BuffCardsButton").gameObject.GetComponent<UIButton>();
        buttonSynergyPack = Utility.FindTransform(m_Bottom, "SynergyPacksButton").gameObject.GetComponent<UIButton>();

        // Stores each tab's ShopType as an int on its button, so the single OnChange handler can
        // tell the tabs apart.
        buttonPack.methodIndex = (int)ShopType.shopPacks;         
		buttonRobortCard.methodIndex = (int)ShopType.shopRobots;            
		buttonSupportCard.methodIndex = (int)ShopType.shopSupportCard;
        buttonBuffCard.methodIndex = (int)ShopType.buffCard;
        buttonSynergyPack.methodIndex = (int)ShopType.synergyPacks;

        // All five toggles share OnChange; NGUI sets UIToggle.current to the toggle that changed
        // before calling it.
        EventDelegate.Add(buttonRobortCard.GetComponent<UIToggle>().onChange, OnChange);
        EventDelegate.Add(buttonSupportCard.GetComponent<UIToggle>().onChange, OnChange);
        EventDelegate.Add(buttonBuffCard.GetComponent<UIToggle>().onChange, OnChange);
        EventDelegate.Add(buttonPack.GetComponent<UIToggle>().onChange, OnChange);
        EventDelegate.Add(buttonSynergyPack.GetComponent<UIToggle>().onChange, OnChange);

        // Selects the packs tab as the starting tab.
        buttonPack.GetComponent<UIToggle>().value = true;

    }

	/// <summary>
	/// A tab switch raises onChange twice, once for the toggle turning off and once for the one
	/// turning on. The early return drops the first, so only the selected tab switches the
	/// sub-screen.
	/// </summary>
	public void OnChange()
	{
		UIButton uiButton = UIToggle.current.GetComponent<UIButton>();
		UIToggle uiToggle = UIToggle.current.GetComponent<UIToggle>();	
		if(!uiToggle.value)
			return;
					
		// For example, a tap on the robots tab carries methodIndex 1 and becomes
		// ShopType.shopRobots.
		ShowShopSubScreen((ShopType)uiButton.methodIndex);
	}

	/// <summary>
	/// Shows one tab. Its grid is built only when it has no children, except for support cards,
	/// which are rebuilt when Globals.bRecreateSupportCards is set. It also sets the tab toggle,
	/// sends analytics, shows one-time hint popups and, during the tutorial, places the tutorial
	/// hand.
	/// </summary>
	private void ShowShopSubScreen(ShopType type)
	{
		// Must come before the delayed ResetPosition call, which switches on this field to choose
		// which scroll view to rewind.
		m_CurrentSubScreen = type;
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);

		switch(type)
		{
			case ShopType.shopPacks:
			{
				// A child count of zero means the grid has never been filled, so each tab is built
				// once and later visits reuse its cards.
				int count = pack_root.transform.childCount;
				if (count == 0)
				{
                    ShopPacksMode(pack_root);
                    // Deferred by half a second, which gives the grid time to lay out its new
                    // children (repositionNow) before the scroll view is clipped and rewound.
                    Invoke("ResetPosition", 0.5f);
                }

				// Sets the toggle so the tab highlight matches when this runs from ShowScreen
				// rather than from a tab tap.
				buttonPack.GetComponent<UIToggle> ().value = true;
				ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Shop","Packs");
			} break;

			case ShopType.shopRobots:
			{
				// Unlike the other tabs, a robot grid that already has cards returns at once,
				// which skips the toggle, the analytics and the tutorial hand step after the
				// switch.
				int count = robot_root.transform.childCount;
				if (count == 0)
				{
                    ShopRobotsMode(robot_root);
                    Invoke("ResetPosition", 0.5f);
                }
                else
                {
                    return;
                }

                buttonRobortCard.GetComponent<UIToggle> ().value = true;
	
				if(!Globals.IsFTUEActive)
				{
					ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Shop","Robots");
				}
			}break;

            case ShopType.ftueShopRobot:
            {
                // The tutorial grid is built with the normal robot layout; LoadItems recognises it
                // by the name ftue_grid_robot.
                int count = ftue_robot_root.transform.childCount;
                if(count == 0)
                {
                    ShopRobotsMode(ftue_robot_root);
                    Invoke("ResetPosition", 0.5f);
                }
                else
                {
                    // On a return visit the intro objects created for cards 3, 5 and 7 are
                    // deactivated, so they show only the first time. FindTransform results are
                    // null-checked because an object may be absent.
                    if (ftue_robot_root.transform.childCount > 0)
                    {
                        Transform tagged_object = Utility.FindTransform(ftue_robot_root.transform, "store_robot_intro3");
                        if (tagged_object != null)
                            tagged_object.gameObject.SetActive(false);

                        tagged_object = Utility.FindTransform(ftue_robot_root.transform, "store_robot_intro5");
                        if (tagged_object != null)
                            tagged_object.gameObject.SetActive(false);

                        tagged_object = Utility.FindTransform(ftue_robot_root.transform, "store_robot_intro7");
                        if (tagged_object != null)
                            tagged_object.gameObject.SetActive(false);
                    }
                }

                // The tutorial grid has no tab of its own, so the robots toggle stands in for it.
                buttonRobortCard.GetComponent<UIToggle>().value = true;

            } break;

            case ShopType.shopSupportCard:
            {
				int count = supportCard_root.transform.childCount;
				// A set bRecreateSupportCards flag forces a rebuild even when cards exist, so
				// changes in card ownership show up.
				if (count == 0 || Globals.bRecreateSupportCards)
				{
                    // The flag is cleared before the rebuild, so one request causes exactly one
                    // rebuild.
                    if( Globals.bRecreateSupportCards)
                    {
                        Globals.bRecreateSupportCards = false;
                        // Always destroys child 0, relying on each NGUITools.Destroy detaching
                        // that child so the count falls to zero.
                        while (supportCard_root.transform.childCount > 0)
                        {
                            NGUITools.Destroy(supportCard_root.transform.GetChild(0).gameObject);
                        }
                    }
                    ShopSupportCardMode(supportCard_root);
                    Invoke("ResetPosition", 0.5f);
                }

				buttonSupportCard.GetComponent<UIToggle> ().value = true;

				// Shows the hint only while SecretToSupportCardShown is 0 and the tutorial is off,
				// and sets it to 1 so it appears at most once.
				if(Globals.SecretToSupportCardShown == 0 && !Globals.IsFTUEActive)
				{
					Globals.SecretToSupportCardShown = 1;
					string[] buttonText = { I2.Loc.ScriptLocalization.Get("ok_text").ToUpper() };
					PopUpController.ButtonStates[] buttonStates = { PopUpController.ButtonStates.ST_DEFAULT };
					PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, I2.Loc.ScriptLocalization.Get("SecretPowerCard_heading"), I2.Loc.ScriptLocalization.Get("SecretPowerCard"), false, buttonText, buttonStates);
				}

				ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Shop","Powercard");
            }
            break;

            case ShopType.synergyPacks:
			{
				// Same one-time pattern as the support card hint, using SecretToSynergyShown; here
				// it is checked before the grid is built.
				if(Globals.SecretToSynergyShown == 0 && !Globals.IsFTUEActive)
				{
					Globals.SecretToSynergyShown = 1;
					string[] buttonText = { I2.Loc.ScriptLocalization.Get("ok_text").ToUpper() };
					PopUpController.ButtonStates[] buttonStates = { PopUpController.ButtonStates.ST_DEFAULT };
					PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, I2.Loc.ScriptLocalization.Get("SecretSynergy_heading"), I2.Loc.ScriptLocalization.Get("SecretSynergy"), false, buttonText, buttonStates);
				}

				int count = synergy_root.transform.childCount;
                if (count == 0)
                {
                    ShopSynergyPackMode(synergy_root);
                    // The synergy grid is rewound at once through its parent's UIScrollView, and
                    // its ResetPosition case does nothing.
                    synergy_root.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                }

                buttonSynergyPack.GetComponent<UIToggle>().value = true;
            
				ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Shop","Synergy");
            }break;

            case ShopType.buffCard:
            {
                // BuffCardMode fills this grid through the grid_buff branch of LoadItems.
                int count = buff_root.transform.childCount;
                if (count == 0)
                {
                    BuffCardMode(buff_root);
                    Invoke("ResetPosition", 0.5f);
                }

                buttonBuffCard.GetComponent<UIToggle>().value = true;
            } break;
        }

        // During the tutorial the hand is placed one second later, after the grids have laid out
        // their cards.
        if (Globals.IsFTUEActive)
        {
            Invoke("SetFtueHandAnimationPosition", 1.0f);
        }
    }

    /// <summary>
    /// Passes the world positions of the first three children of the tutorial grid to the tutorial
    /// menu as hand targets 0 to 2, then starts the hand animation.
    /// </summary>
    private void SetFtueHandAnimationPosition()
    {
        if (robot_root != null)
        {
            // The childCount check below lets a grid with fewer than three cards pass only the
            // targets it has.
            for (int index = 0; index < 3; index++)
            {
                // Reads the first three FTUE children that the grid holds.
                if (index < ftue_robot_root.transform.childCount)
                {
                    FtueController.Instance.m_FtueMenu.SetHandAnimationPosition(index, ftue_robot_root.transform.GetChild(index).position);
                }
            }

            // The animation starts even when fewer than three positions were set.
            FtueController.Instance.m_FtueMenu.AnimateStoreHand();
        }
    }

    public void InitScreen()
	{
		
	}

	/// <summary>
	/// Chooses the tab to show. A push uses obj as a ShopType, defaulting to packs when null; a pop
	/// restores the tab last shown. The tutorial overrides both and shows only its own robot grid
	/// with the tab buttons hidden.
	/// </summary>
	public void ShowScreen(object obj, int index, int subIndex)
	{
		// The shop type only has to be unboxed on a push, because on a pop it comes from the
		// screen's own state.
		if (m_MainMenuController.ScreenAppearedThrough == ScreenAppear.THROUGH_PUSH)
		{
			if (obj != null)
			{
				s_Type = (ShopType)obj;
            }
            else
            {
                s_Type = ShopType.shopPacks;
            }
		}
		else if (m_MainMenuController.ScreenAppearedThrough == ScreenAppear.THROUGH_POP)
		{
            // On a pop, s_Type is replaced by m_CurrentSubScreen, so the player returns to the tab
            // they left.
            Debug.Log("s_Type>>" + s_Type + " m_CurrentSubScreen>>" + m_CurrentSubScreen);

			s_Type = m_CurrentSubScreen;
		}

        // The tutorial hides every normal grid and every tab button, so only the tutorial robots
        // can be tapped.
        if (Globals.IsFTUEActive)
        {
            pack_root.gameObject.SetActive(false);
            robot_root.gameObject.SetActive(false);
            supportCard_root.gameObject.SetActive(false);
            buff_root.gameObject.SetActive(false);
            synergy_root.gameObject.SetActive(false);

            ftue_robot_root.gameObject.SetActive(true);

            // Forces the tutorial tab whatever was pushed or restored.
            s_Type = ShopType.ftueShopRobot;

            buttonPack.gameObject.SetActive(false);
            buttonRobortCard.gameObject.SetActive(false);
            buttonSupportCard.gameObject.SetActive(false);
            buttonBuffCard.gameObject.SetActive(false);
            buttonSynergyPack.gameObject.SetActive(false);
        }
        else
        {
            pack_root.gameObject.SetActive(true);
            robot_root.gameObject.SetActive(true);
            supportCard_root.gameObject.SetActive(true);
            buff_root.gameObject.SetActive(true);
            synergy_root.gameObject.SetActive(true);

            // Outside the tutorial the whole tutorial scroll view (the grid's parent) is
            // deactivated, not only the grid.
            ftue_robot_root.transform.parent.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);

        Debug.Log("ShowScreen....................................");

        // Runs after the root objects are activated, so a grid built here is created under an
        // active parent.
        ShowShopSubScreen(s_Type);

		// Refreshes the two robots LoadItems kept handles to with current basic card info; if the
		// robots grid was never built, both are null and skipped.
		if (duhhHandle != null) 
		{
			duhhHandle.SetCard(duhhHandle.gameObject, GameProgressionController.Instance.GetRobotCardBasicInfo(eRobotCardName.duhh), eCardType.Basic);
		}
		if (tyrantHandle != null) 
		{
			tyrantHandle.SetCard(tyrantHandle.gameObject, GameProgressionController.Instance.GetRobotCardBasicInfo(eRobotCardName.tyrant), eCardType.Basic);
		}
	}

    /// <summary>
    /// Fits the current tab's scroll view to the screen and rewinds it. Invoke runs this half a
    /// second after a grid is built.
    /// </summary>
    void ResetPosition()
    {
        switch (m_CurrentSubScreen)
        {
            case ShopType.shopPacks:
                // The clip width is twice the distance of m_Left from the centre, with a fixed
                // height of 572. For example, m_Left at x = -480 gives a 960 by 572 region centred
                // on the panel.
                m_ScrollView_pack.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, m_Left.localPosition.x * -2, 572);
                m_ScrollView_pack.ResetPosition();
                // Saves the panel's local position right after the rewind as the pack tab's
                // starting scroll position.
                startingScrollPosition1 = m_ScrollView_pack.panel.cachedTransform.localPosition;
                break;
            case ShopType.shopRobots:
                m_ScrollView_robot.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, m_Left.localPosition.x * -2, 572);
                m_ScrollView_robot.ResetPosition();
                startingScrollPosition = m_ScrollView_robot.panel.cachedTransform.localPosition;
                break;
            case ShopType.ftueShopRobot:
                if (Globals.IsFTUEActive)
                {
                    // The tutorial grid gets no resizing; while the tutorial is active its scroll
                    // view is disabled, so the cards cannot be dragged away from the hand targets.
                    ftue_robot_root.transform.parent.GetComponentInChildren<UIScrollView>().enabled = false;
                }
                break;
            case ShopType.shopSupportCard:
                m_ScrollView_support.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, m_Left.localPosition.x * -2, 572);
                m_ScrollView_support.ResetPosition();
                startingScrollPosition2 = m_ScrollView_support.panel.cachedTransform.localPosition;
                break;
            case ShopType.synergyPacks:
                break;
            case ShopType.buffCard:
                m_ScrollView_buff.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, m_Left.localPosition.x * -2, 572);
                m_ScrollView_buff.ResetPosition();
                startingScrollPosition3 = m_ScrollView_buff.panel.cachedTransform.localPosition;
                break;
        }
    }

    public void HideScreen()
	{
		gameObject.SetActive(false);
	}

	public void UpdateScreen()
	{
		
	}
	
    public void ShowPanel(string strPanelName)
	{
		
	}	
	
	public void HidePanel()
	{
		
	}
	
	/// <summary>
	/// The remaining IScreen members return fixed values; the back action is handled by
	/// BackButtonPressed.
	/// </summary>
	public string GetBackScreenName()
	{
        return string.Empty;
    }
	
	public int GetIndex()
	{
		return 0;
	}
	
	public int GetSubIndex()
	{
		return 0;
	}
	
	/// <summary>
	/// Back from the shop pops the screen stack, returning to whatever pushed this screen.
	/// </summary>
	public void BackButtonPressed()
	{
		m_MainMenuController.PopScreen();
	}
	
	/// <summary>
	/// Routes a card tap to a purchase flow by the name of the card's parent grid. Tutorial cards
	/// sit under a panel object named after the card instead of a grid, so the grid name checks
	/// never match them and only the tutorial branch handles them.
	/// </summary>
	public void OnClick(GameObject obj)
	{
        // Only checkpoint 1, state 3 of the tutorial lets a tutorial card open the robot showcase;
        // BuyRobotCard then moves the tutorial on to state 4.
        if (Globals.IsFTUEActive && (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3))
        {
            BuyRobotCard(obj);
        }

        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);

        Debug.Log("ShopScreen OnClick " + obj);

        // Pack and robot grids are exclusive through else-if, and the later checks compare against
        // different names, so each tap reaches at most one Buy method here.
        if (obj.transform.parent.name == "grid_pack")
        {
            BuyPack(obj);
        }
        else if (obj.transform.parent.name == "grid_robot")
        {
            BuyRobotCard(obj);
        }

        if (obj.transform.parent.name == "grid_support")
        {
            BuySupportCard(obj);
        }

        if (obj.transform.parent.name == "grid_buff")
        {
            BuyBuff(obj);
        }
	}
	
    /// <summary>
    /// This method handles the process of the user buying a booster pack in the store
    /// </summary>
    private void BuyPack(GameObject pack)
	{
		// Card names look like "007_NAME", so the text after the first underscore is the
		// ePackCardID name; for example "012_GACHA_PACK_12" parses to GACHA_PACK_12.
		ePackCardID packCardID = (ePackCardID)Enum.Parse(typeof(ePackCardID), pack.name.Substring(pack.name.IndexOf('_') + 1));
		SecureData.ShopData.ShopItemData shopItemDisplayData = SecureData.ShopData.Instance.GetItemDataFromItemName (packCardID.ToString());

		// Opens the purchase popup for the pack's store product ID taken from shop data; the
		// purchase result comes back through the InAppPurchase events.
		SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(shopItemDisplayData.m_ProductID, ePurchaseType.NONE, null, 0, null, null, false);
	}
	
	private void BuyRobotCard(GameObject robotCard)
	{
		// The robot name is taken after the first underscore, in the same way as for packs.
		eRobotCardName robotCardName = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), robotCard.name.Substring(robotCard.name.IndexOf('_') + 1));
		// The tyrant card shows a locked message instead of the showcase while the player owns
		// none.
		if (robotCardName == eRobotCardName.tyrant) 
		{
			if (SecureData.PlayerGameData.Instance.GetRobotCardQuantity (eRobotCardName.tyrant) <= 0) 
			{
				string[] buttonText = {I2.Loc.ScriptLocalization.Get("ok_text").ToUpper()};
				PopUpController.ButtonStates[] buttonStates = {PopUpController.ButtonStates.ST_DEFAULT};
				PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, I2.Loc.ScriptLocalization.Get("locked_text"), I2.Loc.ScriptLocalization.Get("tyrant_lock_msg"), false, buttonText, buttonStates);
				return;
			}
		}
		ShowCaseRobotStruct  objNext  = new ShowCaseRobotStruct();
		objNext.robotName    = robotCardName;
		objNext.prevScreen   = "own_robot_synergy_screen";

        // In tutorial checkpoint 1 the state moves to 4 and ProcessCheckPoint runs before the
        // showcase is pushed, and the push uses false as its third argument where the normal path
        // uses true.
        if (Globals.IsFTUEActive && (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1))
        {
            FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4;

            FtueController.Instance.ProcessCheckPoint();

            m_MainMenuController.PushScreen("showcase_screen", objNext, false,true);
        }
        else
        {
            m_MainMenuController.PushScreen("showcase_screen", objNext, true, true);
        }
    }

    private void BuySupportCard(GameObject supportCard)
    {
        // A "+" added in front of a support card's name is ignored, because only the text after
        // the first underscore is used; "+003_X" still gives "X".
        SecureData.ShopData.ShopItemData shopItemDisplayData = SecureData.ShopData.Instance.GetItemDataFromItemName(supportCard.name.Substring(supportCard.name.IndexOf('_') + 1));
		SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(shopItemDisplayData.m_ProductID , ePurchaseType.NONE, null, 0, null, null, false);
	}

	private void BuySynergyPack(GameObject supportCard)
	{
		// Synergy cards are renamed by LoadItems to the bare item name, so the full name is the
		// lookup key here and no prefix is stripped.
		SecureData.ShopData.ShopItemData shopItemDisplayData = SecureData.ShopData.Instance.GetItemDataFromItemName(supportCard.name);
		SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(shopItemDisplayData.m_ProductID , ePurchaseType.NONE, null, 0, null, null, false);
	}

	/// <summary>
	/// Logs which popup button was pressed and takes no other action.
	/// </summary>
	void popUpBtnClicked(PopUpController.ButtonType buttonPressed)
	{
		switch(buttonPressed)
		{
			case PopUpController.ButtonType.LEFT:
				Debug.Log("LEFT btn pressed");
				break;
			case PopUpController.ButtonType.CENTER:
				Debug.Log("CENTER btn pressed");
				break;
			case PopUpController.ButtonType.RIGHT:
				Debug.Log("RIGHT btn pressed");
				break;
			case PopUpController.ButtonType.CLOSE:
				Debug.Log("CLOSE btn pressed");
				break;	
		}
	}

    /// <summary>
    /// Buying a buff has three outcomes chosen by product ID: the free-buff product plays a
    /// rewarded video for energy, the thug-ways product shows an image popup, and anything else
    /// opens the normal purchase popup.
    /// </summary>
    private void BuyBuff(GameObject buffCard)
    {
        Debug.Log("buy >>" + buffCard.name);
        SecureData.ShopData.ShopItemData shopItemDisplayData = SecureData.ShopData.Instance.GetItemDataFromItemName(buffCard.name.Substring(buffCard.name.IndexOf('_') + 1));

		// This product plays a rewarded video instead of a store purchase, and only when a
		// connection is available.
		if (shopItemDisplayData.m_ProductID == "com.seldetro.urf.buff7_free_buff")
        {
            if (!Utility.CheckInternetConnection())
			{
				PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS, I2.Loc.ScriptLocalization.Get("error_text").ToUpper(), I2.Loc.ScriptLocalization.Get("no_network_msg"), true);
			}
			else
			{
				Debug.Log("show addd");

				RGAdSupportManager.ShowVideoRewardAd("Energy", (ZalreLia.AdMediation.AdRequestInfo callBackObj) =>
				{
					// Rewards only when the ad request succeeded and the mediation result says to
					// release the reward; otherwise nothing is granted and audio is not resumed
					// here.
					if (callBackObj.IsRequestSuccessfull && callBackObj.ShouldReleaseReward)
					{
						// The reported quantity is cast to int and checked with IsValidReward for
						// the EnergyCard type before anything is granted; a failed check shows a
						// drop-down error instead.
						bool isValidAmount = SecureData.PlayerGameData.IsValidReward(eRewardTypes.EnergyCard, (int) callBackObj.Quantity);
						if (isValidAmount)
						{
							// When that manager is enabled, records the conversion as energy
							// gained (the ad quantity) and one buff spent (-1) before the wallet
							// is credited.
							if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
							{
								Dictionary<string, long> DictQuantity = new Dictionary<string, long>();
								DictQuantity.Add("ENERGY", callBackObj.Quantity);
								DictQuantity.Add("BUYBUFF", -1);
								RGGameOfWhalesManager.Converting("SHOP_SCREEN", DictQuantity);
							}
							// Energy is added as FREE units; the message below fills its "*"
							// placeholder with the same quantity.
							SecureData.PlayerGameData.Instance.m_Wallet.IncreaseEnergyUnitsByValue(callBackObj.Quantity, eProcessType.FREE);
							PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS, I2.Loc.ScriptLocalization.Get("congratulations_text").ToUpper(), I2.Loc.ScriptLocalization.Get("received_battery_text").Replace("*", callBackObj.Quantity.ToString()), true);
							ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Free_Recharge", MainMenuContoller.GetPopScreen() + ";" + eFreeEnergy.free_energy_video_play + ";" + callBackObj.Quantity.ToString());
						}
						else
						{
							DropDownNotificationConroller.Instance.Play(I2.Loc.ScriptLocalization.Get("something_went_wrong"), 1, 3, true);
						}

						// Audio is resumed after the ad on both the valid and invalid reward
						// paths.
						Globals.ResumeAudio();
					}
				});
			}
		}
        else if (shopItemDisplayData.m_ProductID == "com.seldetro.urf.buff6_thug_ways")
        {
            // This product is not sold here: it shows a popup with a prefab image loaded from
            // resources and a localized description.
            string[] buttonText = { I2.Loc.ScriptLocalization.Get("ok_text").ToUpper() };
            PopUpController.ButtonStates[] buttonStates = { PopUpController.ButtonStates.ST_DEFAULT };
            GameObject imagePrefab = (GameObject)GameObject.Instantiate(AssetBundles.LoadResource("Prefabs/LaurenImage", typeof(GameObject)));
            string description = I2.Loc.ScriptLocalization.Get("thug_ways_buy_popup_description");
            PopUpController.Instance.ShowImgMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, I2.Loc.ScriptLocalization.Get("thug_ways_buy_popup_heading"), description, null, null, false, buttonText, buttonStates, imagePrefab.transform);
	    }
        else
        {
            // Every other buff goes through the standard store purchase popup.
            SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(shopItemDisplayData.m_ProductID, ePurchaseType.NONE, null, 0, null, null, false);
		}
	}
	
	/// <summary>
	/// Lays pack cards out horizontally and passes the pack list count to LoadItems; LoadItems
	/// later sets maxPerLine from the number of cards it actually created.
	/// </summary>
	public void ShopPacksMode(GameObject refObj)
	{
		int count = SecureData.ShopData.Instance.m_PacksDataList.Count;

		// NGUI's Horizontal arrangement wraps a new row after maxPerLine cards.
		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Horizontal;
		
		LoadItems(refObj, count, (int)ShopType.shopPacks);
	}
	
	/// <summary>
	/// Vertical arrangement with maxPerLine 2 stacks two cards per column, so the robots fill two
	/// rows that scroll sideways.
	/// </summary>
	public void ShopRobotsMode(GameObject refObj)
	{
		int count = SecureData.ShopData.Instance.m_RobotsDataList.Count;

		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		
		refObj.GetComponent<UIGrid>().maxPerLine = 2;
		
		LoadItems(refObj, count, (int)ShopType.shopRobots);
	}
	
	public void ShopSupportCardMode(GameObject refObj)
	{
		int count = SecureData.ShopData.Instance.m_SupportCardDataList.Count;

		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		
		refObj.GetComponent<UIGrid>().maxPerLine = 2;
		
		LoadItems(refObj, count, (int)ShopType.shopSupportCard);
	}

	/// <summary>
	/// maxPerLine 0 means no wrap limit in NGUI, so the synergy packs form a single column.
	/// </summary>
	public void ShopSynergyPackMode(GameObject refObj)
	{
		int count = SecureData.ShopData.Instance.m_SynergyPackDataList.Count;

		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		
		// The shop type argument is only passed along; LoadItems chooses its branch by the grid's
		// object name.
		refObj.GetComponent<UIGrid>().maxPerLine = 0;
		
		LoadItems(refObj, count, (int)ShopType.shopSupportCard);
	}

	/// <summary>
	/// Same two-per-column layout as robots and support cards, using the buff list count.
	/// </summary>
	public void BuffCardMode(GameObject refObj)
	{
		int count = SecureData.ShopData.Instance.m_buffDataList.Count;

		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		
		refObj.GetComponent<UIGrid>().maxPerLine = 2;
		
		LoadItems(refObj, count, (int)ShopType.shopSupportCard);
	}

	/// <summary>
	/// Creates one card per shop entry in refObj, choosing the branch by refObj's name. Inactive
	/// products and ones hidden by promotion, ownership or tutorial state are skipped with
	/// continue. Each created card gets a zero-padded index prefix, a drag handler and a collider
	/// sized to the grid cell, and then the grid is told to reposition.
	/// </summary>
	public void LoadItems(GameObject refObj, int Mcount , int Type)
	{
        // Extra width added to each card's collider over the grid cell width.
        int gridsize = 5;
        // Mcount is the length of the list for the tab being built. Each branch indexes its own
        // list with j, so the count must come from the list that branch reads.
        for (int i = Mcount, j = 0; j < i; j++)
        {
            // Pack cards are shown only when their product status is on, and the two promotional
            // packs are further gated by the promotion mode.
            if (refObj.name == "grid_pack")
            {
                UIGrid gridPack = refObj.GetComponent<UIGrid>();

                if (!SecureData.ShopData.Instance.m_PacksDataList[j].m_eProductStatus)
                {
                    continue;
                }

                GameObject card;

                string itemName = SecureData.ShopData.Instance.m_PacksDataList[j].m_ItemName;
                bool isPromotionalPack = false;
                // The starter-pack and promotional-pack product IDs are both promotional. In SHOW
                // mode only one of them appears: the starter pack while isStarterPackOn is set,
                // otherwise the promotional pack. Any other mode hides both.
                if (SecureData.ShopData.Instance.m_PacksDataList[j].m_ProductID == "com.seldetro.urf.starter_pack1" || SecureData.ShopData.Instance.m_PacksDataList[j].m_ProductID == "com.seldetro.urf.promotional_pack")
                {
                    Debug.Log(SecureData.PromotionalDeals.Instance.getPomoMode() + " " + SecureData.ShopData.Instance.m_PacksDataList[j].m_ProductID);

                    isPromotionalPack = true;
                    if (SecureData.PromotionalDeals.Instance.getPomoMode() == ePromotionalMode.SHOW)
                    {
                        if (SecureData.PromotionalDeals.Instance.isStarterPackOn && SecureData.ShopData.Instance.m_PacksDataList[j].m_ProductID == "com.seldetro.urf.starter_pack1")
                        {
                            Debug.Log("in show mode >>> starter_pack1");
                        }
                        else if (!SecureData.PromotionalDeals.Instance.isStarterPackOn && SecureData.ShopData.Instance.m_PacksDataList[j].m_ProductID == "com.seldetro.urf.promotional_pack")
                        {
                            Debug.Log("pack name>> " + SecureData.PromotionalDeals.Instance.getOfferProductId());
                            // The promotional pack is drawn as the item of the current offer
                            // product, so the card's enum name and the name given to BuyPack come
                            // from the offer, not from this list entry.
                            itemName = SecureData.ShopData.Instance.GetItemData(SecureData.PromotionalDeals.Instance.getOfferProductId()).m_ItemName;
                            Debug.Log("in show mode >>>" + itemName);
                        }
                        else
                            continue;
                    }
                    else
                    {
                        Debug.Log("in wait mode ");
                        continue;
                    }
                }

                // While the starter pack is being shown, the custom_pack3 product is hidden.
                if (SecureData.ShopData.Instance.m_PacksDataList[j].m_ProductID == "com.seldetro.urf.custom_pack3" && SecureData.PromotionalDeals.Instance.getPomoMode() == ePromotionalMode.SHOW && SecureData.PromotionalDeals.Instance.isStarterPackOn)
                {
                    continue;
                }
                // The item name must be an ePackCardID name, or Enum.Parse throws and the grid
                // stays partly built.
                card = Globals.InstantiatePackCard((ePackCardID)Enum.Parse(typeof(ePackCardID), itemName), refObj.transform, eCardType.Basic, isPromotionalPack).gameObject;
                // The index comes from the shop data, not from j. NumberToString pads it to three
                // digits, so names sort in index order as text, for example "009_" before "010_".
                card.name = NumberToString(SecureData.ShopData.Instance.m_PacksDataList[j].m_index) + "_" + card.name;
                // The added UIDragScrollView passes drags that start on the card to the scroll
                // view, so cards scroll instead of only receiving taps.
                card.AddComponent<UIDragScrollView>();
                // Turning off auto-resize keeps NGUI from fitting the collider back to the widget,
                // so the size set below stays.
                card.GetComponent<UIWidget>().autoResizeBoxCollider = false;

                // Do not delete these lines.
                Vector3 dddddr = card.GetComponent<BoxCollider>().size;
                // With gridsize 5 and a cellWidth of 200, the collider is 205 wide and exactly one
                // cell high.
                dddddr.x = gridPack.cellWidth + gridsize;
                dddddr.y = gridPack.cellHeight;

                card.GetComponent<BoxCollider>().size = dddddr;
                button1 = card.GetComponent<UIButton>();
                UIEventListener.Get(button1.gameObject).onClick += OnClick;
            }

            if (refObj.name == "grid_robot")
            {
                UIGrid gridRobot = refObj.GetComponent<UIGrid>();

                // Whether a robot appears is decided by RobotVisiblityHandler from its name and
                // list position.
                if (!RobotVisiblityHandler.Instance.RobotStatus(SecureData.ShopData.Instance.m_RobotsDataList[j].m_ItemName, j))
                {
                    continue;
                }
                eRobotCardName name = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), SecureData.ShopData.Instance.m_RobotsDataList[j].m_ItemName);

                {
                    GameObject robotCard = Globals.InstantiateBasicRobotCard(name, refObj.transform, eCardType.Basic).gameObject;
                    robotCard.name = NumberToString(SecureData.ShopData.Instance.m_RobotsDataList[j].m_index) + "_" + robotCard.name;
                    robotCard.AddComponent<UIDragScrollView>();
                    robotCard.GetComponent<UIWidget>().autoResizeBoxCollider = false;
                    // Do not delete these lines.
                    Vector3 dddddr = robotCard.GetComponent<BoxCollider>().size;
                    dddddr.x = gridRobot.cellWidth + gridsize;
                    dddddr.y = gridRobot.cellHeight;
                    robotCard.GetComponent<BoxCollider>().size = dddddr;
                    button2 = robotCard.GetComponent<UIButton>();
                    UIEventListener.Get(button2.gameObject).onClick += OnClick;

                    // Keeps handles to these two robots so ShowScreen can refresh their card info
                    // on later shows without rebuilding the grid.
                    if (name == eRobotCardName.duhh)
                    {
                        duhhHandle = robotCard.GetComponent<RobotCardHandler>();
                    }

                    if (name == eRobotCardName.tyrant)
                    {
                        tyrantHandle = robotCard.GetComponent<RobotCardHandler>();
                    }
                }

            }

            if (refObj.name == "grid_support")
            {
                UIGrid gridSupport = refObj.GetComponent<UIGrid>();

                // An inactive support card is still shown when its data lists at least one robot
                // and the player owns the first one; with a null or empty robot list it is
                // skipped.
                if (!SecureData.ShopData.Instance.m_SupportCardDataList[j].m_eProductStatus)
                {
                    eSupportCardID supportCardID_Temp = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), SecureData.ShopData.Instance.m_SupportCardDataList[j].m_ItemName);
                    StructSupportCard supportCardInfo_Temp = SupportCardInfo.Instance.GetSupportCardDetail(supportCardID_Temp);

                    if (supportCardInfo_Temp.RobotNameList == null)
                    {
                        continue;
                    }

                    if (supportCardInfo_Temp.RobotNameList.Count == 0)
                    {
                        continue;
                    }

                    if (!SecureData.PlayerGameData.Instance.IsCardOwned(eProductCategory.ROBOT_CARD, supportCardInfo_Temp.RobotNameList[0].ToString()))
                    {
                        continue;
                    }
                }

                eSupportCardID supportCardID = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), SecureData.ShopData.Instance.m_SupportCardDataList[j].m_ItemName);
                StructSupportCard supportCardInfo = SupportCardInfo.Instance.GetSupportCardDetail(supportCardID);
                // A non-PowerUp card whose first robot is the tyrant is hidden while the player
                // owns no tyrant, matching the lock BuyRobotCard applies.
                if (supportCardInfo.SupportCardInfluenceType != eSupportCardInfluenceType.PowerUp)
                {
                    if (supportCardInfo.RobotNameList[0] == eRobotCardName.tyrant)
                    {
                        if (SecureData.PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.tyrant) <= 0)
                        {
                            continue;
                        }
                    }
                }

                GameObject supportCard = Globals.InstantiateSuportCard(supportCardID, refObj.transform, eCardType.Basic).gameObject;
                supportCard.name = NumberToString(SecureData.ShopData.Instance.m_SupportCardDataList[j].m_index) + "_" + supportCard.name;

                // Robot-category cards whose first robot the player owns get a "+" in front of
                // their name; BuySupportCard still finds the item name after the first underscore.
                if (supportCardInfo.SupportCardInfluenceType == eSupportCardInfluenceType.Catagery_Robots)
                {
                    if (SecureData.PlayerGameData.Instance.GetRobotCardQuantity(supportCardInfo.RobotNameList[0]) > 0)
                    {
                        supportCard.name = "+" + supportCard.name;
                    }
                }

                supportCard.AddComponent<UIDragScrollView>();
                supportCard.GetComponent<UIWidget>().autoResizeBoxCollider = false;
                // Do not delete these lines.
                Vector3 dddddr = supportCard.GetComponent<BoxCollider>().size;
                dddddr.x = gridSupport.cellWidth + gridsize;
                dddddr.y = gridSupport.cellHeight;
                supportCard.GetComponent<BoxCollider>().size = dddddr;
                button3 = supportCard.GetComponent<UIButton>();
                UIEventListener.Get(button3.gameObject).onClick += OnClick;
            }

            // Each synergy pack object holds two cards named "0_<item>" and "1_<item>". Both are
            // renamed to the bare item name and tapping either opens the purchase for that item,
            // and these cards get neither OnClick nor a drag handler.
            if (refObj.name == "grid_synergy")
            {
                SecureData.ShopData.ShopItemData shopItemDatasynergyPack = SecureData.ShopData.Instance.m_SynergyPackDataList[j];
                if (!shopItemDatasynergyPack.m_eProductStatus)
                {
                    continue;
                }

                ePassiveSkills passiveSkill = (ePassiveSkills)Enum.Parse(typeof(ePassiveSkills), shopItemDatasynergyPack.m_ItemName);

                SynergyPackHandler synergyPack = Globals.InstantiateSynergyPack(passiveSkill, refObj.transform, eCardType.Basic, eRobotCardName.none);

                if (synergyPack != null)
                {
                    GameObject gameObject = synergyPack.gameObject;

                    gameObject.name = NumberToString(shopItemDatasynergyPack.m_index) + "_" + gameObject.name;

                    // FindTransform must find both child cards; the .transform access on a null
                    // result would throw.
                    Transform card_0 = Utility.FindTransform(gameObject.transform, "0_" + shopItemDatasynergyPack.m_ItemName).transform;
                    card_0.name = shopItemDatasynergyPack.m_ItemName;
                    UIEventListener.Get(card_0.gameObject).onClick += BuySynergyPack;

                    Transform card_1 = Utility.FindTransform(gameObject.transform, "1_" + shopItemDatasynergyPack.m_ItemName).transform;
                    card_1.name = shopItemDatasynergyPack.m_ItemName;
                    UIEventListener.Get(card_1.gameObject).onClick += BuySynergyPack;
                }
            }

            // Tutorial cards are built only in checkpoint 1, state 3. Outside that state this grid
            // stays empty, and ShowShopSubScreen builds it again on the next visit.
            if (refObj.name == "ftue_grid_robot")
            {
                UIGrid gridRobot = refObj.GetComponent<UIGrid>();
                if ((Globals.IsFTUEActive) && (FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_1) && (FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3))
                {
                    // Only the first ten names of ftueRobotShop are used, and the list-count loop
                    // bound can end earlier.
                    if (j < 10)
                    {

                        eRobotCardName robot_Temp = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), ftueRobotShop[j]);

                        // Each tutorial card gets a wrapper panel at depth 200 and 0.15 alpha,
                        // which shows the other cards dimmed. The wrapper is on layer 17 and is
                        // named like its card, so the grid sorts the wrappers.
                        GameObject go = new GameObject();
                        UIPanel panel = go.AddComponent<UIPanel>();
                        panel.depth = 200;
                        panel.alpha = 0.15f;
                        go.layer = 17;

                        GameObject robotCard = Globals.InstantiateBasicRobotCard(robot_Temp, go.transform, eCardType.Basic).gameObject;
                        // The wrapper is named before the card is renamed, so both get the same
                        // prefix, for example "003_" plus the card's original name.
                        go.name = NumberToString(j) + "_" + robotCard.name;
                        robotCard.name = NumberToString(j) + "_" + robotCard.name;
                        robotCard.AddComponent<UIDragScrollView>();
                        robotCard.GetComponent<UIWidget>().autoResizeBoxCollider = false;

                        // Do not delete these lines.
                        Vector3 dddddr = robotCard.GetComponent<BoxCollider>().size;
                        dddddr.x = gridRobot.cellWidth + gridsize;
                        dddddr.y = gridRobot.cellHeight;

                        robotCard.GetComponent<BoxCollider>().size = dddddr;
                        
                        // The wrapper is placed in the grid only after the card is set up, and its
                        // local position, scale and rotation are reset for the grid to position.
                        go.transform.parent = refObj.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        go.transform.rotation = Quaternion.identity;

                        // Cards 3, 5 and 7 are the only ones hooked to OnClick. They pulse between
                        // scale 1 and 1.05 every 0.3 s, get full alpha at depth 380, and carry an
                        // intro object named store_robot_intro plus the index, which
                        // ShowShopSubScreen looks up by that name.
                        if (j == 3 || j == 5 || j == 7)
                        {
                            robotCard.AddComponent<UIDragScrollView>();
                            TweenScale ts = robotCard.AddComponent<TweenScale>();
                            ts.to = new Vector3(1.05f, 1.05f, 1.05f);
                            ts.from = Vector3.one;
                            ts.duration = 0.3f;
                            ts.style = UITweener.Style.PingPong;

                            // The intro prefab is parented to the card's wrapper panel, so it
                            // draws at the raised depth and alpha set next.
                            GameObject storeRobot = (GameObject)GameObject.Instantiate(AssetBundles.LoadResource("Prefabs/store_robot_intro", typeof(GameObject)));
                            storeRobot.name = "store_robot_intro" + j;
                            storeRobot.transform.parent = panel.transform;

                            panel.alpha = 1.0f;
                            panel.depth = 380;
                            

                            button2 = robotCard.GetComponent<UIButton>();
                            UIEventListener.Get(button2.gameObject).onClick += OnClick;
                        }
                    }
                }
            }

            if (refObj.name == "grid_buff")
            {
                UIGrid gridBuff = refObj.GetComponent<UIGrid>();

                // Buff cards with product status off are skipped; the rest are built the same way
                // as packs.
                if (!SecureData.ShopData.Instance.m_buffDataList[j].m_eProductStatus)
                {
                    continue;
                }

                eBuffs buffID = (eBuffs)Enum.Parse(typeof(eBuffs), SecureData.ShopData.Instance.m_buffDataList[j].m_ItemName);

                GameObject buffCard = Globals.InstantiateBuffCard(buffID, refObj.transform, eCardType.Basic).gameObject;
                buffCard.name = NumberToString(SecureData.ShopData.Instance.m_buffDataList[j].m_index) + "_" + buffCard.name;

                buffCard.AddComponent<UIDragScrollView>();
                buffCard.GetComponent<UIWidget>().autoResizeBoxCollider = false;
                // Do not delete these lines.
                Vector3 dddddr = buffCard.GetComponent<BoxCollider>().size;
                dddddr.x = gridBuff.cellWidth + gridsize;
                dddddr.y = gridBuff.cellHeight;

                buffCard.GetComponent<BoxCollider>().size = dddddr;
                button2 = buffCard.GetComponent<UIButton>();
                UIEventListener.Get(button2.gameObject).onClick += OnClick;
            }
        }

        // Robot and support grids get two placeholder cards after the real ones. They have no
        // click handler, and "999_Empty" puts them after any index below 999 when names are
        // sorted.
        if (refObj.name == "grid_robot" || refObj.name == "grid_support")
        {
            for (int j = 0; j < 2; j++)
            {
                UIGrid grid = refObj.GetComponent<UIGrid>();
                GameObject empty = Globals.InstantiateEmptyCard(refObj.transform);
                empty.name = "999_Empty";
                empty.AddComponent<UIDragScrollView>();
                // The empty card needs a BoxCollider added here before its size can be set below.
                empty.AddComponent<BoxCollider>();
                empty.GetComponent<UIWidget>().autoResizeBoxCollider = false;

                // Do not delete these lines.
                Vector3 dddddr = empty.GetComponent<BoxCollider>().size;
                dddddr.x = grid.cellWidth + gridsize;
                dddddr.y = grid.cellHeight;

                empty.GetComponent<BoxCollider>().size = dddddr;
            }
        }
        if (refObj.name == "grid_pack")
        {
            // Half the created pack cards, rounded up, go on each row, so they fill two rows; for
            // example 7 cards give (7 >> 1) + 1 = 4 per line.
            refObj.GetComponent<UIGrid>().maxPerLine = (refObj.transform.childCount >> 1) + (refObj.transform.childCount %2 );
        }
    

        // Asks the grid to lay out its children on its next update instead of at once, which is
        // why ShowShopSubScreen delays ResetPosition.
        refObj.GetComponent<UIGrid>().repositionNow = true;
    }

	void Update() 
	{
    }

    /// <summary>
    /// Pads a number with leading zeros to at least three digits, so card names sort by index as
    /// text: 7 gives "007", 42 gives "042", and 123 or 1234 are unchanged.
    /// </summary>
    private string NumberToString(int number)
    {
        string number_Str = number.ToString();
        number_Str = ((number_Str.Length == 1) ? "00" + number_Str : (number_Str.Length == 2) ? "0" + number_Str : number_Str);
        return number_Str;
    }

    /// <summary>
    /// The device back key does the same as the on-screen back button and pops the screen.
    /// </summary>
    public void DeviceBackKeyPressed()
    {
        BackButtonPressed();
    }
}
