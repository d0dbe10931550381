/*
 * Fills a shop pack card's UI (image, localized name, price, discount badge, new tag and timer)
 * from the ShopData entry that matches the card object's name. SetCard first caches the card's
 * child references through GetAllHandler. It then chooses the gacha or regular image and branches
 * on card type and purchase type to show or hide price elements. SetCard also stores the
 * promotional flag that LateUpdate reads each frame. LateUpdate either refreshes the countdown or,
 * once the promotion mode changes, destroys the card and repositions its parent grid.
 */
using UnityEngine;
using I2.Loc;
using SecureData;
using System;

public class PackCardHandler : MonoBehaviour {

	/// <summary>
	/// Set after the first lookup, so any later SetCard call reuses the references found under the
	/// first card object, even if a different object is passed.
	/// </summary>
	private bool bHandlersAvailable = false;

	private UISprite							cardImg;
	private UISprite							gachaCardImg;

	private Transform							price_value;
	private Transform							pack_name;
	private Transform							scrach_line;

	private Transform							new_tag_bg;
	private Transform							new_tag_text;

	private Transform							off_price_bg;
	private Transform							off_price_value;
	private Transform							batch_value;
	private Transform							off_batch_bg;
	private Transform							iap_price_value;

	private Transform							timer_bg;
	private UILabel								time_countdown;

	private ePackCardID							type = ePackCardID.None;
	bool										isPromotionalPack = false;
	
	/// <summary>
	/// Finds each child by name under the given card object and caches it; the lookups run only
	/// once per component.
	/// </summary>
	void GetAllHandler(GameObject robotCardObj)
	{
		if(!bHandlersAvailable)
		{
			Transform card = Utility.FindTransform(robotCardObj.transform, "card");
			cardImg = card.GetComponent<UISprite>();

			gachaCardImg = Utility.FindTransform(robotCardObj.transform, "gacha_card").GetComponent<UISprite>();

			price_value = Utility.FindTransform(robotCardObj.transform, "price_value");
			pack_name = Utility.FindTransform(robotCardObj.transform, "pack_name");
			scrach_line = Utility.FindTransform(robotCardObj.transform, "scrach_line");

			new_tag_bg = Utility.FindTransform(robotCardObj.transform, "new_tag_bg");
			new_tag_text = Utility.FindTransform(robotCardObj.transform, "new_tag_text");

			off_price_bg = Utility.FindTransform(robotCardObj.transform, "off_price_bg");
			off_price_value = Utility.FindTransform(robotCardObj.transform, "off_price_value");
			batch_value = Utility.FindTransform(robotCardObj.transform, "batch_value");
			off_batch_bg = Utility.FindTransform(robotCardObj.transform, "off_batch_bg");
			iap_price_value = Utility.FindTransform(robotCardObj.transform,  "iap_price_value");

			timer_bg = Utility.FindTransform(robotCardObj.transform,  "timer_bg");
			time_countdown = Utility.FindTransform(robotCardObj.transform,  "time_countdown").GetComponent< UILabel>();

			bHandlersAvailable = true;
		}
	}

	public void SetCard(GameObject robotCardObj, ePackCardID packID, eCardType cardType = eCardType.Basic, bool isPromotionalPack = false)
	{
		type = packID;
		GetAllHandler(robotCardObj);
		// The shop entry is found by the GameObject's name, so the card object must be named
		// exactly like a shop item.
		ShopData.ShopItemData shopItem = ShopData.Instance.GetItemDataFromItemName(robotCardObj.name);
		this.isPromotionalPack = isPromotionalPack;
		Debug.Log("packID>>" + packID);
		if(robotCardObj != null)
		{
			bool isGacha = false;
			// Gacha packs are detected by the enum member's name containing that text, not by a
			// separate flag.
			if(packID.ToString().Contains("GACHA_PACK"))
			{
				isGacha = true;
				cardImg.gameObject.SetActive(false);
				gachaCardImg.spriteName = shopItem.m_PackageDisplayName;
				// isValid is false when the sprite name is missing from the atlas, so a fixed
				// fallback sprite is shown instead.
				if(!gachaCardImg.isValid)
				{
					gachaCardImg.spriteName = "game_modifire";
				}
			}
			else
			{
				gachaCardImg.gameObject.SetActive(false);
				cardImg.spriteName = shopItem.m_PackageDisplayName;
				if(!cardImg.isValid)
				{
					cardImg.spriteName = "game_modifire";
				}
			}
			robotCardObj.GetComponent<UIButton>().normalSprite = shopItem.m_PackageDisplayName;
			// The countdown only appears on Basic cards of a promotional pack; LateUpdate writes
			// into it.
			timer_bg.gameObject.SetActive(isPromotionalPack && cardType == eCardType.Basic);
			pack_name.GetComponent<Localize>().mTerm = shopItem.m_ItemName;
			if(isGacha)
			{
				// For an item named "Pack1" the key is "pack1_title". A non-empty value replaces
				// the title, and Localize is disabled so it cannot overwrite that text later.
				string key = (shopItem.m_ItemName+"_title").ToLower();
				string title = ZalreLia.PluginsManager.GetVariableValue(key);
				if(!string.IsNullOrEmpty(title))
				{
					pack_name.GetComponent<UILabel>().text = title;
					pack_name.GetComponent<Localize>().enabled = false;
				}
				else
				{
					Debug.Log(shopItem.m_ItemName + " >>" + ScriptLocalization.Get(shopItem.m_ItemName));
					pack_name.GetComponent<UILabel>().text = ScriptLocalization.Get(shopItem.m_ItemName);
				}
			}
			else
			{
				pack_name.GetComponent<UILabel>().text = ScriptLocalization.Get(shopItem.m_ItemName);
			}

			new_tag_bg.gameObject.SetActive(shopItem.m_bIsNew);
			// Popup cards hide every price element and also undo the new tag set just above.
			if(cardType == eCardType.POPUP)
			{
				iap_price_value.gameObject.SetActive(false);
				off_price_bg.gameObject.SetActive(false);
				price_value.gameObject.SetActive(false);
				scrach_line.gameObject.SetActive(false);
				off_batch_bg.gameObject.SetActive(false);
				new_tag_bg.gameObject.SetActive(false);
			}
			else if(shopItem.m_ePurchaseType == ePurchaseType.INAPP)
			{
					Debug.Log("shopItem.m_ProductID>>" + shopItem.m_ProductID);
				off_price_bg.gameObject.SetActive(false);
				// The displayed store price comes from the product list keyed by product ID.
				iap_price_value.GetComponent<UILabel>().text = ShopData.Instance.m_InappProductList[shopItem.m_ProductID];
				price_value.gameObject.SetActive(false);
				scrach_line.gameObject.SetActive(false);
				if((bool)shopItem.m_bIsOnDiscount)
				{
					batch_value.GetComponent<UILabel>().text = shopItem.m_strDiscountText.Trim()+"%\nOFF";
				}
				else
				{
					off_batch_bg.gameObject.SetActive(false);
				}
			}
			else if(shopItem.m_ePurchaseType == ePurchaseType.DIGI_POINTS)
			{
				iap_price_value.gameObject.SetActive(false);
				price_value.GetComponent<UILabel>().text = Globals.sym_silver_coin + Globals.silver_color + shopItem.m_PriceInGrindCoins + "[-]";
				// The discounted price uses integer division: a price of 200 at 25 off gives 200 *
				// 75 / 100 = 150, and fractions are truncated.
				if((int)shopItem.m_DiscountInGrindCoins > 0)
				{
					batch_value.GetComponent<UILabel>().text = shopItem.m_DiscountInGrindCoins + "%\nOFF";
					off_price_bg.gameObject.SetActive(false);
					scrach_line.gameObject.SetActive(false);
					price_value.GetComponent<UILabel>().text = Globals.sym_silver_coin + Globals.silver_color + ((int)shopItem.m_PriceInGrindCoins * (100 - (int)shopItem.m_DiscountInGrindCoins) / 100) + "[-]";
				}
				else
				{
					scrach_line.gameObject.SetActive(false);
					off_price_bg.gameObject.SetActive(false);
					off_batch_bg.gameObject.SetActive(false);
				}
			}
			else if(shopItem.m_ePurchaseType == ePurchaseType.GRINDCOINS)
			{
				iap_price_value.gameObject.SetActive(false);
				price_value.GetComponent<UILabel>().text = Globals.sym_gold_coin + Globals.gold_color + shopItem.m_PriceInCoins + "[-]";
				if((bool)shopItem.m_bIsOnDiscount)
				{
					// The discount percent is parsed from text; Convert.ToInt32 throws
					// FormatException if the trimmed text is not an integer.
					int discount = Convert.ToInt32(shopItem.m_strDiscountText.Trim());
					batch_value.GetComponent<UILabel>().text = discount + "%\nOFF";
					off_price_bg.gameObject.SetActive(false);
					scrach_line.gameObject.SetActive(false);
					// Same rule as the silver price: 90 coins at 15 off gives 90 * 85 / 100 = 76
					// after truncation.
					price_value.GetComponent<UILabel>().text = Globals.sym_gold_coin + Globals.gold_color + ((int)shopItem.m_PriceInCoins * (100 - discount) / 100) + "[-]";
				}
				else
				{
					scrach_line.gameObject.SetActive(false);
					off_price_bg.gameObject.SetActive(false);
					off_batch_bg.gameObject.SetActive(false);
				}
			}
		}
	}

    void LateUpdate()
    {
			// Only cards marked promotional by SetCard do per-frame work.
			if(isPromotionalPack)
			{
				if(SecureData.PromotionalDeals.Instance.getPomoMode() == SecureData.ePROMOTION_MODE.celibratory_promo)
				{
					// The remaining time is read as ticks and formatted each frame, so the label
					// tracks the live value.
					TimeSpan timer = TimeSpan.FromTicks(SecureData.PromotionalDeals.Instance.getDownTimer());
					// Days are not padded but the other parts are padded to two digits. For
					// example, 1 day, 2 hours, 3 minutes and 4 seconds gives "1d:02:03:04".
					string textTime = timer.Days.ToString()+"d:"+timer.Hours.ToString("#00")+":"+timer.Minutes.ToString("#00")+":"+timer.Seconds.ToString("#00");
					time_countdown.text = textTime;
				}
				else
				{
					// When the promotion has left that mode, the card removes itself only if its
					// parent has a UIGrid. The grid is then repositioned so the remaining cards
					// close the gap.
					UIGrid grid = transform.parent.GetComponent<UIGrid>();
					if(grid != null)
					{
						NGUITools.Destroy(gameObject);
						grid.Reposition();
					}
				}
			}
    }
}
