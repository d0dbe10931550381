using UnityEngine;
using I2.Loc;

/// <summary>
/// Fills a synergy pack card from its passive skill: the skill's icon, name and description, and
/// a small card, named after its robot, in each robot slot (robot_0 to robot_2); in the shop, its price.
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
		SkillInfo info = PassiveSkills.Instance.GetSkillInfo(skill);
		for (int i = 0; info != null && info.robotList != null && i < info.robotList.Count && i < 3; i++)
		{
			Globals.InstantiateBasicRobotCard(info.robotList[i], Utility.FindTransform(cardObj.transform, "robot_" + i), cardType, false);
		}
		SupportCardHandler.ShowPrice(cardObj.transform, skill.ToString(), cardType);
	}
}
