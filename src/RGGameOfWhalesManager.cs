// Stand-in for the GameOfWhales analytics transport: writes each event with Debug.Log.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class RGGameOfWhalesManager
{
	public static bool IsGameOfWhalesEnable = true;

	/// <summary>
	/// Logs one line, so place "shop" with {gold: 50} writes "GameOfWhales Converting shop
	/// gold=50"; an empty dictionary leaves only the place.
	/// </summary>
	public static void Converting(string place, Dictionary<string, long> resources)
	{
		StringBuilder builder = new StringBuilder("GameOfWhales Converting ");
		builder.Append(place);
		foreach (KeyValuePair<string, long> resource in resources)
		{
			// Each pair follows a space, in the dictionary's enumeration order.
			builder.Append(' ').Append(resource.Key).Append('=').Append(resource.Value);
		}
		Debug.Log(builder.ToString());
	}
}
