/// <summary>
/// What happened in the last fight, for the challenge reward conditions: result, damage taken,
/// blocks, light and heavy attacks (used, missed, finishing), special moves per slot (performed,
/// finishing, and the opponent's health in percent when each was used), the player's health left
/// in percent and the fight time in seconds.
/// </summary>
public class FightAnalysisData
{
	private static FightAnalysisData instance = null;

	public bool m_bPlayerWon = false;
	public float m_fDamageTaken = 0f;
	public int m_iTotalBlocked = 0;
	public int m_iTotalSuccessfullyBlocked = 0;
	public int m_iHeavyAttackUsed = 0;
	public int m_iLightAttackUsed = 0;
	public int m_iHeavyMissed = 0;
	public int m_iLightMissed = 0;
	public bool m_bHeavyAttackFinishedOpp = false;
	public bool m_bLightAttackFinishedOpp = false;
	public int[] m_iSpecialMovePerformed = new int[3];
	public bool[] m_bSpecialMoveFinishedOpp = new bool[3];
	public float[] m_fOppHealthOnSpecialMove = { 100f, 100f, 100f };
	public float m_fPlayerHealthRemaining = 100f;
	public float m_fFightTime = 0f;

	public static FightAnalysisData Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new FightAnalysisData();
			}
			return instance;
		}
	}

	public bool IsPlayerWon()
	{
		return m_bPlayerWon;
	}

	public bool IsNoDamageTaken()
	{
		return m_fDamageTaken <= 0f;
	}

	public int GetTotalBlocked()
	{
		return m_iTotalBlocked;
	}

	public int GetTotalSuccessfullyBlocked()
	{
		return m_iTotalSuccessfullyBlocked;
	}

	public bool IsHeavyAttackUsedToFinishOpp()
	{
		return m_bHeavyAttackFinishedOpp;
	}

	public int GetTotalHeavyAttackUsed()
	{
		return m_iHeavyAttackUsed;
	}

	public bool IsLightAttackUsedToFinishOpp()
	{
		return m_bLightAttackFinishedOpp;
	}

	public int GetTotalLightAttackUsed()
	{
		return m_iLightAttackUsed;
	}

	public int GetTotalHeavyMissed()
	{
		return m_iHeavyMissed;
	}

	public int GetTotalLightMissed()
	{
		return m_iLightMissed;
	}

	public int GetSpecialMoveOnePerformed()
	{
		return m_iSpecialMovePerformed[0];
	}

	public int GetSpecialMoveTwoPerformed()
	{
		return m_iSpecialMovePerformed[1];
	}

	public int GetSpecialMoveThreePerformed()
	{
		return m_iSpecialMovePerformed[2];
	}

	public bool IsSpecialOneUsedFinishOpp()
	{
		return m_bSpecialMoveFinishedOpp[0];
	}

	public bool IsSpecialTwoUsedFinishOpp()
	{
		return m_bSpecialMoveFinishedOpp[1];
	}

	public bool IsSpecialThreeUsedFinishOpp()
	{
		return m_bSpecialMoveFinishedOpp[2];
	}

	public bool IsFightWithoutSpecial()
	{
		return m_iSpecialMovePerformed[0] == 0 && m_iSpecialMovePerformed[1] == 0 && m_iSpecialMovePerformed[2] == 0;
	}

	/// <summary>
	/// True when the player won with at least the given health left, in percent.
	/// </summary>
	public bool IsPlayerHealthRemainingSatisfy(float healthPercent)
	{
		return m_bPlayerWon && m_fPlayerHealthRemaining >= healthPercent;
	}

	/// <summary>
	/// True when the special move of the slot was used while the opponent had at most the given
	/// health left, in percent.
	/// </summary>
	public bool IsOppHealthRemainingSPSatisfy(int healthPercent, int specialMove)
	{
		return m_iSpecialMovePerformed[specialMove] > 0 && m_fOppHealthOnSpecialMove[specialMove] <= healthPercent;
	}
}
