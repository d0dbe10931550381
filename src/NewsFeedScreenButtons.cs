using UnityEngine;

/// <summary>
/// The news feed screen's buttons as its prefab wires them: close, the call to action under the
/// preview, and the thumbnails (each copy of thumbnail_0 selects its feed); and its no-news text.
/// </summary>
public class NewsFeedScreenButtons : MonoBehaviour
{
	public static void Build(GameObject screen)
	{
		NewsFeedScreen newsFeed = screen.GetComponent<NewsFeedScreen>();
		Transform center = screen.transform.Find("Center");
		UIEventListener.Get(center.Find("close_button").gameObject).onClick += newsFeed.OnCloseClick;
		UIEventListener.Get(center.Find("preview/call_to_action_button").gameObject).onClick += newsFeed.OnCallToActionClick;
		center.Find("thumbnails_scroll/thumbnails_grid/thumbnail_0").gameObject.AddComponent<NewsFeedScreenButtons>();
		center.Find("no_news_present_text").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get("no_news_present_text");
	}

	void OnClick()
	{
		NewsFeedScreen.Instance.OnThumbnailClick(gameObject);
	}
}
