/// <summary>
/// The challenge categories: the challenge the player has chosen and its selected fight.
/// </summary>
public class Categories
{
	private static Categories instance = null;

	public CChallenge m_ActiveChallenge = null;
	public int m_iCurrentSelectedFight = 0;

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
