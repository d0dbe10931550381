/*
 * One news feed entry whose show flag is kept in player prefs per feed name. The flag defaults to
 * true until SetCanShowFlag stores a different value.
 */
using UnityEngine;
using ZalreLia.Utilities;

namespace ZalreLia
{
	public class NewsFeed
	{
		public string feedName = string.Empty;
		public string callOfAction = string.Empty;
		public bool isExternalURL;
		public bool isNew;

		private Texture2D m_ThumbnailImage;
		private Texture2D m_PreviewImage;

		public bool canShow
		{
			get { return RGPlayerPref.GetBool(CanShowKey, true); }
		}

		private string CanShowKey
		{
			// Feeds with the same name share one flag.
			get { return "rg_newsfeed_" + feedName + "_canShow"; }
		}

		public void SetCanShowFlag(bool value)
		{
			RGPlayerPref.SetBool(CanShowKey, value);
		}

		public Texture2D GetThumbnailImage()
		{
			return m_ThumbnailImage;
		}

		public Texture2D GetPreviewImage()
		{
			return m_PreviewImage;
		}
	}
}
