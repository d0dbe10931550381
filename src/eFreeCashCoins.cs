/*
 * Names three free-coin sources, valued 0 to 2.
 */
using UnityEngine;

public enum eFreeCashCoins
{
    FACEBOOK_LIKE = 0,
    YOUTUBE_LIKE = 1,
    ADCOLONY_WATCH = 2,
}
