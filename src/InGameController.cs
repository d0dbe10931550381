using UnityEngine;

/// <summary>
/// The fight scene's menu root ("ingame_menu"): shows one of its screens (its children) by name,
/// runs the HUD's fight timer (paused and resumed by the pause screen) and ends the fight: an
/// opponent's armour at zero brings the next of its team in, the last one's wins the fight, the
/// timer running out loses it. At the end the owned robots that fought have their
/// batteries spent, the fight times recorded and the result screen shown. Once the arena is up,
/// the next level the "Loading" scene opens is the menu. In the first fight the tutorial's fight
/// part starts with the team and the special-power bar hidden until it introduces them; winning
/// that fight closes it at checkpoint 1. CreateArenaScene builds every arena.
/// </summary>
public class InGameController : MonoBehaviour
{
	public const string HUDScreenName = "nguiHUD";
	public const string PauseScreenName = "pause_screen";
	public const string ResultScreenName = "win_screen";
	public const float DefaultFightTime = 99f;

	public HUDScreen m_objHUDScreen;

	private bool m_bIsHUDTimerPaused = false;
	private float m_fTimeLeft;
	private float m_fFightTime;
	private float[] m_fPlayerFightTime = new float[3];
	private PauseScreen m_PauseScreen;
	private WinScreenFtue m_ResultScreen;
	private UILabel m_TimerLabel;
	private UILabel m_OpponentArmourLabel;
	private ImpactEffect m_OpponentArmourImpact;

	void OnEnable()
	{
		QTEventManager.OnQTEStarted += ShowQTEPrompt;
		QTEventManager.OnQTEStopped += HideQTEPrompt;
	}

	void OnDisable()
	{
		QTEventManager.OnQTEStarted -= ShowQTEPrompt;
		QTEventManager.OnQTEStopped -= HideQTEPrompt;
	}

	void Start()
	{
		GameModifier countDown = GameProgressionController.Instance.GetGameModifier(eGameModifiers.COUNT_DOWN_TIMER);
		m_fTimeLeft = (countDown != null && countDown.param > 0f) ? countDown.param : DefaultFightTime;
		m_TimerLabel = m_objHUDScreen.transform.Find("timer").GetComponent<UILabel>();
		m_OpponentArmourLabel = m_objHUDScreen.transform.Find("opponent_armour").GetComponent<UILabel>();
		m_OpponentArmourImpact = m_OpponentArmourLabel.GetComponent<ImpactEffect>();
		ShowScreen(HUDScreenName);
		FtueController.Instance.SetInGameController(this);
		if(FtueController.Instance.m_FtueIngame.gameObject.activeSelf && FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_0)
		{
			m_objHUDScreen.m_TeamPlayers.SetActive(false);
			m_objHUDScreen.m_SpBar.SetActive(false);
			FtueController.Instance.ProcessCheckPoint();
		}
		QTEManager.GetInstance().HideQTE();
		Globals.NextLeveltoLoad = eArena.GameMenu.ToString();
		GameStateMachine.SetState(GameState.Fight_With_AI);
		GameObject.Find("CrowdSFXManager").GetComponent<CrowdSFXManager>().PlaySound(CrowdSoundEffect.ingame);
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			DeviceBackKeyPressed();
		}
		if(GameStateMachine.GetState() != GameState.Fight_With_AI)
		{
			return;
		}
		TagTeamController tagTeam = TagTeamController.GetInstance();
		RobotData opponent = tagTeam.GetCurrentOpponent();
		if(opponent != null && opponent.m_acRobot.HealthSystemReference.IsZeroHealth && tagTeam.SwitchToNextOpponent())
		{
			opponent = tagTeam.GetCurrentOpponent();
		}
		if(opponent == null || opponent.m_acRobot.HealthSystemReference.IsZeroHealth)
		{
			EndFight(true);
			return;
		}
		if(!m_bIsHUDTimerPaused)
		{
			m_fFightTime += Time.deltaTime;
			m_fPlayerFightTime[tagTeam.GetCurrentPlayerIndex()] += Time.deltaTime;
			m_fTimeLeft = Mathf.Max(0f, m_fTimeLeft - Time.deltaTime);
		}
		m_TimerLabel.text = ((int)Mathf.Ceil(m_fTimeLeft)).ToString();
		string armour = ((int)Mathf.Ceil(opponent.m_acRobot.HealthSystemReference.m_fCurrentHealth)).ToString();
		if(m_OpponentArmourLabel.text != armour)
		{
			m_OpponentArmourLabel.text = armour;
			m_OpponentArmourImpact.SetEnable(true);
		}
		if(m_fTimeLeft <= 0f)
		{
			EndFight(false);
		}
	}

	void DeviceBackKeyPressed()
	{
		if(m_ResultScreen.gameObject.activeSelf)
		{
			m_ResultScreen.DeviceBackKeyPressed();
		}
		else if(m_PauseScreen.gameObject.activeSelf)
		{
			m_PauseScreen.DeviceBackKeyPressed();
		}
		else if(GameStateMachine.GetState() == GameState.Fight_With_AI)
		{
			ShowScreen(PauseScreenName);
			m_PauseScreen.ShowScreen(null, 0, 0);
		}
	}

	void EndFight(bool won)
	{
		GameStateMachine.SetState(won ? GameState.GameWon : GameState.GameLost);
		if(won && Globals.IsFTUEActive && FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_0)
		{
			FtueController.Instance.CancelInvoke("ProcessInGameCTAEvent");
			FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_1;
			FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_MAX;
		}
		QTEManager.GetInstance().HideQTE();
		FightAnalysisData.Instance.m_bPlayerWon = won;
		FightAnalysisData.Instance.m_fFightTime = m_fFightTime;
		StatsData.Instance.FightTime = m_fFightTime;
		for(int i = 0; i < m_fPlayerFightTime.Length; i++)
		{
			StatsData.Instance.SetPlayerFightTime(i, m_fPlayerFightTime[i]);
		}
		int batteryCost = GameProgressionController.Instance.GetCurrentLaddetData().m_iEnergyCost;
		foreach(RobotData robot in TagTeamController.GetInstance().GetPlayerList())
		{
			PlayerRobotCardInfo card = robot.m_acRobot.CardInfo as PlayerRobotCardInfo;
			if(card != null)
			{
				card.Energy.UseBattery(batteryCost);
			}
		}
		ShowScreen(ResultScreenName);
		m_ResultScreen.ShowScreen(null, 0, 0);
	}

	void ShowQTEPrompt(string key)
	{
		QTEManager.GetInstance().ShowQTE(key);
	}

	void HideQTEPrompt(string key)
	{
		QTEManager.GetInstance().HideQTE();
	}

	public void ShowScreen(string screenName)
	{
		foreach(Transform child in transform)
		{
			child.gameObject.SetActive(child.name == screenName);
		}
	}

	public void PauseHUDTimer()
	{
		m_bIsHUDTimerPaused = true;
	}

	public void ResumeHUDTimer()
	{
		m_bIsHUDTimerPaused = false;
	}

	/// <summary>
	/// An arena scene: the tag-team fight with both teams, the gesture input and swipe buffer, the
	/// quick-time event manager (its difficulty curves flat, each matching input adding the event's
	/// progress value), the crowd sounds, and under "ingame_menu" the HUD (with the special power
	/// meter, the quick-time prompts and the opponent's armour, which punches in on each hit), the
	/// pause screen and the result screen (its AI text the tutorial's result description, with its typing effect), and the
	/// in-fight tutorial overlay, all active so their Start runs on the first frame.
	/// </summary>
	public static void CreateArenaScene()
	{
		GameProgressionController progression = GameProgressionController.Instance;
		if(progression.m_objCurrentPlayerRobotCardInfoList.Count == 0)
		{
			progression.SetupPlayerAndOppontRobotcardInfo(progression.CurrentFightNumber);
		}
		TagTeamController tagTeam = new GameObject("TagTeamController").AddComponent<TagTeamController>();

		GameObject gestures = new GameObject("Gesture Input Handler");
		gestures.AddComponent<BasicGesturesSample>();
		gestures.AddComponent<GestureInputHandler>();
		RobotData player = tagTeam.GetCurrentPlayer();
		SwipeInputBuffer.Instance.Init(player != null ? player.m_acRobot : null);

		QTEventManager qteEvents = new GameObject("QTEManager").AddComponent<QTEventManager>();
		qteEvents.m_difficultyCurveSwipe = AnimationCurve.Linear(0f, 1f, 1f, 1f);
		qteEvents.m_difficultyCurveTap = AnimationCurve.Linear(0f, 1f, 1f, 1f);
		qteEvents.m_difficultyCurveTapDeplete = AnimationCurve.Linear(0f, 1f, 1f, 1f);
		qteEvents.m_difficultyCurveLinear = AnimationCurve.Linear(0f, 1f, 1f, 1f);
		QTEventManager.Init();

		GameObject crowd = new GameObject("CrowdSFXManager");
		crowd.SetActive(false);
		CrowdSFXManager crowdSounds = crowd.AddComponent<CrowdSFXManager>();
		crowdSounds.sounds_specs = new Crowd_Sound_Specs[3];
		for(int i = 0; i < crowdSounds.sounds_specs.Length; i++)
		{
			crowdSounds.sounds_specs[i] = new Crowd_Sound_Specs();
			crowdSounds.sounds_specs[i].soundclip = AssetBundles.LoadResource("Sounds/wrb_sfx_crowd_" + (CrowdSoundEffect)i, typeof(AudioClip)) as AudioClip;
			crowdSounds.sounds_specs[i].loop = (CrowdSoundEffect)i == CrowdSoundEffect.ingame;
		}
		crowd.SetActive(true);

		GameObject root = new GameObject("UI Root (InGame)");
		root.AddComponent<UIRoot>();
		GameObject menu = GameInitializer.AddChild(root, "ingame_menu");
		GameObject hud = GameInitializer.AddChild(menu, HUDScreenName);
		HUDScreen hudScreen = hud.AddComponent<HUDScreen>();
		hud.AddComponent<SpecialPowerMeter>();
		GameInitializer.AddChild(hud, "opponent_armour").AddComponent<ImpactEffect>();
		GameInitializer.AddChild(hud, "QTE").AddComponent<QTEManager>();
		PauseScreen pause = BuildPauseScreen(GameInitializer.AddChild(menu, PauseScreenName));
		WinScreenFtue result = GameInitializer.AddChild(menu, ResultScreenName).AddComponent<WinScreenFtue>();
		result.m_BottomLeft.Find("ai_text").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("ftue_win_description");
		result.m_BottomLeft.Find("ai_text").gameObject.AddComponent<PlayTypeEffect>();

		FtueSetup.CreateIngame(root.transform);

		InGameController controller = menu.AddComponent<InGameController>();
		controller.m_objHUDScreen = hudScreen;
		controller.m_PauseScreen = pause;
		controller.m_ResultScreen = result;
	}

	/// <summary>
	/// The pause screen's roots under its centre: the button list (1_Resume .. 5_Quit), the
	/// settings (music and SFX sliders, damage toggle, back and close), the help list with its back
	/// button, and the quest list with its back button.
	/// </summary>
	static PauseScreen BuildPauseScreen(GameObject screen)
	{
		PauseScreen pause = screen.AddComponent<PauseScreen>();
		string[][] roots =
		{
			new string[] { "button_root", "1_Resume", "2_Quest", "3_Setting", "4_Help", "5_Quit" },
			new string[] { "setting_root", "SliderMusic", "SliderSfx", "Damage", "BackButton1", "Close" },
			new string[] { "Help_root", "rootHelp", "BackButton2" },
			new string[] { "quest_root", "QuestGrid", "no_quest_text", "QuestBackButton" },
			new string[] { "resume_root" },
			new string[] { "quit_root" },
		};
		foreach(string[] names in roots)
		{
			Transform group = screen.transform.Find(names[0]);
			group.parent = pause.m_Center;
			for(int i = 1; i < names.Length; i++)
			{
				screen.transform.Find(names[i]).parent = group;
			}
		}
		pause.m_Center.Find("setting_root/SliderMusic").GetComponent<UISlider>().onChange.Add(new EventDelegate(pause, "OnValueChangeForMusicSlider"));
		pause.m_Center.Find("setting_root/SliderSfx").GetComponent<UISlider>().onChange.Add(new EventDelegate(pause, "OnValueChangeForSfxSlider"));
		return pause;
	}
}
