using UnityEngine;
using I2.Loc;

/// <summary>
/// Fills a synergy pack card from its passive skill: the skill's icon, name and description.
/// </summary>
public class SynergyPackHandler : MonoBehaviour
{
	UISprite synergy_icon;
	UILabel synergy_name;
	UILabel synergy_desc;

	void GetAllHandler(GameObject cardObj)
	{
		synergy_icon = Utility.FindTransform(cardObj.transform, "synergy_icon").GetComponent<UISprite>();
		synergy_name = Utility.FindTransform(cardObj.transform, "synergy_name").GetComponent<UILabel>();
		synergy_desc = Utility.FindTransform(cardObj.transform, "synergy_desc").GetComponent<UILabel>();
	}

	public void SetCard(GameObject cardObj, ePassiveSkills skill, eCardType cardType, eRobotCardName robotName)
	{
		GetAllHandler(cardObj);
		synergy_icon.spriteName = skill.ToString().ToLower();
		synergy_name.text = ScriptLocalization.Get(skill.ToString() + "_text").ToUpper();
		synergy_desc.text = ScriptLocalization.Get(skill.ToString() + "_disc_text");
	}
}
