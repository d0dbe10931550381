using UnityEngine;

/// <summary>
/// The camera effect of the fight's special-power camera; it is paused while a screen is shown
/// over the fight.
/// </summary>
public class PostProcessing : MonoBehaviour
{
	public bool m_bIsPaused = false;
}
