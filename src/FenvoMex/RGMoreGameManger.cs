/*
 * Fetches a list of games to promote and shows them in a paged carousel. Initialize creates a
 * persistent GameObject whose component runs the download coroutine, and ShowMoreGames does
 * nothing until that download has yielded at least one game. The carousel is built on first show
 * and afterwards only toggled. SnapController reports the centred page through OnCenterIndex,
 * which keeps m_CurrentIndex and the download label in step, and the download button acts on that
 * index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace FenvoMex
{
	/// <summary>
	/// The more-games (cross-promotion) manager. Initialize fetches the list of games from the
	/// more-games server (a JSON array of StructGameInfo fields); ShowMoreGames opens the carousel,
	/// one page per game on a SnapController: the arrows step through the games, the download
	/// button opens the centred game's store page and the close button hides it and raises
	/// OnMoreGameClose.
	/// </summary>
	public class RGMoreGameManger
	{
		public const string GamesListURL = "http://moregames/games.json";
		public const string ViewName = "MoreGames";
		public const string ImagePath = "MoreGames/";

		public static event Action OnMoreGameClose;

		private static RGMoreGameManger m_Instance;

		public static RGMoreGameManger Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new RGMoreGameManger();
				}
				return m_Instance;
			}
		}

		public bool bIsMoreGameInitilized;

		private MOREGAMES_ORIENTATION m_Orientation;
		private Camera m_GUICamera;
		private Texture2D m_PreviewImage;
		private List<StructGameInfo> m_Games = new List<StructGameInfo>();
		private MoreGamesView m_View;
		private GameObject m_Carousel;
		private SnapController m_Snap;
		private UILabel m_DownloadLabel;
		private int m_CurrentIndex;
		private bool m_bShownOnLaunch;

		class MoreGamesView : MonoBehaviour
		{
		}

		/// <summary>
		/// Makes Json.NET map public fields and fields marked SerializeField, as Unity serialises
		/// them, and leaves properties out. CreateProperty marks each such member writable, so
		/// private serialised fields are filled on deserialisation.
		/// </summary>
		sealed class SerializedFieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> members = new List<MemberInfo>();
				foreach (FieldInfo field in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
					{
						members.Add(field);
					}
				}
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Writable = true;
				return property;
			}
		}

		public static void Initialize(MOREGAMES_ORIENTATION orientation)
		{
			Instance.m_Orientation = orientation;
			// The view doubles as the started flag: a second call only updates the orientation and
			// starts no second download.
			if (Instance.m_View == null)
			{
				GameObject view = new GameObject(ViewName);
				UnityEngine.Object.DontDestroyOnLoad(view);
				Instance.m_View = view.AddComponent<MoreGamesView>();
				Instance.bIsMoreGameInitilized = false;
				Instance.m_bShownOnLaunch = false;
				Instance.m_Carousel = null;
				Instance.m_View.StartCoroutine(Instance.FetchGames());
			}
		}

		IEnumerator FetchGames()
		{
			WWW www = new WWW(GamesListURL, null, null);
			yield return www;
			// On a network error bIsMoreGameInitilized stays false, so ShowMoreGames keeps
			// returning early.
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log("More games: " + www.error);
				yield break;
			}
			JsonSerializerSettings settings = new JsonSerializerSettings();
			settings.ContractResolver = new SerializedFieldsResolver();
			// A JSON null gives an empty list rather than null, so the loop and Count checks below
			// still work.
			m_Games = JsonConvert.DeserializeObject<List<StructGameInfo>>(www.text, settings) ?? new List<StructGameInfo>();
			for (int i = 0; i < m_Games.Count; i++)
			{
				// Index is each game's list position, which is also its page number, since pages
				// are built in list order. Textures load from Resources under ImagePath by name,
				// and a missing asset leaves null.
				m_Games[i].Index = i;
				m_Games[i].m_Image = Resources.Load<Texture2D>(ImagePath + m_Games[i].BannerImageName);
				m_Games[i].m_Icon = Resources.Load<Texture2D>(ImagePath + m_Games[i].IconImageName);
			}
			m_PreviewImage = m_Games.Count > 0 ? m_Games[0].m_Image : null;
			bIsMoreGameInitilized = m_Games.Count > 0;
		}

		public void SetGUICamera(Camera guiCamera)
		{
			m_GUICamera = guiCamera;
		}

		public Texture2D GetMoreGamePreviewImage()
		{
			return m_PreviewImage;
		}

		public void ShowMoreGamesOnLaunch()
		{
			// The flag is set before showing, so the launch display is tried at most once, even
			// when the list is not ready and nothing appears.
			if (!m_bShownOnLaunch)
			{
				m_bShownOnLaunch = true;
				ShowMoreGames();
			}
		}

		public void ShowMoreGames()
		{
			if (!bIsMoreGameInitilized)
			{
				return;
			}
			if (m_Carousel == null)
			{
				BuildCarousel();
			}
			m_Carousel.SetActive(true);
			// Reopening returns to the last centred game, since m_CurrentIndex survives hiding.
			m_Snap.scrollToIndex(m_CurrentIndex);
		}

		/// <summary>
		/// The carousel: a viewport one page wide over a panel holding one page per game, centred at
		/// half a page plus a page per index, as ScrollController measures them.
		/// </summary>
		void BuildCarousel()
		{
			m_Carousel = new GameObject("carousel");
			m_Carousel.transform.SetParent(m_View.transform, false);
			m_Snap = m_Carousel.AddComponent<SnapController>();
			// Landscape takes the longer screen side as page width and the shorter as height, so a
			// 1080x1920 or 1920x1080 screen both give 1920 by 1080.
			float width = m_Orientation == MOREGAMES_ORIENTATION.LANDSCAPE ? Mathf.Max(Screen.width, Screen.height) : Mathf.Min(Screen.width, Screen.height);
			float height = m_Orientation == MOREGAMES_ORIENTATION.LANDSCAPE ? Mathf.Min(Screen.width, Screen.height) : Mathf.Max(Screen.width, Screen.height);
			RectTransform viewPort = (RectTransform)m_Carousel.transform.Find("m_viewPort");
			RectTransform panel = (RectTransform)m_Carousel.transform.Find("m_panel");
			viewPort.sizeDelta = new Vector2(width, height);
			panel.sizeDelta = new Vector2(width * m_Games.Count, height);
			for (int i = 0; i < m_Games.Count; i++)
			{
				// Page i is centred at width*i + width/2, so with width 1920 page 0 sits at 960
				// and page 2 at 4800, inside a panel of width times the game count.
				GameObject page = new GameObject("game_" + i, typeof(RectTransform));
				page.transform.SetParent(panel, false);
				((RectTransform)page.transform).anchoredPosition = new Vector2(width * i + width / 2f, 0f);
				page.AddComponent<UITexture>().mainTexture = m_Games[i].m_Image;
			}
			UIEventListener.Get(AddButton("close_button")).onClick += OnCloseClick;
			UIEventListener.Get(AddButton("download_button")).onClick += OnDownloadClick;
			UIEventListener.Get(AddButton("next_button")).onClick += OnArrowClick;
			UIEventListener.Get(AddButton("previous_button")).onClick += OnArrowClick;
			m_DownloadLabel = m_Carousel.transform.Find("download_button/label").gameObject.AddComponent<UILabel>();
			m_Snap.OnCenterIndex += OnGameCentred;
			m_Snap.Setup();
		}

		GameObject AddButton(string name)
		{
			GameObject button = new GameObject(name);
			button.transform.SetParent(m_Carousel.transform, false);
			return button;
		}

		void OnGameCentred(int index)
		{
			m_CurrentIndex = index;
			m_DownloadLabel.text = m_Games[index].DownloadBtnTxt;
		}

		void OnArrowClick(GameObject button)
		{
			// Both arrows share this handler, and the button's name picks the direction, with
			// previous_button passing true.
			m_Snap.ScrollToNext(button.name == "previous_button");
		}

		void OnDownloadClick(GameObject button)
		{
			Application.OpenURL(m_Games[m_CurrentIndex].StoerURL);
		}

		void OnCloseClick(GameObject button)
		{
			// Hides rather than destroys, so the next ShowMoreGames reuses the built carousel.
			m_Carousel.SetActive(false);
			if (OnMoreGameClose != null)
			{
				OnMoreGameClose();
			}
		}
	}
}
