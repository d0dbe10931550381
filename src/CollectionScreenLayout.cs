using UnityEngine;

/// <summary>
/// Arranges the collection screens' objects as their prefabs hold them: the deck screen's card
/// roots are the grids inside its scroll views, and its tab buttons are one toggle group, each
/// showing its own scroll view alone; the upgrade screen holds its next-rank grid
/// (grid_upgrade_value) ahead of the overlay's of that name, its extra-cards value in its own group
/// (hidden at the top rank), and its rank-up overlay has a highlight under
/// each new value and a scale tween that hands on to the screen, and through it to the card's own
/// rank-up animation, when it ends; the showcase scene
/// holds its special camera rig ("spcam", whose first child is the animated camera) that hands
/// back to the showcase camera and whose clips' events fade that camera's view, the full-screen
/// toggle shows its icon, the buy table holds the three price groups and the Facebook button its
/// text.
/// </summary>
public static class CollectionScreenLayout
{
	public static void Build(GameObject menu)
	{
		Transform deck = menu.transform.Find("deck_screen");
		DeckScreen deckScreen = deck.GetComponent<DeckScreen>();
		MoveRoot(deck, "robot_root", deckScreen.m_Center.Find("robot_scroll_view"), "grid_robot").gameObject.AddComponent<UIGrid>();
		MoveRoot(deck, "supportCard_root", deckScreen.m_Center.Find("support_scroll_view"), "grid_support").gameObject.AddComponent<UIGrid>();
		MoveRoot(deck, "sell_root", deckScreen.m_Center.Find("sell_scroll_view"), "grid_sell").gameObject.AddComponent<UIGrid>();
		MoveRoot(deck, "buff_root", deckScreen.m_Center.Find("buff_scroll_view"), "grid_buff").gameObject.AddComponent<UIGrid>();
		MoveRoot(deck, "synergy_root", deckScreen.m_Center.Find("synergy_scroll_view"), "grid_synergy").gameObject.AddComponent<UIGrid>();
		JoinTabs(deckScreen.m_Bottom, new string[] { "DeckRobotsButton", "DeckSupportCardsButton", "DeckSellCardsButton", "DeckSynergyTeamButton", "DeckBuffCardsButton" },
			deckScreen.m_Center, new string[] { "robot_scroll_view", "support_scroll_view", "sell_scroll_view", "synergy_scroll_view", "buff_scroll_view" }, 3);

		UpgradeCardScreen upgradeScreen = menu.transform.Find(MainMenuContoller.UpgradeCardScreenName).GetComponent<UpgradeCardScreen>();
		upgradeScreen.transform.Find("grid_upgrade_value");
		upgradeScreen.transform.Find("extra_cards_group/extra_cards_value");
		GameObject rankUpAnim = upgradeScreen.m_Center.Find("rank_up_anim/anim").gameObject;
		foreach (string value in new string[] { "0_rank_value", "1_damage_value", "2_health_value" })
		{
			rankUpAnim.transform.Find("grid_upgrade_value/" + value + "/highlight");
		}
		TweenScale rankUpTween = rankUpAnim.AddComponent<TweenScale>();
		rankUpTween.enabled = false;
		rankUpTween.AddOnFinished(() => upgradeScreen.OnScaleAnimFinished(rankUpAnim));
		rankUpTween.AddOnFinished(() => upgradeScreen.OnAnimFinished(rankUpAnim));

		ShowCaseScreen showCase = menu.transform.Find("showcase_screen").GetComponent<ShowCaseScreen>();
		GameObject spcam = new GameObject("spcam");
		spcam.transform.parent = showCase.m_showCaseScene;
		showCase.m_showCaseAnimCamera.name = "specialcamera";
		showCase.m_showCaseAnimCamera.parent = spcam.transform;
		ShowcaseSpecialCamera specialCamera = spcam.AddComponent<ShowcaseSpecialCamera>();
		Object.Destroy(specialCamera.ShowcaseNormalCam.gameObject);
		specialCamera.ShowcaseNormalCam = showCase.m_showCaseCamera.GetComponent<Camera>();
		spcam.AddComponent<MenuSpCamAnimEvents>().CameraFadeHandle = showCase.m_showCaseAnimCamera.gameObject.AddComponent<FadeInOut>();
		showCase.m_BottomRight.Find("ScreenToggleBtn/icon");
		showCase.m_BottomRight.Find("fbloginbtn/fb_login_txt");
		showCase.m_BottomRight.Find("fbloginbtn/login_description");
		Transform buyTable = showCase.m_BottomRight.Find("buy_table");
		foreach (string group in new string[] { "0_iap_buy", "1_digi_buy", "2_gold_buy" })
		{
			showCase.m_BottomRight.Find(group).parent = buyTable;
		}
	}

	/// <summary>
	/// Tab buttons as one toggle group; turning a tab on shows its view alone.
	/// </summary>
	public static void JoinTabs(Transform buttons, string[] tabs, Transform viewParent, string[] views, int group)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			UIToggle tab = buttons.Find(tabs[i]).gameObject.AddComponent<UIToggle>();
			tab.group = group;
			GameObject shown = viewParent.Find(views[i]).gameObject;
			EventDelegate.Add(tab.onChange, () =>
			{
				if (!tab.value)
				{
					return;
				}
				foreach (string view in views)
				{
					viewParent.Find(view).gameObject.SetActive(false);
				}
				shown.SetActive(true);
			});
		}
	}

	/// <summary>
	/// A screen's card root (its *_root reference) renamed as its grid and moved into its scroll view.
	/// </summary>
	internal static Transform MoveRoot(Transform screen, string rootName, Transform parent, string gridName)
	{
		Transform root = screen.Find(rootName);
		root.name = gridName;
		root.parent = parent;
		return root;
	}
}
