using UnityEngine;

/// <summary>
/// The inbox of rewards opened from the tier select screen's NPC; inboxCount is the badge number.
/// </summary>
public class InboxRewardScreen : MonoBehaviour
{
	public static int inboxCount;

	public void InitializeInboxSystem()
	{
		throw new System.NotImplementedException("J18");
	}
}
