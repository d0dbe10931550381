/*
 * GetAllHandler looks up the card's child widgets by name and keeps them in fields. SetCardIcon
 * fills the icon and boost text, and SetCard then fills the type and robot labels. Because SetCard
 * writes through those fields, its SetCardIcon call must come first. ShowPrice looks up the shop
 * entry named after the card id.
 */
using UnityEngine;
using I2.Loc;
using SecureData;

/// <summary>
/// Fills a power (support) card, or its small icon form, from the card's definition: the card
/// sprite, the boost in percent, the boosted stat and the robot it works for; a shop card shows its
/// price and a sell card its sell price, as the robot cards do.
/// </summary>
public class SupportCardHandler : MonoBehaviour
{
	UISprite card_icon;
	UILabel card_value;
	UILabel card_type;
	UILabel card_robot;

	void GetAllHandler(GameObject cardObj)
	{
		// Each lookup goes by child name under cardObj, so the card object must have all four
		// children.
		card_icon = Utility.FindTransform(cardObj.transform, "card_icon").GetComponent<UISprite>();
		card_value = Utility.FindTransform(cardObj.transform, "card_value").GetComponent<UILabel>();
		card_type = Utility.FindTransform(cardObj.transform, "card_type").GetComponent<UILabel>();
		card_robot = Utility.FindTransform(cardObj.transform, "card_robot").GetComponent<UILabel>();
	}

	public void SetCard(GameObject cardObj, StructSupportCard cardDetail, eCardType cardType)
	{
		SetCardIcon(cardObj, cardDetail, cardType);
		card_type.text = ScriptLocalization.Get(cardDetail.SupportCardType.ToString().ToLower() + "_text");
		if (cardDetail.SupportCardInfluenceType == eSupportCardInfluenceType.All_Robots || cardDetail.RobotNameList.Count == 0)
		{
			card_robot.text = ScriptLocalization.Get("all_robot_text");
		}
		else
		{
			card_robot.text = ScriptLocalization.Get(cardDetail.RobotNameList[0].ToString() + "_name");
		}
		ShowPrice(cardObj.transform, cardDetail.SupportCardId.ToString(), cardType);
	}

	public static void ShowPrice(Transform cardObj, string itemName, eCardType cardType)
	{
		ShopData.ShopItemData item = ShopData.Instance.GetItemDataFromItemName(itemName);
		// Only Basic and Sell cards get a price. For other types, or for cards missing from the
		// shop data, the labels stay as they were.
		if (item == null || (cardType != eCardType.Basic && cardType != eCardType.Sell))
		{
			return;
		}
		UILabel price = cardObj.Find("price_value").GetComponent<UILabel>();
		UILabel iapPrice = cardObj.Find("iap_price_value").GetComponent<UILabel>();
		// A Sell card never uses the in-app label, even for an in-app item.
		bool inApp = cardType == eCardType.Basic && item.m_ePurchaseType == ePurchaseType.INAPP;
		iapPrice.gameObject.SetActive(inApp);
		price.gameObject.SetActive(!inApp);
		if (cardType == eCardType.Sell)
		{
			price.text = Globals.sym_silver_coin + " " + item.m_SellPriceInCoins;
		}
		else if (inApp)
		{
			iapPrice.text = ShopData.Instance.m_InappProductList[item.m_ProductID];
		}
		else if (item.m_ePurchaseType == ePurchaseType.DIGI_POINTS)
		{
			price.text = Globals.sym_silver_coin + Globals.silver_color + InAppPurchase.GetPrice(item, ePurchaseType.DIGI_POINTS) + "[-]";
		}
		else
		{
			price.text = Globals.sym_gold_coin + Globals.gold_color + InAppPurchase.GetPrice(item, ePurchaseType.GOLD_POINTS) + "[-]";
		}
	}

	public void SetCardIcon(GameObject cardObj, StructSupportCard cardDetail, eCardType cardType)
	{
		GetAllHandler(cardObj);
		card_icon.spriteName = cardDetail.SupportCardId.ToString();
		// Percentage is a fraction, so 0.15 becomes 15 and shows "+15%".
		card_value.text = "+" + Mathf.RoundToInt(cardDetail.Percentage * 100f) + "%";
	}
}
