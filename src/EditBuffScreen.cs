/*
 * Pre-fight screen where the player attaches up to three buffs, one per slot beside each of their
 * robot cards, and then enters the game. Start calls GetAllHandler to cache slot labels, icons,
 * effect holders and card holders by fixed paths. ShowScreen places the robot cards and builds the
 * scrollable buff list only when the screen is pushed. A slot's chosen buff is read as the first
 * child of its slot grid, named after an eBuffs member. A "_purchasing" suffix marks a buff
 * awaiting an in-app purchase: the purchase callbacks strip or remove it, and HideScreen removes
 * it.
 */
using UnityEngine;

public class EditBuffScreen : BaseScreen, IScreen {

	private UIScrollView m_ScrollView;
	private UIGrid m_grid;
	private UIPanel m_DragDropRoot;
	private Transform m_SlotTree;
	private Transform m_Slot1;
	private Transform m_Slot2;
	private Transform m_Slot3;
	/// <summary>
	/// Each of these three-element arrays is indexed 0 to 2 for slots 1 to 3.
	/// </summary>
	private UIGrid[] m_SlotGrid = new UIGrid[3];
	private UILabel[] buff_name = new UILabel[3];
	private UISprite[] buff_icon = new UISprite[3];
	private UIButton next_button;
	private Transform[] card_holder = new Transform[3];
	private Transform[] vfx_holder = new Transform[3];
	/// <summary>
	/// Filled by PopulateBuffList. buffValueChanged walks this array, so it expects the list to
	/// have been built.
	/// </summary>
	private BuffCardHandler[] buffCardsArr;

	private Transform BuffInfoPanel;

	#region Start / Update
	// Use this for initialization
	void Start () {
		base.Start();
		GetAllHandler();
	}

	/// <summary>
	/// These subscriptions pair with the removals in OnDisable, so the handlers stay attached only
	/// while the object is active.
	/// </summary>
	void OnEnable()
	{
		EditBuffDropItemCard.buffValueChanged += buffValueChanged;
		SecureData.InAppPurchase.purchaseSuccessfull += purchaseSuccessfull;
		SecureData.InAppPurchase.purchaseFailed += purchaseFailed;

	}

	void OnDisable()
	{
		EditBuffDropItemCard.buffValueChanged -= buffValueChanged;
		SecureData.InAppPurchase.purchaseSuccessfull -= purchaseSuccessfull;
		SecureData.InAppPurchase.purchaseFailed -= purchaseFailed;
	}

	#endregion

	#region Public Interface Methods
	/// <summary>
	/// Function to Initialize objects reference
	/// </summary>
	public void GetAllHandler()
	{
		// Find returns null for a missing path, so a renamed child makes the chained GetComponent
		// call throw a NullReferenceException.
		m_ScrollView = m_Bottom.Find("ScrollBg/ScrollViewContainer/ScrollView").GetComponent<UIScrollView>();
		m_grid = m_ScrollView.transform.Find("ScrollGrid").GetComponent<UIGrid>();
		m_DragDropRoot = transform.Find("DragDropRoot").GetComponent<UIPanel>();

		m_SlotTree = m_Center.Find("SlotTree").transform;
		m_Slot1 = m_Center.Find("SlotTree/slotBg_1").transform;
		m_Slot2 = m_Center.Find("SlotTree/slotBg_2").transform;
		m_Slot3 = m_Center.Find("SlotTree/slotBg_3").transform;

		m_SlotGrid[0] = m_Slot1.Find("SlotGrid").GetComponent<UIGrid>();
		m_SlotGrid[1] = m_Slot2.Find("SlotGrid").GetComponent<UIGrid>();
		m_SlotGrid[2] = m_Slot3.Find("SlotGrid").GetComponent<UIGrid>();

		buff_name[0] = m_Slot1.Find("buff_name").GetComponent<UILabel>();
		buff_name[1] = m_Slot2.Find("buff_name").GetComponent<UILabel>();
		buff_name[2] = m_Slot3.Find("buff_name").GetComponent<UILabel>();
		// All slots start with the NONE title in red. HideScreen and purchaseFailed restore this
		// same look when they empty a slot.
		buff_name [0].text = buff_name [1].text = buff_name [2].text = I2.Loc.ScriptLocalization.Get (eBuffs.NONE+"_BUFF_title");
		buff_name [0].color = buff_name [1].color = buff_name [2].color = Color.red;

		buff_icon[0] = m_Slot1.Find("buff_holder/Sprite").GetComponent<UISprite>();
		buff_icon[1] = m_Slot2.Find("buff_holder/Sprite").GetComponent<UISprite>();
		buff_icon[2] = m_Slot3.Find("buff_holder/Sprite").GetComponent<UISprite>();

		vfx_holder [0] = m_Slot1.Find ("buff_holder/vfx_holder");
		vfx_holder [1] = m_Slot2.Find ("buff_holder/vfx_holder");
		vfx_holder [2] = m_Slot3.Find ("buff_holder/vfx_holder");
		// Each slot's vfx_holder gets its own effect instance. Later calls locate a child of it by
		// the name "<buff>_vfx".
		for (int i = 0; i < 3; i++) {
			GameObject obj = (GameObject)Instantiate (AssetBundles.LoadResource ("effects/buff/buff_icon_vfx", typeof(GameObject)));
			if (obj != null) {
				obj.transform.parent = vfx_holder [i].transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				obj.transform.rotation = Quaternion.identity;	
				obj.GetComponent<ChangeLayer>().enabled = true;
			}
		}

		card_holder [0] = m_Slot1.Find("card_holder_1");
		card_holder [1] = m_Slot2.Find("card_holder_2");
		card_holder [2] = m_Slot3.Find("card_holder_3");

		next_button = m_BottomRight.Find("next_button").GetComponent<UIButton>();
		UIEventListener.Get(next_button.gameObject).onClick += NextButtonClick;
	
		BuffInfoPanel = this.transform.Find ("BuffInfoPanel");
		UIEventListener.Get (Utility.FindTransform (BuffInfoPanel, "info_bg").gameObject).onClick += BuffInfoClicked;
		// The panel starts hidden; ShowScreen opens it only on the first show.
		BuffInfoPanel.gameObject.SetActive (false);
	}
		

	public void ShowScreen(object obj,int index,int subIndex)
	{
		transform.gameObject.SetActive(true);
		// Only a push rebuilds cards and the list. The robot list may hold at most three entries,
		// because i indexes the three-element slot arrays.
		if(m_MainMenuController.ScreenAppearedThrough == ScreenAppear.THROUGH_PUSH){
			for (int i = 0; i < GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList.Count; i++) {
				RobotCardHandler card = Globals.InstantiateOwnRobotCard(GameProgressionController.Instance.m_objCurrentPlayerRobotCardInfoList[i].m_eRobotName,card_holder[i],eCardType.Collection);
				// A zero-size collider stops the robot card from taking touches on this screen.
				card.gameObject.GetComponent<BoxCollider>().size = Vector3.zero;
				card.setCardColor(new Color(0.78f,0.78f,0.78f));

				//set buft icon and particle
				buff_icon[i].spriteName = eBuffs.NONE.ToString().ToLower();
				Utility.FindTransform(vfx_holder[i],eBuffs.NONE.ToString().ToLower()+"_vfx").GetComponent<ToggleGameObject>().Toggle();
			}
			PopulateBuffList();
		}

		// The key defaults to 1, so the info panel appears once. Saving 0 keeps it closed on every
		// later show, across sessions.
		if (PlayerPrefs.GetInt ("ShowBuffInfo", 1) == 1) {
			PlayerPrefs.SetInt ("ShowBuffInfo", 0);
			BuffInfoPanel.gameObject.SetActive (true);
		}
	}

	public void HideScreen()
	{
		//removed purchasing buff
		for (int i = 0; i < m_SlotGrid.Length; i++) {
			// A slot whose buff is named like "X_purchasing" was never paid for. It is reset to
			// NONE and its card destroyed, so it cannot be passed on when leaving.
			if (m_SlotGrid [i].transform.childCount > 0 && m_SlotGrid [i].GetChild (0).gameObject.name.Contains ("_purchasing")) {
				m_SlotGrid [i].transform.parent.Find ("buff_holder/Sprite").GetComponent<UISprite> ().spriteName = eBuffs.NONE.ToString().ToLower();
				buff_name [i].text = I2.Loc.ScriptLocalization.Get (eBuffs.NONE + "_BUFF_title");
				buff_name [i].color = Color.red;
				Utility.FindTransform (vfx_holder [i], eBuffs.NONE.ToString ().ToLower () + "_vfx").GetComponent<ToggleGameObject> ().Toggle ();
				NGUITools.Destroy (m_SlotGrid [i].GetChild (0).gameObject);
			}
		}
		transform.gameObject.SetActive(false);
	}

	public void BackButtonPressed()
	{
	}
	public void DeviceBackKeyPressed()
	{
		// The device back key moves forward, the same as the Next button, rather than going back.
		NextButtonClick (null);
	}
	public void InitScreen()
	{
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

	public void NextButtonClick(GameObject obj)
	{
		Debug.Log ("NextButtonClick...");

		Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_button_tap);
		// Three slots are handed to BuffSystem as read from the slot grids.
		BuffSystem.Instance.InitActiveBuffList (3, GetAttachedBuffList ());

		MainMenuContoller.Instance.NavigateToIngame ();
	}
	#endregion

	private void PopulateBuffList()
	{
		SecureData.PlayerGameData.Instance.CopyBuffArray ();
		buffCardsArr = new BuffCardHandler[6];
		// Builds one card per eBuffs value from 0 to 5, cast straight from the loop index.
		for (int i = 0; i < 6; i++)
		{
			eBuffs ebuffType = (eBuffs)i;
			buffCardsArr[i] = Globals.InstantiateBuffCard(ebuffType,m_grid.transform,eCardType.PREFIGHT_PLAYER);	
			buffCardsArr[i].gameObject.AddComponent<UIDragScrollView>();

			EditBuffDropItemCard tDropItem = buffCardsArr[i].gameObject.AddComponent<EditBuffDropItemCard>();
			// With cloneOnDrag, a drag takes a copy and the list card stays in place. The vertical
			// restriction leaves horizontal swipes to scroll the list through UIDragScrollView.
			tDropItem.cloneOnDrag = true;
			tDropItem.restriction = UIDragDropItem.Restriction.Vertical;
		}
		
		m_grid.repositionNow = true;
		// The half-second delay lets the grid reposition its cards before the clip region and
		// scroll position are reset.
		Invoke ("ResetPosition", 0.5f);
	}

	// reset position of cards based on the panel rect.
	void ResetPosition()
	{
		// The clip width is derived from the left anchor. For example, m_Left.localPosition.x =
		// -500 gives 1000 - 220 = 780, centred at x = -110, with a height of 284.
		m_ScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(-110f, 0, ((m_Left.localPosition.x *-2)-220), 284f);
		m_ScrollView.ResetPosition();
	}

	void buffValueChanged(eBuffs ebuff)
	{
		// need to update teh qwuantity in corresponding buff card
		Debug.Log ("update quantity in scrollist >>" + ebuff);

		// Refreshes every list card whose type matches the changed buff.
		for (int i = 0; i < buffCardsArr.Length; i++) {
			if (buffCardsArr [i].m_eBuffType == ebuff) {
				buffCardsArr [i].RefreshQuantity ();
			}
		}
	}

	void purchaseSuccessfull(string purchaseId,ePurchaseType purchaseType)
	{
		Debug.Log("Edit buff purchaseSuccessfull>>" + purchaseId);
		SecureData.ShopData.ShopItemData pData = SecureData.ShopData.Instance.GetItemData (purchaseId);
		// Purchases outside the BUFF category leave the slots untouched.
		if (pData != null && pData.m_ProductCategory == eProductCategory.BUFF) { //in app purchasne
			for (int i = 0; i < m_SlotGrid.Length; i++) {
				if (m_SlotGrid [i].transform.childCount > 0 && m_SlotGrid [i].GetChild (0).gameObject.name.Contains ("_purchasing")) {
					// Every slot still marked as purchasing is confirmed, not only one tied to
					// purchaseId. For example, "X_purchasing" becomes "X", and its label shows the
					// localized "X_title" in white.
					m_SlotGrid [i].GetChild (0).gameObject.name = m_SlotGrid [i].GetChild (0).gameObject.name.Substring (0, m_SlotGrid [i].GetChild (0).gameObject.name.IndexOf ("_purchasing"));
					buff_name [i].text = I2.Loc.ScriptLocalization.Get (m_SlotGrid [i].GetChild (0).gameObject.name + "_title");
					buff_name [i].color = Color.white;
				} 
			}
		}
	}
	void purchaseFailed(string purchaseId)
	{
		Debug.Log("Edit buff purchaseFailed>>" + purchaseId);
		SecureData.ShopData.ShopItemData pData = SecureData.ShopData.Instance.GetItemData (purchaseId);
		if (pData != null && pData.m_ProductCategory == eProductCategory.BUFF) {
			//removed purchasing buff
			for (int i = 0; i < m_SlotGrid.Length; i++) {
				// Resets the slot exactly as HideScreen does: NONE icon, red NONE title, NONE
				// effect toggled, pending card destroyed.
				if (m_SlotGrid [i].transform.childCount > 0 && m_SlotGrid [i].GetChild (0).gameObject.name.Contains ("_purchasing")) {
					m_SlotGrid [i].transform.parent.Find ("buff_holder/Sprite").GetComponent<UISprite> ().spriteName = eBuffs.NONE.ToString().ToLower();
					buff_name [i].text = I2.Loc.ScriptLocalization.Get (eBuffs.NONE + "_BUFF_title");
					buff_name [i].color = Color.red;
					Utility.FindTransform (vfx_holder [i], eBuffs.NONE.ToString ().ToLower () + "_vfx").GetComponent<ToggleGameObject> ().Toggle ();
					NGUITools.Destroy (m_SlotGrid [i].GetChild (0).gameObject);
				} 
			}
		}
	}

	void OnCardReposition()
	{

	}

	private eBuffs[] GetAttachedBuffList()
	{
		eBuffs[] buffs = new eBuffs[3];
		for (int i = 0; i < m_SlotGrid.Length; i++) {
			// Enum.Parse needs the child name to match an eBuffs member exactly, or it throws an
			// ArgumentException. An empty slot yields NONE.
			buffs [i] = (m_SlotGrid [i].transform.childCount > 0) ? (eBuffs)System.Enum.Parse (typeof(eBuffs), m_SlotGrid [i].GetChild (0).gameObject.name) : eBuffs.NONE;
		}
		return buffs;
	}

	public void BuffInfoClicked(GameObject obj)
	{
		// Plays the tap sound and closes the panel only when it was found in GetAllHandler.
		if (BuffInfoPanel != null) {
			Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_button_tap);
			BuffInfoPanel.gameObject.SetActive (false);
		}
	}
}
