using System.Collections.Generic;

/// <summary>
/// Gold cost of equalizing 1, 2 or 3 weaker robots, per tier. Each line of
/// EqualizeCost/equalize_cost.txt is "cost1,cost2,cost3", one line per tier in tier order.
/// </summary>
public class EqualizeCost
{
	public class EqualizeCostData
	{
		public int[] equalize_cost = new int[3];
	}

	private static EqualizeCost m_Instance;

	public static EqualizeCost Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new EqualizeCost();
			}
			return m_Instance;
		}
	}

	public List<EqualizeCostData> m_EqualizeCostData = new List<EqualizeCostData>();

	private EqualizeCost()
	{
		foreach (string line in Utility.GetFileData("EqualizeCost/equalize_cost.txt"))
		{
			if (line.StartsWith("#"))
			{
				continue;
			}
			string[] values = Globals.Split(line, ',', true);
			EqualizeCostData data = new EqualizeCostData();
			for (int i = 0; i < data.equalize_cost.Length && i < values.Length; i++)
			{
				data.equalize_cost[i] = Globals.ConvertToInt(values[i]);
			}
			m_EqualizeCostData.Add(data);
		}
	}
}
