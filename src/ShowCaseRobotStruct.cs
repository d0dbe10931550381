/*
 * Holds a robot card name and a previous-screen string as public fields.
 */
using UnityEngine;
public class ShowCaseRobotStruct
{
    public eRobotCardName robotName;
	public string prevScreen;
}
