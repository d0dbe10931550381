/*
 * Builds and shows the deck screen, a tabbed view of the player's robot cards, support cards,
 * synergy packs, sellable duplicates and buff cards, each filled into its own NGUI grid from
 * SecureData.PlayerGameData. Start looks up the scroll views, grids and tab buttons and hooks each
 * tab toggle to OnChange, which calls ShowShopSubScreen; that method fills a grid through the
 * matching Deck*Mode method and LoadItems only while the grid is still empty. Card names carry a
 * prefix such as "0_" or "1_", which OnClick and the select and sell handlers read to route clicks
 * and to recover the card's enum name. HideScreen destroys every built card, so the next visit
 * rebuilds each grid from current data. While the screen is enabled, a successful sale reported by
 * SecureData.InAppPurchase lowers the owned count and updates or removes the matching cards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using ZalreLia;


public class DeckScreen : BaseScreen, IScreen
{

	/// <summary>
	/// The numeric values are stored in each tab button's methodIndex and cast back in OnChange, so
	/// reordering members changes which tab a button opens.
	/// </summary>
	public enum DeckType
	{
		deckRobots = 0,
		deckSupportCard,
		deckSynergyTeam,
		deckSellCard,
		deckBuffCard,
	}

	// sub screens
	[SerializeField]
	private GameObject robot_root;

	/// <summary>
	/// Each root holds one tab's cards; LoadItems picks what to build by the root's name, so these
	/// must be the objects named "grid_support", "grid_sell", "grid_synergy" and "grid_buff" (and
	/// "grid_robot" for robot_root) for any card to appear.
	/// </summary>
	[SerializeField]
	private GameObject supportCard_root;

	[SerializeField]
	private GameObject sell_root;

	[SerializeField]
	private GameObject synergy_root;

	[SerializeField]
	private GameObject buff_root;


	/// <summary>
	/// Shown by ShowShopSubScreen or sellSuccessfull with a localized message when the open tab
	/// ends up with no cards, and hidden again on every tab switch.
	/// </summary>
	private UILabel no_item_msg;

	// header buttons
	private UIButton buttonRobortCard;
	private UIButton buttonSupportCard;
	private UIButton buttonSellCard;
	private UIButton buttonSynergyPack;
	private UIButton buttonBuffCard;

	// base button || ok , cancel message
	private UIButton button2;
	/// <summary>
	/// Hold the UIButton of the card most recently built in LoadItems; each new card overwrites
	/// them.
	/// </summary>
	private UIButton button3;
	private UIButton button4;

	/// <summary>
	/// Set to the requested tab at the start of every ShowShopSubScreen call, including calls that
	/// then return early because the grid is already built.
	/// </summary>
	private DeckType m_CurrentSubScreen;
	private UIToggle currentToggle;
	private Transform synergy_scroll_bar;

	private UIScrollView m_ScrollView_robot;
	private UIGrid m_grid_robot;
	private UIScrollView m_ScrollView_support;
	private UIGrid m_grid_support;
	private UIScrollView m_ScrollView_sell;
	private UIGrid m_grid_sell;
	private UIScrollView m_ScrollView_buff;
	private UIGrid m_grid_buff;

	/// <summary>
	/// Record the panel's local position right after ResetPosition for the robot, support, sell and
	/// buff views respectively.
	/// </summary>
	Vector3 startingScrollPosition = Vector3.zero;
	Vector3 startingScrollPosition1 = Vector3.zero;
	Vector3 startingScrollPosition2 = Vector3.zero;
	Vector3 startingScrollPosition3 = Vector3.zero;
	/// <summary>
	/// Buff types with a quantity above zero, rebuilt by DeckBuffCardMode; LoadItems indexes it by
	/// position, so it must be filled before the buff grid loads.
	/// </summary>
	List<eBuffs> ownedBuffCardList;
	//
	// Unity Method
	//

	void Start()
	{
		// The lookups in GetAllHandler rely on the transforms the base class provides, so the base
		// start runs first.
		base.Start();
		GetAllHandler();
	}

	private void OnEnable()
	{
		// Subscribing only while enabled means sales finishing while the screen is hidden do not
		// touch these grids; OnDisable removes the same handler.
		SecureData.InAppPurchase.sellSuccessfull += sellSuccessfull;
	}

	private void OnDisable()
	{
		SecureData.InAppPurchase.sellSuccessfull -= sellSuccessfull;
	}

	/// <summary>
	/// Mirrors a completed sale in the UI: finds the sell-grid card and the deck-grid card whose
	/// names contain the item name, takes one card off the owned quantity, then updates or removes
	/// the sell entry. The sell grid shows the quantity minus one as the sellable number, so with 3
	/// owned a sale leaves 2 and the label reads "X 1"; the next sale leaves 1, which is below 2,
	/// so the sell card is destroyed and the grid repositioned.
	/// </summary>
	private void sellSuccessfull(string purchaseId)
	{
		SecureData.ShopData.ShopItemData mItem = SecureData.ShopData.Instance.GetItemData(purchaseId);

		GameObject itemRef = null;
		GameObject itemRefOnGrid = null;

		// Matching uses Contains because grid names carry a prefix such as "1_" in front of the
		// item name; the first match wins.
		for (int i = 0; i < sell_root.transform.childCount; i++)
		{
			if (sell_root.transform.GetChild(i).name.Contains(mItem.m_ItemName))
			{
				itemRef = sell_root.transform.GetChild(i).gameObject;
				break;
			}
		}
		// The deck grid is searched only for robot and support items, since only those two
		// categories have a deck entry to update.
		if (mItem.m_ProductCategory == eProductCategory.ROBOT_CARD)
		{
			for (int i = 0; i < robot_root.transform.childCount; i++)
			{
				if (robot_root.transform.GetChild(i).name.Contains(mItem.m_ItemName))
				{
					itemRefOnGrid = robot_root.transform.GetChild(i).gameObject;
					break;
				}
			}
		}
		else if (mItem.m_ProductCategory == eProductCategory.SUPPORT_CARD)
		{
			for (int i = 0; i < supportCard_root.transform.childCount; i++)
			{
				if (supportCard_root.transform.GetChild(i).name.Contains(mItem.m_ItemName))
				{
					itemRefOnGrid = supportCard_root.transform.GetChild(i).gameObject;
					break;
				}
			}
		}


		// Nothing changes unless the card was found on the sell grid; the category then decides
		// which enum the item name parses into.
		if (itemRef != null && mItem.m_ProductCategory == eProductCategory.ROBOT_CARD)
		{
			eRobotCardName mRobotType = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), mItem.m_ItemName);
			SecureData.PlayerGameData.Instance.DecreaseRobotCardByValue(mRobotType, 1);

			if (SecureData.PlayerGameData.Instance.GetRobotCardQuantity(mRobotType) < 2)
			{
				NGUITools.Destroy(itemRef);
				sell_root.GetComponent<UIGrid>().Reposition();
			}
			else
			{
				// Shows the new quantity minus one, the copy count still available to sell.
				Utility.FindTransform(itemRef.transform, "quantity_value").GetComponent<UILabel>().text = "X " + (SecureData.PlayerGameData.Instance.GetRobotCardQuantity(mRobotType) - 1).ToString();
			}

			if (itemRefOnGrid != null)
			{
				// The deck grid shows the full owned quantity, not the sellable count.
				Utility.FindTransform(itemRefOnGrid.transform, "quantity_value").GetComponent<UILabel>().text = "X " + SecureData.PlayerGameData.Instance.GetRobotCardQuantity(mRobotType);
			}
		}
		else if (itemRef != null && mItem.m_ProductCategory == eProductCategory.SUPPORT_CARD)
		{
			eSupportCardID mSupportId = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), mItem.m_ItemName);
			SecureData.PlayerGameData.Instance.DecreaseSupportCardByValue(mSupportId, 1);

			if (SecureData.PlayerGameData.Instance.GetSupportCardQuantity(mSupportId) < 2)
			{
				NGUITools.Destroy(itemRef);
				sell_root.GetComponent<UIGrid>().Reposition();
			}
			else
			{
				Utility.FindTransform(itemRef.transform, "quantity_value").GetComponent<UILabel>().text = "X " + (SecureData.PlayerGameData.Instance.GetSupportCardQuantity(mSupportId) - 1).ToString();
			}

			if (itemRefOnGrid != null)
			{
				Utility.FindTransform(itemRefOnGrid.transform, "quantity_value").GetComponent<UILabel>().text = "X " + SecureData.PlayerGameData.Instance.GetSupportCardQuantity(mSupportId);
			}
		}

		// If the sale emptied the sell grid, the empty-sell message replaces it.
		if (sell_root.transform.childCount <= 0)
		{
			no_item_msg.gameObject.SetActive(true);
			no_item_msg.text = I2.Loc.ScriptLocalization.Get("no_sell_card_msg");
		}
			
	}
	//
	//  Public Method
	//

	public void GetAllHandler()
	{
		// Each scroll view is found under m_Center by name and its grid under the scroll view; a
		// missing name here fails at startup.
		m_ScrollView_robot = m_Center.Find("robot_scroll_view").GetComponent<UIScrollView>();
		m_grid_robot = m_ScrollView_robot.transform.Find("grid_robot").GetComponent<UIGrid>();

		m_ScrollView_support = m_Center.Find("support_scroll_view").GetComponent<UIScrollView>();
		m_grid_support = m_ScrollView_support.transform.Find("grid_support").GetComponent<UIGrid>();

		m_ScrollView_sell = m_Center.Find("sell_scroll_view").GetComponent<UIScrollView>();
		m_grid_sell = m_ScrollView_sell.transform.Find("grid_sell").GetComponent<UIGrid>();

		m_ScrollView_buff = m_Center.Find("buff_scroll_view").GetComponent<UIScrollView>();
		m_grid_buff = m_ScrollView_buff.transform.Find("grid_buff").GetComponent<UIGrid>();

		// Tab buttons live under m_Bottom and are found by name at any depth through
		// Utility.FindTransform.
		buttonRobortCard = Utility.FindTransform(m_Bottom, "DeckRobotsButton").gameObject.GetComponent<UIButton>();
		buttonSupportCard = Utility.FindTransform(m_Bottom, "DeckSupportCardsButton").gameObject.GetComponent<UIButton>();
		buttonSellCard = Utility.FindTransform(m_Bottom, "DeckSellCardsButton").gameObject.GetComponent<UIButton>();
		buttonSynergyPack = Utility.FindTransform(m_Bottom, "DeckSynergyTeamButton").gameObject.GetComponent<UIButton>();
		buttonBuffCard = Utility.FindTransform(m_Bottom, "DeckBuffCardsButton").gameObject.GetComponent<UIButton>();

		no_item_msg= Utility.FindTransform(m_Center, "no_item_msg").gameObject.GetComponent<UILabel>();
		synergy_scroll_bar = Utility.FindTransform(m_Center, "synergy_scroll_bar");

		//set method index
		buttonRobortCard.methodIndex = (int)DeckType.deckRobots;
		buttonSupportCard.methodIndex = (int)DeckType.deckSupportCard;
		buttonSellCard.methodIndex = (int)DeckType.deckSellCard;
		buttonSynergyPack.methodIndex = (int)DeckType.deckSynergyTeam;
		buttonBuffCard.methodIndex = (int)DeckType.deckBuffCard;

		// All five toggles share OnChange; UIToggle.current identifies the sender when it runs.
		EventDelegate.Add(buttonRobortCard.GetComponent<UIToggle>().onChange, new EventDelegate.Callback(OnChange));
		EventDelegate.Add(buttonSupportCard.GetComponent<UIToggle>().onChange, new EventDelegate.Callback(OnChange));
		EventDelegate.Add(buttonSellCard.GetComponent<UIToggle>().onChange, new EventDelegate.Callback(OnChange));
		EventDelegate.Add(buttonSynergyPack.GetComponent<UIToggle>().onChange, new EventDelegate.Callback(OnChange));
		EventDelegate.Add(buttonBuffCard.GetComponent<UIToggle>().onChange, new EventDelegate.Callback(OnChange));
	}

	/// <summary>
	/// Toggle groups fire onChange both for the toggle switching on and the one switching off, so
	/// only the toggle whose value is now true opens its tab.
	/// </summary>
	public void OnChange()
	{
		UIButton button = UIToggle.current.GetComponent<UIButton>();
		UIToggle toggle = UIToggle.current.GetComponent<UIToggle>();

		if (!toggle.value)
		{
			return;
		}
		ShowShopSubScreen((DeckType)button.methodIndex);
	}

	/// <summary>
	/// Opens one tab. A grid that already has children is treated as built and the method returns
	/// before rebuilding, resizing or sending analytics; otherwise it fills the grid, resets its
	/// scroll view, checks the tab's toggle, shows the tab's empty message when nothing was built,
	/// and sends an analytics event for the tab.
	/// </summary>
	private void ShowShopSubScreen(DeckType type)
	{
		m_CurrentSubScreen = type;
		// The message is hidden first so a tab with cards never keeps another tab's empty text.
		no_item_msg.gameObject.SetActive(false);
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);

		// Hide the synegy bar
		if (type != DeckType.deckSynergyTeam)
		{
			synergy_scroll_bar.gameObject.SetActive(false);
		}

		switch (type)
		{
			case DeckType.deckRobots:
				int robotCount = robot_root.transform.childCount;
				if (robotCount != 0)
				{
					return;
				}
				DeckRobotsMode(robot_root);
				ResetPosition(type);
				// Setting the toggle keeps the tab buttons in step when the tab was opened from
				// ShowScreen rather than by a tap.
				buttonRobortCard.GetComponent<UIToggle>().value = true;


				if (robot_root.transform.childCount <= 0)
				{
					no_item_msg.gameObject.SetActive(true);
					no_item_msg.text = I2.Loc.ScriptLocalization.Get("no_own_robot_msg");
				}

				ZalreLiaManager.SendAnalyticsEvent("Deck", "Robots");
				break;
			case DeckType.deckSupportCard:
				int supportCount = supportCard_root.transform.childCount;
				if (supportCount != 0)
				{
					return;
				}
				DeckSupportCardMode(supportCard_root);
				ResetPosition(type);
				buttonSupportCard.GetComponent<UIToggle>().value = true;
				if (supportCard_root.transform.childCount <= 0)
				{
					no_item_msg.gameObject.SetActive(true);
					no_item_msg.text = I2.Loc.ScriptLocalization.Get("no_own_support_card_msg");
				}

				ZalreLiaManager.SendAnalyticsEvent("Deck", "Powercard");
				break;
			case DeckType.deckSynergyTeam:
				int synergyCnt = synergy_root.transform.childCount;
				if (synergyCnt != 0)
				{
					return;
				}
				// The synergy grid is filled without ResetPosition; ResetPosition has no synergy
				// case.
				DeckSynergyPackMode(synergy_root);
				buttonSynergyPack.GetComponent<UIToggle>().value = true;
				if (synergy_root.transform.childCount <= 0)
				{
					no_item_msg.gameObject.SetActive(true);
					no_item_msg.text = I2.Loc.ScriptLocalization.Get("no_own_synergy_msg");
				}

				synergy_scroll_bar.gameObject.SetActive(synergy_root.transform.childCount > 0);

				ZalreLiaManager.SendAnalyticsEvent("Deck", "Synergy");
				break;
			case DeckType.deckSellCard:
				int SellCount = sell_root.transform.childCount;
				if (SellCount != 0)
				{
					return;
				}
				// The sell tab lists both robot and support duplicates, built by DeckCardMode.
				DeckCardMode(sell_root);
				ResetPosition(type);
				buttonSellCard.GetComponent<UIToggle>().value = true;
				if (sell_root.transform.childCount <= 0)
				{
					no_item_msg.gameObject.SetActive(true);
					no_item_msg.text = I2.Loc.ScriptLocalization.Get("no_sell_card_msg");
				}
				ZalreLiaManager.SendAnalyticsEvent("Deck", "Sell");
				break;
			case DeckType.deckBuffCard:
				int buffCount = buff_root.transform.childCount;
				if (buffCount != 0)
				{
					return;
				}
				DeckBuffCardMode(buff_root);
				ResetPosition(type);
				buttonBuffCard.GetComponent<UIToggle>().value = true;
				if (buff_root.transform.childCount <= 0)
				{
					no_item_msg.gameObject.SetActive(true);
					no_item_msg.text = I2.Loc.ScriptLocalization.Get("no_own_buff_card_msg");
				}

				ZalreLiaManager.SendAnalyticsEvent("Deck", "Buffcard");
				break;
		}
	}



	#region IScreen implementation
	public void InitScreen()
	{
	}

	/// <summary>
	/// Opens on the robots tab unless the screen was pushed with a non-null argument, which is then
	/// cast to the DeckType to open; the cast throws if obj holds anything but a DeckType.
	/// </summary>
	public void ShowScreen(object obj, int index, int subIndex)
	{
		transform.gameObject.SetActive(true);
		DeckType type = DeckType.deckRobots;
		if (m_MainMenuController.ScreenAppearedThrough == ScreenAppear.THROUGH_PUSH)
		{
			if (obj != null)
			{
				type = (DeckType)obj;
			}
		}
		ShowShopSubScreen(type);
	}

	/// <summary>
	/// Sizes the tab's clip region to a width of twice the negated x position of m_Left and a fixed
	/// height of 572, then snaps the scroll view back to its start. With m_Left at x = -480 the
	/// clip width is 960.
	/// </summary>
	private void ResetPosition(DeckType type)
	{
		switch (type)
		{
			case DeckType.deckRobots:
				m_ScrollView_robot.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, (m_Left.localPosition.x * -2f), 572f);

				m_ScrollView_robot.ResetPosition();
				// The position read after the reset is kept as that view's starting scroll
				// position.
				startingScrollPosition = m_ScrollView_robot.panel.cachedTransform.localPosition;           
				Debug.Log(" ******** deckRobots" );
				break;
			case DeckType.deckSupportCard:
				m_ScrollView_support.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, (m_Left.localPosition.x * -2f), 572f);
				m_ScrollView_support.ResetPosition();
				startingScrollPosition1 = m_ScrollView_support.panel.cachedTransform.localPosition;
				Debug.Log(" ******** deckSupportCard" );
				break;
			case DeckType.deckSellCard:
				m_ScrollView_sell.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, (m_Left.localPosition.x * -2f), 572f);
				m_ScrollView_sell.ResetPosition();
				startingScrollPosition2 = m_ScrollView_sell.panel.cachedTransform.localPosition;
				Debug.Log(" ******** deckSellCard" );
				break;
			case DeckType.deckBuffCard:
				m_ScrollView_buff.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, (m_Left.localPosition.x * -2f), 572f);
				m_ScrollView_buff.ResetPosition();
				startingScrollPosition3 = m_ScrollView_buff.panel.cachedTransform.localPosition;
				Debug.Log(" ******** deckBuffCard" );
				break;
		}
	}

	/// <summary>
	/// Clears every tab's cards so the next ShowShopSubScreen sees empty grids and rebuilds from
	/// current player data, then deactivates the screen.
	/// </summary>
	public void HideScreen()
	{
		// Each pass destroys child 0; the loop ends only because each destroyed child leaves its
		// parent at once, so GetChild(0) reaches the next one.
		while (robot_root.transform.childCount > 0)
		{
			NGUITools.Destroy(robot_root.transform.GetChild(0).gameObject); ;
		}

		while (supportCard_root.transform.childCount > 0)
		{
			NGUITools.Destroy(supportCard_root.transform.GetChild(0).gameObject);
		}

		while (sell_root.transform.childCount > 0)
		{
			NGUITools.Destroy(sell_root.transform.GetChild(0).gameObject);
		}

		while (synergy_root.transform.childCount > 0)
		{
			NGUITools.Destroy(synergy_root.transform.GetChild(0).gameObject);
		}
		while (buff_root.transform.childCount > 0)
		{
			NGUITools.Destroy(buff_root.transform.GetChild(0).gameObject);
		}

		transform.gameObject.SetActive(false);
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
	/// Leaving the deck screen pops it from the main menu's screen stack.
	/// </summary>
	public void BackButtonPressed()
	{
		m_MainMenuController.PopScreen();
	}

	/// <summary>
	/// Single click handler for every built card; it plays the tap sound and routes by the name of
	/// the card's parent grid.
	/// </summary>
	public void OnClick(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		if (obj.transform.parent.name == "grid_robot")
		{
			RobotCardSelect(obj);
		}
		else if (obj.transform.parent.name == "grid_support")
		{
			SupportCardSelect(obj);
		}
		else if (obj.transform.parent.name == "grid_sell")
		{
			// In the sell grid, robot cards are named with a "0_" prefix and support cards with
			// "1_", so the first character tells the two apart.
			if (obj.name[0] == ('0'))
			{
				SellRobotCard(obj);
			}
			else
			{
				SellSupportCard(obj);
			}
		}
		else if (obj.transform.parent.name == "grid_buff")
		{
			BuffCardSelect(obj);
		}
	}

	/// <summary>
	/// Strips the two-character prefix such as "0_" and parses the rest as a robot card name, then
	/// pushes the upgrade screen with that robot.
	/// </summary>
	private void RobotCardSelect(GameObject robotCard)
	{
		eRobotCardName mRobotType = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), robotCard.name.Substring(2));
		m_MainMenuController.PushScreen("upgrade_card_screen", mRobotType);
	}

	/// <summary>
	/// Shows a details popup for a support card: the description template gets "*" replaced by the
	/// card's percentage times 100 rounded up (0.15 becomes 15) and "_" replaced by the localized
	/// name of the first robot in its list.
	/// </summary>
	private void SupportCardSelect(GameObject supportCard)
	{
		Debug.Log("SupportCardSelect>>" + supportCard);

		SecureData.ShopData.ShopItemData mItem = SecureData.ShopData.Instance.GetItemDataFromItemName(supportCard.name.Substring(2));

		PopUpController.ButtonMode buttonMode = PopUpController.ButtonMode.WITHOUT_BUTTONS;

		string msgTitle = I2.Loc.ScriptLocalization.Get("power_card_details_text").ToUpper();
		eSupportCardID tempSuppoertId = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), mItem.m_ItemName);
		StructSupportCard item = SupportCardInfo.Instance.GetSupportCardDetail(tempSuppoertId);
		string desc = I2.Loc.ScriptLocalization.Get("robot_supportCard_" + item.SupportCardType + "_buy_msg");
		desc = desc.Replace("*", Mathf.Ceil(item.Percentage * 100).ToString());
		desc = desc.Replace("_", I2.Loc.ScriptLocalization.Get(GameProgressionController.Instance.GetRobotCardBasicInfo(item.RobotNameList[0]).robotName + "_name"));
		string ownOrNot = I2.Loc.ScriptLocalization.Get("currently_active_text");
		// The card counts as active if it influences all robots or if the player owns at least one
		// of the first robot in its list; otherwise it is marked inactive.
		if (item.SupportCardInfluenceType == eSupportCardInfluenceType.AllRobot)
		{
			ownOrNot = I2.Loc.ScriptLocalization.Get("currently_active_text");
		}
		else if (SecureData.PlayerGameData.Instance.GetRobotCardQuantity(item.RobotNameList[0]) > 0)
		{
			ownOrNot = I2.Loc.ScriptLocalization.Get("currently_active_text");
		}
		else
		{
			ownOrNot = I2.Loc.ScriptLocalization.Get("currently_inactive_text");
		}

		string[] btnText = {
							I2.Loc.ScriptLocalization.Get("ok_text")
							};

		// One default button state, matching the single OK label.
		PopUpController.ButtonStates[] btnStatus = new PopUpController.ButtonStates[1];

		// The popup receives a fresh copy of the clicked card, so the card in the grid stays in
		// place.
		Transform mCard = Instantiate(supportCard).transform;

		PopUpController.Instance.ShowImgMsgPopUp(buttonMode,
												 msgTitle, desc, ownOrNot,
												 null, true,
												 btnText, btnStatus, mCard,
												 1.22f);
	}


	/// <summary>
	/// Synergy robot icons are not prefixed, so their whole object name is parsed as the robot card
	/// name before opening the upgrade screen.
	/// </summary>
	private void OnSynergyRobotClick(GameObject robotCard)
	{
		eRobotCardName mRobotType = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), robotCard.name);
		m_MainMenuController.PushScreen("upgrade_card_screen", mRobotType);
	}

	private void BuffCardSelect(GameObject buffCard)
	{
		Debug.Log("BuffCardSelect>>" + buffCard);
	}

	private void popUpBtnClicked(PopUpController.ButtonType buttonPressed)
	{
		switch (buttonPressed)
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
	/// The two-character prefix is removed to get the item name, and its shop data supplies the
	/// product ID for the sell popup; the result arrives later through sellSuccessfull.
	/// </summary>
	private void SellRobotCard(GameObject robotCard)
	{
		SecureData.ShopData.ShopItemData mItem = SecureData.ShopData.Instance.GetItemDataFromItemName(robotCard.name.Substring(2));
		SecureData.InAppPurchase.Instance.ShowProductSellPopup(mItem.m_ProductID);
	}

	private void SellSupportCard(GameObject supportCard)
	{
		SecureData.ShopData.ShopItemData mItem = SecureData.ShopData.Instance.GetItemDataFromItemName(supportCard.name.Substring(2));
		SecureData.InAppPurchase.Instance.ShowProductSellPopup(mItem.m_ProductID);
	}

	/// <summary>
	/// Each mode method sets the grid to a vertical arrangement with a per-line limit, then lets
	/// LoadItems build as many cards as the matching owned list has entries.
	/// </summary>
	public void DeckRobotsMode(GameObject refObj)
	{
		int mCount;
		mCount = SecureData.PlayerGameData.Instance.OwnedRobotCardNameList.Count;
		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		refObj.GetComponent<UIGrid>().maxPerLine = 2;

		LoadItems(refObj, mCount, 1);       
	}

	public void DeckSupportCardMode(GameObject refObj)
	{
		int mCount;
		mCount = SecureData.PlayerGameData.Instance.OwnSupportCardNameList.Count;
		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		refObj.GetComponent<UIGrid>().maxPerLine = 2;

		LoadItems(refObj, mCount, 2);
	}

	/// <summary>
	/// The first visit to the synergy tab sets ExporeSynergy to 1, records the Neural_Linking
	/// achievement at level 2 and saves stats, so this happens once per saved profile.
	/// </summary>
	public void DeckSynergyPackMode(GameObject refObj)
	{
		if(StatsData.Instance.ExporeSynergy == 0)
		{
			StatsData.Instance.ExporeSynergy = 1;
			StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null,LEVEL.LEVEL_2);
			StatsData.Instance.SaveToPrefs();
		}
		
		int mCount;
		mCount = SecureData.PlayerGameData.Instance.OwnedSynergyList.Count;
		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		// A limit of 0 lets the grid keep every pack in one line without wrapping.
		refObj.GetComponent<UIGrid>().maxPerLine = 0;
		foreach (ePassiveSkills mInfo in SecureData.PlayerGameData.Instance.OwnedSynergyList)
		{
			Debug.LogError("synergy " + mInfo);
		}

		LoadItems(refObj, mCount, 2);
	}

	/// <summary>
	/// The count is robots plus supports; LoadItems treats the first part of the index range as
	/// robots and the rest as supports.
	/// </summary>
	public void DeckCardMode(GameObject refObj)
	{
		int mCount;
		mCount = SecureData.PlayerGameData.Instance.OwnedRobotCardNameList.Count + SecureData.PlayerGameData.Instance.OwnSupportCardNameList.Count;
		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		refObj.GetComponent<UIGrid>().maxPerLine = 2;

		LoadItems(refObj, mCount, 2);
	}

	public void DeckBuffCardMode(GameObject refObj)
	{
		// Only the six buff types 0 to 5 are checked, and a type is listed when its quantity is
		// above zero.
		ownedBuffCardList = new List<eBuffs>();
		for (int i = 0; i < 6; i++)
		{
			if (SecureData.PlayerGameData.Instance.GetBuffCardQuantity((eBuffs)i) > 0)
			{
				ownedBuffCardList.Add((eBuffs)i);
			}
		}
		refObj.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
		refObj.GetComponent<UIGrid>().maxPerLine = 2;

		LoadItems(refObj, ownedBuffCardList.Count, 2);
	}

	/// <summary>
	/// Builds Mcount cards under refObj, choosing the card kind by the grid's name, then adds two
	/// blank placeholder cards to the robot, support and sell grids when any card exists, and asks
	/// the grid to reposition on its next update.
	/// </summary>
	public void LoadItems(GameObject refObj, int Mcount, int Type)
	{
		int colliderMargin = 5;
		List<ePassiveSkills> synergyPack = SecureData.PlayerGameData.Instance.OwnedSynergyList;

		for (int i = 0; i < Mcount; i++)
		{
			if (refObj.name == "grid_robot")
			{
				UIGrid grd = refObj.GetComponent<UIGrid>();

				GameObject mInstanceObj = Globals.InstantiateOwnRobotCard(SecureData.PlayerGameData.Instance.OwnedRobotCardNameList[i], refObj.transform, eCardType.DECK).gameObject;

				// The "0_" prefix is what RobotCardSelect and OnClick strip or test; card names
				// must keep this two-character form.
				mInstanceObj.name = "0_" + mInstanceObj.name; //appening type name for sorting in grid
				mInstanceObj.AddComponent<UIDragScrollView>();
				// Turning off automatic collider sizing keeps the widget from overwriting the
				// collider set here.
				mInstanceObj.GetComponent<UIWidget>().autoResizeBoxCollider = false;
				Vector3 updatedBC = mInstanceObj.GetComponent<BoxCollider>().size;
				// The collider spans a full cell plus 5 units in width and a full cell in height,
				// so a cell width of 200 gives 205; taps and drags anywhere in the cell reach the
				// card.
				updatedBC.x = grd.cellWidth + colliderMargin;
				updatedBC.y = grd.cellHeight;
				mInstanceObj.GetComponent<BoxCollider>().size = updatedBC;
				button2 = mInstanceObj.GetComponent<UIButton>();
				UIEventListener.Get(button2.gameObject).onClick += this.OnClick;
			}

			if (refObj.name == "grid_support")
			{
				UIGrid grd = refObj.GetComponent<UIGrid>();

				GameObject mInstanceObj = Globals.InstantiateSuportCard(SecureData.PlayerGameData.Instance.OwnSupportCardNameList[i], refObj.transform, eCardType.DECK).gameObject;

				mInstanceObj.name = "0_" + mInstanceObj.name;
				mInstanceObj.AddComponent<UIDragScrollView>();
				mInstanceObj.GetComponent<UIWidget>().autoResizeBoxCollider = false;

				Vector3 updatedBC = mInstanceObj.GetComponent<BoxCollider>().size;
				updatedBC.x = grd.cellWidth + colliderMargin;
				updatedBC.y = grd.cellHeight;
				mInstanceObj.GetComponent<BoxCollider>().size = updatedBC;

				button3 = mInstanceObj.GetComponent<UIButton>();
				UIEventListener.Get(button3.gameObject).onClick += this.OnClick;
			}

			if (refObj.name == "grid_synergy")
			{
				GameObject mInstanceObj = Globals.InstantiateSynergyPack(synergyPack[i], refObj.transform, eCardType.DECK, eRobotCardName.none).gameObject;

				mInstanceObj.name = "0_" + mInstanceObj.name;
				// Each synergy pack has slots robot_0 to robot_2, and the first child of each slot
				// gets the robot click handler.
				for (int j = 0; j < 3; j++)
				{
					Transform temp = Utility.FindTransform(mInstanceObj.transform, "robot_" + j).transform;

					if (temp.GetChild(0) != null)
					{
						UIEventListener.Get(temp.GetChild(0).gameObject).onClick += this.OnSynergyRobotClick;
					}
				}
			}

			if (refObj.name == "grid_sell")
			{
				UIGrid grd = refObj.GetComponent<UIGrid>();

				// Indices below the owned robot count are robots; the rest map into the support
				// list. With 3 robots and 2 supports, i from 0 to 2 reads robots and i of 3 and 4
				// reads supports 0 and 1.
				if (i < SecureData.PlayerGameData.Instance.OwnedRobotCardNameList.Count)
				{
					eRobotCardName mRobotType = SecureData.PlayerGameData.Instance.OwnedRobotCardNameList[i];
					// Only cards owned more than once are listed for sale, so at least one copy
					// always remains.
					if (SecureData.PlayerGameData.Instance.GetRobotCardQuantity(mRobotType) > 1)
					{
						GameObject mInstanceObj = Globals.InstantiateBasicRobotCard(SecureData.PlayerGameData.Instance.OwnedRobotCardNameList[i], refObj.transform, eCardType.Sell, false).gameObject;

						mInstanceObj.name = "0_" + mInstanceObj.name; //appening type name for soring up
						mInstanceObj.AddComponent<UIDragScrollView>();
						mInstanceObj.GetComponent<UIWidget>().autoResizeBoxCollider = false;

						Vector3 updatedBC = mInstanceObj.GetComponent<BoxCollider>().size;
						updatedBC.x = grd.cellWidth + colliderMargin;
						updatedBC.y = grd.cellHeight;

						mInstanceObj.GetComponent<BoxCollider>().size = updatedBC;

						button2 = mInstanceObj.GetComponent<UIButton>();
						UIEventListener.Get(button2.gameObject).onClick += this.OnClick;
					}
				}
				else
				{
					int index = i - SecureData.PlayerGameData.Instance.OwnedRobotCardNameList.Count;
					eSupportCardID mSupportId = SecureData.PlayerGameData.Instance.OwnSupportCardNameList[index];
					if (SecureData.PlayerGameData.Instance.GetSupportCardQuantity(mSupportId) > 1)
					{
						GameObject mInstanceObj = Globals.InstantiateSuportCard(SecureData.PlayerGameData.Instance.OwnSupportCardNameList[index], refObj.transform, eCardType.Sell).gameObject;

						mInstanceObj.name = "1_" + mInstanceObj.name; //appening type name for soring up
						mInstanceObj.AddComponent<UIDragScrollView>();
						mInstanceObj.GetComponent<UIWidget>().autoResizeBoxCollider = false;

						Vector3 updatedBC = mInstanceObj.GetComponent<BoxCollider>().size;
						updatedBC.x = grd.cellWidth + colliderMargin;
						updatedBC.y = grd.cellHeight;

						mInstanceObj.GetComponent<BoxCollider>().size = updatedBC;

						button3 = mInstanceObj.GetComponent<UIButton>();
						UIEventListener.Get(button3.gameObject).onClick += this.OnClick;
					}
				}
			}

			if (refObj.name == "grid_buff")
			{
				UIGrid grd = refObj.GetComponent<UIGrid>();

				GameObject mInstanceObj = Globals.InstantiateBuffCard(ownedBuffCardList[i], refObj.transform, eCardType.DECK).gameObject;

				// Buff cards are prefixed with their position instead of "0_", and clicks on them
				// only reach BuffCardSelect.
				mInstanceObj.name = i + "_" + mInstanceObj.name;
				mInstanceObj.AddComponent<UIDragScrollView>();
				mInstanceObj.GetComponent<UIWidget>().autoResizeBoxCollider = false;
	
				Vector3 updatedBC = mInstanceObj.GetComponent<BoxCollider>().size;
				updatedBC.x = grd.cellWidth + colliderMargin;
				updatedBC.y = grd.cellHeight;
				mInstanceObj.GetComponent<BoxCollider>().size = updatedBC;

				button3 = mInstanceObj.GetComponent<UIButton>();
				UIEventListener.Get(button3.gameObject).onClick += this.OnClick;
			}
		}

		// Placeholders are added only when the grid already holds a card, so an empty tab stays
		// empty and ShowShopSubScreen can still show its message.
		if (refObj.transform.childCount > 0)
		{
			if (refObj.name == "grid_robot" || refObj.name == "grid_support" || refObj.name == "grid_sell")
			{

				for (int j = 0; j < 2; j++)
				{
					UIGrid grd = refObj.GetComponent<UIGrid>();

					GameObject mInstanceObj = Globals.InstantiateEmptyCard(refObj.transform);

					// The "999_" name places these blanks after the numbered cards if the grid
					// sorts names alphabetically.
					mInstanceObj.name = "999_Empty"; //appening type name for soring up
					mInstanceObj.AddComponent<UIDragScrollView>();
					mInstanceObj.AddComponent<BoxCollider>();
					mInstanceObj.GetComponent<UIWidget>().autoResizeBoxCollider = false;

					Vector3 updatedBC = mInstanceObj.GetComponent<BoxCollider>().size;
					updatedBC.x = grd.cellWidth + colliderMargin;
					updatedBC.y = grd.cellHeight;

					mInstanceObj.GetComponent<BoxCollider>().size = updatedBC;
				}
			}
		}

		// The grid lays out its children on its next update rather than immediately.
		refObj.GetComponent<UIGrid>().repositionNow = true;

	}

	private void Update()
	{

	}

	/// <summary>
	/// The hardware back key behaves exactly like the on-screen back button.
	/// </summary>
	public void DeviceBackKeyPressed()
	{
		BackButtonPressed();
	}
	#endregion

}
