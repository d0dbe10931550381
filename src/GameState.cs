/// <summary>
/// The states of a fight scene.
/// </summary>
public enum GameState
{
	Init,
	Fight_With_AI,
	GamePaused,
	GameWon,
	GameLost,
}
