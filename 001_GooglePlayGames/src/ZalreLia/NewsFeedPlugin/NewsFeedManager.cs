using System;
using System.Collections.Generic;

namespace ZalreLia.NewsFeedPlugin
{
	public static class NewsFeedManager
	{
		private static List<NewsFeed> m_NewsFeedList = new List<NewsFeed>();

		public static void GetUpdatedNewsFeedList(Action<List<NewsFeed>> callback)
		{
			if (callback != null)
			{
				callback(m_NewsFeedList);
			}
		}
	}
}
