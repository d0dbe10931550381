using System.Collections;
using UnityEngine;

/// <summary>
/// The "Loading" scene's object: one frame later it opens the scene named by
/// Globals.NextLeveltoLoad (an eArena name; GameMenu goes back to the menu, which then shows
/// Globals.MenuScreenToShow).
/// </summary>
public class LevelLoader : MonoBehaviour
{
	IEnumerator Start()
	{
		yield return null;
		string level = string.IsNullOrEmpty(Globals.NextLeveltoLoad) ? eArena.GameMenu.ToString() : Globals.NextLeveltoLoad;
		Application.LoadLevel(level);
	}
}
