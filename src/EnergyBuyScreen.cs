/*
 * Builds a scrollable store of energy packs from ShopData and hands a tapped pack's product ID to
 * the in-app purchase popup. Start calls GetAllHandler once to cache labels and wire the
 * free-recharge and more-games buttons. ShowScreen fills the grid only while it has no children,
 * then refreshes the energy label. While the object is enabled, wallet energy events rewrite that
 * label, and Update rewrites the coin label every frame. Each pack object is named
 * "index_itemName", and BuyEnergyPack reads the item name back from that object name.
 */
using UnityEngine;
using SecureData;
using I2.Loc;


public class EnergyBuyScreen : BaseScreen, IScreen
{ 

	//UI variables
	private UIGrid m_Grid;
	private ShopData m_shopData;
	private UILabel m_CoinsDisplay;
	
	private UILabel energy_value;
	private UIScrollView m_ScrollView_energy_buy;
	private UIButton m_MoreGameBtn;

	private UILabel m_FreeEnergy;
	private UILabel m_EnergyIcon;

	//Color varables
	private Vector3 m_ScaleOne = new Vector3(1f,1f,1f);
	private Color m_lightOrange = new Color(0.968f,0.600f,0.25f);
	Color m_lightGreen = new Color(0.13f,0.58f,0.56f);
	Color m_lightRed = new Color(0.93f,0.19f,0.19f);
	
	/// <summary>
	/// Holds the scroll panel's local position as recorded by ResetPosition after the clip region
	/// is resized.
	/// </summary>
	Vector3 startingScrollPosition = Vector3.zero;


	//MonoBehaviour functions

	// Use this for initialization
	void Start () {	

		// GetAllHandler runs after the base setup and looks up children of the anchor transforms
		// (m_Center, m_Bottom, m_BottomLeft, m_BottomRight) inherited from BaseScreen.
		base.Start();
		GetAllHandler();
	}

	void OnEnable()
	{
		// The subscriptions are paired with the removals in OnDisable, so energy events only reach
		// this screen while it is active.
		Wallet.energyCredited += energyChanged;
		Wallet.energyDebited += energyChanged;
	}

	void OnDisable()
	{
		Wallet.energyCredited -= energyChanged;
		Wallet.energyDebited -= energyChanged;
	}

	void energyChanged(int value)
	{
		// The event's value is shown as the energy count, wrapped in the energy colour tag and
		// closed with "[-]", the NGUI tag that ends a colour.
		energy_value.text = 
			Globals.sym_energy + 
				Globals.energy_color + 
				value + 
				"[-]";
	}

	// Update is called once per frame
	void Update () {
		
		// The coin text is written only when a coin label has been assigned; otherwise Update does
		// nothing.
		if(m_CoinsDisplay != null)
			m_CoinsDisplay.text = 
				Globals.sym_gold_coin + 
				PlayerGameData.Instance.m_Wallet.GoldPoint.ToString();

	}
	
	#region BaseScreen 
	
	// Function to get UI Component and adding event
	public void GetAllHandler()
	{		
		m_ScrollView_energy_buy = m_Center.Find("ScrollView").GetComponent<UIScrollView>();
		m_Grid = m_Center.Find("ScrollView/Grid").GetComponent<UIGrid>();
		energy_value = Utility.FindTransform(m_Bottom,"energy_value").GetComponent<UILabel>();
		Utility.FindTransform(m_Bottom,"button_plus").GetComponent<UIButton>().isEnabled = false;
		
		// The bottom-left copy of the button stays hidden, yet its labels are still looked up
		// below, since Transform.Find also reaches inactive children.
		m_BottomLeft.Find("free_recharge_btn").gameObject.SetActive(false);
		
		// The remote flag enables the bottom-right button only when it reads "Y" after trimming,
		// in any case; any other value hides it.
		if(ZalreLia.PluginsManager.GetVariableValue("free_energy_on_off").ToUpper().Trim() == "Y")
		{
			m_BottomRight.Find("free_recharge_btn").gameObject.SetActive(true);
			UIEventListener.Get(m_BottomRight.Find("free_recharge_btn").gameObject).onClick += FreeRechargeBtnPressed;
		}
		else
		{
			m_BottomRight.Find("free_recharge_btn").gameObject.SetActive(false);
		}
		
		m_FreeEnergy = 
			m_BottomLeft.Find("free_recharge_btn/free_energy_bg/free_recharge_text").GetComponent<UILabel>();
		
		m_EnergyIcon = 
			m_BottomLeft.Find("free_recharge_btn/free_energy_bg/icon").GetComponent<UILabel>();


		UIEventListener.Get(m_BottomRight.Find("more_games_btn").gameObject).onClick += MoreGamesBtnPressed;

		m_MoreGameBtn = m_BottomRight.Find("more_games_btn").GetComponent<UIButton>();
		
		// The button is hidden right after its click handler is attached.
		m_MoreGameBtn.gameObject.SetActive(false);
    }
	
	private void MoreGamesBtnPressed(GameObject obj)
	{
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_button_tap);
		
		// Without a connection, a message popup with no buttons is shown; with one, this handler
		// does nothing after the tap sound.
		if(!Utility.CheckInternetConnection())
		{
			PopUpController.Instance.ShowMsgPopUp(
				PopUpController.ButtonMode.WITHOUT_BUTTONS,
				ScriptLocalization.Get("error_text").ToUpper(),
				ScriptLocalization.Get("no_network_msg"),
				true);
			return;
		}
	}
	
	private void FreeRechargeBtnPressed(GameObject obj)
	{
		Debug.Log("############ FreeRechargeBtnPressed");
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_button_tap);
		m_MainMenuController.PushScreen("free_energy_screen",null,true,true);
	}
	
	private void EnergyBuyBtnPressed(GameObject obj)
	{
		BuyEnergyPack(obj);
	}
	
	private void BuyEnergyPack(GameObject energyPackObj)
	{
		// Only the first underscore is split off, so "003_energy_pack_small" gives IndexOf 3 and
		// Substring(4), which is "energy_pack_small". Every pack goes through the purchase popup
		// with its product ID, whatever its purchase type.
		ShopData.ShopItemData shopData = ShopData.Instance.GetItemDataFromItemName(energyPackObj.name.Substring(energyPackObj.name.IndexOf('_')+1));
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_item_purchased);
		InAppPurchase.Instance.ShowProductPurchasePopup(shopData.m_ProductID);
	}
	
	// Initializes the screen
	public void InitScreen()
	{
	}
	
	// Show the screen
	public void ShowScreen(object obj,int index,int subIndex)
	{
		this.gameObject.SetActive(true);

		// Items are built once; later shows reuse them, so changes to ShopData after the first
		// show do not appear here.
		if(m_Grid.transform.childCount == 0)
		{
			PopulateEnergyStore();
		}

		// Uses a fixed colour tag and symbol rather than the Globals values that energyChanged
		// uses.
		energy_value.text = 
			"^ [24b7ea]" +
				PlayerGameData.Instance.m_Wallet.EnergyUnits + 
				"[-]";

		m_FreeEnergy.text = ScriptLocalization.Get("free_text");
		m_EnergyIcon.text = Globals.sym_energy;

	}
	
	// Populating energy packs
	private void PopulateEnergyStore()
	{
		m_shopData= ShopData.Instance;
		for(int i = 0 ; i < m_shopData.m_EnergyDataList.Count ; i++)
		{
			// Packs whose product status is false get no item at all.
			if(m_shopData.m_EnergyDataList[i].m_eProductStatus == false)
				continue;
			
			GameObject instObject = (GameObject)GameObject.Instantiate(AssetBundles.LoadResource("Prefabs/Shop/EnergyShopItem",typeof(GameObject)));
			// The index is zero-padded to three digits, and the underscore after it is what
			// BuyEnergyPack relies on to recover the item name.
			instObject.name = NumberToString(m_shopData.m_EnergyDataList[i].m_index)+"_"+m_shopData.m_EnergyDataList[i].m_ItemName;
			// Lets a drag that starts on an item scroll the view.
			instObject.AddComponent<UIDragScrollView>();
			UIEventListener.Get(instObject).onClick += EnergyBuyBtnPressed;
			
			UISprite packIcon	        = instObject.transform.Find("pack_icon").GetComponent<UISprite>();						
			UISprite discountTag        = instObject.transform.Find("discount_tag").GetComponent<UISprite>();
			UILabel discountText        = discountTag.transform.Find("discount_text").GetComponent<UILabel>();
			UISprite extraTag           = instObject.transform.Find("extra_tag").GetComponent<UISprite>();
			extraTag.gameObject.SetActive(false);
			instObject.transform.Find("complete_tick").gameObject.SetActive(false);
			
			packIcon.spriteName = m_shopData.m_EnergyDataList[i].m_ItemName;
			
			// This field holds text, not a flag: "N" hides the tag, and any other value becomes
			// the tag's label.
			if(m_shopData.m_EnergyDataList[i].m_bIIsHighestValue.Trim().ToUpper() == "N")
			{
				instObject.transform.Find("high_value_tag").gameObject.SetActive(false);
			}
			else
			{
				instObject.transform.Find("high_value_tag").gameObject.SetActive(true);
				instObject.transform.Find("high_value_tag").Find("high_value_text").GetComponent<UILabel>().text = m_shopData.m_EnergyDataList[i].m_bIIsHighestValue.Trim();
			}
		
			
			instObject.transform.Find("most_pop_tag").gameObject.SetActive(m_shopData.m_EnergyDataList[i].m_bIsMostPopular);
			instObject.transform.Find("action_text").gameObject.SetActive(false);

			// Sets both the Localize term, so I2 can re-translate the label later, and the current
			// translated text.
			instObject.transform.Find("pack_name").GetComponent<Localize>().mTerm = m_shopData.m_EnergyDataList[i].m_PackageDisplayName;
			instObject.transform.Find("pack_name").GetComponent<UILabel>().text = ScriptLocalization.Get(m_shopData.m_EnergyDataList[i].m_PackageDisplayName);
			
			instObject.transform.Find("quantity").GetComponent<UILabel>().text = 
				Globals.sym_energy +
				Globals.energy_color + 
				m_shopData.m_EnergyDataList[i].m_iQuantity.ToString() + 
				"[-]";
			
			UILabel buy = instObject.transform.Find("Buy").GetComponent<UILabel>();
			UILabel iapBuy = instObject.transform.Find("iap_buy").GetComponent<UILabel>();
			Transform discount = instObject.transform.Find("discount");
			UILabel buyActual = discount.transform.Find("Buy_actual").GetComponent<UILabel>();
			UILabel buyDisCount = discount.transform.Find("Buy_discount").GetComponent<UILabel>();
			Transform scrachLine = discount.transform.Find("scrach_line");

			// A positive bonus splits the quantity into base plus extra; for example, quantity 120
			// with extra 20 shows "100 + 20".
			if(((int)(m_shopData.m_EnergyDataList[i].m_bExtraValue))>0)
			{
				instObject.transform.Find("quantity").GetComponent<UILabel>().text = 
					Globals.sym_energy +
						Globals.energy_color + 
							(((int)(m_shopData.m_EnergyDataList[i].m_iQuantity))-((int)(m_shopData.m_EnergyDataList[i].m_bExtraValue)))+
								"[-]" + 
									" + "+
										Globals.energy_color + 
											m_shopData.m_EnergyDataList[i].m_bExtraValue +
												"[-]";
			}
			else
			{
				extraTag.gameObject.SetActive(false);
			}
			
			if(m_shopData.m_EnergyDataList[i].m_ePurchaseType == ePurchaseType.INAPP)
			{
				// In-app packs show the store price string kept in m_InappProductList under the
				// pack's product ID.
				iapBuy.text = ShopData.Instance.m_InappProductList[m_shopData.m_EnergyDataList[i].m_ProductID];
				buy.gameObject.SetActive(false);
				discount.gameObject.SetActive(false);
				
				if(m_shopData.m_EnergyDataList[i].m_bIsOnDiscount != null && m_shopData.m_EnergyDataList[i].m_bIsOnDiscount == true)
				{
					discountText.text = m_shopData.m_EnergyDataList[i].m_strDiscountText.Trim()+"%\nOFF";
				}
				else
				{
					discountTag.gameObject.SetActive(false);
				}
			}
			else if(m_shopData.m_EnergyDataList[i].m_ePurchaseType == ePurchaseType.DIGI_POINTS)
			{
				iapBuy.gameObject.SetActive(false);
				if(((int)m_shopData.m_EnergyDataList[i].m_DiscountInGrindCoins) > 0)
				{
					buy.gameObject.SetActive(false);
					discountText.text = m_shopData.m_EnergyDataList[i].m_DiscountInGrindCoins + "%\nOFF";
					// The discounted price uses integer division, which truncates. For example, a
					// price of 500 with a 20 discount gives 500 * 80 / 100 = 400. A price of 99
					// with 15 gives 8415 / 100 = 84.
					buyDisCount.text = Globals.sym_silver_coin + Globals.silver_color + ((int)m_shopData.m_EnergyDataList[i].m_PriceInGrindCoins * (100 - ((int)m_shopData.m_EnergyDataList[i].m_DiscountInGrindCoins)) / 100) + "[-]";
					buyActual.text = Globals.sym_silver_coin +  Globals.silver_color + m_shopData.m_EnergyDataList[i].m_PriceInGrindCoins + "[-]";
				}
				else
				{
					discountTag.gameObject.SetActive(false);
					discount.gameObject.SetActive(false);
					
					buy.text = Globals.sym_silver_coin +  Globals.silver_color + m_shopData.m_EnergyDataList[i].m_PriceInGrindCoins + "[-]";
				}
			}
			else if(m_shopData.m_EnergyDataList[i].m_ePurchaseType == ePurchaseType.COINS)
			{
				iapBuy.gameObject.SetActive(false);
				if(m_shopData.m_EnergyDataList[i].m_bIsOnDiscount != null && m_shopData.m_EnergyDataList[i].m_bIsOnDiscount == true)
				{
					buy.gameObject.SetActive(false);
					
					discountText.text = m_shopData.m_EnergyDataList[i].m_strDiscountText.Trim()+"%\nOFF";
					// Here the percentage is parsed from the discount text, so non-numeric text
					// makes Convert.ToInt32 throw a FormatException.
					int discountPercent = System.Convert.ToInt32(m_shopData.m_EnergyDataList[i].m_strDiscountText.Trim());
					buyDisCount.text = Globals.sym_gold_coin +  Globals.gold_color + ((int)m_shopData.m_EnergyDataList[i].m_PriceInCoins * (100 - discountPercent) / 100) + "[-]";
					buyActual.text = Globals.sym_gold_coin +  Globals.gold_color + m_shopData.m_EnergyDataList[i].m_PriceInCoins + "[-]";
				}
				else
				{
					discountTag.gameObject.SetActive(false);
					discount.gameObject.SetActive(false);

					buy.text = Globals.sym_gold_coin +  Globals.gold_color + m_shopData.m_EnergyDataList[i].m_PriceInCoins + "[-]";
				}
			}
			
			// The item is parented only after it is set up. Its scale is then reset to one,
			// because reparenting keeps its world scale.
			instObject.transform.parent = m_Grid.transform;
			instObject.transform.localScale = m_ScaleOne;
		}
		
		// Sets maxPerLine to half the item count, rounded up, so the items fill two lines; for
		// example, 5 items give 2 + 1 = 3 per line.
		m_Grid.GetComponent<UIGrid>().maxPerLine = (m_Grid.transform.childCount >> 1)+ (m_Grid.transform.childCount % 2);
		
		// Calling Invoke with a zero delay runs Reposition on a later frame update instead of
		// immediately.
		Invoke("Reposition",0f);

	}

	void ResetPosition()
	{
		// The clip width is twice the distance of the left anchor from the centre; for example, a
		// left x of -480 gives a 960-wide region that is 600 high.
		m_ScrollView_energy_buy.GetComponent<UIPanel>().baseClipRegion = 
			new Vector4(0,0,m_Left.localPosition.x * -2,600);
		
		m_ScrollView_energy_buy.ResetPosition();
		
		startingScrollPosition = m_ScrollView_energy_buy.panel.cachedTransform.localPosition;
	}
	
	void Reposition()
	{
		m_Grid.Reposition();
	}
	
	// Hide the screen
	public void HideScreen()
	{
		this.gameObject.SetActive(false);
	}
	
	// Update the screen
	public void UpdateScreen()
	{
	}
	
	// Show the panel
	public void ShowPanel(string strPanelName)
	{
	}
	
	// Hide the panel
	public void HidePanel()
	{
	}
	
	// Get the name of the screen which will be shown, when clicked on back button on this screen
	public string GetBackScreenName()
	{
		// Back navigation pops the screen stack instead of naming a target screen.
		return string.Empty;
	}
	
	// Get the index of the screen
	public int GetIndex()
	{
		return 0;
	}
	
	// Get the sub index of the screen
	public int GetSubIndex()
	{
		return 0;
	}
	
	public void BackButtonPressed()
	{
		m_MainMenuController.PopScreen();
	}

	string NumberToString(int number)
	{
		string str = number.ToString();
		// Pads to three digits: 7 becomes "007", 42 becomes "042", and 1234 stays unchanged.
		str = (str.Length == 1 ? "00"+str : (str.Length == 2 ? "0"+str : str));
		
		return str;
	}

	#endregion


	/// <summary>
	/// The device back key behaves exactly like the on-screen back button.
	/// </summary>
	public void DeviceBackKeyPressed()
	{
		m_MainMenuController.PopScreen();
	}

}
