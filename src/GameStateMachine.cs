/// <summary>
/// Holds the current state of the fight scene.
/// </summary>
public static class GameStateMachine
{
	private static GameState m_eCurrentState = GameState.Init;

	public static GameState GetState()
	{
		return m_eCurrentState;
	}

	public static void SetState(GameState state)
	{
		m_eCurrentState = state;
	}
}
