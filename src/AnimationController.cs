using UnityEngine;
using Custom.InputTree;

/// <summary>
/// Drives a fighting robot's moves: the active player robot takes the moves matched by the swipe
/// buffer (high priority first), asks for the quick-time event a move names, and every attack
/// takes the robot's current power off the current opponent's armour; a special move takes its
/// special power's damage at the robot's damage level, scaled by the percentage its quick-time
/// event reached, when that event stops. Also its upper block and its health, which starts at its
/// current armour.
/// </summary>
public class AnimationController : MonoBehaviour
{
	public HealthSystem HealthSystemReference;

	private eCharacterState m_eQTEAction = eCharacterState.None;
	private eCharacterState m_eSpecialMove = eCharacterState.None;
	private bool m_bIsUpperBlocked = false;
	private SecureData.RobotCardInfo m_CardInfo;

	public SecureData.RobotCardInfo CardInfo
	{
		get { return m_CardInfo; }
	}

	void OnEnable()
	{
		QTEventManager.OnQTEStopped += SpecialQTEStopped;
	}

	void OnDisable()
	{
		QTEventManager.OnQTEStopped -= SpecialQTEStopped;
	}

	public void Init(SecureData.RobotCardInfo cardInfo)
	{
		m_CardInfo = cardInfo;
		HealthSystemReference = new HealthSystem();
		HealthSystemReference.m_fMaxHealth = cardInfo.CurrentAPS.Armor;
		HealthSystemReference.m_fCurrentHealth = cardInfo.CurrentAPS.Armor;
	}

	void Update()
	{
		if(GameStateMachine.GetState() != GameState.Fight_With_AI || QTEventManager.Instance.IsActive)
		{
			return;
		}
		TagTeamController tagTeam = TagTeamController.GetInstance();
		if(tagTeam == null || tagTeam.GetCurrentPlayer() == null || tagTeam.GetCurrentPlayer().m_acRobot != this)
		{
			return;
		}
		SwipeInputBuffer buffer = SwipeInputBuffer.Instance;
		CustomQueueStructure queue = buffer.PrimaryBuffer != null && buffer.PrimaryBuffer.HasContents ? buffer.PrimaryBuffer : buffer.SecondaryBuffer;
		if(queue == null || !queue.HasContents)
		{
			return;
		}
		CustomTreeStructure move = queue.Dequeue();
		PlayState(move.ActionType);
		RequestQTE(move.QTevent);
	}

	void RequestQTE(string key)
	{
		if(string.IsNullOrEmpty(key) || key == ABXMLReaderBase.NULL || key == "None")
		{
			return;
		}
		QTEventManager manager = QTEventManager.Instance;
		QTEStructure qte = manager.RequestQTE(key);
		if(qte == null)
		{
			return;
		}
		manager.Init(this);
		manager.Init(0f, -1, 1);
		manager.InitProgressDepletion(qte.DepletionStatus, qte.DepletionRate);
	}

	public void PlayState(eCharacterState state)
	{
		Debug.Log(name + " plays " + state);
		FtueFightSteps.MovePlayed(state);
		if(state == eCharacterState.UpperBlock)
		{
			m_bIsUpperBlocked = true;
		}
		if(state < eCharacterState.LP1 || state > eCharacterState.SP3 || state == eCharacterState.SP1Fail || state == eCharacterState.SP2Fail)
		{
			return;
		}
		if(state == eCharacterState.SP1 || state == eCharacterState.SP2 || state == eCharacterState.SP3)
		{
			if(m_eSpecialMove == eCharacterState.None)
			{
				m_eSpecialMove = state;
			}
			return;
		}
		DealDamage(m_CardInfo.CurrentAPS.Power);
	}

	void DealDamage(float damage)
	{
		RobotData opponent = TagTeamController.GetInstance().GetCurrentOpponent();
		if(opponent == null || opponent.m_acRobot.HealthSystemReference.IsZeroHealth)
		{
			return;
		}
		HealthSystem opponentHealth = opponent.m_acRobot.HealthSystemReference;
		opponentHealth.m_fCurrentHealth = Mathf.Max(0f, opponentHealth.m_fCurrentHealth - damage);
	}

	void SpecialQTEStopped(string key)
	{
		if(m_eSpecialMove == eCharacterState.None)
		{
			return;
		}
		eSpecialPowerType power = (eSpecialPowerType)((m_eSpecialMove - eCharacterState.SP1) / 2);
		float[] damage = GameCalculation.Instance.GetSP_MinMaxDamage(m_CardInfo.CurrentAPS.Power, power, m_CardInfo.m_objSpecialPower.GetDamageLevel(power));
		m_eSpecialMove = eCharacterState.None;
		DealDamage(Random.Range(damage[0], damage[1]) * (1f + QTEventManager.Instance.InputPercentage));
	}

	public void ExecuteQTE(eCharacterState action)
	{
		m_eQTEAction = action;
		PlayState(action);
		QTEManager.GetInstance().PlaySucessTextAnimation(action);
	}

	public void StopQTE()
	{
		m_eQTEAction = eCharacterState.None;
		QTEManager.GetInstance().PlayLp4MissAnimation();
	}

	public void UnblockUpperblock()
	{
		m_bIsUpperBlocked = false;
	}
}
