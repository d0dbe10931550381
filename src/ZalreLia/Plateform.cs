/*
 * Platforms told apart when PluginsManager picks the game id.
 */
namespace ZalreLia
{
	public enum Plateform
	{
		Android,
		Amazon
	}
}
