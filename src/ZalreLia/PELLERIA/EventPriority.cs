/*
 * Priority levels for events; NORMAL is the only one defined.
 */
namespace ZalreLia.PELLERIA
{
	public enum EventPriority
	{
		NORMAL
	}
}
