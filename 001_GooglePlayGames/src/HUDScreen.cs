using System;
using UnityEngine;

/// <summary>
/// The fight HUD; during the tutorial it introduces the extra team robots and the
/// special-power bar.
/// </summary>
public class HUDScreen : MonoBehaviour
{
	public void IntroducePlayers()
	{
		throw new NotImplementedException("J25");
	}

	public void IntroduceSpBar()
	{
		throw new NotImplementedException("J25");
	}
}
