/*
 * Lists decal slots. Because INVALID_INDEX is -1, Base is 0 and MAX_COUNT is 8.
 */
using UnityEngine;
public enum eCustomizationDecal
{
    INVALID_INDEX = -1,

    Base,
    Decal1,
    Decal2,
    Decal3,
    Decal4,
    Decal5,
    Decal6,
    Decal7,
    MAX_COUNT,
}
