/*
 * NONE is 0, followed by four animation category modes valued 1 to 4.
 */
using UnityEngine;

public enum eGameAnimationCategoryMode
{
    NONE,
    NORMAL_GAMEPLAY,
    TIER_VICTORY_SCENE,
    GARAGE,
    DEALER
}
