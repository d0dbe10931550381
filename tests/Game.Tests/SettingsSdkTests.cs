/*
 * Runs the settings screen and the game's service clients end to end inside the engine host,
 * checking screen state, saved values and what the clients send and receive. ReplyServer runs a
 * local HTTP listener, points the GAME_SERVER environment variable at it and records every request
 * it answers. WithServer only swaps GAME_SERVER for the length of a callback, with no listener
 * behind it. Calls that answer through callbacks are followed by EngineHost.RunSeconds so the
 * callbacks can fire before the asserts. Each test except the pricing and plugin-setup ones ends
 * by checking that EngineHost.ExceptionCount is zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using I2.Loc;
using UnityEngine;
using Xunit;
using ZalreLia;
using ZalreLia.GameBalancing;
using ZalreLia.CPPHelper;
using ZalreLia.IAPVerification;
using ZalreLia.Leaderboard;
using ZalreLia.PricingTool;
using ZalreLia.ReedemRewardAPI;
using ZalreLia.SignIn;
using ZalreLia.Utilities;

/// <summary>
/// The shared Engine collection keeps these tests from running in parallel with each other, since
/// they share the engine host, PlayerPrefs, environment variables and Console.Error.
/// </summary>
[Collection("Engine")]
public class SettingsSdkTests
{
	/// <summary>
	/// An in-process server on 127.0.0.1 that answers each path with its reply (404 otherwise),
	/// records the requests as "METHOD path body" and is GAME_SERVER while it runs.
	/// </summary>
	internal class ReplyServer : IDisposable
	{
		readonly HttpListener m_Listener = new HttpListener();
		/// <summary>
		/// Read when the object is built, before the constructor overwrites GAME_SERVER, so Dispose
		/// can put back the earlier value; a null value removes the variable again.
		/// </summary>
		readonly string m_OldServer = Environment.GetEnvironmentVariable("GAME_SERVER");
		/// <summary>
		/// Keyed by the absolute path only, so a query string in a request does not affect which
		/// reply is chosen.
		/// </summary>
		public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
		/// <summary>
		/// Written on the listener thread under a lock on this list; each entry is the method, the
		/// path and the body joined by spaces, for example "POST /rewardsapi/redeemReward {...}".
		/// </summary>
		public readonly List<string> Requests = new List<string>();
		public readonly string Url;

		public ReplyServer()
		{
			// Binding to port 0 makes the OS pick a free port, which is read and released so
			// HttpListener can take it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port;
			// HttpListener prefixes must end with a slash.
			m_Listener.Prefixes.Add(Url + "/");
			m_Listener.Start();
			// A background thread does not keep the test process alive if Dispose is never
			// reached.
			new Thread(Serve) { IsBackground = true }.Start();
			// Set only after the listener has started, so a client reading GAME_SERVER finds
			// something listening.
			Environment.SetEnvironmentVariable("GAME_SERVER", Url);
		}

		void Serve()
		{
			while (m_Listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					// GetContext blocks; when Dispose closes the listener it throws, and returning
					// here ends the thread.
					context = m_Listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				// Requests are answered one at a time on this single thread.
				Answer(context);
			}
		}

		protected virtual void Answer(HttpListenerContext context)
		{
			// The body is read before taking the lock so a slow upload does not hold up readers of
			// Requests.
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			string reply;
			lock (Requests)
			{
				Requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
				// A missing path leaves reply null, which becomes a 404 with the body "not found";
				// removing RedeemPath later relies on this.
				Replies.TryGetValue(context.Request.Url.AbsolutePath, out reply);
			}
			context.Response.StatusCode = reply != null ? 200 : 404;
			byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "not found");
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		public void Dispose()
		{
			m_Listener.Close();
			Environment.SetEnvironmentVariable("GAME_SERVER", m_OldServer);
		}
	}

	/// <summary>
	/// The finally block restores GAME_SERVER even when an assertion inside body throws.
	/// </summary>
	internal static void WithServer(string server, Action body)
	{
		string old = Environment.GetEnvironmentVariable("GAME_SERVER");
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		try
		{
			body();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER", old);
		}
	}

	[Fact]
	public void SettingsTabsLanguageFacebookRewardAndSavedValues()
	{
		MenuTests.Boot();
		// Cleared so the first successful login can grant the reward checked further down.
		SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login = false;
		EngineHost.Tap("landing_screen/m_Center/mode_setting");
		Assert.Equal("setting_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, MenuTests.Label("setting_root/DeviceId/DeviceId_Value"));

		// Offline the Facebook button only tells that there is no network.
		MenuTests.TapAndWait("setting_root/FaceBookButton");
		Assert.Equal("no_network_msg", MenuTests.Label("PopUp_1/Center/MsgPopUp/Pop1TopMsg"));
		MenuTests.PressBack();
		Assert.False(FacebookLogin.Instance.IsSessionValid);

		// Logging in grants one duhh card, once.
		int duhh = SecureData.PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.duhh);
		// With GAME_SERVER set the login succeeds; the first login also unlocks a duhh card, while
		// the second one after logging out only shows the success message, hence exactly duhh + 1
		// afterwards.
		WithServer("http://127.0.0.1:9", () =>
		{
			MenuTests.TapAndWait("setting_root/FaceBookButton");
			Assert.Equal("fb_login_success\nfb_duhh_unlocked", MenuTests.Label("PopUp_1/Center/MsgPopUp/Pop1TopMsg"));
			MenuTests.PressBack();
			Assert.Equal("LOGOUT_TEXT", MenuTests.Label("setting_root/FaceBookButton/LabelLogin"));
			MenuTests.TapAndWait("setting_root/FaceBookButton");
			Assert.Equal("LOGIN_TEXT", MenuTests.Label("setting_root/FaceBookButton/LabelLogin"));
			MenuTests.TapAndWait("setting_root/FaceBookButton");
			Assert.Equal("fb_login_success", MenuTests.Label("PopUp_1/Center/MsgPopUp/Pop1TopMsg"));
			MenuTests.PressBack();
		});
		Assert.Equal(duhh + 1, SecureData.PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.duhh));
		Assert.True(SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login);

		// The language tab: one tab shown at a time; a language button changes the language and the labels.
		EngineHost.Tap("setting_screen/m_Center/2_language_button");
		// Switching tabs removes the settings content from the hierarchy, so its path no longer
		// resolves.
		Assert.Null(EngineHost.FindPath("setting_screen/m_Center/setting_root"));
		EngineHost.Tap("Language_root/2");
		// The Spanish enum value is what the language button stores under the language prefs key.
		Assert.Equal((int)eLangauges.Spanish, PlayerPrefs.GetInt(BaseScreen.LangaugePrefsKey));
		Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
		EngineHost.Tap("setting_screen/m_Center/1_setting_button");
		Assert.Null(EngineHost.FindPath("setting_screen/m_Center/Language_root"));
		// The login label already shown on the settings tab is re-localized after the language
		// change.
		Assert.Equal("CERRAR SESIÓN", MenuTests.Label("setting_root/FaceBookButton/LabelLogin"));

		// Links open their pages.
		EngineHost.Tap("setting_screen/m_Center/4_social_button");
		EngineHost.Tap("Social_root/News");
		Assert.Contains("https://www.gamestudio.example/#latestnews", EngineHost.OpenedUrls);
		EngineHost.Tap("setting_screen/m_Center/1_setting_button");

		// Sliders and the damage toggle apply at once and are saved when the screen is left.
		bool damage = Globals.bIsDamageButtonTick;
		EngineHost.SetSlider("setting_root/SliderMusic", 0.3f);
		EngineHost.SetSlider("setting_root/SliderSfx", 0.6f);
		EngineHost.Tap("setting_root/Damage");
		Assert.Equal(0.3f, Globals.TheamSound);
		Assert.Equal(!damage, Globals.bIsDamageButtonTick);
		// A freshly built SettingData reads the saved values, which still hold the default 1 here
		// because saving waits until the screen is left.
		Assert.Equal(1f, new SecureData.SettingData().m_TheamSound);
		EngineHost.Tap("setting_screen/m_Center/Close");
		Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
		SecureData.SettingData saved = new SecureData.SettingData();
		Assert.Equal(0.3f, saved.m_TheamSound);
		Assert.Equal(0.6f, saved.m_EventSound);
		Assert.Equal(!damage, Globals.bIsDamageButtonTick);
		EngineHost.Tap("landing_screen/m_Center/mode_setting");
		// Leaving with the back button saves too, not only the Close button.
		EngineHost.SetSlider("setting_root/SliderMusic", 0.5f);
		MenuTests.PressBack();
		Assert.Equal("landing_screen", MainMenuContoller.Instance.CurrentScreenName);
		Assert.Equal(0.5f, new SecureData.SettingData().m_TheamSound);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// Path the game-variable client requests; its last segment matches the game id set for
	/// TagTeam3_URF in the plugin setup test.
	/// </summary>
	const string VariablesPath = "/gameapi/getGameVariable/TAGTEAM3_ANDROID_GAME_ID";

	/// <summary>
	/// Pushes the energy screen and runs half a second so the screen can decide whether to show the
	/// free recharge button, which the tests expect to depend on the free_energy_on_off variable.
	/// </summary>
	static bool FreeRechargeShown()
	{
		MainMenuContoller.Instance.PushScreen("energy_buy_screen");
		EngineHost.RunSeconds(0.5f);
		return EngineHost.FindPath("energy_buy_screen/m_BottomRight/free_recharge_btn") != null;
	}

	[Fact]
	public void GameVariablesAndFilesFromTheServerAndSavedForOffline()
	{
		using (ReplyServer server = new ReplyServer())
		{
			// The variable value "y " keeps its trailing space and is returned unchanged; the file
			// URLs share their paths with the two replies below, and the test expects both
			// downloads to yield these bodies.
			server.Replies[VariablesPath] = "{\"variables\":{\"free_energy_on_off\":\"y \",\"des_prepone_cost\":\"7\"}," +
				"\"files\":[{\"name\":\"balance.txt\",\"url\":\"http://cdn.studio.example/t3/balance.txt\",\"version\":\"2\",\"isRequiredOnLaunch\":\"Y\"}," +
				"{\"name\":\"extra.txt\",\"url\":\"http://cdn.studio.example/t3/extra.txt\",\"version\":\"1\",\"isRequiredOnLaunch\":\"N\"}]}";
			server.Replies["/t3/balance.txt"] = "balance data";
			server.Replies["/t3/extra.txt"] = "extra data";
			MenuTests.Boot();
			Assert.Equal("y ", PluginsManagerValue("free_energy_on_off"));
			// "7" is parsed to the requested int; a missing name returns the caller's default, so
			// 5 on the next line.
			Assert.Equal(7, GameBalancingPlugin.GetVariableValue<int>("des_prepone_cost", 5));
			Assert.Equal(5, GameBalancingPlugin.GetVariableValue<int>("missing", 5));
			Assert.True(GameBalancingPlugin.IsAllRequiredFilesDownloadComplete());
			Assert.Equal("balance data", GameBalancingPlugin.GetFileData("balance.txt"));
			Assert.True(GameBalancingPlugin.IsAllFilesDownloaded());
			Assert.Equal("extra data", GameBalancingPlugin.GetFileData("extra.txt"));
			Assert.True(FreeRechargeShown());

			// A new version of a required file on the server is reported as a change.
			bool? changed = null;
			GameBalancingPlugin.IsAnyRequiredFileChangeOnServer(result => changed = result);
			EngineHost.RunSeconds(0.5f);
			Assert.False(changed);
			// Raising the required file's version from 2 to 3 is what turns the answer from false
			// to true.
			server.Replies[VariablesPath] = server.Replies[VariablesPath].Replace("\"version\":\"2\"", "\"version\":\"3\"");
			GameBalancingPlugin.IsAnyRequiredFileChangeOnServer(result => changed = result);
			EngineHost.RunSeconds(0.5f);
			Assert.True(changed);
		}

		// Offline, the variables saved by the last download are used, and the downloaded files stay.
		string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		// The server is already disposed here, so GAME_SERVER is back to its earlier value and the
		// loading scene runs without the reply server.
		EngineHost.Reset();
		Program.RegisterScenes();
		EngineHost.LoadScene("Menu3DLoading");
		EngineHost.RunSeconds(3f);
		Assert.Equal(dataDir, Environment.GetEnvironmentVariable("GAME_DATA_DIR"));
		Assert.Equal("y ", PluginsManagerValue("free_energy_on_off"));
		Assert.Equal("balance data", GameBalancingPlugin.GetFileData("balance.txt"));

		// Without any download the variables are empty and the callers' defaults apply.
		MenuTests.Boot();
		Assert.Equal(string.Empty, PluginsManagerValue("free_energy_on_off"));
		Assert.False(FreeRechargeShown());
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	static string PluginsManagerValue(string name)
	{
		return ZalreLia.PluginsManager.GetVariableValue(name);
	}

	[Fact]
	public void PluginSetupPerProjectBlanksDisabledPlugins()
	{
		// Each PluginsManager is filled by InitilizePlugins for one project; projects whose
		// plugins are off get empty URL strings.
		PluginsManager urf = new PluginsManager();
		ProjectManager.InitilizePlugins(urf, ProjectNames.TagTeam3_URF);
		Assert.True(urf.isAnalyticsEnabled && urf.isPricingPluginEnabled && urf.isGameBalancingPluginEnabled && urf.isPushNotificationEnabled);
		Assert.Equal("http://gvt3.studio.example/gameapi/getGameVariable/", urf.gameVariableApiUrl);
		Assert.Equal("http://rgaeft3.studio.example/", urf.GetDefaultUrlToSendPELLERIA());
		// gameId is static; this assert and the one inside the try expect TagTeam3 ids even after
		// other projects were initialized.
		Assert.Equal("TAGTEAM3_ANDROID_GAME_ID", PluginsManager.gameId);

		PluginsManager realSteel = new PluginsManager();
		ProjectManager.InitilizePlugins(realSteel, ProjectNames.RealSteel);
		Assert.False(realSteel.isGameBalancingPluginEnabled);
		Assert.Equal(string.Empty, realSteel.gameVariableApiUrl);
		Assert.Equal(string.Empty, realSteel.pricingToolUrl);
		Assert.Equal("http://aws.verify.example/", realSteel.iapVerificationUrl);

		PluginsManager friends = new PluginsManager();
		ProjectManager.InitilizePlugins(friends, ProjectNames.RealSteelFriends);
		Assert.Equal(string.Empty, friends.pelleriaCheckUrl);
		Assert.Equal(string.Empty, friends.GetDefaultUrlToSendPELLERIA());

		PluginsManager disco = new PluginsManager();
		ProjectManager.InitilizePlugins(disco, ProjectNames.DiscoPanda);
		Assert.Equal("http://pushdp.studio.example/DiscoPanda/", disco.pushNotificationUrl);
		Assert.Equal("DISCOPANDA_AMAZON_GAME_ID", disco.gameIdAmazon);

		// On an Amazon device the Amazon game id is used.
		DeviceInfoAmazon.Initialize();
		try
		{
			Assert.Equal("TAGTEAM3_AMAZON_GAME_ID", PluginsManager.gameId);
		}
		finally
		{
			DeviceInfoManager.Initialize(new DeviceInfo());
		}
	}

	/// <summary>
	/// Redirects Console.Error while body runs and always restores the old writer; the captured
	/// text is returned only when body finishes without throwing.
	/// </summary>
	internal static string CaptureLog(Action body)
	{
		TextWriter old = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			body();
		}
		finally
		{
			Console.SetError(old);
		}
		return log.ToString();
	}

	[Fact]
	public void AnalyticsEventGoesThroughTheTransportWithNetworkState()
	{
		MenuTests.Boot();
		EngineHost.Tap("landing_screen/m_Center/mode_setting");
		// The analytics line ends with a run of empty fields, one semicolon each.
		string fields = ";;;;;;;;;;;;;;;;;;;;;;;;;";
		string offline = CaptureLog(() => EngineHost.Tap("setting_root/Damage"));
		// The subevent is built after the tap inside CaptureLog, so it reflects the toggle's new
		// state; with no server the status reads offline.
		Assert.Contains("PELLERIA NetworkStatus=offline Name=Settings Subevent=" + (Globals.bIsDamageButtonTick ? "DT_On" : "DT_Off") + fields + " to http://rgaeft3.studio.example/", offline);
		string online = null;
		// With GAME_SERVER set the same transport reports the network as online.
		WithServer("http://127.0.0.1:9", () => online = CaptureLog(() => ZalreLiaManager.SendAnalyticsEvent("Shop", "Packs", "2", "100", "500")));
		Assert.Contains("PELLERIA NetworkStatus=online Name=Shop Subevent=Packs" + fields + " to", online);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	const string RedeemPath = "/rewardsapi/redeemReward";

	/// <summary>
	/// Redeem replies are sent as base64 of the UTF-8 JSON; a plain-text body such as "not encoded"
	/// is read as an error.
	/// </summary>
	static string Encoded(string json)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
	}

	/// <summary>
	/// Waits half a second for the callback and fails at once if it never arrived.
	/// </summary>
	static ReedemRewardData Redeem(string code)
	{
		ReedemRewardData result = null;
		ReedemReward.Reedem(code, data => result = data);
		EngineHost.RunSeconds(0.5f);
		Assert.NotNull(result);
		return result;
	}

	[Fact]
	public void RedeemCodeAgainstTheServerErrorsAndOffline()
	{
		MenuTests.Boot();
		// Before any reply server exists the redeem call ends in the generic error E000.
		ReedemRewardData offline = Redeem("OFFLINE1");
		Assert.True(offline.IsError);
		Assert.Equal(Error.E000, offline.ErrorCode);

		using (ReplyServer server = new ReplyServer())
		{
			server.Replies[RedeemPath] = Encoded("{\"status\":\"ok\",\"developerData\":\"GoldPoint:500\"}");
			ReedemRewardData reward = Redeem("GOLD500");
			Assert.False(reward.IsError);
			Assert.Equal("GoldPoint:500", reward.DeveloperData);
			Assert.True(reward.DidSendAckToServer);
			Assert.Contains(server.Requests, r => r.StartsWith("POST " + RedeemPath) && r.Contains("\"redeemId\":\"GOLD500\"") &&
				r.Contains("\"gameId\":\"TAGTEAM3_ANDROID_GAME_ID\"") && r.Contains("\"requestType\":\"reedemReward\""));
			// Two requests: the redeem itself and the acknowledgement reported by
			// DidSendAckToServer.
			Assert.Equal(2, server.Requests.Count);

			// Once the game marks it collected, the code is answered locally as already collected.
			reward.IsCollected = true;
			ReedemRewardData again = Redeem("GOLD500");
			Assert.Equal(Error.E003, again.ErrorCode);
			Assert.Null(again.DeveloperData);
			Assert.Equal(2, server.Requests.Count);

			// The server's error code and message; an unknown code or a reply that can't be read is E000.
			server.Replies[RedeemPath] = Encoded("{\"status\":\"error\",\"code\":\"E003\",\"message\":\"Code used\"}");
			ReedemRewardData used = Redeem("USED1");
			Assert.Equal(Error.E003, used.ErrorCode);
			Assert.Equal("Code used", used.ErrorDesc);
			server.Replies[RedeemPath] = Encoded("{\"status\":\"error\",\"code\":\"E999\",\"message\":\"Bad code\"}");
			ReedemRewardData bad = Redeem("BAD1");
			Assert.True(bad.IsError);
			Assert.Equal(Error.E000, bad.ErrorCode);
			Assert.Equal("Bad code", bad.ErrorDesc);
			// An unreadable reply and a 404 both end as E000, like an unknown server code.
			server.Replies[RedeemPath] = "not encoded";
			Assert.Equal(Error.E000, Redeem("BAD2").ErrorCode);
			server.Replies.Remove(RedeemPath);
			Assert.Equal(Error.E000, Redeem("BAD3").ErrorCode);

			// A code marked collected after another code was asked is still answered as collected.
			server.Replies[RedeemPath] = Encoded("{\"status\":\"ok\",\"developerData\":\"GoldPoint:100\"}");
			ReedemRewardData first = Redeem("GOLD100");
			Redeem("GOLD200");
			first.IsCollected = true;
			Assert.Equal(Error.E003, Redeem("GOLD100").ErrorCode);
		}
		Assert.Equal(0, EngineHost.ExceptionCount);
	}

	/// <summary>
	/// Built through Json.Deserialize so every value has the type the game's JSON parser yields, as
	/// a real pricing reply would.
	/// </summary>
	static Dictionary<string, object> PricingItem(string id, string name, string price1, string currency1, string price2, string currency2)
	{
		return Json.Deserialize("{\"ItemId\":\"" + id + "\",\"ItemName\":\"" + name + "\",\"Category\":\"Packs\",\"OnSale\":\"Y\",\"Quantity\":\"3\"," +
			"\"Price\":{\"Price1\":\"" + price1 + "\",\"Price2\":\"" + price2 + "\"},\"Currency\":{\"Currency1\":\"" + currency1 + "\",\"Currency2\":\"" + currency2 + "\"}," +
			"\"Order\":\"1\",\"IsDiscounted\":\"N\",\"DiscountValue\":\"0\",\"HotSelling\":\"N\",\"NewItem\":\"Y\"}") as Dictionary<string, object>;
	}

	[Fact]
	public void PricingReplyParsedPricesReorderedPurchaseJson()
	{
		Dictionary<string, object> reply = new Dictionary<string, object>
		{
			{ "Items", new List<object> { PricingItem("1", "pack_1", "2.5", "Cash", "300", "Coins"), PricingItem("2", "pack_2", "40", "Coins", "", "") } }
		};
		ItemCollection items = new ItemCollection(reply);
		Assert.Equal(2, items.Count);
		Item pack = items.GetItem("pack_1");
		Assert.Equal(1, pack.Id);
		Assert.True(pack.IsOnSale);
		Assert.Equal(3, pack.Quantity);
		Assert.Equal(2.5f, pack.Price1);
		Assert.Equal("Cash", pack.Currency1);
		Assert.Same(pack, items.GetItem(1));

		// The modified list is a new collection: pack_1 with 2.5 Cash and 300 Coins comes back as
		// 300 then 2, with -1 for the unused third price, and pack_2's empty second price becomes
		// -1; the original item keeps 2.5.
		ItemCollection modified = PricingToolWrapper.GetModifiedPricingList(items);
		Assert.NotSame(items, modified);
		Assert.Equal(300f, modified.GetItem("pack_1").Price1);
		Assert.Equal(2f, modified.GetItem("pack_1").Price2);
		Assert.Equal(-1f, modified.GetItem("pack_1").Price3);
		Assert.Equal(40f, modified.GetItem("pack_2").Price1);
		Assert.Equal(-1f, modified.GetItem("pack_2").Price2);
		Assert.Equal(2.5f, pack.Price1);
		// An item without ItemId is rejected with a plain Exception, the exact type Assert.Throws
		// checks.
		Assert.Throws<Exception>(() => new Item(new Dictionary<string, object> { { "ItemName", "no id" } }));

		PurchaseDetails purchase = new PurchaseDetails("GPA.1", "1700000000", "", "0");
		purchase.productId = "pack_1";
		Dictionary<string, object> json = Json.Deserialize(purchase.convertToJSONString()) as Dictionary<string, object>;
		Assert.Equal("GPA.1", json["orderId"]);
		Assert.Equal("pack_1", json["productId"]);
		// The asserts expect the purchase JSON to leave out developerPayload and purchaseToken for
		// the values given to the constructor here.
		Assert.False(json.ContainsKey("developerPayload"));
		Assert.False(json.ContainsKey("purchaseToken"));
	}

	[Fact]
	public void SdkOnThisMachineUserInfoAndFacebookFriends()
	{
		MenuTests.Boot();
		Assert.NotNull(GameObject.Find("ZalreLiaCPPManager"));
		Assert.Equal(Plateform.Android, DeviceInfoManager.GetPlatform());
		ZalreLiaCPPManager.SetPBUserId("pb_user");
		// Setting the user id is expected not to write this PlayerPrefs key.
		Assert.False(PlayerPrefs.HasKey("RG_PLUGINS_PB_USER_ID_FOR_PELLERIA"));

		UserInfo user = new UserInfo();
		user.userId = "local_user";
		user.userDetectionStatus = UserInfo.UserDetectionStatus.Unsupported;
		// UserInfo.ToString produces JSON in which the detection status enum appears by name.
		Dictionary<string, object> json = JsonHelper.DeserializeObject<Dictionary<string, object>>(user.ToString());
		Assert.Equal("local_user", json["userId"]);
		Assert.Equal("Unsupported", json["userDetectionStatus"]);

		List<string> friends = null;
		// The callback runs before the call returns, and with no friends it hands over an empty
		// list rather than null, which Assert.Empty would reject.
		new FBLeaderboardManager().GetFacebookFriendsData(ids => friends = ids);
		Assert.Empty(friends);
		Assert.Equal(0, EngineHost.ExceptionCount);
	}
}
