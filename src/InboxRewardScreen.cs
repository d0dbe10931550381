using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalreLia;

/// <summary>
/// The inbox of rewards opened from the tier select screen's NPC: the news feeds that carry a
/// reward (REWARD or UNLOCK) not yet collected, a row each under Center/RewardGrid whose collect
/// button hands the reward over as the news feed screen does. inboxCount is the badge number.
/// </summary>
public class InboxRewardScreen : MonoBehaviour
{
	public static int inboxCount;

	Transform m_Center;
	UIGrid m_RewardGrid;
	List<NewsFeed> m_Rewards = new List<NewsFeed>();

	void GetAllHandler()
	{
		if (m_Center != null)
		{
			return;
		}
		m_Center = transform.Find("Center");
		m_RewardGrid = m_Center.Find("RewardGrid").GetComponent<UIGrid>();
		UIEventListener.Get(m_Center.Find("button_close").gameObject).onClick = (obj) => gameObject.SetActive(false);
	}

	static Hashtable GetData(NewsFeed feed)
	{
		return string.IsNullOrEmpty(feed.callOfAction) ? null : T3Json.jsonDecode(feed.callOfAction) as Hashtable;
	}

	static List<NewsFeed> GetRewards()
	{
		List<NewsFeed> rewards = new List<NewsFeed>();
		if (NewsFeedScreen.NewsFeeds != null)
		{
			foreach (NewsFeed feed in NewsFeedScreen.NewsFeeds)
			{
				if (feed.canShow && NewsFeedScreen.IsRewardBased(GetData(feed)))
				{
					rewards.Add(feed);
				}
			}
		}
		return rewards;
	}

	/// <summary>
	/// Run when the news feeds arrive: rewards waiting make the tier select screen's NPC show the
	/// inbox with its badge.
	/// </summary>
	public static void CountRewards()
	{
		inboxCount = GetRewards().Count;
		if (inboxCount > 0)
		{
			Globals.IsInboxFTUEActive = true;
		}
	}

	public void InitializeInboxSystem()
	{
		GetAllHandler();
		m_Rewards = GetRewards();
		inboxCount = m_Rewards.Count;
		for (int i = m_RewardGrid.transform.childCount - 1; i >= 0; i--)
		{
			GameObject row = m_RewardGrid.transform.GetChild(i).gameObject;
			row.transform.parent = null;
			Destroy(row);
		}
		for (int i = 0; i < m_Rewards.Count; i++)
		{
			GameObject row = new GameObject("reward_" + (i + 1));
			row.transform.parent = m_RewardGrid.transform;
			row.transform.Find("title").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(m_Rewards[i].feedName);
			UIEventListener.Get(row.transform.Find("button_collect").gameObject).onClick = CollectPressed;
		}
		m_RewardGrid.Reposition();
	}

	void CollectPressed(GameObject obj)
	{
		NewsFeed feed = m_Rewards[int.Parse(obj.transform.parent.name.Substring("reward_".Length)) - 1];
		Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		if (feed.canShow && NewsFeedScreen.ProcessData(GetData(feed)))
		{
			feed.SetCanShowFlag(false);
			DropDownNotificationConroller.Instance.Play(I2.Loc.ScriptLocalization.Get("newsfeeds_reward_collected"), 1f, 3.0f, true);
		}
		InitializeInboxSystem();
	}
}
