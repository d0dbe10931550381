using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalreLia.GameBalancing;
using ZalreLia.Utilities;

namespace ZalreLia.NewsFeedPlugin
{
	/// <summary>
	/// Downloads the game's news feeds from the game variable server
	/// ("&lt;gameVariableApiUrl&gt;newsfeed/&lt;game id&gt;", a JSON object whose "newsfeeds" list holds
	/// objects with "name", "cta", "external" and "new") and hands the list on. Without a network,
	/// or when the download fails, the list is empty.
	/// </summary>
	public static class NewsFeedManager
	{
		private static List<NewsFeed> m_NewsFeedList = new List<NewsFeed>();

		public static void GetUpdatedNewsFeedList(Action<List<NewsFeed>> callback)
		{
			GameBalancingPlugin.OnNewsFeedDownload done = (newsFeedList, isNewsFeedAvail) =>
			{
				m_NewsFeedList = newsFeedList;
				if (callback != null)
				{
					callback(m_NewsFeedList);
				}
			};
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				done(new List<NewsFeed>(), false);
				return;
			}
			RGUnityManager.unityManager.StartCoroutine(DownloadNewsFeeds(done));
		}

		private static IEnumerator DownloadNewsFeeds(GameBalancingPlugin.OnNewsFeedDownload done)
		{
			PluginsManager plugins = ProjectManager.GetInstance();
			WWW www = new WWW(plugins.gameVariableApiUrl + "newsfeed/" + plugins.GameId, null, null);
			yield return www;
			List<NewsFeed> newsFeedList = string.IsNullOrEmpty(www.error) ? ParseNewsFeeds(www.text) : new List<NewsFeed>();
			done(newsFeedList, newsFeedList.Count > 0);
		}

		private static List<NewsFeed> ParseNewsFeeds(string json)
		{
			List<NewsFeed> newsFeedList = new List<NewsFeed>();
			Hashtable data = T3Json.jsonDecode(json) as Hashtable;
			ArrayList feeds = (data != null) ? data["newsfeeds"] as ArrayList : null;
			if (feeds == null)
			{
				return newsFeedList;
			}
			foreach (object entry in feeds)
			{
				Hashtable feed = entry as Hashtable;
				if (feed == null || !feed.ContainsKey("name"))
				{
					continue;
				}
				NewsFeed news = new NewsFeed();
				news.feedName = feed["name"].ToString();
				news.callOfAction = feed.ContainsKey("cta") ? feed["cta"].ToString() : string.Empty;
				news.isExternalURL = feed.ContainsKey("external") && Convert.ToBoolean(feed["external"]);
				news.isNew = !feed.ContainsKey("new") || Convert.ToBoolean(feed["new"]);
				newsFeedList.Add(news);
			}
			return newsFeedList;
		}
	}
}
