// Stand-in for FingerGestures: the swipe direction flags.
using System;

public static class FingerGestures
{
	[Flags]
	public enum SwipeDirection
	{
		None = 0,
		Right = 1 << 0,
		Left = 1 << 1,
		Up = 1 << 2,
		Down = 1 << 3,
		Horizontal = Right | Left,
	}
}
