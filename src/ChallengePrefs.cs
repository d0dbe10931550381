using UnityEngine;

/// <summary>
/// Records which rewards of which challenge fights the player has won, in PlayerPrefs under
/// "CH_&lt;challenge&gt;_&lt;fight&gt;_&lt;reward&gt;".
/// </summary>
public static class ChallengePrefs
{
	static string GetKey(string challengeKey, int fight, int reward)
	{
		return "CH_" + challengeKey + "_" + fight + "_" + reward;
	}

	public static bool HasPlayerWonRewardFor(string challengeKey, int fight, int reward)
	{
		return PlayerPrefs.GetInt(GetKey(challengeKey, fight, reward), 0) == 1;
	}

	public static void ModifyChFtRecord(string challengeKey, int fight, int reward)
	{
		PlayerPrefs.SetInt(GetKey(challengeKey, fight, reward), 1);
		PlayerPrefs.Save();
	}
}
