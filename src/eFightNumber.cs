/*
 * Numbers ten fights from 0 to 9, and MAX_FIGHTS is 10.
 */
using UnityEngine;

public enum eFightNumber
{
	INVALID_INDEX = -1,
	/// <summary>
	/// Has the same value as INVALID_INDEX, so the two compare equal.
	/// </summary>
	ANY_FIGHT   = -1,
    Fight1 = 0,
    Fight2 = 1,
    Fight3 = 2,
    Fight4 = 3,
    Fight5 = 4,
    Fight6 = 5,
    Fight7 = 6,
    Fight8 = 7,
    Fight9 = 8,
    Fight10 = 9,
	MAX_FIGHTS
}
