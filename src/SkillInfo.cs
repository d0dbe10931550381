/*
 * Holds one passive skill's settings and prints them as text. Setting trigger keeps
 * bIsSpecialTrigger in step with whether the trigger is one of the two health-percentage triggers.
 */
using System.Collections.Generic;
using static PassiveSkills;

public class SkillInfo
{
    public ePassiveSkills skill = ePassiveSkills.None;
    public AppliedOn appliedOn;
    private AttributeTrigger _trigger;
    public AttributeTrigger trigger
    {
        get { return _trigger; }
        // Each assignment recomputes bIsSpecialTrigger, so the flag only drifts if that public
        // field is written directly.
        set
        {
            _trigger = value;
            bIsSpecialTrigger =
                value == PassiveSkills.AttributeTrigger.Player_Health_Percentage ||
                value == PassiveSkills.AttributeTrigger.Opponent_Health_Percentage;
        }
    }
    public Attribute attribute;
    public CalculateBasedOn calculateBasedOn;
    public Period period;
    public List<eRobotCardName> robotList;
    public float triggerPercentage;
    public float percentage;
    public float value;
    public bool bIsValidForAll;
    public bool bIsSpecialTrigger;
  

    public SkillInfo()
    {
        bIsValidForAll = false;
        robotList = null;
        // Evaluated against the default value of _trigger, because no trigger has been assigned
        // yet.
        bIsSpecialTrigger =
            trigger == PassiveSkills.AttributeTrigger.Player_Health_Percentage ||
            trigger == PassiveSkills.AttributeTrigger.Opponent_Health_Percentage;
    }


    public string ToString()
    {
        string robotsStr = "all";
        // A null list prints as "all"; an empty list prints as nothing, and each name gets a
        // trailing comma, so two robots give "X,Y,".
        if (robotList != null)
        {
            robotsStr = string.Empty;
            foreach (var robotName in robotList)
            {
                robotsStr += robotName.ToString() + ",";
            }
        }
        return string.Format("skill {0} appliedOn {1} atribute {2} trigger {3} triggerPerc {4} percentage {5} calculateBasedOn {6} Period {7} Value {8} robotList {9}",
                                skill, appliedOn, attribute, trigger, triggerPercentage, percentage, calculateBasedOn, period, value, robotsStr);
    }
}
