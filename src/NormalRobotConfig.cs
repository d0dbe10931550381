using UnityEngine;
using SecureData;

/// <summary>
/// The 3D model of a robot card ("robots/&lt;robot&gt;"): its torso (the model root), its weapons
/// by body part and its shield.
/// </summary>
public class NormalRobotConfig
{
	public Transform Torso;

	public NormalRobotConfig(RobotCardInfo card, string arena, eGameAnimationCategoryMode animationMode, ePlayerType playerType)
	{
		string robotName = card.m_eRobotName.ToString().ToLower();
		GameObject model = (GameObject)Object.Instantiate(AssetBundles.LoadResource("robots/" + robotName, typeof(GameObject)));
		model.name = robotName;
		Torso = model.transform;
	}

	/// <summary>
	/// Shows the weapon held at the given body part.
	/// </summary>
	public void ShowWeapons(eWeaponBodyPart bodyPart)
	{
		Transform part = Utility.FindTransform(Torso, bodyPart.ToString());
		for(int i = 0; i < part.childCount; i++)
		{
			part.GetChild(i).gameObject.SetActive(true);
		}
	}

	public void EnableShield()
	{
		Utility.FindTransform(Torso, "Shield").gameObject.SetActive(true);
	}
}
