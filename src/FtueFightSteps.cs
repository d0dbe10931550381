using UnityEngine;

/// <summary>
/// The first fight's tutorial steps, moved by the player's moves while a step's task is shown:
/// the light combo step (STATES_2A) counts LP1..LP4 on its ticks and the heavy combo step
/// (STATES_3A) HP1..HP3, the block step (STATES_5) waits for a block, every other task step for
/// any move. A done step moves to the next one (STATES_11 to CHECKPOINT_MAX); STATES_4 and
/// STATES_6 move on by themselves.
/// </summary>
public static class FtueFightSteps
{
	public static void MovePlayed(eCharacterState move)
	{
		FtueController ftue = FtueController.Instance;
		FtueIngame ingame = ftue.m_FtueIngame;
		if (ingame == null || !ingame.gameObject.activeInHierarchy || !ftue.bInGameStateReady || ftue.m_FtueCheckPoint != FTUE_CHECKPOINT.CHECKPOINT_0)
		{
			return;
		}
		FTUE_CHECKPOINT_STATES state = ftue.m_FtueCheckPointStates;
		bool done;
		switch (state)
		{
			case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2A:
				done = Combo(ingame, move, eCharacterState.LP1, eCharacterState.LP4, true);
				break;
			case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3A:
				done = Combo(ingame, move, eCharacterState.HP1, eCharacterState.HP3, false);
				break;
			case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_5:
				done = move == eCharacterState.UpperBlock;
				break;
			case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4:
			case FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_6:
			case FTUE_CHECKPOINT_STATES.CHECKPOINT_MAX:
				done = false;
				break;
			default:
				done = state >= FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2;
				break;
		}
		if (!done)
		{
			return;
		}
		ingame.currentIndex = -1;
		ingame.previousIndex = -1;
		ftue.m_FtueCheckPointStates = state + 1;
		ftue.ProcessIngameNextState();
	}

	static bool Combo(FtueIngame ingame, eCharacterState move, eCharacterState first, eCharacterState last, bool light)
	{
		if (move < first || move > last)
		{
			return false;
		}
		int index = move - first;
		bool ticked = index > ingame.previousIndex;
		ingame.currentIndex = index;
		if (light)
		{
			ingame.UpdateLightCombo();
		}
		else
		{
			ingame.UpdateHeavyCombo();
		}
		return ticked && move == last;
	}
}
