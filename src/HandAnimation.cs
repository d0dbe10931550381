using System;
using UnityEngine;

/// <summary>
/// A hint hand's animation; its end (an animation event) reports the hand's object name.
/// </summary>
public class HandAnimation : MonoBehaviour
{
	public static event Action<string> AnimationOver;

	public void OnAnimationOver()
	{
		if (AnimationOver != null)
		{
			AnimationOver(gameObject.name);
		}
	}
}
