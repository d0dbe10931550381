using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

/// <summary>
/// The tutorial's part of the scene starts. At each menu start the tutorial's progress is read; the
/// overlays are created as their prefabs hold them: the menu overlay ("FtueMenu") has one root per
/// checkpoint, with anchor groups holding the state nodes FtueMenu switches by name (each step's
/// message is a typed text; the buttons and hints FtueMenu looks up itself), and the fight overlay
/// ("FtueIngame") holds the task dialog with its four tick items.
/// </summary>
public static class FtueSetup
{
	public const int TickItemCount = 4;

	/// <summary>
	/// The tutorial is on until its third fight is over. A player who owns no robot yet starts it
	/// with a team (the bronze robots, then the silver ones, up to a team of three) and the gold
	/// for the two cards it buys: a silver robot in its shop step and a copy of a bronze team
	/// robot for its rank-up step (the dearest of each in gold). A won tutorial
	/// fight, which moved the playing fight on, moves the tutorial on: the first fight to
	/// checkpoint 1, the second to checkpoint 4.
	/// </summary>
	public static void OnMenuLaunch()
	{
		Globals.IsFTUEActive = Globals.FTUEThirdFightOver == 0;
		if (!Globals.IsFTUEActive)
		{
			return;
		}
		if (SecureData.PlayerGameData.Instance.OwnedRobotCardNameList.Count == 0)
		{
			List<eRobotCardName> team = new List<eRobotCardName>(GameProgressionController.Instance.m_objBronzeRobotList);
			team.AddRange(GameProgressionController.Instance.m_objSilverRobotList);
			for (int i = 0; i < team.Count && i < GameProgressionController.TEAM_SIZE; i++)
			{
				SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue(team[i]);
			}
			int gold = DearestInGold(GameProgressionController.Instance.m_objSilverRobotList) + DearestInGold(GameProgressionController.Instance.m_objBronzeRobotList);
			SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(gold, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
		}
		FtueController ftue = FtueController.Instance;
		int fight = SecureData.PlayerGameData.Instance.m_CurrentFight;
		if (ftue.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_0 && fight > 0)
		{
			ftue.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_1;
		}
		else if (ftue.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_3 && fight > 1)
		{
			ftue.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_4;
		}
	}

	static int DearestInGold(List<eRobotCardName> robots)
	{
		int gold = 0;
		foreach (eRobotCardName robot in robots)
		{
			SecureData.ShopData.ShopItemData item = SecureData.ShopData.Instance.GetItemDataFromItemName(robot.ToString());
			if (item != null)
			{
				gold = Mathf.Max(gold, item.m_PriceInCoins);
			}
		}
		return gold;
	}

	static readonly FTUE_CHECKPOINT_ANIM_STATES[] s_MessageStates =
	{
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_0_1_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_1_1_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_1_2_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_1_3_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_1_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_2_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_2_3_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_3_1_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_4_1_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_4_2_1,
		FTUE_CHECKPOINT_ANIM_STATES.CHECKPOINT_ANIM_STATES_5_1_1,
	};

	static readonly string[] s_StateNodes =
	{
		"CHECKPOINT_0/BottomRight/CHECKPOINT_ANIM_STATES_0_1_2",
		"CHECKPOINT_0/Center/CHECKPOINT_ANIM_STATES_0_1_3",
		"CHECKPOINT_0/Center/CHECKPOINT_ANIM_STATES_0_1_4",
		"CHECKPOINT_1/TopRight/CHECKPOINT_ANIM_STATES_1_2_2",
		"CHECKPOINT_1/Left/CHECKPOINT_STATES_2",
		"CHECKPOINT_1/BottomRight/CHECKPOINT_STATES_4",
		"CHECKPOINT_1/Bottom/CHECKPOINT_STATES_4A",
		"CHECKPOINT_2/Center/CHECKPOINT_ANIM_STATES_2_1_2",
		"CHECKPOINT_2/Center/CHECKPOINT_ANIM_STATES_2_2_2",
		"CHECKPOINT_2/TopLeft/CHECKPOINT_ANIM_STATES_2_3_2",
		"CHECKPOINT_2/Bottom/CHECKPOINT_STATES_4A",
		"CHECKPOINT_3/BottomRight/CHECKPOINT_ANIM_STATES_3_1_2",
		"CHECKPOINT_4/Center/CHECKPOINT_STATES_1",
		"CHECKPOINT_4/Center/CHECKPOINT_ANIM_STATES_4_1_2",
		"CHECKPOINT_4/Center/CHECKPOINT_ANIM_STATES_4_2_2",
		"CHECKPOINT_4/TopLeft/CHECKPOINT_STATES_3",
		"CHECKPOINT_5/BottomRight/CHECKPOINT_ANIM_STATES_5_1_2",
		"CTA/CHECKPOINT_1/Center/" + FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0,
		"CTA/CHECKPOINT_1/Center/" + FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2,
		"CTA/CHECKPOINT_2/Center/" + FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_0,
		"CTA/CHECKPOINT_2/Center/" + FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3,
	};

	/// <summary>
	/// Every state node starts hidden until its step shows it. A step's message sits under the
	/// checkpoint's "Bottom" group: a label holding the step's term, typed out when the step
	/// shows.
	/// </summary>
	public static void BuildMenu(GameObject ftueMenu)
	{
		foreach (FTUE_CHECKPOINT_ANIM_STATES state in s_MessageStates)
		{
			string name = state.ToString();
			string checkPoint = "CHECKPOINT_" + name.Substring("CHECKPOINT_ANIM_STATES_".Length, 1);
			Transform node = ftueMenu.transform.Find(checkPoint + "/Bottom/" + name);
			GameObject text = node.Find("Text").gameObject;
			text.AddComponent<UILabel>().text = ScriptLocalization.Get(name);
			text.AddComponent<PlayTypeEffect>();
			node.gameObject.SetActive(false);
		}
		foreach (string path in s_StateNodes)
		{
			ftueMenu.transform.Find(path).gameObject.SetActive(false);
		}
		Transform storeHand = ftueMenu.transform.Find("CHECKPOINT_1/Left/CHECKPOINT_STATES_2/StoreHand");
		storeHand.gameObject.AddComponent<StoreHand>();
		for (int i = 0; i < 3; i++)
		{
			storeHand.Find("HandAnim" + i).gameObject.AddComponent<HandAnimation>();
		}
	}

	/// <summary>
	/// The fight overlay, for the fight scene's start: FtueController.SetInGameController finds it
	/// by its name.
	/// </summary>
	public static FtueIngame CreateIngame(Transform parent)
	{
		GameObject ftueIngame = new GameObject("FtueIngame");
		ftueIngame.transform.parent = parent;
		Transform tickGrid = ftueIngame.transform.Find("Top/Task/TickGrid");
		tickGrid.gameObject.AddComponent<UIGrid>();
		for (int i = 0; i < TickItemCount; i++)
		{
			GameObject item = new GameObject("tickItems" + (i + 1));
			item.transform.parent = tickGrid;
			item.AddComponent<TickItem>();
		}
		return ftueIngame.AddComponent<FtueIngame>();
	}
}
