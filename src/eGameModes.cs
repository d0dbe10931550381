/*
 * NONE is 0, the three modes take 1 to 3, and MAX_MODES is 4.
 */
using UnityEngine;

public enum eGameModes
{
	NONE,
    LADDER,
    EXHIBITION,
    CHALLENGES,
	MAX_MODES
}
