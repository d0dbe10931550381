/*
 * Fills one buff card widget from a Buff and its shop record, then chooses which tag, count,
 * discount and price elements stay visible. SetCard first caches the card's child widgets through
 * GetAllHandler. It then sets the frame colour, icon, localized title and description, and
 * highest-value banner. After that it applies per-card-type and per-buff rules, and last the price
 * display. RefreshQuantity reuses the cached count label and the buff type stored by SetCard, so
 * it only works after SetCard has run.
 */
using UnityEngine;
using System.Globalization;

public class BuffCardHandler : MonoBehaviour
{

	#region Private Members
	/// <summary>
	/// Once true, GetAllHandler skips its lookups, so every later SetCard call reuses the widgets
	/// found on the first card object.
	/// </summary>
	bool bHandlersAvailable=false;
	#endregion




/// <summary>
/// Buff kind from the latest SetCard call; it forms the shop item name, sprite name and
/// localization terms, and RefreshQuantity reads it.
/// </summary>
public eBuffs m_eBuffType;


	#region Handlers

	UISprite buff_icon ;
	UILabel buff_title;
	UILabel buff_desc ; 
	UILabel price_0 ;  
	UILabel price_1 ; 
	UILabel price_2 ; 
	UISprite card;
	UISprite card_frame;
	GameObject buff_time;
	UISprite tag_bg;
	UILabel tag_lable;
	UILabel buff_count ;
	GameObject off_batch_bg;
	UILabel batch_value ;
	GameObject lable_bg;
	UILabel lable_text;
	UIScrollView scrollView;

	#endregion




	#region Private Methods
	/// <summary>
	/// Each widget is found by its child name under CardObj and cached as a UISprite, UILabel or
	/// GameObject.
	/// </summary>
	void GetAllHandler(GameObject CardObj)
	{
		if(!bHandlersAvailable)
		{


			buff_icon = Utility.FindTransform(CardObj.transform,"buff_icon").GetComponent<UISprite>();
			buff_title = Utility.FindTransform(CardObj.transform,"buff_title").GetComponent<UILabel>();
			buff_desc = Utility.FindTransform(CardObj.transform,"buff_desc").GetComponent<UILabel>();
			price_0 = Utility.FindTransform(CardObj.transform,"price_0").GetComponent<UILabel>();
			price_1  = Utility.FindTransform(CardObj.transform,"price_1").GetComponent<UILabel>();
			price_2 =  Utility.FindTransform(CardObj.transform,"price_2").GetComponent<UILabel>();
			card = 	Utility.FindTransform(CardObj.transform,"card").GetComponent<UISprite>();
			card_frame = 	Utility.FindTransform(CardObj.transform,"card_frame").GetComponent<UISprite>();
			buff_time = 	Utility.FindTransform(CardObj.transform,"buff_time").gameObject;
			tag_bg = 	Utility.FindTransform(CardObj.transform,"tag_bg").GetComponent<UISprite>();
			tag_lable = 	Utility.FindTransform(CardObj.transform,"tag_lable").GetComponent<UILabel>();
			buff_count = 	Utility.FindTransform(CardObj.transform,"buff_count").GetComponent<UILabel>();
			off_batch_bg = 	Utility.FindTransform(CardObj.transform,"off_batch_bg").gameObject;
			batch_value = 	Utility.FindTransform(CardObj.transform,"batch_value").GetComponent<UILabel>();
			lable_bg = 	Utility.FindTransform(CardObj.transform,"lable_bg").gameObject;
			lable_text = 	Utility.FindTransform(CardObj.transform,"lable_text").GetComponent<UILabel>();
			bHandlersAvailable = true;
		}
	}
	
	#endregion
	
	#region Public Methods
	/// <summary>
	/// Apart from buff_time, this method only ever deactivates elements. A card set up twice
	/// therefore keeps anything an earlier call hid.
	/// </summary>
	public void SetCard(GameObject cardObj,Buff buffObj,eCardType cardType=eCardType.Basic)
	{
		GetAllHandler(cardObj);
		m_eBuffType = buffObj.m_eBuffType;
		
	if(cardObj!=null)
	{

			
			// The shop record is keyed by the enum's name, so eBuffs.FREE_BUFF looks up
			// "FREE_BUFF".
			SecureData.ShopData.ShopItemData shopdata=  SecureData.ShopData.Instance.GetItemDataFromItemName(m_eBuffType.ToString());
			
				// buffColor holds "r:g:b" floats. Invariant culture makes "0.5" parse the same on
				// every device locale, so "1:0.5:0" gives orange. Any other part count falls back
				// to white.
				string [] s = buffObj.buffColor.Split(':');
				if(s.Length==3)
					card_frame.color = new Color(System.Convert.ToSingle(s[0], CultureInfo.InvariantCulture),System.Convert.ToSingle(s[1], CultureInfo.InvariantCulture),System.Convert.ToSingle(s[2], CultureInfo.InvariantCulture));
				else
					card_frame.color = Color.white;


			
			// Sprite names are the lowercased enum names, e.g. THUG_WAYS becomes "thug_ways".
			buff_icon.spriteName = m_eBuffType.ToString().ToLower();
			buff_time.SetActive(buffObj.isThisTimeBase);
			
			
			// The Localize component's term and the current text are set to the same key, so both
			// point at one entry.
			buff_title.gameObject.GetComponent<I2.Loc.Localize>().mTerm = m_eBuffType.ToString() + "_title";
			buff_title.text = I2.Loc.ScriptLocalization.Get(m_eBuffType.ToString() + "_title");
			
			buff_desc.gameObject.GetComponent<I2.Loc.Localize>().mTerm = m_eBuffType.ToString() + "_desc";
			buff_desc.text = I2.Loc.ScriptLocalization.Get(m_eBuffType.ToString() + "_desc");

			// "N" in any case or padding hides the banner. Any other value is shown trimmed as the
			// banner text.
			if(shopdata.m_bIIsHighestValue.Trim().ToUpper() == "N")
			{
				lable_bg.SetActive(false);
			}else
			{
				lable_text.text = shopdata.m_bIIsHighestValue.Trim();
			}

						
			// Only THUG_WAYS keeps the tag, and it shows the exclusive text.
			if(m_eBuffType == eBuffs.THUG_WAYS)
			{
				tag_lable.gameObject.GetComponent<I2.Loc.Localize>().mTerm = "exclusive_text";
				tag_lable.text = I2.Loc.ScriptLocalization.Get("exclusive_text");
			}else
			{
				tag_bg.gameObject.SetActive(false);
			}
			
			// Shop cards hide the count. If discounted, the badge shows the discount text plus
			// "%", e.g. "20" becomes "20%".
			if(cardType == eCardType.Basic)
			{
				buff_count.gameObject.SetActive(false);
				
				if(shopdata.m_bIsOnDiscount)
				{
					batch_value.GetComponent<UILabel>().text =  shopdata.m_strDiscountText.Trim()+ "%";
				}else
				{
					off_batch_bg.SetActive(false);
				}
				
			}else if(cardType == eCardType.PREFIGHT_PLAYER||cardType == eCardType.DECK)
			{
				// Shows the owned amount, e.g. "x3".
				buff_count.text = "x" + SecureData.PlayerGameData.Instance.GetBuffCardQuantity(m_eBuffType);
				off_batch_bg.SetActive(false);
				

			}
			
			if(cardType == eCardType.POPUP)
			{
				buff_count.gameObject.SetActive(false);
				off_batch_bg.SetActive(false);
				// Turning off the collider stops the card from taking collider-based touches.
				cardObj.GetComponent<BoxCollider>().enabled = false;
				price_0.gameObject.SetActive(false);
				price_1.gameObject.SetActive(false);
				price_2.gameObject.SetActive(false);
			}

			// First match wins: DECK, then THUG_WAYS, then FREE_BUFF, then purchase type. A
			// FREE_BUFF in a deck thus shows no price, and an unmatched purchase type leaves
			// prices untouched.
			if(cardType == eCardType.DECK)
			{
				off_batch_bg.SetActive(false);
				price_0.gameObject.SetActive(false);
				price_1.gameObject.SetActive(false);
				price_2.gameObject.SetActive(false);
			}else if(m_eBuffType == eBuffs.THUG_WAYS)
			{
				price_0.gameObject.SetActive(false);
				price_1.gameObject.SetActive(false);
				price_2.gameObject.SetActive(false);
			}else if( m_eBuffType == eBuffs.FREE_BUFF)
			{
				price_1.gameObject.SetActive(false);
				price_2.gameObject.SetActive(false);
				// gold_color opens an NGUI colour and "[-]" closes it.
				price_0.text = Globals.gold_color.Trim() + I2.Loc.ScriptLocalization.Get("free_text").ToUpper() + "[-]" ;
				// Pulses the label between full and 80% scale, half a second each way.
				TweenScale tweenScale =  price_0.gameObject.AddComponent<TweenScale>();
				tweenScale.@from = Vector3.one;
				tweenScale.to = new Vector3(0.8f,0.8f,0.8f);
				tweenScale.duration = 0.5f;
				tweenScale.style = UITweener.Style.PingPong;
				
			}else if(shopdata.m_ePurchaseType == ePurchaseType.INAPP)
			{
				price_1.gameObject.SetActive(false);
				price_2.gameObject.SetActive(false);
				// Price text is the store's string stored under this item's product ID.
				price_0.text = SecureData.ShopData.Instance.m_InappProductList[shopdata.m_ProductID];
			}else if(shopdata.m_ePurchaseType == ePurchaseType.DIGI_POINTS)
			{
				price_0.gameObject.SetActive(false);
				if(shopdata.m_bIsOnDiscount)
				{
					// Integer maths truncates: 250 coins at 20 gives 250*80/100 = 200, and 99 at
					// 15 gives 84.
					int discount=System.Convert.ToInt32(shopdata.m_strDiscountText.Trim());
					// Gold coins go to price_1 and grind coins to price_2.
					price_1.text =  Globals.sym_gold_coin+Globals.gold_color + ((int)shopdata.m_PriceInCoins*(100-discount))/100 +  "[-]";
					price_2.text =  Globals.sym_silver_coin+ Globals.silver_color + ((int)shopdata.m_PriceInGrindCoins*(100-discount))/100 + "[-]";
					
				}else
				{
					price_1.text =  Globals.sym_gold_coin+Globals.gold_color + shopdata.m_PriceInCoins +  "[-]";
					price_2.text =  Globals.sym_silver_coin+ Globals.silver_color + shopdata.m_PriceInGrindCoins +  "[-]";
				}
			}else if(shopdata.m_ePurchaseType == ePurchaseType.COINS)
			{
				price_1.gameObject.SetActive(false);
				price_2.gameObject.SetActive(false);
				if(shopdata.m_bIsOnDiscount)
				{
					int discount=System.Convert.ToInt32(shopdata.m_strDiscountText.Trim());
					price_0.text =  Globals.sym_gold_coin+Globals.gold_color + ((int)shopdata.m_PriceInCoins*(100-discount))/100 +  "[-]";
				}else
				{
					price_0.text =  Globals.sym_gold_coin+Globals.gold_color + shopdata.m_PriceInCoins +  "[-]";
				}
			}
		
		
	}
	}

	/// <summary>
	/// Uses temp_GetBuffCardQuantity rather than the GetBuffCardQuantity used in SetCard.
	/// </summary>
	public void RefreshQuantity()
	{
		buff_count.text = "x" + SecureData.PlayerGameData.Instance.temp_GetBuffCardQuantity(m_eBuffType);
	}
	#endregion
}
