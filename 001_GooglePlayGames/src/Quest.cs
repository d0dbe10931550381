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

	public QuestState State = QuestState.QuestInactive;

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
