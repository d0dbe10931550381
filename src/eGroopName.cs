/*
 * Numbers twelve sound groups explicitly from 0 to 11, covering menu effects through fight, XP and
 * result sounds.
 */
using UnityEngine;

public enum eGroopName
{
    MenuSFX = 0,
    Attack_Connect = 1,
    Reaction_Sounds = 2,
    Ground_Impact = 3,
    Robot_Translation = 4,
    Level_Up = 5,
    Xp_Bar_Fill = 6,
    Result_Slam = 7,
    Block = 8,
    Slow_Motion = 9,
    Result_Screen = 10,
    Result_Counter = 11,
}
