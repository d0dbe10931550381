/*
 * Keeps a robot's fight tallies in four parallel groups (global, local, career and rip-off), each
 * with a total, a win or success count and a loss or fail count, plus a running earnings sum. The
 * bulk setters take a total and a win count and derive the loss count as their difference. The
 * increment methods raise the total through a private helper and then raise the win or loss count.
 * Both paths keep total equal to wins plus losses, as long as the counters change only through
 * these methods. Values are read back through read-only properties.
 */
using UnityEngine;

public class RobotStats {

	/// <summary>
	/// Global counters: the total is either set directly or grows by one with each win or loss
	/// increment.
	/// </summary>
	private int	m_Global_WinFightCnt = 0;
	private int	m_Global_LoseFightCnt = 0;
	private int	m_Global_TotalFightCnt = 0;

	private int	m_Local_WinFightCnt = 0;
	private int	m_Local_LoseFightCnt = 0;
	private int	m_Local_TotalFightCnt = 0;

	private int	m_Career_WinFightCnt = 0;
	private int	m_Career_LoseFightCnt = 0;
	private int	m_Career_TotalFightCnt = 0;

	private int	m_RipOff_SucessCnt = 0;
	private int	m_RipOff_FailCnt = 0;
	private int	m_RipOff_TotalCnt = 0;

	private int	m_totalEarning = 0;

	public RobotStats() {
	}
    public void setGlobalFightsData(int iGlobal_TotalFightCnt, int iGlobal_WinFightCnt)
    {
        m_Global_TotalFightCnt = iGlobal_TotalFightCnt;
        m_Global_WinFightCnt = iGlobal_WinFightCnt;
        // Losses are derived, not passed in: a total of 10 with 7 wins stores 3 losses. Nothing is
        // checked, so wins above the total give a negative loss count.
        m_Global_LoseFightCnt = m_Global_TotalFightCnt - m_Global_WinFightCnt;
    }

    public void setLocalFightsData(int iTotalFightCnt, int iWinFightCnt)
    {
        m_Local_TotalFightCnt = iTotalFightCnt;
        m_Local_WinFightCnt = iWinFightCnt;
        m_Local_LoseFightCnt = m_Local_TotalFightCnt - m_Local_WinFightCnt;
    }


    public void setCareerFightsData(int iTotalFightCnt, int iWinFightCnt)
    {
        m_Career_TotalFightCnt = iTotalFightCnt;
        m_Career_WinFightCnt = iWinFightCnt;
        m_Career_LoseFightCnt = m_Career_TotalFightCnt - m_Career_WinFightCnt;
    }

    public void setRipOffFightsData(int iRipOffTotalCnt, int iRipOffSucessCnt)
    {
        // Rip-off data follows the same rule, with the fail count derived as the total minus the
        // successes.
        m_RipOff_TotalCnt = iRipOffTotalCnt;
        m_RipOff_SucessCnt = iRipOffSucessCnt;
        m_RipOff_FailCnt = m_RipOff_TotalCnt - m_RipOff_SucessCnt;
    }

	/// <summary>
	/// Overwrites the earnings sum, while AddTotalEarning adds to it; a negative amount passed
	/// there lowers the sum.
	/// </summary>
	public void	setTotalEarning(int iTotalEarning) {
		m_totalEarning = iTotalEarning;
	}
	
	public void	AddTotalEarning(int iTotalEarning) {
		m_totalEarning += iTotalEarning;
	}



	public int getGlobalTotalNoOfFights {
		get {
			return m_Global_TotalFightCnt;
		}
	}
	
	public int getGlobalWinFights {
		get {
			return m_Global_WinFightCnt;
		}
	}

	public int getGlobalLoseFights {
		get {
			return m_Global_LoseFightCnt;
		}
	}

	/// <summary>
	/// Private, so the total can only move together with a win or loss count.
	/// </summary>
	void IncrementGlobalTotalNoOfFights() {
		m_Global_TotalFightCnt++;
	}
	
	public void IncrementGlobalWinFights() {
		
		IncrementGlobalTotalNoOfFights ();
		m_Global_WinFightCnt++;
	}
	
	public void IncrementGlobalLoseFights() {
		IncrementGlobalTotalNoOfFights ();
		m_Global_LoseFightCnt++;
	}

	public int getLocalTotalNoOfFights {
		get {
			return m_Local_TotalFightCnt;
		}
	}
	
	public int getLocalWinFights {
		get {
			return m_Local_WinFightCnt;
		}
	}
	
	public int getLocalLoseFights {
		get {
			return m_Local_LoseFightCnt;
		}
	}
	
	void IncrementLocalTotalNoOfFights() {
		m_Local_TotalFightCnt++;
	}
	
	public void IncrementLocalWinFights() {
		
		IncrementLocalTotalNoOfFights ();
		m_Local_WinFightCnt++;
	}
	
	public void IncrementLocalLoseFights() {
		IncrementLocalTotalNoOfFights ();
		m_Local_LoseFightCnt++;
	}








	


	public int getCareerTotalNoOfFights {
		get {
			return m_Career_TotalFightCnt;
		}
	}
	
	public int getCareerWinFights {
		get {
			return m_Career_WinFightCnt;
		}
	}
	
	public int getCareerLoseFights {
		get {
			return m_Career_LoseFightCnt;
		}
	}
	
	void IncrementCareerTotalNoOfFights() {
		m_Career_TotalFightCnt++;
	}
	
	public void IncrementCareerWinFights() {
		
		IncrementCareerTotalNoOfFights ();
		m_Career_WinFightCnt++;
	}
	
	public void IncrementCareerLoseFights() {
		IncrementCareerTotalNoOfFights ();
		m_Career_LoseFightCnt++;
	}




	public int getRipOffTotalCount {
		get {
			return m_RipOff_TotalCnt;
		}
	}

	public int getRipOffSucessCount {
		get {
			return m_RipOff_SucessCnt;
		}
	}

	public int getRipOfFailCount {
		get {
			return m_RipOff_FailCnt;
		}
	}

	public void IncrementSucessRipOffFights() {
		// Success and fail increments both go through IncrementRipOfFights, so each one also
		// counts toward the rip-off total.
		IncrementRipOfFights ();
		m_RipOff_SucessCnt++;
	}

	public void IncrementFailRipOffFights() {
		IncrementRipOfFights ();
		m_RipOff_FailCnt++;
	}

	void IncrementRipOfFights() {
		m_RipOff_TotalCnt++;
	}





	/// <summary>
	/// Returns the last value set plus every amount added since then.
	/// </summary>
	public int getTotalEarning {
		get {
			return m_totalEarning;
		}
	}



}
