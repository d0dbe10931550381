/*
 * Runs a paged news feed screen. A static, filtered list of NewsFeed entries is shown as a row of
 * thumbnail clones with matching page dots, a large preview of the selected entry and a title
 * counter. ShowScreen either downloads the list through NewsFeedManager, whose callback
 * OnNewsFeedDownload fills it and calls PrepareScreen, or prepares the stored list and scrolls to
 * a chosen or first new entry. Thumbnails and dots carry their index in their names, which is how
 * clicks and selection find them again. The call-to-action button decodes the selected entry's
 * JSON and hands it to the static ProcessData, which opens links, pushes screens, starts
 * purchases, unlocks products or grants rewards, and records action, value and item for GetData's
 * analytics strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using ZalreLia;
using ZalreLia.NewsFeedPlugin;
using UnityEngine;

/// <summary>
/// Keeps its feed list, prepared flag and analytics fields static, so they outlive any one screen
/// object, while the widget references belong to the instance and are bound once in GetAllHandler.
/// </summary>
public class NewsFeedScreen : BaseScreen, IScreen
{
	// members
	static NewsFeedScreen instance;
	/// <summary>
	/// Parent that the selection frame and the filled dot are moved back under in ClearScreen, so
	/// they are not destroyed together with the thumbnail or dot clones they were attached to.
	/// </summary>
	GameObject Center = null;
	UITexture preview = null;
	UIScrollView scrollView = null;
	UIGrid grid = null;
	/// <summary>
	/// Template thumbnail inside the grid: the first shown feed reuses it, every later one is an
	/// Instantiate copy of it, and ClearScreen keeps it while destroying the copies, telling them
	/// apart by name.
	/// </summary>
	GameObject thumbnail_0 = null; 
	/// <summary>
	/// A single selection frame that SetSelected moves under whichever thumbnail is selected;
	/// dot_filled plays the same part for the page dots.
	/// </summary>
	GameObject thumbnail_selection = null;
	UILabel title_text = null;
	UILabel no_news_present_text = null;
	UIGrid page_indicator_grid = null;
	/// <summary>
	/// Template page dot, cloned once for each thumbnail after the first so that dot_N always pairs
	/// with thumbnail_N.
	/// </summary>
	GameObject dot_0 = null;
	GameObject dot_filled = null;
	GameObject panelCachedGameObject = null;
	/// <summary>
	/// Scroll panel position captured in ShowScreen right after ResetPosition; ScrollToItem springs
	/// to this position minus the item offset, so it must be set before any scrolling.
	/// </summary>
	Vector3 startingScrollPosition = Vector3.zero;
	/// <summary>
	/// Static, so it outlives this screen object; SetNewsFeeds and OnNewsFeedDownload fill it,
	/// while ReleaseImages and ClearAll set it to null so the next ShowScreen downloads again.
	/// </summary>
	static List<NewsFeed> newsFeedList = null; // store news feeds
	/// <summary>
	/// Written by the NewNewsCount getter on every read; ReleaseImages and ClearAll reset it to 0.
	/// </summary>
	static int newNewsCount = 0;
	Transform selected_item = null;
	/// <summary>
	/// Number of thumbnails actually added, which counts only feeds with canShow set; it is the
	/// denominator of the title counter and the basis of totalWidth in ScrollToItem.
	/// </summary>
	int items = 0;
	/// <summary>
	/// Index into newsFeedList used by OnCallToActionClick; it matches the thumbnail number while
	/// every stored feed has canShow set, as both filling paths ensure.
	/// </summary>
	int selectedItemNo = 0;

	// analytic properties
	static string action = null;
	/// <summary>
	/// Analytics fields shared by the static ProcessData and GetData; ProcessData clears all three
	/// before handling each payload, and OnCallToActionClick sets action and value directly for
	/// external links.
	/// </summary>
	static string value = null;
	static string item = null;

	// constructor
	public NewsFeedScreen()
	{
	}

	// overriden methods
	void Start()
	{
		// Instance returns null until this runs; GetAllHandler then binds the widgets and hides
		// the object, so the screen stays hidden until ShowScreen activates it.
		instance = this;
		base.Start ();
		GetAllHandler ();
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	// properties
	public static NewsFeedScreen Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// Rebuilds the static list from scratch, dropping feeds whose feedName starts with MR_ and
	/// those with canShow false; feeds A, MR_B and a hidden C leave only A. Thumbnails already
	/// built are not touched, so bPrepared still decides whether PrepareScreen rebuilds them.
	/// </summary>
	public static void SetNewsFeeds(List<NewsFeed> newsFeeds) {
		newsFeedList = new List<NewsFeed> ();
		foreach (NewsFeed news in newsFeeds) {
			if (!news.feedName.StartsWith ("MR_") && news.canShow) {
				newsFeedList.Add (news);
			}
		}
	}

	public static List<NewsFeed> NewsFeeds {
		get {
			return newsFeedList;
		}
	}

	/// <summary>
	/// Returns null for a null list or for any index outside 0..Count-1 rather than throwing.
	/// </summary>
	public static NewsFeed GetNewsFeed (int index) {
		if (newsFeedList != null && index >= 0 && index < newsFeedList.Count) {
			return newsFeedList [index];
		}

		return null;
	}

	// is New News Present
	public static bool IsNewNewsFeedPresent
	{
		get
		{
			// Goes through NewNewsCount, so the list is recounted on every read instead of using a
			// stored value.
			return (NewNewsCount == 0) ? false : true;
		}
	}

	public static int NewNewsCount
	{
		get
		{
			// Reset before counting so that repeated reads do not accumulate; a null list gives 0.
			newNewsCount = 0;
			if (newsFeedList != null) {
				foreach (NewsFeed feed in newsFeedList) {
					if (feed.isNew) {
						newNewsCount++;
					}
				}
			}
			return newNewsCount;
		}
	}

	public static int NewsCount
	{
		get
		{
			// Counts canShow feeds; since both filling paths already drop feeds without canShow,
			// this equals the list length unless a feed's flag changed after the list was filled.
			int count = 0;
			if (newsFeedList != null) {
				foreach (NewsFeed feed in newsFeedList) {
					if (feed.canShow) {
						count++;
					}
				}
			}

			return count;
		}
	}

	// get all handlers
	public void GetAllHandler()
	{
		// Finds each widget by name below this transform; the templates, the selection frame and
		// the filled dot are switched off here so an empty screen shows none of them until AddItem
		// and SetSelected turn them on.
		Center = Utility.FindTransform (transform, "Center").gameObject;
		preview = Utility.FindTransform (transform, "preview").GetComponent<UITexture>();
		title_text = Utility.FindTransform (transform, "title_text").GetComponent<UILabel> ();
		no_news_present_text = Utility.FindTransform (transform, "no_news_present_text").GetComponent<UILabel>();
		no_news_present_text.gameObject.SetActive (false);
		thumbnail_selection = Utility.FindTransform (transform, "thumbnail_selection").gameObject;
		thumbnail_selection.gameObject.SetActive (false);

		page_indicator_grid = Utility.FindTransform (transform, "page_indicator_grid").GetComponent<UIGrid>();
		// dot_0 is searched only under the indicator grid and thumbnail_0 only under the thumbnail
		// grid, while dot_filled is searched across the whole screen.
		dot_0 = Utility.FindTransform (page_indicator_grid.transform, "dot_0").gameObject;
		dot_filled = Utility.FindTransform (transform, "dot_filled").gameObject;
		dot_0.SetActive (false);
		dot_filled.SetActive (false);

		scrollView = Utility.FindTransform (transform, "thumbnails_scroll").GetComponent<UIScrollView> ();
		grid = Utility.FindTransform (scrollView.transform, "thumbnails_grid").GetComponent<UIGrid> ();
		thumbnail_0 = Utility.FindTransform (grid.transform, "thumbnail_0").gameObject;
		thumbnail_0.SetActive (false);

		// Hides the whole screen right after binding; ShowScreen is what activates it again.
		gameObject.SetActive (false);
	}

	// add new feeds as thumbnail to show
	void AddItem(NewsFeed news)
	{
		// Feeds with canShow false are skipped without taking a slot, so items stays equal to the
		// number of thumbnails.
		if (news.canShow) {
			// The first item fills the existing template instead of cloning it, so thumbnail_0 and
			// dot_0 both carry index 0.
			if (items == 0) {
				thumbnail_0.SetActive (true);
				thumbnail_0.GetComponent<UITexture> ().mainTexture = news.GetThumbnailImage ();
				thumbnail_0.transform.name = "thumbnail_0";

				dot_0.SetActive (true);
				dot_0.transform.name = "dot_0";

				Transform new_tag = Utility.FindTransform (thumbnail_0.transform, "new_tag");
				new_tag.gameObject.SetActive (news.isNew);

				items++;
			} else {
				// Clones the template, which the first call already switched on, so the copy
				// starts visible; its texture and new tag are overwritten because Instantiate
				// copies the template's current state.
				GameObject thumbnail = GameObject.Instantiate (thumbnail_0);
				if (thumbnail != null) {
					// The name carries the index that OnThumbnailClick parses and SetSelected
					// searches for; the fourth shown feed becomes thumbnail_3 with dot_3.
					thumbnail.transform.name = "thumbnail_" + items;
					thumbnail.GetComponent<UITexture> ().mainTexture = news.GetThumbnailImage ();
					// Reparented into the grid with unit scale and zero position; grid.Reposition
					// in PrepareScreen lays the clones out afterwards.
					thumbnail.transform.parent = grid.transform;
					thumbnail.transform.localScale = Vector3.one;
					thumbnail.transform.localPosition = Vector3.zero;

					Transform new_tag = Utility.FindTransform (thumbnail.transform, "new_tag");
					new_tag.gameObject.SetActive (news.isNew);

					GameObject dot = GameObject.Instantiate (dot_0);
					if (dot != null) {
						dot.transform.name = "dot_" + items;
						dot.transform.parent = page_indicator_grid.transform;
						dot.transform.localScale = Vector3.one;
						dot.transform.localPosition = Vector3.zero;
					}

					items++;
				}
			}
		}
	}

	// scroll to specific item when required
	public void ScrollToItem(int itemNo = 0)
	{
		if (scrollView != null && scrollView.panel != null) {
			// Clamps the scroll so the row never moves past its last cell. With cellWidth 200, 5
			// items, thumbnail width 180 and panel width 600, totalWidth is 1000 and cellSpacing
			// 20; item 4 gives xPos 800, clamped to 1000 - 600 - 20 = 380. With 2 items (400 <
			// 600) the row fits, xPos is 0 and nothing scrolls.
			float totalWidth = grid.cellWidth * items;
			float cellSpacing = grid.cellWidth - thumbnail_0.GetComponent<UITexture> ().width;
			// An index outside the grid's child count does nothing at all, including the selection
			// update.
			if (itemNo >= 0 && itemNo < grid.transform.childCount) {
				float xPos = grid.cellWidth * itemNo;
				if (totalWidth > scrollView.panel.width) {
					xPos = Mathf.Min (totalWidth - scrollView.panel.width - cellSpacing, xPos);
				} else {
					xPos = 0f;
				}
				Vector3 vLeft = new Vector3 (xPos, 0f, 0f);
				// Springs the panel toward the starting position shifted left by xPos, so the
				// result depends on startingScrollPosition having been captured in ShowScreen.
				SpringPanel.Begin (scrollView.panel.cachedGameObject, startingScrollPosition - vLeft, 8f);
				selectedItemNo = itemNo;
				SetSelected (itemNo);
			}
		}
	}

	// set as selected
	void SetSelected(int itemNo = 0)
	{
		// Shows the preview for any index within newsFeedList, but the thumbnail is looked up by
		// name, so an index with no matching thumbnail changes the preview while leaving the frame
		// hidden and the title unchanged.
		if (newsFeedList != null && newsFeedList.Count > itemNo) {
			preview.gameObject.SetActive (true);
			preview.GetComponent<UITexture> ().mainTexture = newsFeedList [itemNo].GetPreviewImage ();

			selected_item = Utility.FindTransform (grid.transform, "thumbnail_" + itemNo);
			// The frame is hidden first and shown again only after it has been moved under the new
			// thumbnail.
			thumbnail_selection.SetActive (false);
			if (selected_item != null) {
				selected_item.gameObject.SetActive (true);
				selectedItemNo = itemNo;
				// Parenting the frame to the thumbnail keeps it in place while the row scrolls;
				// ClearScreen moves it back out before destroying clones.
				thumbnail_selection.transform.parent = selected_item;
				thumbnail_selection.transform.localScale = Vector3.one;
				thumbnail_selection.transform.localPosition = Vector3.zero;

				Transform dot = Utility.FindTransform (page_indicator_grid.transform, "dot_" + itemNo);
				if (dot != null) {
					dot_filled.SetActive (true);
					dot_filled.transform.parent = dot;
					dot_filled.transform.localScale = Vector3.one;
					dot_filled.transform.localPosition = Vector3.zero;
				}

				thumbnail_selection.SetActive (true);
				// Builds the title from the localized news_feeds_title text plus a counter wrapped
				// in label colour markup closed by [-]; selecting index 2 of 5 items shows 3/5.
				title_text.text = I2.Loc.ScriptLocalization.Get("news_feeds_title") + "[FBC441] " + (itemNo + 1) + "/" + items + "[-]";
			}
		}
	}

	// events
	public void OnThumbnailClick(GameObject obj)
	{
		// Reads the index back from the clicked object's name split on underscores: thumbnail_3
		// gives the parts thumbnail and 3, so item 3. Convert.ToInt32 throws FormatException when
		// the second part is not a number.
		string[] parts = obj.name.Split (new char[]{ '_' });
		if (parts != null && parts.Length >= 1) {
			int itemNo = System.Convert.ToInt32 (parts [1]);
			ScrollToItem (itemNo);
			selectedItemNo = itemNo;

			Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		}
	}

	public void OnCloseClick(GameObject obj)
	{
		Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		BackButtonPressed ();
	}

	public void OnCallToActionClick(GameObject obj)
	{
		// Works on selectedItemNo, which ScrollToItem and SetSelected keep in step with the
		// visible selection; the entry is marked as seen and its new tag hidden before its action
		// runs.
		if (newsFeedList != null && newsFeedList.Count > selectedItemNo) {
			newsFeedList [selectedItemNo].isNew = false;
			if (selected_item != null) {
				Transform new_item = Utility.FindTransform (selected_item.transform, "new_tag");
				if (new_item != null) {
					new_item.gameObject.SetActive (false);
				}
			}
			// callOfAction is either a plain link, used when isExternalURL is set, or JSON whose
			// top-level key picks the action; keys are checked in the order URL, NAV, BUY, UNLOCK,
			// REWARD, CLOSE, the same order ProcessData uses.
			ObscuredString url = (ObscuredString)newsFeedList [selectedItemNo].callOfAction;
			bool bActionComplete = false;
			if (!String.IsNullOrEmpty(url)) {
				if (bNewsFeedLogs) {
					Utility.DEBUG_LOG ("OnCallToActionClick " + (string)url, "#FFFFFF");
				}
				// Decoded even for external links; when the text does not decode to a Hashtable,
				// data is null and none of the key branches runs.
				Hashtable data = T3Json.jsonDecode((string)url) as Hashtable;
				if (newsFeedList [selectedItemNo].isExternalURL) {
					if (bNewsFeedLogs) {
						Utility.DEBUG_LOG ("URL := " + (string)url, "#FFFFFF");
					}
					// External links bypass ProcessData, so action and value are set here while
					// item keeps whatever it held before.
					Application.OpenURL (url);
					action = "URL";
					value = url;
					bActionComplete = true;
				} else if (data != null && data.ContainsKey("URL")) {
					bActionComplete = ProcessData(data);
				} else if (data != null && data.ContainsKey("NAV")) {
					bActionComplete = ProcessData(data);
				} else if (data != null && data.ContainsKey("BUY")) {
					bActionComplete = ProcessData(data);
				} else if (data != null && data.ContainsKey("UNLOCK")) {
					// Unlocks and rewards are one-shot: they run only while canShow is set, and on
					// success the entry is hidden, the screen and static list are cleared,
					// GameInitializer.Instance.GetNewsFeeds is called and the screen closes. A
					// false result from ProcessData leaves the entry in place.
					if (newsFeedList [selectedItemNo].canShow && ProcessData (data)) {
						bActionComplete = true;
						DropDownNotificationConroller.Instance.Play(I2.Loc.ScriptLocalization.Get("newsfeeds_reward_collected"), 1f, 3.0f, true);
						newsFeedList [selectedItemNo].SetCanShowFlag (false);

						ClearAll ();
						GameInitializer.Instance.GetNewsFeeds ();
						BackButtonPressed ();
					}
				} else if (data != null && data.ContainsKey("REWARD")) {
					if (newsFeedList [selectedItemNo].canShow && ProcessData (data)) {
						bActionComplete = true;
						DropDownNotificationConroller.Instance.Play(I2.Loc.ScriptLocalization.Get("newsfeeds_reward_collected"), 1f, 3.0f, true);
						newsFeedList [selectedItemNo].SetCanShowFlag (false);

						ClearAll ();
						GameInitializer.Instance.GetNewsFeeds ();
						BackButtonPressed ();
					}
				} else if (data != null && data.ContainsKey("CLOSE")) {
					// CLOSE closes the screen only when ProcessData reports success, which it does
					// for every CLOSE payload.
					if (ProcessData(data)) {
						bActionComplete = true;
						BackButtonPressed ();
					}
				}

				if (bActionComplete) {
					// Point rewards get a longer analytics call. For action REWARD, value
					// GoldPoint and item 50, GetData gives REWARD;GoldPoint;50, the param becomes
					// REWARD;GoldPoint;50;;;;;;;;Source, the type argument is 2 because value
					// contains gold, and the current gold balance is sent; other point types send
					// 3 and the DigiPoint balance.
					if (value != null && value.ToLower ().Contains("point")) {
						string param = String.Format ("{0};;;;;;;;Source", GetData ());
						ZalreLia.ZalreLiaManager.SendAnalyticsEvent ("News_Feed", param, 
							value.ToLower().Contains("gold") ? "2" : "3", 
							item.ToString(),
							value.ToLower().Contains("gold") ? SecureData.PlayerGameData.Instance.m_Wallet.GoldPoint.ToString() : SecureData.PlayerGameData.Instance.m_Wallet.DigiPoint.ToString());
					} else {
						ZalreLia.ZalreLiaManager.SendAnalyticsEvent ("News_Feed", GetData ());
					}
				}
			} else {
				// An empty or null callOfAction just closes the screen.
				BackButtonPressed ();
			}
		}

		// Logs the analytics string after every click; GetData returns null when no action was
		// recorded.
		Utility.DEBUG_LOG(GetData(), "#FFFFFF");
	}

	// check if the feed is reward based
	public static bool IsRewardBased(Hashtable data) {
		// True for payloads that grant something once, those with an UNLOCK or REWARD key, and
		// false for null.
		return (data != null && (data.ContainsKey("UNLOCK") || data.ContainsKey("REWARD")));
	}

	// news feed related data
	public static bool ProcessData(Hashtable data) {
		// Returns true only when the payload's action was carried out. Clearing action, value and
		// item first means GetData returns null after a failed call. Only the first matching
		// top-level key is handled, so a payload with both URL and REWARD only opens the link.
		bool bIsBind = false;
		action = null;
		value = null;
		item = null;

		if (data != null && data.ContainsKey("URL")) {
			if (bNewsFeedLogs) {
				Utility.DEBUG_LOG ("URL := " + data ["URL"], "#FFFFFF");
			}
			Application.OpenURL (data ["URL"].ToString ());
			bIsBind = true;
			action = "URL";
			value = data ["URL"].ToString();
		} else if (data != null && data.ContainsKey("NAV")) {
			Hashtable nav = data["NAV"] as Hashtable;
			if (nav != null) {
				string screen = null;
				string subsection = null;
				string param = null;
				if (nav.ContainsKey ("screen")) {
					screen = nav ["screen"].ToString ();
				}
				if (nav.ContainsKey ("sub_section")) {
					subsection = nav ["sub_section"].ToString ();
				}
				if (nav.ContainsKey ("param")) {
					param = nav ["param"].ToString ();
				}
				if (bNewsFeedLogs) {
					Utility.DEBUG_LOG ("NAV := " + screen + " " + subsection + " " + param, "#FFFFFF");
				}
				// Navigation is skipped when no screen is named, no MainMenuContoller exists or
				// the target is already the current screen; unknown screen names fall through the
				// switch and leave bIsBind false.
				if (screen != null && MainMenuContoller.Instance != null && MainMenuContoller.Instance.CurrentScreenName != screen) {
					switch (screen) {
					case "news_feed_screen":
						int startIndex = 0;
						if (subsection != null) {
							// For the news feed screen the sub_section is a start index passed to
							// PushScreen; Convert.ToInt32 throws FormatException on non-numeric
							// text.
							startIndex = System.Convert.ToInt32 (subsection);
						}
						MainMenuContoller.Instance.PushScreen (screen, startIndex);
						bIsBind = true;
						break;

					case "shop_screen":
						ShopScreen.ShopType shopTab = ShopScreen.ShopType.shopRobots;
						// Subsections are parsed case-insensitively only after CanParseEnum
						// accepts them; otherwise the default tab is kept.
						if (subsection != null && Utility.CanParseEnum<ShopScreen.ShopType> (subsection)) {
							shopTab = (ShopScreen.ShopType)Enum.Parse (typeof(ShopScreen.ShopType), subsection, true);
						}
						MainMenuContoller.Instance.PushScreen (screen, shopTab);
						bIsBind = true;
						break;

					case "deck_screen":
						DeckScreen.DeckType deckTab = DeckScreen.DeckType.deckRobots;
						if (subsection != null && Utility.CanParseEnum<DeckScreen.DeckType> (subsection)) {
							deckTab = (DeckScreen.DeckType)Enum.Parse (typeof(DeckScreen.DeckType), subsection, true);
						}
						MainMenuContoller.Instance.PushScreen (screen, deckTab);
						bIsBind = true;
						break;

					case "showcase_screen":
						eRobotCardName robotName = eRobotCardName.bubbles;
						// The showcase payload always gets news_feed_screen as its previous
						// screen, and the bubbles robot unless the subsection names another one.
						ShowCaseRobotStruct robotData = new ShowCaseRobotStruct ();
						robotData.robotName = robotName;
						robotData.prevScreen = "news_feed_screen";
						if (subsection != null && Utility.CanParseEnum<eRobotCardName> (subsection)) {
							robotName = (eRobotCardName)Enum.Parse (typeof(eRobotCardName), subsection, true);
							robotData.robotName = robotName;
						}
						MainMenuContoller.Instance.PushScreen (screen, robotData);
						bIsBind = true;
						break;

					case "tier_selection_screen":
						MainMenuContoller.Instance.PushScreen (screen);
						bIsBind = true;
						break;

					case "ladder_screen":
					case "prefight_screen":
					case "edit_team_screen":
					case "recharge_robot_screen":
					case "energy_buy_screen":
						// These screens load the current tier data and update the current ladder
						// data before being pushed.
						GameProgressionController.Instance.LoadTierData(GameProgressionController.Instance.CurrentTierNumber);
						GameProgressionController.Instance.UpdateCurrentLadderData(GameProgressionController.Instance.CurrentLadderNumber);
						MainMenuContoller.Instance.PushScreen (screen);
						bIsBind = true;
						break;

					case "setting_screen":
					case "achievement_screen":
					case "coins_buy_screen":
					case "synergy_screen":
					case "boost_support_card_screen":
					case "free_coins_screen":
					case "free_energy_screen":
						MainMenuContoller.Instance.PushScreen (screen);
						bIsBind = true;
						break;
					}
					if (bIsBind) {
						action = "NAV";
						value = screen;
						item = subsection;
					}
				}
			}
		} else if (data != null && data.ContainsKey("BUY")) {
			Hashtable buy = data ["BUY"] as Hashtable;
			string parameter = "purchase_id";
			if (buy != null && buy.ContainsKey (parameter)) {
				// This local value shadows the static field, which is why the field is written as
				// NewsFeedScreen.value below.
				string value = buy [parameter].ToString ();
				if (bNewsFeedLogs) {
					Utility.DEBUG_LOG ("BUY := " + value, "#FFFFFF");
				}
				SecureData.InAppPurchase.Instance.ShowProductPurchasePopup (value);
				bIsBind = true;
				action = "BUY";
				NewsFeedScreen.value = value;
			}
		} else if (data != null && data.ContainsKey("UNLOCK")) {
			Hashtable unlock = data ["UNLOCK"] as Hashtable;
			string parameter = "purchase_id";
			if (unlock != null && unlock.ContainsKey (parameter)) {
				string value = unlock [parameter].ToString ();
				string purchaseType = null;
				if (unlock.ContainsKey ("pur_type")) {
					purchaseType = unlock ["pur_type"].ToString ();
				}
				ePurchaseType pType = ePurchaseType.FREE;
				// pur_type must be longer than one character and parse as ePurchaseType, otherwise
				// FREE is used; success depends entirely on UnlockProduct returning true.
				if (purchaseType != null && purchaseType.Length > 1 && Utility.CanParseEnum<ePurchaseType> (purchaseType)) {
					pType = (ePurchaseType)Enum.Parse (typeof(ePurchaseType), purchaseType, true);
				}
				if (bNewsFeedLogs) {
					Utility.DEBUG_LOG ("UNLOCK := " + value + " " + pType, "#FFFFFF");
				}
				if (SecureData.InAppPurchase.Instance.UnlockProduct (value, pType)) {
					bIsBind = true;
					action = "UNLOCK";
					NewsFeedScreen.value = value;
					NewsFeedScreen.item = purchaseType;
				}
			}
		} else if (data != null && data.ContainsKey("REWARD")) {
			Hashtable reward = data ["REWARD"] as Hashtable;
			if (reward != null) {
				string rwdTypeString = null;
				string rwdQtyValueString = null;
				string robotTypeValueString = null;
				string robotStatusString = null;
				string cardNameValueString = null;
				string supportCardName = null;
				string robotStatString = null;

				if (reward.ContainsKey ("rwd")) {
					rwdTypeString = reward ["rwd"].ToString ();
				}
				if (reward.ContainsKey ("qty")) {
					rwdQtyValueString = reward ["qty"].ToString ();
				}
				if (reward.ContainsKey ("card")) {
					cardNameValueString = reward ["card"].ToString ();
				}
				if (reward.ContainsKey ("type")) {
					robotTypeValueString = reward ["type"].ToString ();
				}
				if (reward.ContainsKey ("status")) {
					robotStatusString = reward ["status"].ToString ();
				}
				if (reward.ContainsKey ("stats")) {
					robotStatString = reward ["stats"].ToString ();
				}
				if (reward.ContainsKey ("spt")) {
					supportCardName = reward ["spt"].ToString ();
				}

				// reward values
				eRewardTypes rwdType = (rwdTypeString == null || rwdTypeString.Length < 1) ? eRewardTypes.INVALID : (eRewardTypes)Enum.Parse (typeof(eRewardTypes), rwdTypeString, true);
				// Unlike type and card, the rwd, qty, status, stats and spt fields are parsed
				// without a CanParseEnum check, so an unknown name makes Enum.Parse throw
				// ArgumentException and non-numeric qty makes Convert.ToInt32 throw
				// FormatException; a missing or empty field falls back to INVALID, 0, none, None
				// or None.
				int numRwds = (rwdQtyValueString == null || rwdQtyValueString.Length < 1) ? 0 : System.Convert.ToInt32 (rwdQtyValueString);
				eRobotStatus wtrStatus = (robotStatusString == null || robotStatusString.Length < 1) ? eRobotStatus.none : (eRobotStatus)System.Enum.Parse (typeof(eRobotStatus), robotStatusString, true);
				eRobotCardStats wtrStat = (robotStatString == null || robotStatString.Length < 1) ? eRobotCardStats.None : (eRobotCardStats)System.Enum.Parse (typeof(eRobotCardStats), robotStatString, true);

				// robot models
				eRobotCardTypes wtrType = eRobotCardTypes.bronze;
				eSupportCardType assTypeList = (supportCardName == null || supportCardName.Length < 1) ? eSupportCardType.None : (eSupportCardType)Enum.Parse (typeof(eSupportCardType), supportCardName, true);

				// specific values
				eRobotCardName cardName = eRobotCardName.none;
				eSupportCardID assCardName = eSupportCardID.None;
				ePassiveSkills sName = ePassiveSkills.None;
				ePackCardID pName = ePackCardID.None;
				ePurchaseType gName = ePurchaseType.NONE;
				eBuffs bName = eBuffs.NONE;

				// type and card are read according to rwd: for a Pack, type names an ePurchaseType
				// and card an ePackCardID; otherwise type names a robot tier and card a robot,
				// support card, skill or buff. One-character or unknown values are ignored and the
				// defaults stay.
				if (robotTypeValueString != null && robotTypeValueString.Length > 1) {
					if (rwdType == eRewardTypes.Pack) {
						if (Utility.CanParseEnum<ePurchaseType> (robotTypeValueString)) {
							gName = (ePurchaseType)Enum.Parse (typeof(ePurchaseType), robotTypeValueString, true);
						}
					} else {
						if (Utility.CanParseEnum<eRobotCardTypes> (robotTypeValueString)) {
							wtrType = (eRobotCardTypes)Enum.Parse (typeof(eRobotCardTypes), robotTypeValueString, true);
						}
					}
				}									
				if (cardNameValueString != null && cardNameValueString.Length > 1) {
					if (rwdType == eRewardTypes.RobotCard) {
						if (Utility.CanParseEnum<eRobotCardName> (cardNameValueString)) {
							cardName = (eRobotCardName)Enum.Parse (typeof(eRobotCardName), cardNameValueString, true);
						}
					} else if (rwdType == eRewardTypes.SupportCard) {
						if (Utility.CanParseEnum<eSupportCardID> (cardNameValueString)) {
							assCardName = (eSupportCardID)Enum.Parse (typeof(eSupportCardID), cardNameValueString, true);
						}
					} else if (rwdType == eRewardTypes.SynergyPack) {
						if (Utility.CanParseEnum<ePassiveSkills> (cardNameValueString)) {
							sName = (ePassiveSkills)Enum.Parse (typeof(ePassiveSkills), cardNameValueString, true);
						}
					} else if (rwdType == eRewardTypes.Pack) {
						if (Utility.CanParseEnum<ePackCardID> (cardNameValueString)) {
							pName = (ePackCardID)Enum.Parse (typeof(ePackCardID), cardNameValueString, true);
						}
					} else if (rwdType == eRewardTypes.Buff) {
						if (Utility.CanParseEnum<eBuffs> (cardNameValueString)) {
							bName = (eBuffs)Enum.Parse (typeof(eBuffs), cardNameValueString, true);
						}
					}
				}
								 
				// INVALID and any reward type without a case grant nothing and leave bIsBind
				// false.
				switch (rwdType) {
				case eRewardTypes.DigiPoint:
					{
						bIsBind = true;
						// Currency and energy rewards set bIsBind before checking qty; a qty of 0
						// grants nothing and the check after the switch turns bIsBind back to
						// false. When IsGameOfWhalesEnable is on, the amount is also passed to
						// Converting with a NEWSFEED entry of -1 before the wallet is credited.
						if (numRwds > 0) {
							if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
							{
							Dictionary<string,long> data1 = new Dictionary<string, long> ();
							data1.Add ("DIGI_POINTS", numRwds);
							data1.Add ("NEWSFEED", -1);
							RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
							}
							SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue (numRwds, ePurchaseType.DIGI_POINTS, eProcessType.FREE);
						}
						action = "REWARD";
						value = rwdType.ToString();
						item = "" + numRwds;
						break;
					}

				case eRewardTypes.GoldPoint:
					{
						bIsBind = true;
						if (numRwds > 0) {
							if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
							{
							Dictionary<string,long> data1 = new Dictionary<string, long> ();
							data1.Add ("GOLD_POINTS", numRwds);
							data1.Add ("NEWSFEED", -1);
							RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
							}
							SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue (numRwds, ePurchaseType.GOLD_POINTS, eProcessType.FREE);
						}
						action = "REWARD";
						value = rwdType.ToString();
						item = "" + numRwds;
						break;
					}

				case eRewardTypes.EnergyCard:
					{
						bIsBind = true;
						if (numRwds > 0) {

							if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
							{
								Dictionary<string,long> data1 = new Dictionary<string, long> ();
								data1.Add ("ENERGY", numRwds);
								data1.Add ("NEWSFEED", -1);
								RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
							}
							SecureData.PlayerGameData.Instance.m_Wallet.IncreaseEnergyUnitsByValue (numRwds, eProcessType.FREE);
						}
						action = "REWARD";
						value = rwdType.ToString();
						item = "" + numRwds;
						break;
					}

				case eRewardTypes.SynergyPack:
					{
						// A synergy pack grants one card of each robot in the skill's robotList
						// per unit of qty; qty 2 with three robots adds six cards.
						if (numRwds > 0 && sName != ePassiveSkills.None) {
							SkillInfo skillInfo = PassiveSkills.Instance.GetSkillInfo (sName);
							if (skillInfo != null && skillInfo.robotList != null) {
								bIsBind = true;
								for (int i = 0; i < numRwds; i++) {
									foreach (eRobotCardName cName in skillInfo.robotList) {
										SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue (cName, 1);
									}
								}

								action = "REWARD";
								value = rwdType.ToString ();
								item = sName.ToString ();
							}
						}

						break;
					}

				case eRewardTypes.Pack:
					{
						if (numRwds > 0 && pName != ePackCardID.None) {
                            SecureData.StructPackInfo packInfo = null;
                           
                            
                            // Packs whose ID name contains GACHA_PACK take their contents from
                            // GachaSystem and need a purchase type from the type field; without
                            // one, packInfo stays null and nothing is granted.
                            bool bGacha = pName.ToString().Contains("GACHA_PACK");
                            if (bGacha)
                            {
                                if (gName != ePurchaseType.NONE)
                                {
                                    packInfo = GachaSystem.Instance.GetGachaItems(pName, gName);
                                }
                            }
                            else
                            {
                                packInfo = GameProgressionController.Instance.GetPackCardBasicInfo(pName);
                            }                            
							if (packInfo != null) {
								bIsBind = true;
								action = "REWARD";
								value = rwdType.ToString ();
								item = pName.ToString ();

								// Every content entry is granted once per unit of qty. Card and
								// buff item names go through Enum.Parse, which throws on unknown
								// names; energy, points and buffs use the entry's quantity, and
								// the buff quantity is cast to byte, keeping only its low eight
								// bits, so 300 becomes 44.
								for (int i = 0; i < numRwds; i++) {
									for (int j = 0; j < packInfo.m_objPackContentsList.Count; j++) {
										switch (packInfo.m_objPackContentsList [j].categoryName) {
										case eProductCategory.ROBOT_CARD:
											eRobotCardName rModel = (eRobotCardName)System.Enum.Parse (typeof(eRobotCardName), packInfo.m_objPackContentsList [j].itemName, true);
											if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
											{
											Dictionary<string,long> data1 = new Dictionary<string, long> ();
											data1.Add (rModel.ToString (), 1);
											data1.Add ("NEWSFEED_PACK", -1);
											RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
											}
											SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue (rModel, 1);
											break;

										case eProductCategory.SUPPORT_CARD:
											eSupportCardID assModel = (eSupportCardID)System.Enum.Parse (typeof(eSupportCardID), packInfo.m_objPackContentsList [j].itemName, true);
											if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
											{
											Dictionary<string,long> data1 = new Dictionary<string, long> ();
											data1.Add (assModel.ToString (), 1);
											data1.Add ("NEWSFEED_PACK", -1);
											RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
											}
											SecureData.PlayerGameData.Instance.IncreaseSupportCardByValue (assModel, 1);
											break;

										case eProductCategory.ENERGY:
											if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
											{
												Dictionary<string,long> data1 = new Dictionary<string, long> ();
											data1.Add ("ENERGY", packInfo.m_objPackContentsList [j].quantity);
											data1.Add ("NEWSFEED_PACK", -1);
											RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
											}
											SecureData.PlayerGameData.Instance.m_Wallet.IncreaseEnergyUnitsByValue (packInfo.m_objPackContentsList [j].quantity, eProcessType.FREE);
											break;

										case eProductCategory.GOLD_POINTS:
											if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
											{
											Dictionary<string,long> data1 = new Dictionary<string, long> ();
											data1.Add ("GOLD_POINTS", packInfo.m_objPackContentsList [j].quantity);
											data1.Add ("NEWSFEED_PACK", -1);
											RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
											}
											SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue (packInfo.m_objPackContentsList [j].quantity, ePurchaseType.GOLD_POINTS, eProcessType.FREE); 
											break;

										case eProductCategory.DIGI_POINTS:
											if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
											{
											Dictionary<string,long> data1 = new Dictionary<string, long> ();
											data1.Add ("DIGI_POINTS", packInfo.m_objPackContentsList [j].quantity);
											data1.Add ("NEWSFEED_PACK", -1);
											RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
											}
											SecureData.PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue (packInfo.m_objPackContentsList [j].quantity, ePurchaseType.DIGI_POINTS, eProcessType.FREE);
											break;

										case eProductCategory.BUFF:
											eBuffs buff = (eBuffs)System.Enum.Parse (typeof(eBuffs), packInfo.m_objPackContentsList [j].itemName, true);
											if (RGGameOfWhalesManager.IsGameOfWhalesEnable)
											{
											Dictionary<string,long> data1 = new Dictionary<string, long> ();
											data1.Add (buff.ToString(), packInfo.m_objPackContentsList [j].quantity);
											data1.Add ("NEWSFEED_PACK", -1);
											RGGameOfWhalesManager.Converting ("NEWSFEED_SCREEN", data1);
											}
											SecureData.PlayerGameData.Instance.IncreaseBuffCardByValue(buff, (byte)packInfo.m_objPackContentsList [j].quantity);
											break;

										}
									}
								}
							}
						}

						break;
					}

				case eRewardTypes.RobotCard:
				case eRewardTypes.SupportCard:
					{
						// A named robot card takes priority over a named support card; with
						// neither, a robot is drawn from the tier list chosen by type and filtered
						// by status, and for a SupportCard reward that robot's name becomes a
						// support card ID. qty is cast to byte, keeping only its low eight bits.
						if (numRwds > 0) {
							if (cardName != eRobotCardName.none) {
								bIsBind = true;
								SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue (cardName, (byte)numRwds);

								action = "REWARD";
								value = rwdType.ToString ();
								item = cardName.ToString ();
							} else if (assCardName != eSupportCardID.None) {
								bIsBind = true;
								SecureData.PlayerGameData.Instance.IncreaseSupportCardByValue (assCardName, (byte)numRwds);

								action = "REWARD";
								value = rwdType.ToString ();
								item = assCardName.ToString ();
							} else {
								List<eRobotCardName> robotList = null;
								// wtrType is bronze when no type is given; a tier without a case
								// leaves robotList null and nothing is granted.
								switch (wtrType) {
								case eRobotCardTypes.any:
									robotList = GameProgressionController.Instance.m_objAllRobotList;
									break;
								case eRobotCardTypes.bronze:
									robotList = GameProgressionController.Instance.m_objBronzeRobotList;
									break;
								case eRobotCardTypes.silver:
									robotList = GameProgressionController.Instance.m_objSilverRobotList;
									break;
								case eRobotCardTypes.gold:
									robotList = GameProgressionController.Instance.m_objGoldRobotList;
									break;
								}

								if (robotList != null) {
									List<eRobotCardName> filteredRobotList = new List<eRobotCardName> ();
									// status selects the pool: any picks uniformly from the tier,
									// owned and unowned filter against OwnedRobotCardNameList and
									// pick with GetRobotWTRStats, and promoted keeps owned robots
									// with RobotRank above 0, falling back to all owned ones. An
									// empty filtered pool falls back to a uniform pick from the
									// whole tier; status none leaves cardName none, so nothing is
									// granted.
									switch (wtrStatus) {
									case eRobotStatus.any:
										int anyRandomPos = UnityEngine.Random.Range (0, robotList.Count);
										cardName = robotList [anyRandomPos];
										break;

									case eRobotStatus.owned:
										foreach (eRobotCardName cName in robotList) {
											if (GameProgressionController.Instance.OwnedRobotCardNameList.Contains (cName)) {
												filteredRobotList.Add (cName);
											}
										}
										if (filteredRobotList != null && filteredRobotList.Count > 0) {
											cardName = GetRobotWTRStats (wtrStat, filteredRobotList, true);
										} else {
											int unAnyRandomPos = UnityEngine.Random.Range (0, robotList.Count);
											cardName = robotList [unAnyRandomPos];
										}

										break;

									case eRobotStatus.unowned:
										foreach (eRobotCardName cName in robotList) {
											if (!GameProgressionController.Instance.OwnedRobotCardNameList.Contains (cName)) {
												filteredRobotList.Add (cName);
											}
										}
										if (filteredRobotList != null && filteredRobotList.Count > 0) {
											cardName = GetRobotWTRStats (wtrStat, filteredRobotList, false);
										} else {
											int randomPos = UnityEngine.Random.Range (0, robotList.Count);
											cardName = robotList [randomPos];
										}

										break;

									case eRobotStatus.promoted:
										foreach (eRobotCardName cName in robotList) {
											if (GameProgressionController.Instance.OwnedRobotCardNameList.Contains (cName) && GameProgressionController.Instance.GetOwnedRobotCardInfo (cName).RobotRank > 0) {
												filteredRobotList.Add (cName);
											}
										}
										if (filteredRobotList != null && filteredRobotList.Count > 0) {
											cardName = GetRobotWTRStats (wtrStat, filteredRobotList, true);
										} else {
											filteredRobotList.Clear ();
											foreach (eRobotCardName cName in robotList) {
												if (GameProgressionController.Instance.OwnedRobotCardNameList.Contains (cName)) {
													filteredRobotList.Add (cName);
												}
											}
											if (filteredRobotList != null && filteredRobotList.Count > 0) {
												cardName = GetRobotWTRStats (wtrStat, filteredRobotList, true);
											} else {
												int unAnyRandomPos = UnityEngine.Random.Range (0, robotList.Count);
												cardName = robotList [unAnyRandomPos];
											}
										}
										break;
									}

									if (cardName != eRobotCardName.none) {
										if (rwdType == eRewardTypes.RobotCard) {
											bIsBind = true;
											SecureData.PlayerGameData.Instance.IncreaseRobotCardByValue (cardName, (byte)numRwds);

											action = "REWARD";
											value = rwdType.ToString ();
											item = cardName.ToString ();
										} else if (rwdType == eRewardTypes.SupportCard) {
											// The support card ID is built from the lowercased
											// robot name plus a suffix, so bubbles with Damage
											// gives bubbles_DamageCard, parsed ignoring case; any
											// picks a suffix with Random.Range(0, 3), which
											// returns 0, 1 or 2. spt None leaves assCardName None
											// and nothing is granted.
											switch (assTypeList) {
											case eSupportCardType.any:
												int index = UnityEngine.Random.Range (0, 3);
												switch (index) {
												case 0:
													assCardName = (eSupportCardID)System.Enum.Parse (typeof(eSupportCardID), cardName.ToString ().ToLower () + "_DamageCard", true);
													break;

												case 1:
													assCardName = (eSupportCardID)System.Enum.Parse (typeof(eSupportCardID), cardName.ToString ().ToLower () + "_HealthCard", true);
													break;

												case 2:
													assCardName = (eSupportCardID)System.Enum.Parse (typeof(eSupportCardID), cardName.ToString ().ToLower () + "_BatteryRegenCard", true);
													break;
												}
												break;

											case eSupportCardType.Damage:
												assCardName = (eSupportCardID)System.Enum.Parse (typeof(eSupportCardID), cardName.ToString ().ToLower () + "_DamageCard", true);
												break;

											case eSupportCardType.Health:
												assCardName = (eSupportCardID)System.Enum.Parse (typeof(eSupportCardID), cardName.ToString ().ToLower () + "_HealthCard", true);
												break;

											case eSupportCardType.Battery_Regeneration:
												assCardName = (eSupportCardID)System.Enum.Parse (typeof(eSupportCardID), cardName.ToString ().ToLower () + "_BatteryRegenCard", true);
												break;
											}

											if (assCardName != eSupportCardID.None) {
												bIsBind = true;
												SecureData.PlayerGameData.Instance.IncreaseSupportCardByValue (assCardName, (byte)numRwds);

												action = "REWARD";
												value = rwdType.ToString ();
												item = assCardName.ToString ();
											}
										}
									}
								}
							}
						}

						break;
					}

				case eRewardTypes.Buff: 
					{
						if (numRwds > 0) {
							if (bName != eBuffs.NONE) {
								bIsBind = true;
								SecureData.PlayerGameData.Instance.IncreaseBuffCardByValue (bName, (byte)numRwds);

								action = "REWARD";
								value = rwdType.ToString ();
								item = bName.ToString ();
							} else {
								// Without a named buff, status decides: any casts a random integer
								// from 0 to 5 to eBuffs, owned keeps buffs with a positive
								// quantity and picks with GetBuffWTRQuantity, and unowned picks at
								// random among buffs with none. Empty pools fall back to the 0 to
								// 5 draw, and status none leaves bName NONE, so nothing is
								// granted.
								List<eBuffs> filteredBuffList = new List<eBuffs> ();
								switch (wtrStatus) {
								case eRobotStatus.any:
									bName = (eBuffs)UnityEngine.Random.Range (0, 6);
									break;

								case eRobotStatus.owned:
									for (int i = 0; i < 6; i++) {
										if (SecureData.PlayerGameData.Instance.GetBuffCardQuantity ((eBuffs)i) > 0) {
											filteredBuffList.Add ((eBuffs)i);
										}
									}
									if (filteredBuffList != null && filteredBuffList.Count > 0) {
										bName = GetBuffWTRQuantity (wtrStat, filteredBuffList);
									} else {
										bName = (eBuffs)UnityEngine.Random.Range (0, 6);
									}

									break;

								case eRobotStatus.unowned:
									for (int i = 0; i < 6; i++) {
										if (SecureData.PlayerGameData.Instance.GetBuffCardQuantity ((eBuffs)i) <= 0) {
											filteredBuffList.Add ((eBuffs)i);
										}
									}
									if (filteredBuffList != null && filteredBuffList.Count > 0) {
										int anyRandomPos = UnityEngine.Random.Range (0, filteredBuffList.Count);
										bName = filteredBuffList [anyRandomPos];
									} else {
										bName = (eBuffs)UnityEngine.Random.Range (0, 6);
									}

									break;


								}

								if (bName != eBuffs.NONE) {
									filteredBuffList.Clear ();
									filteredBuffList = null;
									bIsBind = true;
									SecureData.PlayerGameData.Instance.IncreaseBuffCardByValue (bName, (byte)numRwds);

									action = "REWARD";
									value = rwdType.ToString ();
									item = bName.ToString ();
								}
							}
						}

						break;
					}
				}

				// Any reward with qty below 1 reports failure even when a case set bIsBind, so
				// DigiPoint with qty 0 returns false.
				bIsBind = (numRwds > 0 && bIsBind);

				if (bNewsFeedLogs) {
					Utility.DEBUG_LOG ("REWARD := " + rwdType + " " + numRwds + " " + wtrStatus + " " + wtrStat + " " + wtrType + " " + assTypeList + " " + cardName + " " + assCardName + " " + sName + " " + pName + " " + gName, "#FFFFFF");
				}
			}
		} else if (data != null && data.ContainsKey("CLOSE")) {
			// CLOSE carries no data and always succeeds, leaving value and item null.
			bIsBind = true;
			action = "CLOSE";
		}

		return bIsBind;
	}

	// get the analytics data for news feed reward
	public static string GetData()
	{
		// Formats the fields set by ProcessData as action;value;item, with null parts formatted as
		// empty text: a CLOSE gives CLOSE;; and no recorded action gives null.
		if (!String.IsNullOrEmpty (action)) {
			return String.Format ("{0};{1};{2}", action, value, item);
		}

		return null;
	}

	// get robots data
	static eRobotCardName GetRobotWTRStats(eRobotCardStats stats, List<eRobotCardName> robotList, bool bIsOwned) {
		// Any picks uniformly; Min and Max keep the robot with the lowest or highest stat, using
		// -1 to mean no pick yet, and ties keep the earlier robot. Owned robots are measured by
		// CurrentAPS.Stats, others by their basic info Stats. Any other stats value, None
		// included, returns none, so the caller grants nothing. For Max over stats 3, 7 and 5 the
		// robot with 7 is returned.
		eRobotCardName retVal = eRobotCardName.none;
		if (robotList != null) {
			float maxOrMin = -1f;
			if (stats == eRobotCardStats.Any) {
				int pos = UnityEngine.Random.Range (0, robotList.Count);
				retVal = robotList [pos];
			} else {
				foreach (eRobotCardName eName in robotList) {
					float stat = (bIsOwned) ? GameProgressionController.Instance.GetOwnedRobotCardInfo(eName).CurrentAPS.Stats : GameProgressionController.Instance.GetRobotCardBasicInfo(eName).Stats;
					switch (stats) {
					case eRobotCardStats.Min:
						if (maxOrMin < 0f) {
							maxOrMin = stat;
							retVal = eName;
						} else if (stat < maxOrMin) {
							maxOrMin = stat;
							retVal = eName;
						}
						break;

					case eRobotCardStats.Max:
						if (maxOrMin < 0f) {
							maxOrMin = stat;
							retVal = eName;
						} else if (stat > maxOrMin) {
							maxOrMin = stat;
							retVal = eName;
						}
						break;
					}
				}
			}
		}

		return retVal;
	}

	// get buff quantity based selection
	static eBuffs GetBuffWTRQuantity(eRobotCardStats stats, List<eBuffs> buffList) {
		// Same selection as GetRobotWTRStats applied to buff quantities, clamped to at least 0 so
		// the -1 marker is always replaced by the first buff. With quantities 4, 1 and 1 and Min,
		// the first buff with 1 is returned.
		eBuffs retVal = eBuffs.NONE;
		if (buffList != null) {
			float maxOrMin = -1f;
			if (stats == eRobotCardStats.Any) {
				int pos = UnityEngine.Random.Range (0, buffList.Count);
				retVal = buffList [pos];
			} else {
				foreach (eBuffs eBuff in buffList) {
					float stat = SecureData.PlayerGameData.Instance.GetBuffCardQuantity (eBuff);
					if (stat < 0f) {
						stat = 0f;
					}
					switch (stats) {
					case eRobotCardStats.Min:
						if (maxOrMin < 0f) {
							maxOrMin = stat;
							retVal = eBuff;
						} else if (stat < maxOrMin) {
							maxOrMin = stat;
							retVal = eBuff;
						}
						break;

					case eRobotCardStats.Max:
						if (maxOrMin < 0f) {
							maxOrMin = stat;
							retVal = eBuff;
						} else if (stat > maxOrMin) {
							maxOrMin = stat;
							retVal = eBuff;
						}
						break;
					}
				}
			}
		}

		return retVal;
	}

	/// <summary>
	/// Resets the static list, counters and bPrepared without touching thumbnails or textures, so
	/// the next ShowScreen downloads a new list and PrepareScreen's ClearScreen removes the old
	/// clones.
	/// </summary>
	public void ReleaseImages() {
		newsFeedList = null;
		newNewsCount = 0;
		selected_item = null;
		selectedItemNo = 0;
		items = 0;
		bPrepared = false;
	}

	// clear screen
	void ClearAll() {
		// Called after a reward is collected: empties the screen and drops the static list so the
		// next ShowScreen downloads again.
		ClearScreen ();
		newsFeedList = null;
		newNewsCount = 0;
	}

	public void ClearScreen()
	{
		// The selection frame and the filled dot may be children of a clone; moving them under
		// Center first keeps them from being destroyed along with it.
		thumbnail_selection.transform.parent = Center.transform;
		thumbnail_selection.transform.localScale = Vector3.one;
		thumbnail_selection.transform.localPosition = Vector3.zero;

		dot_filled.transform.parent = Center.transform;
		dot_filled.transform.localScale = Vector3.one;
		dot_filled.transform.localPosition = Vector3.zero;

		thumbnail_selection.SetActive (false);
		dot_filled.SetActive (false);
		if (grid != null) {
			thumbnail_0.GetComponent<UITexture> ().mainTexture = null;
			// Every grid child except the template is destroyed, matched by name; the template
			// stays but loses its texture, and dot_0 is switched off below.
			foreach (Transform objectTransform in grid.transform) {
				if (objectTransform.name != thumbnail_0.name) {
					Destroy(objectTransform.gameObject);
				}
			}
		}
		if (page_indicator_grid != null) {
			foreach (Transform objectTransform in page_indicator_grid.transform) {
				if (objectTransform.name != dot_0.name) {
					Destroy(objectTransform.gameObject);
				}
			}
		}
		selected_item = null;
		selectedItemNo = 0;
		items = 0;
		// Clearing bPrepared makes the next PrepareScreen rebuild the row from the list.
		bPrepared = false;
		if (preview != null) {
			preview.gameObject.SetActive (false);
		}
		if (dot_0 != null) {
			dot_0.SetActive(false);
		}
		// Repositioning and resetting the scroll leave the emptied row at its start position for
		// the next rebuild.
		if (grid != null) {
			grid.Reposition ();
		}
		if (page_indicator_grid != null) {
			page_indicator_grid.Reposition ();
		}
		if (scrollView != null) {
			scrollView.ResetPosition ();
		}
	}

	/// <summary>
	/// Gates the detailed debug logs in this class; the final log in OnCallToActionClick runs
	/// regardless.
	/// </summary>
	static bool bNewsFeedLogs = false;
	// prepare screen
	static bool bPrepared = false;
	/// <summary>
	/// Returns true only when it rebuilt the row. It returns false when every entry's feedName
	/// starts with MR_, which includes an empty list since 0 equals 0, or when the row is already
	/// prepared. A scrollToItem of -1 means the first new feed, or item 0 when none is new.
	/// </summary>
	public bool PrepareScreen(int scrollToItem = -1) {
		int mrFeeds = 0;
		if (newsFeedList != null && newsFeedList.Count > 0) {
			for (int i = 0; i < newsFeedList.Count; i++) {	
				if (newsFeedList [i].feedName.StartsWith ("MR_")) {
					mrFeeds++;
				}
			}
		}

		if (mrFeeds == newsFeedList.Count) {
			return false;
		}

		if (!bPrepared && newsFeedList != null && newsFeedList.Count > 0) {
			ClearScreen ();
			for (int i = 0; i < newsFeedList.Count; i++) {
				if (newsFeedList [i].canShow) {
					AddItem (newsFeedList [i]);
					// Only the first new feed is taken, since later ones find scrollToItem already
					// set; i is a list index and matches the thumbnail number while the list holds
					// only canShow feeds.
					if (scrollToItem == -1 && newsFeedList [i].isNew) {
						scrollToItem = i;
					}
				}           
			}
			grid.Reposition ();
			page_indicator_grid.Reposition ();
			UIAnchor page_indicator_anchor = page_indicator_grid.gameObject.GetComponent<UIAnchor> ();
			Vector2 pixelOffset = page_indicator_anchor.pixelOffset;
			// Shifts the indicator left by half its width to center the dots: 5 dots at cellWidth
			// 30 give an x offset of -75.
			pixelOffset.x = -(page_indicator_grid.cellWidth * page_indicator_grid.transform.childCount * 0.5f);
			page_indicator_anchor.pixelOffset = pixelOffset;
			ScrollToItem (scrollToItem == -1 ? 0 : scrollToItem);
			bPrepared = true;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Callback for the download started in ShowScreen. The list object is reused and refilled with
	/// the same MR_ and canShow filter as SetNewsFeeds; a null or fully filtered result shows the
	/// no-news label, otherwise PrepareScreen builds the row and scrolls to the first new feed.
	/// </summary>
	public void OnNewsFeedDownload(List<NewsFeed> newsList) {
		if (newsList == null) {
			no_news_present_text.gameObject.SetActive (true);
		}

		if (newsFeedList == null) {
			newsFeedList = new List<NewsFeed> ();
		} else {
			newsFeedList.Clear ();
		}

		if (newsList != null) {
			for (int i = 0; i < newsList.Count; i++) {
				if (!newsList [i].feedName.StartsWith ("MR_") && newsList [i].canShow) {
					newsFeedList.Add (newsList [i]);
				}
			}
		}

		if (newsFeedList.Count > 0) {
			PrepareScreen (-1);
		} else {
			no_news_present_text.gameObject.SetActive (true);
		}
	}

    private void Update()
    {
    }

    public void InitScreen()
    {

    }

    public void ShowScreen(object obj, int index, int subIndex)
    {
        // Activates the screen and resets the scroll before capturing startingScrollPosition,
        // since ScrollToItem offsets from that position.
        transform.gameObject.SetActive(true);
        scrollView.ResetPosition();
        startingScrollPosition = scrollView.panel.cachedTransform.localPosition;

        int show = -1;
        if (obj != null) {
            // obj, when given, must be a boxed int naming the item to show; any other type makes
            // the cast throw InvalidCastException.
            show = (int)obj;
        }
        // With no stored list the screen downloads one and builds itself in OnNewsFeedDownload;
        // with a list it rebuilds if needed and otherwise only scrolls to the requested or first
        // new item.
        if (newsFeedList == null) {            
			selectedItemNo = 0;
			items = 0;
            bPrepared = false;
			NewsFeedManager.GetUpdatedNewsFeedList (OnNewsFeedDownload);
        } else {
            no_news_present_text.gameObject.SetActive(newsFeedList.Count == 0);
            if(!PrepareScreen(show))
				ScrollToNewNewsFeed (show);
        }
    }

	public void ScrollToNewNewsFeed(int scrollToItem = -1)
	{
		// Scrolls to the given index, or for -1 to the first feed marked new, or to item 0 when
		// none is new; an empty list does nothing.
		if (newsFeedList.Count > 0) {
			if (scrollToItem == -1) {
				for (int i = 0; i < newsFeedList.Count; i++) {
					NewsFeed feed = newsFeedList [i];
					if (feed.isNew) {
						scrollToItem = i;
						break;
					}
				}
			}
			ScrollToItem (scrollToItem == -1 ? 0 : scrollToItem);
		}
	}

    public void HideScreen()
    {
        transform.gameObject.SetActive(false);
    }

    public void UpdateScreen()
    {
        
    }

    public void ShowPanel(string strPanelName)
    {

    }

    public void HidePanel()
    {
        

    }

    /// <summary>
    /// Reports no back target of its own; leaving this screen goes through PopScreen.
    /// </summary>
    public string GetBackScreenName()
    {
        return string.Empty;
    }

    public int GetIndex()
    {
        return 0;
    }

    public int GetSubIndex()
    {
        return 0;
    }

    public void BackButtonPressed()
    {
        // Pops the top screen from m_MainMenuController; the close button and the one-shot UNLOCK,
        // REWARD and CLOSE actions all end here.
        m_MainMenuController.PopScreen();
    }

    void OnDestroy()
    {
        
    }

    // device methods
    public void DeviceBackKeyPressed()
    {
        // Same effect as BackButtonPressed, without the click sound that OnCloseClick plays.
        m_MainMenuController.PopScreen();
    }
}
