using UnityEngine;

/// <summary>
/// One quest of a quest set: its text, progress, reward and skip data (JSON strings) and its
/// state.
/// </summary>
public class Quest
{
	public enum QuestState
	{
		QuestInactive = 0,
		QuestActive,
		QuestWaitingForClaim,
		QuestCompleted,
		QuestSkipped
	}

	public int Id;
	public int Section;
	public float Set;
	public string TextId;
	public string RewardData;
	public string SkipData;
	public int Target;
	public int CurrentValue;
	public string TargetEvent;

	public QuestState State = QuestState.QuestInactive;

	string PrefsKey
	{
		get { return "QUEST_" + Section + "_" + Set.ToString(System.Globalization.CultureInfo.InvariantCulture) + "_" + Id; }
	}

	/// <summary>
	/// Stored as "state|value".
	/// </summary>
	public void SaveState()
	{
		PlayerPrefs.SetString(PrefsKey, (int)State + "|" + CurrentValue);
	}

	public void LoadState()
	{
		string[] values = PlayerPrefs.GetString(PrefsKey, string.Empty).Split('|');
		if(values.Length == 2)
		{
			State = (QuestState)System.Convert.ToInt32(values[0]);
			CurrentValue = System.Convert.ToInt32(values[1]);
		}
	}

	public bool IsValid
	{
		get { return !string.IsNullOrEmpty(TextId); }
	}

	public bool IsWaitingForClaim
	{
		get { return State == QuestState.QuestWaitingForClaim; }
	}

	/// <summary>
	/// A claimed or skipped quest is done.
	/// </summary>
	public bool IsCompleted
	{
		get { return State == QuestState.QuestCompleted || State == QuestState.QuestSkipped; }
	}

	public double Progress
	{
		get
		{
			if(IsCompleted || IsWaitingForClaim || Target <= 0)
			{
				return (IsCompleted || IsWaitingForClaim) ? 1.0 : 0.0;
			}
			return Mathf.Clamp01((float)CurrentValue / Target);
		}
	}

	public string ProgressFormat
	{
		get { return Mathf.Min(CurrentValue, Target) + "/" + Target; }
	}
}
