/*
 * Six entries are valued 0 to 5, and NoOfHallofFrame is explicitly 6, their count.
 */
using UnityEngine;

public enum eHallofFame
{
    HallofFrame1 = 0,
    HallofFrame2 = 1,
    HallofFrame3 = 2,
    HallofFrame4=3,
    HallofFrame5=4,
    HallofFrame6=5,
    NoOfHallofFrame=6

}
