/*
 * The only orientation, used by RGMoreGameManger to size carousel pages.
 */
namespace FenvoMex
{
	public enum MOREGAMES_ORIENTATION
	{
		LANDSCAPE
	}
}
