using UnityEngine;
using ZalreLia.NewsFeedPlugin;

/// <summary>
/// The menu scene's start-up object: brings up the game systems the menu relies on, knows whether
/// the screen has a notch, and fetches the news feeds.
/// </summary>
public class GameInitializer : MonoBehaviour
{
	public const float NotchAspectRatio = 2f;

	public static GameInitializer Instance;

	public static bool HasNotch;

	void Awake()
	{
		Instance = this;
		HasNotch = (float)Screen.width / Screen.height >= NotchAspectRatio;
	}

	void Start()
	{
		AchievementsController.Init();
		AdmonetizationRewardSystem.Init();
		DailyExhibitionSystem.Init();
		GetNewsFeeds();
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void GetNewsFeeds()
	{
		NewsFeedManager.GetUpdatedNewsFeedList(NewsFeedScreen.SetNewsFeeds);
	}
}
