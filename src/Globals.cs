/*
 * Process-wide state and helpers shared by menus and fights: static fields carry screen flow, game
 * mode, tutorial flags, last completed progress and volumes between scenes. The saved flags are
 * properties that read and write PlayerPrefs on every access, each defaulting to 0 when its key is
 * absent, so their values outlast the session. Parsing helpers split text and turn numbers into
 * ints or floats with the invariant culture, falling back to 0. The card helpers load a card
 * prefab by name, place a copy under a parent with an identity local transform, and pass its
 * handler data taken from GameProgressionController or the buff and support card singletons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenInfo
{
	public string CurrentScreen;
}

public static class Globals
{
	#region colours and symbols
	/// <summary>
	/// Six-digit hex colour codes in square brackets, one per currency or stat.
	/// </summary>
	public static string gold_color = "[FFC441]";
	public static string silver_color = "[D8E4EC]";
	public static string energy_color = "[6BE3FF]";
	public static string damage_color = "[FF6A4D]";
	public static string health_color = "[7CFF6B]";
	public static string black_color = "[000000]";

	public static string sym_gold_coin = "$";
	public static string sym_silver_coin = "#";
	public static string sym_energy = "%";
	public static string sym_damage = "^";
	public static string sym_helth = "&";
	#endregion

	#region scene and flow state
	/// <summary>
	/// Starts as the name of the GameMenu arena value.
	/// </summary>
	public static string NextLeveltoLoad = eArena.GameMenu.ToString();
	public static string MenuScreenToShow = string.Empty;
	public static string m_strScreenBeforeIngame = string.Empty;
	public static ScreenInfo LastScreenInfo = new ScreenInfo();
	public static List<string> m_ScreenBackInfo = new List<string>();
	public static eGameModes CurrentGameMode = eGameModes.NONE;
	public static eFightEndStatus m_eFightEndStatus = eFightEndStatus.NONE;
	public static eSecondaryFtue m_eSecondaryFtue = eSecondaryFtue.NONE;
	public static eAcitveControllerType m_ActiveController = eAcitveControllerType.MAIN;
	public static List<Quest> CurrentQuestListInfo = new List<Quest>();

	public static int m_LastTierCompleted;
	public static int m_LastLadderCompleted;
	public static int m_LastFightCompleted;
	public static eTiers m_ComingSoonTierId = eTiers.MAX_TIERS;
	public static int NoOfAttemptsForSameFight;
	public static int m_animationType = 1;
	public static float UserSpentValue;
	public static float gCrowdVol = 1f;
	public static float TheamSound = 1f;
	public static float EventSound = 1f;

	public static bool IsFTUEActive;
	public static bool m_IsFirstFight;
	public static bool IsInboxFTUEActive;
	public static bool isInboxFtueShowPanel;
	public static bool bContentLock;
	public static bool bExhibitionLocalPush = true;
	public static bool bIsDamageButtonTick = true;
	public static bool bIsEnableVideoButtonTick;
	public static bool bIsFreeToPlay;
	public static bool bIsSwipeInput = true;
	public static bool bRecreateSupportCards;
	public static bool b_TagTeamMode;
	public static bool gIsEqualizeFromWarningPopup;
	public static bool showTierSelectScreenAnimtion = true;
	public static bool m_DailyExhibitionFightAvailNotificationShown;

	public static int ExhibitionOfferProbability = 30;
	public static int ExhibitionFightDelay = 3;
	#endregion

	#region saved flags
	/// <summary>
	/// A fresh install is one where the FTUECheckPoint key has never been saved.
	/// </summary>
	public static bool IsFreshGameInstall
	{
		get { return !PlayerPrefs.HasKey("FTUECheckPoint"); }
	}

	/// <summary>
	/// Like the other saved flags below, each get and set goes straight to PlayerPrefs under a key
	/// equal to the property name.
	/// </summary>
	public static int consecutive_loss_count
	{
		get { return PlayerPrefs.GetInt("consecutive_loss_count", 0); }
		set { PlayerPrefs.SetInt("consecutive_loss_count", value); }
	}

	public static int WatchCounter
	{
		get { return PlayerPrefs.GetInt("WatchCounter", 0); }
		set { PlayerPrefs.SetInt("WatchCounter", value); }
	}

	public static int ScheduleExhibitionPushNotification
	{
		get { return PlayerPrefs.GetInt("ScheduleExhibitionPushNotification", 0); }
		set { PlayerPrefs.SetInt("ScheduleExhibitionPushNotification", value); }
	}

	public static int DailyExhibitionFtueShown
	{
		get { return PlayerPrefs.GetInt("DailyExhibitionFtueShown", 0); }
		set { PlayerPrefs.SetInt("DailyExhibitionFtueShown", value); }
	}

	public static int RemotePushNotiRewardPopupShown
	{
		get { return PlayerPrefs.GetInt("RemotePushNotiRewardPopupShown", 0); }
		set { PlayerPrefs.SetInt("RemotePushNotiRewardPopupShown", value); }
	}

	public static int FTUEFirstFightOver
	{
		get { return PlayerPrefs.GetInt("FTUEFirstFightOver", 0); }
		set { PlayerPrefs.SetInt("FTUEFirstFightOver", value); }
	}

	public static int FTUESecondFightOver
	{
		get { return PlayerPrefs.GetInt("FTUESecondFightOver", 0); }
		set { PlayerPrefs.SetInt("FTUESecondFightOver", value); }
	}

	public static int FTUEThirdFightOver
	{
		get { return PlayerPrefs.GetInt("FTUEThirdFightOver", 0); }
		set { PlayerPrefs.SetInt("FTUEThirdFightOver", value); }
	}

	public static int SecretToBoostShown
	{
		get { return PlayerPrefs.GetInt("SecretToBoostShown", 0); }
		set { PlayerPrefs.SetInt("SecretToBoostShown", value); }
	}

	public static int SecretToSupportCardShown
	{
		get { return PlayerPrefs.GetInt("SecretToSupportCardShown", 0); }
		set { PlayerPrefs.SetInt("SecretToSupportCardShown", value); }
	}

	public static int SecretToSynergyShown
	{
		get { return PlayerPrefs.GetInt("SecretToSynergyShown", 0); }
		set { PlayerPrefs.SetInt("SecretToSynergyShown", value); }
	}

	public static int SynergyAlertShown
	{
		get { return PlayerPrefs.GetInt("SynergyAlertShown", 0); }
		set { PlayerPrefs.SetInt("SynergyAlertShown", value); }
	}

	public static int SupportAlertShown
	{
		get { return PlayerPrefs.GetInt("SupportAlertShown", 0); }
		set { PlayerPrefs.SetInt("SupportAlertShown", value); }
	}

	public static int BoostAlertShown
	{
		get { return PlayerPrefs.GetInt("BoostAlertShown", 0); }
		set { PlayerPrefs.SetInt("BoostAlertShown", value); }
	}

	public static int SynergyOPP_Player_AlertShown
	{
		get { return PlayerPrefs.GetInt("SynergyOPP_Player_AlertShown", 0); }
		set { PlayerPrefs.SetInt("SynergyOPP_Player_AlertShown", value); }
	}

	/// <summary>
	/// Resets only the two inbox tutorial flags.
	/// </summary>
	public static void InitInboxFtueVariable()
	{
		IsInboxFTUEActive = false;
		isInboxFtueShowPanel = false;
	}
	#endregion

	#region sound
	public static void PlayButtionClickSounds(eGroopName group, eSoundName sound)
	{
		// The group and sound enums are passed by their names.
		MasterAudio.PlaySound(group.ToString(), 1f, null, 0f, sound.ToString());
	}

	public static void ResumeAudio()
	{
		// Resumes the music playlist and unpauses the GameSFX bus together.
		MasterAudio.ResumePlaylist();
		MasterAudio.UnpauseBus("GameSFX");
	}
	#endregion

	#region parsing
	public static string[] Split(string text, char separator, bool keepEmpty)
	{
		// Null text gives an empty array instead of throwing.
		if (text == null)
		{
			return new string[0];
		}
		// With keepEmpty true, empty fields stay in place so column positions hold; "a,,b" gives
		// three items, and two with keepEmpty false.
		return text.Split(new char[] { separator }, keepEmpty ? StringSplitOptions.None : StringSplitOptions.RemoveEmptyEntries);
	}

	public static int ConvertToInt(string text)
	{
		int value;
		// Tries a plain integer first; failing that, the float value is cast, truncating toward
		// zero, so "3.9" gives 3, "-3.9" gives -3 and "abc" gives 0.
		if (int.TryParse(text.Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		return (int)ConvertToFloat(text);
	}

	public static float ConvertToFloat(string text)
	{
		float value;
		// The invariant culture reads "1.5" the same on every device locale; text that does not
		// parse gives 0.
		if (float.TryParse(text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		return 0f;
	}
	#endregion

	#region card creation
	private static GameObject CreateCard(string prefab, string name, Transform parent)
	{
		// Loads from Prefabs/Cards/<prefab>; if nothing loads, an empty GameObject is used, so the
		// caller's GetComponent finds no handler.
		GameObject original = AssetBundles.LoadResource("Prefabs/Cards/" + prefab, typeof(GameObject)) as GameObject;
		GameObject card = (original != null) ? UnityEngine.Object.Instantiate(original) : new GameObject();
		card.name = name;
		if (parent != null)
		{
			card.transform.parent = parent;
		}
		// Set after parenting so the card sits at the parent's origin with unit scale and no
		// rotation.
		card.transform.localPosition = Vector3.zero;
		card.transform.localScale = Vector3.one;
		card.transform.localRotation = Quaternion.identity;
		return card;
	}

	public static RobotCardHandler InstantiateBasicRobotCard(eRobotCardName robotName, Transform parent, eCardType cardType, bool bSetShopInfo = true)
	{
		GameObject card = CreateCard("robot_card", robotName.ToString(), parent);
		RobotCardHandler handler = card.GetComponent<RobotCardHandler>();
		StructRobotBasicInfo info = GameProgressionController.Instance.GetRobotCardBasicInfo(robotName);
		// Sell cards always get the full card setup, whatever bSetShopInfo says; otherwise the
		// popup layout is used when bSetShopInfo is false.
		if (bSetShopInfo || cardType == eCardType.Sell)
		{
			handler.SetCard(card, info, cardType);
		}
		else
		{
			handler.SetPopupCard(card, info);
		}
		return handler;
	}

	public static RobotCardHandler InstantiateOwnRobotCard(eRobotCardName robotName, Transform parent, eCardType cardType)
	{
		GameObject card = CreateCard("robot_card", robotName.ToString(), parent);
		RobotCardHandler handler = card.GetComponent<RobotCardHandler>();
		// GetOwnedRobotCardInfo gives null for a robot the player does not own.
		handler.SetCard(card, GameProgressionController.Instance.GetOwnedRobotCardInfo(robotName), cardType);
		return handler;
	}

	public static RobotCardHandler InstantiateOpponentRobotCard(SecureData.RobotCardInfo robotInfo, Transform parent, eCardType cardType, bool isHidden)
	{
		GameObject card = CreateCard("robot_card", robotInfo.m_eRobotName.ToString(), parent);
		RobotCardHandler handler = card.GetComponent<RobotCardHandler>();
		handler.SetCard(card, robotInfo, cardType, isHidden);
		return handler;
	}

	public static BigRobotCardHandler InstantiateBigRobotCard(eRobotCardName robotName, Transform parent, eCardType cardType)
	{
		GameObject card = CreateCard("big_robot_card", robotName.ToString(), parent);
		BigRobotCardHandler handler = card.GetComponent<BigRobotCardHandler>();
		PlayerRobotCardInfo ownedInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo(robotName);
		// An unowned robot gets the card set up with no robot info.
		if (ownedInfo != null)
		{
			handler.SetCard(card, ownedInfo, cardType);
		}
		else
		{
			handler.SetCard(card);
		}
		return handler;
	}

	public static BuffCardHandler InstantiateBuffCard(eBuffs buff, Transform parent, eCardType cardType)
	{
		GameObject card = CreateCard("buff_card", buff.ToString(), parent);
		BuffCardHandler handler = card.GetComponent<BuffCardHandler>();
		handler.SetCard(card, BuffSystem.Instance.GetBuff(buff), cardType);
		return handler;
	}

	public static PackCardHandler InstantiatePackCard(ePackCardID packId, Transform parent, eCardType cardType, bool isPromotionalPack = false)
	{
		GameObject card = CreateCard("pack_card", packId.ToString(), parent);
		PackCardHandler handler = card.GetComponent<PackCardHandler>();
		handler.SetCard(card, packId, cardType, isPromotionalPack);
		return handler;
	}

	public static SupportCardHandler InstantiateSuportCard(eSupportCardID cardId, Transform parent, eCardType cardType)
	{
		GameObject card = CreateCard("support_card", cardId.ToString(), parent);
		SupportCardHandler handler = card.GetComponent<SupportCardHandler>();
		handler.SetCard(card, SupportCardInfo.Instance.GetSupportCardDetail(cardId), cardType);
		return handler;
	}

	public static SupportCardHandler InstantiateSuportCardIcon(eSupportCardID cardId, Transform parent, eCardType cardType)
	{
		GameObject card = CreateCard("support_card_icon", cardId.ToString(), parent);
		SupportCardHandler handler = card.GetComponent<SupportCardHandler>();
		handler.SetCardIcon(card, SupportCardInfo.Instance.GetSupportCardDetail(cardId), cardType);
		return handler;
	}

	public static PrefightSupportCardHandler InstantiatePrefightSupportCard(StructPrefightSupportCard cardInfo, Transform parent, eCardType cardType)
	{
		// Every prefight support card gets the same object name, not one based on the card.
		GameObject card = CreateCard("prefight_support_card", "prefight_support_card", parent);
		PrefightSupportCardHandler handler = card.GetComponent<PrefightSupportCardHandler>();
		handler.SetCard(card, cardInfo, cardType);
		return handler;
	}

	public static SynergyPackHandler InstantiateSynergyPack(ePassiveSkills skill, Transform parent, eCardType cardType, eRobotCardName robotName)
	{
		GameObject card = CreateCard("synergy_pack", skill.ToString(), parent);
		SynergyPackHandler handler = card.GetComponent<SynergyPackHandler>();
		handler.SetCard(card, skill, cardType, robotName);
		return handler;
	}

	public static GameObject InstantiateEmptyCard(Transform parent)
	{
		return CreateCard("empty_card", "empty_card", parent);
	}
	#endregion
}
