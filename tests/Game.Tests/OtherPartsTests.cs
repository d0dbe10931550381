/*
 * Runs parts of the game outside the menu screens through the test engine host. These are the
 * essential bundle download against a local HTTP server that serves files in chunks, the parsing
 * of the bundle list from the packaged or saved copy, the debug menu's fight options, the
 * more-games carousel fed from a served JSON list, and merging child meshes into one skinned mesh.
 * Most tests start from MenuTests.Boot. Sharing the Engine collection, with parallelization turned
 * off, makes these tests run one at a time over the engine's static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class OtherPartsTests
{
	/// <summary>
	/// A bundle server on 127.0.0.1 that answers a Range request with at most 4096 bytes, so a
	/// download takes several chunks; it records each Range header.
	/// </summary>
	sealed class BundleServer : SettingsSdkTests.ReplyServer
	{
		/// <summary>
		/// Keyed by the request's absolute path, such as "/robots".
		/// </summary>
		readonly Dictionary<string, byte[]> m_Files;
		/// <summary>
		/// Answer adds to this list and the test reads it, both under a lock on the list itself.
		/// </summary>
		public readonly List<string> Ranges = new List<string>();

		public BundleServer(Dictionary<string, byte[]> files)
		{
			m_Files = files;
		}

		protected override void Answer(HttpListenerContext ctx)
		{
			byte[] data;
			// An unknown path gets a 404 with no body.
			if (!m_Files.TryGetValue(ctx.Request.Url.AbsolutePath, out data))
			{
				ctx.Response.StatusCode = 404;
				ctx.Response.Close();
				return;
			}
			// Without a Range header the whole file goes out with the default status.
			string range = ctx.Request.Headers["Range"];
			int from = 0;
			int to = data.Length - 1;
			if (range != null)
			{
				lock (Ranges)
				{
					Ranges.Add(ctx.Request.Url.AbsolutePath + " " + range);
				}
				// Worked example: "bytes=12000-19999" on the 20000-byte robots file gives from
				// 12000 and to min(19999, 19999, 16095) = 16095. That is 4096 bytes with a 206, so
				// the client must ask again from 16096.
				string[] ends = range.Substring("bytes=".Length).Split('-');
				from = int.Parse(ends[0]);
				to = Math.Min(Math.Min(int.Parse(ends[1]), to), from + 4095);
				ctx.Response.StatusCode = 206;
			}
			// Both ends are inclusive, hence the +1, and the length matches the bytes written.
			ctx.Response.ContentLength64 = to - from + 1;
			ctx.Response.OutputStream.Write(data, from, to - from + 1);
			ctx.Response.Close();
		}
	}

	/// <summary>
	/// A fixed seed gives the same bytes every call, so the served file and the expected file
	/// agree, and different seeds give different contents.
	/// </summary>
	static byte[] Bytes(int length, int seed)
	{
		byte[] data = new byte[length];
		new System.Random(seed).NextBytes(data);
		return data;
	}

	/// <summary>
	/// Polls up to 200 times at 50 ms, about ten seconds, for the file to reach exactly this
	/// length. On timeout it returns quietly and leaves the failure to the byte comparison that
	/// follows.
	/// </summary>
	static void WaitForFile(string path, int length)
	{
		for (int i = 0; i < 200 && (!File.Exists(path) || new FileInfo(path).Length != length); i++)
		{
			Thread.Sleep(50);
		}
	}

	[Fact]
	public void MenuDownloadsEssentialBundlesResumingAPartialFile()
	{
		MenuTests.Boot();
		string dir = Application.persistentDataPath;
		Assert.False(File.Exists(Path.Combine(dir, "robots")));

		byte[] robots = Bytes(20000, 1);
		byte[] arenas = Bytes(9000, 2);
		// Only the first 12000 of the 20000 robots bytes are written, as a partial file for the
		// download to continue from.
		File.WriteAllBytes(Path.Combine(dir, "robots"), new ArraySegment<byte>(robots, 0, 12000).ToArray());
		// A local arenas file of 9500 bytes, longer than the 9000 the server holds.
		File.WriteAllBytes(Path.Combine(dir, "arenas"), Bytes(9500, 3));
		// Robots and arenas are marked essential and extras is not.
		File.WriteAllText(Path.Combine(dir, "AssetBundleList.xml"),
			"<Root><Asset_Bundles><A><Name>robots</Name><Type>RESOURCE</Type><Essential>YES</Essential><Version>2</Version></A>"
			+ "<B><Name>arenas</Name><Type>SCENE</Type><Essential>YES</Essential><Version>1</Version></B>"
			+ "<C><Name>extras</Name><Type>RESOURCE</Type><Essential>NO</Essential><Version>1</Version></C></Asset_Bundles></Root>");

		// Extras is served too, so its absence afterwards shows it was never requested rather than
		// refused.
		using (BundleServer server = new BundleServer(new Dictionary<string, byte[]> { { "/robots", robots }, { "/arenas", arenas }, { "/extras", arenas } }))
		{
			// Only two frames run here; the wait below sleeps without running frames, so the
			// download goes on outside the frame loop.
			Application.LoadLevel("GameMenu");
			EngineHost.RunFrames(2);
			WaitForFile(Path.Combine(dir, "robots"), robots.Length);
			WaitForFile(Path.Combine(dir, "arenas"), arenas.Length);
			Assert.Equal(robots, File.ReadAllBytes(Path.Combine(dir, "robots")));
			// A local file longer than the served one is dropped and fetched again from the start.
			Assert.Equal(arenas, File.ReadAllBytes(Path.Combine(dir, "arenas")));
			Assert.False(File.Exists(Path.Combine(dir, "extras")));
			lock (server.Ranges)
			{
				// The first robots request starts at 12000, the length of the partial file, and
				// the arenas request starts from zero.
				Assert.StartsWith("/robots bytes=12000-", server.Ranges.Find(r => r.StartsWith("/robots")));
				Assert.StartsWith("/arenas bytes=0-", server.Ranges.Find(r => r.StartsWith("/arenas")));
			}
		}
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	[Fact]
	public void BundleListFieldsFromThePackagedListOrTheSavedCopy()
	{
		MenuTests.Boot();
		List<AssetsBundleInfo> list = new List<AssetsBundleInfo>();
		// With the last argument true the packaged list is read, and it holds the single robots
		// entry.
		new AssetBundleXmlReader(AssetBundleUpdater.BundleListName, ABXMLReaderBase.eParserType.LOCAL_DATA, true).FillAllABData(ref list);
		AssetsBundleInfo packaged = Assert.Single(list);
		Assert.Equal("robots", packaged.BundleName);
		Assert.Equal(eAssetBundleType.RESOURCE, packaged.BundleType);
		Assert.True(packaged.IsEssential);
		Assert.Equal(1, packaged.BundleVersion);
		// With false and no saved copy yet, nothing is loaded.
		Assert.Null(new AssetBundleXmlReader(AssetBundleUpdater.BundleListName, ABXMLReaderBase.eParserType.LOCAL_DATA, false).m_Xml);

		// The saved copy uses lowercase "scene" and "yes".
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "AssetBundleList.xml"),
			"<Root><Asset_Bundles><X><Name>arenas</Name><Type>scene</Type><Essential>yes</Essential><Version>7</Version></X></Asset_Bundles></Root>");
		// Reading appends to the same list, so the packaged entry stays at index 0.
		new AssetBundleXmlReader(AssetBundleUpdater.BundleListName, ABXMLReaderBase.eParserType.LOCAL_DATA, false).FillAllABData(ref list);
		Assert.Equal(2, list.Count);
		Assert.Equal("arenas", list[1].BundleName);
		// The type is matched regardless of case, while "yes" in lowercase is not taken as
		// essential.
		Assert.Equal(eAssetBundleType.SCENE, list[1].BundleType);
		Assert.False(list[1].IsEssential);
		Assert.Equal(7, list[1].BundleVersion);
		// With no scene list in the entry, the field holds the reader's NULL marker.
		Assert.Equal(ABXMLReaderBase.NULL, list[1].SceneList);
	}

	[Fact]
	public void DebugMenuButtonsSetTheFightOptionsAndPlayLoadsTheLevel()
	{
		MenuTests.Boot();
		Assert.NotNull(EngineHost.FindPath("DebugTools/NavigationController"));
		Assert.Null(EngineHost.FindPath("DebugTools/cheatConsole"));
		// These globals outlive a boot, so they are set to known values before the taps.
		Globals.bIsSwipeInput = true;
		Globals.m_animationType = 1;
		// Buttons are tapped by their label. Each tap moves its option on: the level to
		// temple_ruined, the animation type from 1 to 2, and swipe input to button input.
		EngineHost.Tap("Level Name : garage_arena");
		EngineHost.Tap("AnimationType : 1");
		EngineHost.Tap("Swipe Based Input");
		EngineHost.RunFrames(1);
		Assert.Contains("GUI button : Level Name : temple_ruined", EngineHost.DescribeScreen());
		Assert.Contains("GUI button : Button Base Input", EngineHost.DescribeScreen());
		Assert.False(Globals.bIsSwipeInput);
		Assert.Equal(2, Globals.m_animationType);

		// PLAY sets the level to load at once, and after three frames the menu is gone and the
		// fight has begun.
		EngineHost.Tap("PLAY");
		Assert.Equal("temple_ruined", Globals.NextLeveltoLoad);
		EngineHost.RunFrames(3);
		Assert.Null(GameObject.Find("MainMenu"));
		Assert.Equal(GameState.Fight_With_AI, GameStateMachine.GetState());
		// Puts the globals back for later tests.
		Globals.bIsSwipeInput = true;
		Globals.m_animationType = 1;
	}

	[Fact]
	public void MoreGamesCarouselFromTheServerList()
	{
		const string games = "[{\"m_BannerImageName\":\"arena_banner\",\"m_GooglePlayStoreLink\":\"https://store/arena\",\"m_DownloadBtnTxt\":\"GET ARENA\"},"
			+ "{\"m_BannerImageName\":\"racer_banner\",\"m_GooglePlayStoreLink\":\"https://store/racer\",\"m_DownloadBtnTxt\":\"GET RACER\"}]";
		// The server is started before Boot so the game list can be fetched while the menu boots.
		using (new BundleServer(new Dictionary<string, byte[]> { { "/games.json", System.Text.Encoding.UTF8.GetBytes(games) } }))
		{
			MenuTests.Boot();
			// The landing button shows the first entry's banner.
			Assert.Equal("arena_banner", EngineHost.FindPath("landing_screen/m_Center/more_games/MoreGameImage").GetComponent<UITexture>().mainTexture.name);
			Assert.Equal("GET ARENA", MenuTests.Label("MoreGames/carousel/download_button/label"));
			EngineHost.Tap("MoreGames/carousel/next_button");
			EngineHost.RunSeconds(0.5f);
			Assert.Equal("GET RACER", MenuTests.Label("MoreGames/carousel/download_button/label"));
			// Next from the last entry wraps round to the first.
			EngineHost.Tap("MoreGames/carousel/next_button");
			EngineHost.RunSeconds(0.5f);
			Assert.Equal("GET ARENA", MenuTests.Label("MoreGames/carousel/download_button/label"));
			EngineHost.Tap("MoreGames/carousel/previous_button");
			EngineHost.RunSeconds(0.5f);
			// Previous goes back to the racer entry, and download opens that entry's store link.
			EngineHost.Tap("MoreGames/carousel/download_button");
			Assert.Equal(new[] { "https://store/racer" }, EngineHost.OpenedUrls);

			EngineHost.Tap("MoreGames/carousel/close_button");
			Assert.Null(EngineHost.FindPath("MoreGames/carousel"));
			// Reopening from the landing button keeps the entry last shown.
			EngineHost.Tap("landing_screen/m_Center/more_games/MoreGameBtn");
			Assert.Equal("GET RACER", MenuTests.Label("MoreGames/carousel/download_button/label"));
		}

		// Without the server the button stays hidden and nothing opens.
		MenuTests.Boot();
		Assert.Null(EngineHost.FindPath("landing_screen/m_Center/more_games/MoreGameBtn"));
		Assert.Null(EngineHost.FindPath("MoreGames/carousel"));
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// Builds a child holding one triangle whose corners are offset by the given vector, drawn with
	/// the shared material.
	/// </summary>
	static MeshFilter MeshPart(Transform parent, string name, Vector3 offset, Material material)
	{
		GameObject part = new GameObject(name);
		part.transform.parent = parent;
		Mesh mesh = new Mesh();
		mesh.vertices = new[] { offset, offset + Vector3.right, offset + Vector3.up };
		mesh.normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward };
		mesh.uv = new[] { Vector2.zero, new Vector2(1f, 0f), new Vector2(0f, 1f) };
		mesh.triangles = new[] { 0, 1, 2 };
		MeshFilter filter = part.AddComponent<MeshFilter>();
		filter.mesh = mesh;
		part.AddComponent<MeshRenderer>().sharedMaterial = material;
		return filter;
	}

	[Fact]
	public void MeshMergerJoinsTheChildMeshesIntoOneSkinnedMesh()
	{
		EngineHost.Reset();
		Material material = new Material();
		material.name = "robot";
		GameObject robot = new GameObject("robot");
		MeshFilter torso = MeshPart(robot.transform, "torso", Vector3.zero, material);
		MeshFilter arm = MeshPart(robot.transform, "arm", new Vector3(5f, 0f, 0f), material);
		// The merge happens when the component is added; the checks below run with no frame in
		// between.
		robot.AddComponent<MeshMerger>();

		SkinnedMeshRenderer skin = robot.GetComponent<SkinnedMeshRenderer>();
		Mesh merged = skin.sharedMesh;
		// The parts sit at the root's origin, so the merged vertices are the torso's followed by
		// the arm's, shifted by 5 on x.
		Assert.Equal(new[] { Vector3.zero, Vector3.right, Vector3.up, new Vector3(5f, 0f, 0f), new Vector3(6f, 0f, 0f), new Vector3(5f, 1f, 0f) }, merged.vertices);
		// The arm's indices are shifted by the torso's three vertices.
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, merged.triangles);
		Assert.Equal(6, merged.uv.Length);
		// Each vertex is bound to its own part, and the bones list holds the parts in the same
		// order.
		Assert.Equal(new[] { 0, 0, 0, 1, 1, 1 }, Array.ConvertAll(merged.boneWeights, w => w.boneIndex0));
		Assert.Equal(new[] { torso.transform, arm.transform }, skin.bones);
		Assert.Equal("robot", skin.sharedMaterials[0].name.Replace(" (Instance)", ""));
		// The original renderers are turned off so only the skinned mesh draws.
		Assert.False(torso.GetComponent<MeshRenderer>().enabled);
		Assert.False(arm.GetComponent<MeshRenderer>().enabled);
	}
}
