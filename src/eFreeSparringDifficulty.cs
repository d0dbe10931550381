/*
 * Lists EASY, MEDIUM and HARD at 0 to 2, then PRACTICE at 3.
 */
using UnityEngine;

public enum eFreeSparringDifficulty
{
    EASY,
    MEDIUM,
    HARD,
    PRACTICE,
}
