using UnityEngine;
using I2.Loc;

/// <summary>
/// Fills a power (support) card, or its small icon form, from the card's definition: the card
/// sprite, the boost in percent, the boosted stat and the robot it works for.
/// </summary>
public class SupportCardHandler : MonoBehaviour
{
	UISprite card_icon;
	UILabel card_value;
	UILabel card_type;
	UILabel card_robot;

	void GetAllHandler(GameObject cardObj)
	{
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
	}

	public void SetCardIcon(GameObject cardObj, StructSupportCard cardDetail, eCardType cardType)
	{
		GetAllHandler(cardObj);
		card_icon.spriteName = cardDetail.SupportCardId.ToString();
		card_value.text = "+" + Mathf.RoundToInt(cardDetail.Percentage * 100f) + "%";
	}
}
