/*
 * Enumerates character states with fixed values from None at 0 through SP3Reaction at 37. They
 * cover get-up, fall and corpse poses, enter and exit moves, hit reactions, attacks, specials with
 * fail variants, and blocks.
 */
using UnityEngine;



public enum eCharacterState
{
    /// <summary>
    /// Zero, so it is also the default value of an unset field of this type.
    /// </summary>
    None            = 0,
    GetUpBack       = 1,
    GetUpChest      = 2,
    FallDown        = 3,
    CorpseBack      = 4,
    CorpseChest     = 5,
    GetIn           = 6,
    GetOutChest     = 7,
    GetOutBack      = 8,
    GetOut          = 9,
    LP1Reaction     = 10,
    LP2Reaction     = 11,
    LP3Reaction     = 12,
    HP1Reaction     = 13,
    HP2Reaction     = 14,
    FallBackReaction      = 15,
    FallChestReaction     = 16,
    Stance          = 17,
    Win             = 18,
    DashForward     = 19,
    LP1             = 20,
    LP2             = 21,
    LP3             = 22,
    LP4             = 23,
    HP1             = 24,
    HP2             = 25,
    HP3             = 26,
    SP1             = 27,
    SP1Fail         = 28,
    SP2             = 29,
    SP2Fail         = 30,
    SP3             = 31,
    UpperBlock      = 32,
	CounterBlock    = 33,
	UpperBlockReaction  = 34,
	SP1Reaction     = 35,
	SP2Reaction     = 36,
	SP3Reaction     = 37,
	
	/// <summary>
	/// Set one past SP3Reaction, so it equals the number of states counted from None.
	/// </summary>
	Last = 38,
}
