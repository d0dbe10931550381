using System.Collections.Generic;

/// <summary>
/// The challenge categories: the challenges of challenges/challenge_list.txt (a header line, then
/// one CChallenge row a line, each with its fights in challenges/&lt;KEY&gt;.txt), the challenge the
/// player has chosen and its selected fight.
/// </summary>
public class Categories
{
	private static Categories instance = null;

	public CChallenge m_ActiveChallenge = null;
	public int m_iCurrentSelectedFight = 0;
	public List<CChallenge> m_ListChallenges = new List<CChallenge>();

	private Categories()
	{
		string[] lines = Utility.GetFileData("challenges/challenge_list.txt");
		for (int i = 1; i < lines.Length; i++)
		{
			m_ListChallenges.Add(new CChallenge(new string[] { lines[i] }));
		}
	}

	public static Categories Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new Categories();
			}
			return instance;
		}
	}

	public CChallenge GetActiveChallengeData()
	{
		return m_ActiveChallenge;
	}

	public CFight GetChallengeCurrentFightData()
	{
		if(m_ActiveChallenge == null || m_iCurrentSelectedFight < 0 || m_iCurrentSelectedFight >= m_ActiveChallenge.m_fights.Count)
		{
			return null;
		}
		return m_ActiveChallenge.m_fights[m_iCurrentSelectedFight];
	}
}
