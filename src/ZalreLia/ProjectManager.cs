/*
 * Fills a PluginsManager with the settings for one selected project: which of five features are
 * on, game ids for three stores, an Android project id and the service URLs each feature uses.
 * InitilizePlugins picks the values in a switch on the project, then runs a final pass that
 * empties every feature URL whose flag ended up false, so the flags decide which URLs survive. For
 * one project the push URL is built by GetPushNotificationUrl from a short domain fragment and the
 * enum member's name instead of being written out. All results are written onto the passed
 * PluginsManager, and the shown methods keep no state of their own.
 */
using UnityEngine;

namespace ZalreLia
{
	internal partial class ProjectManager {

		/// <summary>
		/// Writes settings onto pluginManager in place and returns nothing, so callers read its
		/// fields after the call. pluginManager must not be null, because its fields are read and
		/// written without a check. Every case assigns all fourteen fields (five flags, three game
		/// ids, five feature URLs and androidProjectId), so calling again with another project
		/// fully overwrites the values from an earlier call.
		/// </summary>
		internal static void InitilizePlugins(PluginsManager pluginManager, ProjectNames selectedProject)
		{
			// There is no default branch. For a value with no case, all fourteen fields keep
			// whatever they held before, and only the final pass below touches them, blanking URLs
			// according to those earlier flags.
			switch (selectedProject)
			{
				// All five flags are on here, so the final pass keeps every URL as assigned. The
				// iOS game id and IAP verification URL are assigned empty, and an enabled flag
				// never fills in an empty URL.
				case ProjectNames.KKSoccer_Testing:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "KKSOCCER_GAME_ID";
					pluginManager.gameIdIOS = "";
					pluginManager.gameIdAmazon = "KKSOCCER_GAME_ID";

					// pelleriaCheckUrl is tied to isAnalyticsEnabled: it keeps this value only
					// while that flag is true, and the final pass blanks it otherwise.
					pluginManager.pelleriaCheckUrl = "http://rgaefwrb.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://api.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://api.studio.example/gameapi/getGameVariable/";
					pluginManager.iapVerificationUrl = "";
                    // androidProjectId has no flag of its own, so whatever is assigned here
                    // reaches callers unchanged.
                    pluginManager.androidProjectId = "KKSOCCER_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://global.push.example/KKSoccer/";
					break;
				}

				// Pricing, game balancing and push are off, and their URLs are already empty, so
				// the final pass changes nothing for this project. Only the analytics and IAP
				// verification URLs remain.
				case ProjectNames.RealSteel:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = false;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "REALSTEEL_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "REALSTEEL_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "REALSTEEL_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://api.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "";
					pluginManager.gameVariableApiUrl = "";
					pluginManager.iapVerificationUrl = "http://aws.verify.example/";
                    pluginManager.androidProjectId = "";
					pluginManager.pushNotificationUrl = "";
					break;
				}

				// Push is off while a push URL is still assigned below, so the final pass clears
				// it and pushNotificationUrl ends up empty. Editing that URL has no effect unless
				// isPushNotificationEnabled is also set to true.
				case ProjectNames.HitTheMarble:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "HITTHEMARBLE_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "HITTHEMARBLE_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "HITTHEMARBLE_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefhtm.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricinghtm.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvhtm.studio.example/gameapi/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antihtm.studio.example/";
                    pluginManager.androidProjectId = "";
					pluginManager.pushNotificationUrl = "http://pushhtm.studio.example/HitTheMarble/";
					break;
				}

				case ProjectNames.TagTeam3_URF:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "TAGTEAM3_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "TAGTEAM3_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "TAGTEAM3_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaeft3.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingt3.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvt3.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antitagteam3.studio.example/";

					pluginManager.androidProjectId = "TAGTEAM3_ANDROID_PROJECT_ID";

					pluginManager.pushNotificationUrl = "http://pushtagteam3.studio.example/TagTeam3/";
					break;
				}

				// Game balancing is off, so the final pass empties the game-variable URL assigned
				// below. The other four URLs survive.
				case ProjectNames.PuzzleHench_MiniMonsterMania:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "PUZZLEHENCH_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "PUZZLEHENCH_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "PUZZLEHENCH_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefph.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingph.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvph.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antiph.studio.example/";
                    pluginManager.androidProjectId = "PUZZLEHENCH_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushph.studio.example/PuzzleHench/";
					break;
				}

				// Game balancing is off and its URL is already empty. Push is on, so the push URL
				// built below is kept.
				case ProjectNames.DiscoPanda:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "DISCOPANDA_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "DISCOPANDA_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "DISCOPANDA_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefdiscopanda.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingdiscopanda.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "";

					pluginManager.iapVerificationUrl = "http://antidisco.studio.example/";
					pluginManager.androidProjectId = "DISCOPANDA_ANDROID_PROJECT_ID";
					// This is the only URL in the switch built at run time. GetPushNotificationUrl
					// joins the fragment "dp" with this enum member's own identifier, so renaming
					// the enum member changes the URL path.
					pluginManager.pushNotificationUrl = GetPushNotificationUrl("dp", selectedProject);
					break;
				}

				case ProjectNames.UZF:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "UZF_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "UZF_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "UZF_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefufz.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingufz.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvufz.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antiufz.studio.example/";
					pluginManager.androidProjectId = "UZF_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushufz.studio.example/UFZ/";
					break;
				}

				// Push is off while a push URL is assigned, so pushNotificationUrl is empty after
				// the call. The other four URLs are kept.
				case ProjectNames.WRB:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "WRB_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "WRB_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "WRB_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefwrb.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingwrbnew.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvwrb.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://aws.verify.example/";
					pluginManager.androidProjectId = "WRB_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://global.push.example/WRB/";
					break;
				}

				case ProjectNames.RealSteelChampions:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "RSCHAMP_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "RSCHAMP_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "RSCHAMP_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefrschamp.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingrschamp.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvrschamp.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antirschamp.studio.example/";
                    pluginManager.androidProjectId = "RSCHAMP_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushrschamp.studio.example/RS_CHAMP/";
					break;
				}

				case ProjectNames.DungeonAndDash:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "DND_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "DND_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "DND_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefdnd.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingdnd.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvdnd.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antidnd.studio.example/";
                    pluginManager.androidProjectId = "DND_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushdnd.studio.example/DongenDash/";
					break;
				}

				// All five flags are on, so every URL assigned in this case survives the final
				// pass unchanged.
				case ProjectNames.JellyRush:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "JELLYRUSH_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "JELLYRUSH_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "JELLYRUSH_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefjr.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingjr.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvjr.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antijr.studio.example/";
					pluginManager.androidProjectId = "JELLYRUSH_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushjr.studio.example/JellyRush/";
					break;
				}

				case ProjectNames.MonsterTrucks:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "MONSTERTRUCKS_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "MONSTERTRUCKS_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "MONSTERTRUCKS_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefmt.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingmt.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvmt.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antimt.studio.example/";
					pluginManager.androidProjectId = "MONSTERTRUCKS_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushmt.studio.example/MonsterTruck/";
					break;
				}

				// As in the other cases with push off, the push URL assigned here is cleared by
				// the final pass. androidProjectId stays empty because nothing gates or refills
				// it.
				case ProjectNames.DuckDynasty:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "DUCKDYNASTY_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "DUCKDYNASTY_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "DUCKDYNASTY_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefdd.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingdd.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvdd.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antidd.studio.example/";
					pluginManager.androidProjectId = "";
					pluginManager.pushNotificationUrl = "http://pushdd.studio.example/DuckDynasty/";
					break;
				}

				// Game balancing is off, so the final pass empties the game-variable URL assigned
				// below. Pricing, analytics, IAP verification and push keep theirs.
				case ProjectNames.Drones:
				{
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "DRONES_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "DRONES_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "DRONES_AMAZON_GAME_ID";

					pluginManager.pelleriaCheckUrl = "http://rgaefdrones.studio.example/gameapi/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingdronesnew.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "http://gvfrones.studio.example/gameapi/getGameVariable/";

					pluginManager.iapVerificationUrl = "http://antidrones.studio.example/";
					pluginManager.androidProjectId = "DRONES_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushdrones.studio.example/Drones/";
					break;
				}

				// Only pricing is enabled, so after the final pass pricingToolUrl is the only
				// non-empty URL. The game ids and androidProjectId are not gated by any flag and
				// stay as assigned here.
				case ProjectNames.RealSteelFriends:
				{
					pluginManager.isAnalyticsEnabled = false;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = false;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "DRONES_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "";
					pluginManager.gameIdAmazon = "";

					pluginManager.pelleriaCheckUrl = "";
					pluginManager.pricingToolUrl = "http://pricingdronesnew.studio.example/gameapi/";
					pluginManager.gameVariableApiUrl = "";

					pluginManager.iapVerificationUrl = "";
					pluginManager.androidProjectId = "";
					pluginManager.pushNotificationUrl = "";
					break;
				}

			}

			// This pass must run after the switch, or the case assignments would overwrite it.
			// Each feature URL is kept only while its flag is true and is otherwise replaced with
			// an empty string, so a disabled feature always ends with an empty URL. The pairs are
			// analytics to pelleriaCheckUrl, pricing to pricingToolUrl, game balancing to
			// gameVariableApiUrl, IAP verification to iapVerificationUrl and push to
			// pushNotificationUrl. The game ids and androidProjectId pass through untouched.
			pluginManager.pelleriaCheckUrl = pluginManager.isAnalyticsEnabled ? pluginManager.pelleriaCheckUrl : "";
			pluginManager.pricingToolUrl = pluginManager.isPricingPluginEnabled ? pluginManager.pricingToolUrl : "";
			pluginManager.gameVariableApiUrl = pluginManager.isGameBalancingPluginEnabled ? pluginManager.gameVariableApiUrl : "";
			pluginManager.iapVerificationUrl = pluginManager.isIAPVerificationEnabled ? pluginManager.iapVerificationUrl : "";
			// For example, a case that sets isPushNotificationEnabled to false but assigns a
			// non-empty push URL has pushNotificationUrl equal to "" after this line.
			pluginManager.pushNotificationUrl = pluginManager.isPushNotificationEnabled ? pluginManager.pushNotificationUrl : "";
		}

		/// <summary>
		/// Builds a push URL from a fixed scheme and "push" prefix, then gameDomain, then a fixed
		/// host suffix, then the enum member's name and a trailing slash. System.Enum.GetName
		/// returns the declared identifier, so the path segment follows the enum's spelling and
		/// letter case exactly. For a value with no named member it returns null, and C# string
		/// concatenation treats null as empty, which leaves an empty path segment. A null or empty
		/// gameDomain likewise drops out of the host name.
		/// </summary>
		static string GetPushNotificationUrl(string gameDomain, ProjectNames projectName)
		{
			string gameName = System.Enum.GetName(typeof(ProjectNames), projectName);

			return "http://push" + gameDomain + ".studio.example/" + gameName + "/";
		}

		/// <summary>
		/// Uses the same URL format as the enum overload but inserts gameName as given, so the
		/// caller controls the path segment's spelling and case. Neither argument is checked, so
		/// slashes or spaces in gameName end up in the URL unchanged.
		/// </summary>
		static string GetPushNotificationUrl(string gameDomain,string gameName)
        {
            return "http://push" + gameDomain + ".studio.example/" + gameName + "/";
        }
	}
}
