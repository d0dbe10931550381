/*
 * Keeps float animation speeds by string key in one dictionary, created empty at construction.
 */
using System.Collections.Generic;

public class StructAnimationSpeed
{
    /// <summary>
    /// Stores the Animation speed for all the robot.
    /// </summary>
    public Dictionary<string, float> m_objRobotSpeedList;

    public StructAnimationSpeed()
    {
        m_objRobotSpeedList = new Dictionary<string, float>();
    }

    public void clearAnimationSpeedList()
    {
        // Empties the same dictionary instead of replacing it, so existing references to it stay
        // valid.
        m_objRobotSpeedList.Clear();
    }

    public void printData()
    {
        foreach (KeyValuePair<string, float> lObj in m_objRobotSpeedList)
        {
        }
    }
}
