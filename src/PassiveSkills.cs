using System;
using System.Collections.Generic;

/// <summary>
/// The synergy table: each passive skill, the robots that form it and what it does. A skill is
/// active for a team that holds every robot in its list; a skill with no list holds for any team.
/// Each line of PassiveSkills/passive_skills.txt is
/// "skill,appliedOn,attribute,trigger,triggerPercentage,percentage,value,robots" with enum names and
/// the robots joined by '|' ("all" for no list); '#' lines are comments.
/// </summary>
public class PassiveSkills
{
	public enum AppliedOn
	{
		Player_Team,
	}

	public enum AttributeTrigger
	{
		Always,
		Player_Health_Percentage,
		Opponent_Health_Percentage,
	}

	public enum Attribute
	{
		Player_Team_Damage,
		Player_Team_Health,
		Opponent_Team_Damage,
		Opponent_Team_Health,
	}

	public enum CalculateBasedOn
	{
	}

	public enum Period
	{
	}

	private static PassiveSkills m_Instance;

	public static PassiveSkills Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new PassiveSkills();
			}
			return m_Instance;
		}
	}

	private List<SkillInfo> m_SkillInfoList = new List<SkillInfo>();

	private PassiveSkills()
	{
		foreach (string line in Utility.GetFileData("PassiveSkills/passive_skills.txt"))
		{
			string[] values = Globals.Split(line, ',', true);
			if (line.StartsWith("#") || values.Length < 8)
			{
				continue;
			}
			SkillInfo info = new SkillInfo();
			info.skill = (ePassiveSkills)Enum.Parse(typeof(ePassiveSkills), values[0].Trim());
			info.appliedOn = (AppliedOn)Enum.Parse(typeof(AppliedOn), values[1].Trim());
			info.attribute = (Attribute)Enum.Parse(typeof(Attribute), values[2].Trim());
			info.trigger = (AttributeTrigger)Enum.Parse(typeof(AttributeTrigger), values[3].Trim());
			info.triggerPercentage = Globals.ConvertToFloat(values[4]);
			info.percentage = Globals.ConvertToFloat(values[5]);
			info.value = Globals.ConvertToFloat(values[6]);
			if (values[7].Trim() != "all")
			{
				info.robotList = new List<eRobotCardName>();
				foreach (string robot in Globals.Split(values[7], '|', false))
				{
					info.robotList.Add((eRobotCardName)Enum.Parse(typeof(eRobotCardName), robot.Trim()));
				}
			}
			info.bIsValidForAll = info.robotList == null;
			m_SkillInfoList.Add(info);
		}
	}

	public SkillInfo GetSkillInfo(ePassiveSkills skill)
	{
		foreach (SkillInfo info in m_SkillInfoList)
		{
			if (info.skill == skill)
			{
				return info;
			}
		}
		return null;
	}

	private static bool IsFormedBy(SkillInfo info, List<eRobotCardName> team)
	{
		if (info.robotList == null)
		{
			return true;
		}
		foreach (eRobotCardName robot in info.robotList)
		{
			if (!team.Contains(robot))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// The skills of that kind that the team forms.
	/// </summary>
	public List<ePassiveSkills> GetMatchingSkills(AppliedOn appliedOn, List<eRobotCardName> team)
	{
		List<ePassiveSkills> skills = new List<ePassiveSkills>();
		foreach (SkillInfo info in m_SkillInfoList)
		{
			if (info.appliedOn == appliedOn && IsFormedBy(info, team) && !skills.Contains(info.skill))
			{
				skills.Add(info.skill);
			}
		}
		return skills;
	}

	/// <summary>
	/// The skills whose robot list names this robot.
	/// </summary>
	public List<ePassiveSkills> GetMatchingTeamSkills(eRobotCardName robot)
	{
		List<ePassiveSkills> skills = new List<ePassiveSkills>();
		foreach (SkillInfo info in m_SkillInfoList)
		{
			if (info.robotList != null && info.robotList.Contains(robot) && !skills.Contains(info.skill))
			{
				skills.Add(info.skill);
			}
		}
		return skills;
	}

	/// <summary>
	/// The team's robots that take part in a skill the team forms.
	/// </summary>
	public List<eRobotCardName> GetMatchingSynergyRobots(List<eRobotCardName> team)
	{
		List<eRobotCardName> robots = new List<eRobotCardName>();
		foreach (SkillInfo info in m_SkillInfoList)
		{
			if (info.robotList == null || !IsFormedBy(info, team))
			{
				continue;
			}
			foreach (eRobotCardName robot in info.robotList)
			{
				if (!robots.Contains(robot))
				{
					robots.Add(robot);
				}
			}
		}
		return robots;
	}

	/// <summary>
	/// The skills whose robot list names at least one of the team's robots.
	/// </summary>
	public List<SkillInfo> GetAllMatchingSynergyInfo(List<eRobotCardName> team)
	{
		List<SkillInfo> skills = new List<SkillInfo>();
		foreach (SkillInfo info in m_SkillInfoList)
		{
			if (info.robotList == null)
			{
				continue;
			}
			foreach (eRobotCardName robot in team)
			{
				if (info.robotList.Contains(robot))
				{
					skills.Add(info);
					break;
				}
			}
		}
		return skills;
	}
}
