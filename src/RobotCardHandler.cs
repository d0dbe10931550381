/*
 * Fills one robot card widget built from NGUI sprites and labels, using one of several data
 * sources: a player-owned card, basic or shop info, an opponent card, a popup preview or a synergy
 * listing. Each setter records a card `type`, calls GetAllHandler to cache the card's child
 * objects once, then writes the title, stats, price, tags, promotion badge and energy bar for that
 * kind of card. Stats go through SetDamage and SetHealth, which also keep the floored numbers in
 * public fields. ReflectAPS later rewrites stats with passive-skill bonuses, using `type` to pick
 * where base values come from. Clicks raise a static event carrying the robot name and type, and
 * energy events refresh the bar only for the matching robot.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;

public class RobotCardHandler : MonoBehaviour
{
	/// <summary>
	/// Found under this component's own transform rather than under the card object passed to the
	/// setters; AnimateEnergyBar reads its 0–1 value as ten energy units.
	/// </summary>
	private UIProgressBar m_EnergyBar;

	/// <summary>
	/// Overlay bar that highlights an energy cost; it starts hidden and only AnimateEnergyBar shows
	/// it.
	/// </summary>
	private UIProgressBar m_EnergyBarAnim;

	/// <summary>
	/// Localized name of the robot. The opponent setter fills it even when the card is hidden, so
	/// it is not safe to display on masked cards.
	/// </summary>
	public string m_RobotDisplayName;

	private UISprite cardImg;

	private Transform price_value;

	private Transform card_title;

	private Transform damage_value;

	private Transform health_value;

	private UISprite promotion_icon;

	private Transform promotion_value;

	private Transform level;

	private UISprite card_frame;

	private Transform quantity_value;

	private Transform new_tag_bg;

	private Transform new_tag_text;

	private Transform off_price_bg;

	private Transform off_price_value;

	private Transform batch_value;

	private Transform off_batch_bg;

	private Transform iap_price_value;

	private Transform anim_arrow;

	/// <summary>
	/// Floored health from the last SetHealth call. Paths that write "???" or "?????" straight to
	/// the label leave this value unchanged.
	/// </summary>
	public int m_HealthTxt;

	/// <summary>
	/// Floored damage from the last SetDamage call; like the health field, it is not updated when
	/// stats are masked.
	/// </summary>
	public int m_DamageTxt;

	/// <summary>
	/// Set only by the player-card SetCard. SetEnergyLevel does nothing while it is null, so other
	/// card kinds never refresh their energy bar.
	/// </summary>
	private PlayerRobotCardInfo m_PlayerRobotCardInfo;

	/// <summary>
	/// Guards GetAllHandler so child lookups and the click listener happen once. Later calls with a
	/// different card object keep the references from the first one.
	/// </summary>
	private bool bHandlersAvailable;

	/// <summary>
	/// Decides which data source ResetAPS and ReflectAPS read, and is sent with every click event.
	/// Each setter overwrites it.
	/// </summary>
	private eCardType type = eCardType.None;

	private eRobotCardName m_RobotName = eRobotCardName.none;

	/// <summary>
	/// Static, so every card raises the same event, and subscribers tell cards apart by the name
	/// and type arguments.
	/// </summary>
	public static event Action<eRobotCardName, eCardType> OnRobotCardPressed;

	public eRobotCardName RobotName => m_RobotName;

	private void OnEnable()
	{
		// Subscribing on enable pairs with the removal on disable, so a disabled card gets no
		// energy updates. The non-player setters also unsubscribe, but the next OnEnable
		// subscribes again; EnergyChanged still filters by name, and SetEnergyLevel returns early
		// without player info.
		RobotBattery.EnergyChanged += EnergyChanged;
	}

	private void OnDisable()
	{
		RobotBattery.EnergyChanged -= EnergyChanged;
	}

	private void OnDestroy()
	{
	}

	private void GetAllHandler(GameObject robotCardObj)
	{
		// The first call must pass a non-null card object, because every lookup below dereferences
		// its transform.
		if (!bHandlersAvailable)
		{
			cardImg = Utility.FindTransform(robotCardObj.transform, "card").GetComponent<UISprite>();
			card_frame = Utility.FindTransform(robotCardObj.transform, "card_frame").GetComponent<UISprite>();
			price_value = Utility.FindTransform(robotCardObj.transform, "price_value");
			card_title = Utility.FindTransform(robotCardObj.transform, "card_title");
			damage_value = Utility.FindTransform(robotCardObj.transform, "damage_value");
			health_value = Utility.FindTransform(robotCardObj.transform, "health_value");
			promotion_icon = Utility.FindTransform(robotCardObj.transform, "promotion_icon").GetComponent<UISprite>();
			// Transform.Find looks only among direct children of the promotion icon. Later code
			// hides `promotion_value.parent`, which is this icon, to hide the whole badge.
			promotion_value = promotion_icon.transform.Find("promotion_value");
			level = Utility.FindTransform(robotCardObj.transform, "level");
			m_EnergyBar = Utility.FindTransform(base.transform, "energy_bar").GetComponent<UIProgressBar>();
			m_EnergyBarAnim = Utility.FindTransform(m_EnergyBar.transform, "energy_bar_anim").GetComponent<UIProgressBar>();
			// The highlight bar and the arrow start hidden; AnimateEnergyBar and the player setter
			// turn them on.
			m_EnergyBarAnim.gameObject.SetActive(false);
			quantity_value = Utility.FindTransform(robotCardObj.transform, "quantity_value");
			new_tag_bg = Utility.FindTransform(robotCardObj.transform, "new_tag_bg");
			new_tag_text = Utility.FindTransform(robotCardObj.transform, "new_tag_text");
			off_price_bg = Utility.FindTransform(robotCardObj.transform, "off_price_bg");
			off_price_value = Utility.FindTransform(robotCardObj.transform, "off_price_value");
			batch_value = Utility.FindTransform(robotCardObj.transform, "batch_value");
			off_batch_bg = Utility.FindTransform(robotCardObj.transform, "off_batch_bg");
			iap_price_value = Utility.FindTransform(robotCardObj.transform, "iap_price_value");
			anim_arrow = Utility.FindTransform(promotion_icon.transform, "anim_arrow");
			anim_arrow.gameObject.SetActive(false);
			// Attached only once thanks to the flag, so repeated SetCard calls do not stack click
			// handlers on the same object.
			UIEventListener.Get(robotCardObj).onClick += OnCardPressed;
			bHandlersAvailable = true;
		}
	}

	/// <summary>
	/// The clicked object is ignored. The event reports whatever robot name and type the last
	/// setter stored, and nothing happens when there are no subscribers.
	/// </summary>
	public void OnCardPressed(GameObject obj)
	{
		if (RobotCardHandler.OnRobotCardPressed != null)
		{
			RobotCardHandler.OnRobotCardPressed(m_RobotName, type);
		}
	}

	public void SetDamage(float damage)
	{
		// Math.Floor rounds toward negative infinity before the cast, e.g. 12.9 becomes 12 and
		// -0.5 becomes -1. The label gets the same floored number.
		m_DamageTxt = (int)Math.Floor(damage);
		if (damage_value != null)
		{
			// The label is the damage symbol and colour code, then the number, then "[-]", which
			// closes NGUI's colour markup.
			damage_value.GetComponent<UILabel>().text = Globals.sym_damage + Globals.damage_color + (int)Math.Floor(damage) + "[-]";
		}
	}

	public void SetHealth(float health)
	{
		// Same flooring as SetDamage: a health of 99.99 stores and shows 99.
		m_HealthTxt = (int)Math.Floor(health);
		if (health_value != null)
		{
			health_value.GetComponent<UILabel>().text = Globals.sym_helth + Globals.health_color + (int)Math.Floor(health) + "[-]";
		}
	}

	public void ResetAPS()
	{
		// Cards whose setter never ran keep the `none` name and are skipped.
		if (m_RobotName == eRobotCardName.none)
		{
			return;
		}
		// Collection cards go back to the owned card's current stats and Opponent cards to the
		// basic info. Any other type, DECK included, keeps its labels as they are.
		if (type == eCardType.Collection)
		{
			PlayerRobotCardInfo ownedRobotCardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo(m_RobotName);
			if (ownedRobotCardInfo != null)
			{
				SetDamage(ownedRobotCardInfo.CurrentAPS.Power);
				SetHealth(ownedRobotCardInfo.CurrentAPS.Armor);
			}
		}
		else if (type == eCardType.Opponent)
		{
			StructRobotBasicInfo robotCardBasicInfo = GameProgressionController.Instance.GetRobotCardBasicInfo(m_RobotName);
			if (robotCardBasicInfo != null)
			{
				SetDamage(robotCardBasicInfo.damage);
				SetHealth(robotCardBasicInfo.health);
			}
		}
	}

	/// <summary>
	/// Restores base stats, or applies one passive skill on top of them. With a skill, only the
	/// single stat named by the skill's attribute is rewritten, either on this card or on each card
	/// in `opponentRobots`.
	/// </summary>
	public void ReflectAPS(List<RobotCardHandler> opponentRobots = null, ePassiveSkills skill_id = ePassiveSkills.None)
	{
		if (m_RobotName == eRobotCardName.none)
		{
			return;
		}
		// Both values stay 0 when no info is found for the robot. In that case the no-skill path
		// shows 0 for both stats.
		float power = 0f;
		float armor = 0f;
		if (type == eCardType.Collection || type == eCardType.DECK)
		{
			PlayerRobotCardInfo ownedRobotCardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo(m_RobotName);
			if (ownedRobotCardInfo != null)
			{
				power = ownedRobotCardInfo.CurrentAPS.Power;
				armor = ownedRobotCardInfo.CurrentAPS.Armor;
			}
		}
		else if (type == eCardType.Opponent)
		{
			// Challenge mode keeps its own opponent data, so the lookup is chosen by the current
			// game mode. Each other mode uses the regular opponent info.
			SecureData.RobotCardInfo opponentCardInfo;
			if (Globals.CurrentGameMode == eGameModes.CHALLENGES)
			{
				opponentCardInfo = GameProgressionController.Instance.GetChallengeOpponentCardInfo(m_RobotName);
			}
			else
			{
				opponentCardInfo = GameProgressionController.Instance.GetOpponentCardInfo(m_RobotName);
			}
			if (opponentCardInfo != null)
			{
				power = opponentCardInfo.BaseAPS.Power;
				armor = opponentCardInfo.BaseAPS.Armor;
			}
		}
		if (skill_id != ePassiveSkills.None)
		{
			SkillInfo skillInfo = PassiveSkills.Instance.GetSkillInfo(skill_id);
			// Only skills that always trigger and list more than one robot apply; otherwise the
			// method returns and the labels stay untouched.
			if (skillInfo == null || skillInfo.trigger != PassiveSkills.AttributeTrigger.Always || skillInfo.robotList == null || skillInfo.robotList.Count <= 1)
			{
				return;
			}
			switch (skillInfo.attribute)
			{
			case PassiveSkills.Attribute.Player_Team_Damage:
				// Percentage is a fraction added on top of the base: power 100 with percentage 0.2
				// gives 100 + 20 = 120. Health is not rewritten in this case.
				power += power * skillInfo.percentage;
				SetDamage(power);
				break;
			case PassiveSkills.Attribute.Player_Team_Health:
				armor += armor * skillInfo.percentage;
				SetHealth(armor);
				break;
			case PassiveSkills.Attribute.Opponent_Team_Damage:
			{
				// Opponent-team skills need the opposing cards. The player SetCard passes null, so
				// from there these branches change nothing.
				if (opponentRobots == null)
				{
					break;
				}
				foreach (RobotCardHandler opponentRobot in opponentRobots)
				{
					// The side of this card decides the source for the other side's cards. A
					// player card reads opponent info for them; an opponent card treats them as
					// player-owned cards.
					if (type == eCardType.Collection || type == eCardType.DECK)
					{
						SecureData.RobotCardInfo robotCardInfo;
						if (Globals.CurrentGameMode == eGameModes.CHALLENGES)
						{
							robotCardInfo = GameProgressionController.Instance.GetChallengeOpponentCardInfo(opponentRobot.m_RobotName);
						}
						else
						{
							robotCardInfo = GameProgressionController.Instance.GetOpponentCardInfo(opponentRobot.m_RobotName);
						}
						if (robotCardInfo != null)
						{
							// Same bonus rule applied to the opposing card's base power, e.g. 80
							// with 0.25 gives 100, written to that card's label and not this one.
							float damage = robotCardInfo.BaseAPS.Power + robotCardInfo.BaseAPS.Power * skillInfo.percentage;
							opponentRobot.SetDamage(damage);
						}
					}
					else if (type == eCardType.Opponent)
					{
						PlayerRobotCardInfo ownedRobotCardInfo2 = GameProgressionController.Instance.GetOwnedRobotCardInfo(opponentRobot.m_RobotName);
						if (ownedRobotCardInfo2 != null)
						{
							float damage2 = ownedRobotCardInfo2.CurrentAPS.Power + ownedRobotCardInfo2.CurrentAPS.Power * skillInfo.percentage;
							opponentRobot.SetDamage(damage2);
						}
					}
				}
				break;
			}
			case PassiveSkills.Attribute.Opponent_Team_Health:
			{
				if (opponentRobots == null)
				{
					break;
				}
				foreach (RobotCardHandler opponentRobot2 in opponentRobots)
				{
					if (type == eCardType.Collection || type == eCardType.DECK)
					{
						SecureData.RobotCardInfo robotCardInfo2;
						if (Globals.CurrentGameMode == eGameModes.CHALLENGES)
						{
							robotCardInfo2 = GameProgressionController.Instance.GetChallengeOpponentCardInfo(opponentRobot2.m_RobotName);
						}
						else
						{
							robotCardInfo2 = GameProgressionController.Instance.GetOpponentCardInfo(opponentRobot2.m_RobotName);
						}
						if (robotCardInfo2 != null)
						{
							float health = robotCardInfo2.BaseAPS.Armor + robotCardInfo2.BaseAPS.Armor * skillInfo.percentage;
							opponentRobot2.SetHealth(health);
						}
					}
					else if (type == eCardType.Opponent)
					{
						PlayerRobotCardInfo ownedRobotCardInfo3 = GameProgressionController.Instance.GetOwnedRobotCardInfo(opponentRobot2.m_RobotName);
						if (ownedRobotCardInfo3 != null)
						{
							float health2 = ownedRobotCardInfo3.CurrentAPS.Armor + ownedRobotCardInfo3.CurrentAPS.Armor * skillInfo.percentage;
							opponentRobot2.SetHealth(health2);
						}
					}
				}
				break;
			}
			}
		}
		else if (type == eCardType.Collection || type == eCardType.DECK || type == eCardType.Opponent)
		{
			SetDamage(power);
			SetHealth(armor);
		}
	}

	/// <summary>
	/// Cards the player owns. `type` is always set to Collection here; `cardType` only picks the
	/// prefight power effect and the DECK check.
	/// </summary>
	public void SetCard(GameObject robotCardObj, PlayerRobotCardInfo playerRobotInfo, eCardType cardType = eCardType.Collection)
	{
		type = eCardType.Collection;
		GetAllHandler(robotCardObj);
		m_RobotName = playerRobotInfo.m_eRobotName;
		m_PlayerRobotCardInfo = playerRobotInfo;
		// `card_title` is dereferenced before the null checks below, so GetAllHandler must have
		// resolved it. This stores the I2 term key `<robot>_name` on the Localize component.
		card_title.GetComponent<Localize>().mTerm = m_RobotName + "_name";
		if (robotCardObj != null)
		{
			cardImg.spriteName = m_RobotName.ToString();
			card_frame.spriteName = playerRobotInfo.RobotCardType.ToString();
			// When the sprite named after the robot does not resolve in the atlas, the generic
			// "game_modifire" sprite is shown.
			if (!cardImg.isValid)
			{
				cardImg.spriteName = "game_modifire";
			}
			if (price_value != null)
			{
				price_value.gameObject.SetActive(value: false);
			}
			if (card_title != null)
			{
				card_title.GetComponent<UILabel>().text = ScriptLocalization.Get(playerRobotInfo.m_eRobotName + "_name").ToUpper();
			}
			m_RobotDisplayName = playerRobotInfo.RobotDisplayName;
			SetDamage(playerRobotInfo.CurrentAPS.Power);
			SetHealth(playerRobotInfo.CurrentAPS.Armor);
			// The quantity label is hidden whichever branch runs.
			if (cardType == eCardType.DECK)
			{
				quantity_value.gameObject.SetActive(value: false);
			}
			else
			{
				quantity_value.gameObject.SetActive(value: false);
			}
			// A prefight player card holding a health, damage or battery-regeneration support card
			// gets the power effect. A new instance is created on every such call.
			if (cardType == eCardType.PREFIGHT_PLAYER && (playerRobotInfo.isPlayerHaveThisTypeOfCard(eSupportCardType.Health) || playerRobotInfo.isPlayerHaveThisTypeOfCard(eSupportCardType.Damage) || playerRobotInfo.isPlayerHaveThisTypeOfCard(eSupportCardType.Battery_Regeneration)))
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundles.LoadResource("prefabs3D/PowerCardEffect", typeof(GameObject)));
				gameObject.transform.parent = cardImg.transform;
				// Parented to the card image with a fixed local offset, unit scale and no
				// rotation, so the effect follows the image.
				gameObject.transform.localPosition = new Vector3(5f, 9f, 0f);
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.rotation = Quaternion.identity;
			}
			new_tag_bg.gameObject.SetActive(value: false);
			new_tag_text.gameObject.SetActive(value: false);
			off_price_bg.gameObject.SetActive(value: false);
			off_price_value.gameObject.SetActive(value: false);
			off_batch_bg.gameObject.SetActive(value: false);
			batch_value.gameObject.SetActive(value: false);
			new_tag_text.gameObject.SetActive(value: false);
			iap_price_value.gameObject.SetActive(value: false);
			anim_arrow.gameObject.SetActive(value: false);
			promotion_icon.spriteName = "pramote_icon_" + playerRobotInfo.RobotCardType.ToString();
			if (promotion_value != null)
			{
				// With extra cards the badge and the arrow are shown and the label reads the
				// promotion count ("0" when none). Without extra cards the badge shows only when
				// at least one promotion is done.
				if (playerRobotInfo.ExtraCards > 0)
				{
					promotion_icon.gameObject.SetActive(value: true);
					promotion_value.GetComponent<UILabel>().text = ((playerRobotInfo.NoOfPromotionsDone <= 0) ? "0" : playerRobotInfo.NoOfPromotionsDone.ToString());
					promotion_icon.gameObject.SetActive(playerRobotInfo.ExtraCards > 0);
				}
				else
				{
					promotion_icon.gameObject.SetActive(playerRobotInfo.NoOfPromotionsDone > 0);
					promotion_value.GetComponent<UILabel>().text = ((playerRobotInfo.NoOfPromotionsDone <= 0) ? "0" : playerRobotInfo.NoOfPromotionsDone.ToString());
				}
				anim_arrow.gameObject.SetActive(playerRobotInfo.ExtraCards > 0);
			}
			m_EnergyBar.transform.gameObject.SetActive(value: true);
			// The bar takes the stored fill level directly. Later updates come through
			// EnergyChanged and SetEnergyLevel, which read the same info object.
			m_EnergyBar.value = playerRobotInfo.Energy.LevelFilled;
			if (level != null)
			{
				level.GetComponent<UILabel>().text = playerRobotInfo.CurrentLevel.ToString();
			}
			// Applies the active player synergy only when this robot is in the skill's list and
			// the list has more than one robot; ReflectAPS then adds the bonus to this card.
			if (SecureData.PlayerGameData.Instance.ActivePlayerSynergy != ePassiveSkills.None)
			{
				SkillInfo skillInfo = PassiveSkills.Instance.GetSkillInfo(SecureData.PlayerGameData.Instance.ActivePlayerSynergy);
				if (skillInfo != null && skillInfo.robotList != null && skillInfo.robotList.Count > 1 && skillInfo.robotList.Contains(m_RobotName))
				{
					ReflectAPS(null, skillInfo.skill);
				}
			}
		}
	}

	/// <summary>
	/// Basic, shop and sell cards. The given `cardType` becomes `type`, and the shop item looked up
	/// by robot name drives price, discount and "new" tag.
	/// </summary>
	public void SetCard(GameObject robotCardObj, StructRobotBasicInfo robotInfo, eCardType cardType = eCardType.Basic)
	{
		type = cardType;
		GetAllHandler(robotCardObj);
		RobotBattery.EnergyChanged -= EnergyChanged;
		m_RobotName = robotInfo.robotName;
		card_title.GetComponent<Localize>().mTerm = m_RobotName + "_name";
		if (robotCardObj != null)
		{
			cardImg.spriteName = m_RobotName.ToString();
			card_frame.spriteName = robotInfo.cardType.ToString();
			// Looked up by the enum name as a string. Later branches dereference the result, so
			// every robot shown here needs a shop entry.
			SecureData.ShopData.ShopItemData itemDataFromItemName = SecureData.ShopData.Instance.GetItemDataFromItemName(m_RobotName.ToString());
			if (!cardImg.isValid)
			{
				cardImg.spriteName = "game_modifire";
			}
			if (card_title != null)
			{
				card_title.GetComponent<UILabel>().text = ScriptLocalization.Get(m_RobotName + "_name").ToUpper();
			}
			m_RobotDisplayName = ScriptLocalization.Get(m_RobotName + "_name");
			SetDamage(robotInfo.damage);
			SetHealth(robotInfo.health);
			if (price_value != null && cardType == eCardType.Sell)
			{
				price_value.GetComponent<UILabel>().text = Globals.sym_silver_coin + " " + itemDataFromItemName.m_SellPriceInCoins;
			}
			// Sell cards show the copies beyond one only when more than two are owned, e.g. 4
			// owned shows "X 3"; with 2 or fewer the label is hidden.
			if (cardType == eCardType.Sell && SecureData.PlayerGameData.Instance.GetRobotCardQuantity(robotInfo.robotName) > 2)
			{
				quantity_value.GetComponent<UILabel>().text = "X " + (SecureData.PlayerGameData.Instance.GetRobotCardQuantity(robotInfo.robotName) - 1);
			}
			else
			{
				quantity_value.gameObject.SetActive(value: false);
			}
			if (cardType == eCardType.Basic && itemDataFromItemName.m_bIsNew)
			{
				new_tag_bg.gameObject.SetActive(value: true);
			}
			else
			{
				new_tag_bg.gameObject.SetActive(value: false);
			}
			// Branch order matters: selling wins, then a free "duhh" while the player has not done
			// the Facebook login, then a locked "tyrant" the player does not own, then pricing by
			// purchase type.
			if (cardType == eCardType.Sell)
			{
				iap_price_value.gameObject.SetActive(value: false);
				price_value.GetComponent<UILabel>().text = Globals.sym_silver_coin + " " + itemDataFromItemName.m_SellPriceInCoins;
				off_price_bg.gameObject.SetActive(value: false);
				new_tag_bg.gameObject.SetActive(value: false);
				off_batch_bg.gameObject.SetActive(value: false);
			}
			else if (m_RobotName == eRobotCardName.duhh && !SecureData.PlayerGameData.Instance.m_SettingData.DoneFB_Login)
			{
				iap_price_value.gameObject.SetActive(value: false);
				price_value.GetComponent<UILabel>().text = "FREE";
				off_price_bg.gameObject.SetActive(value: false);
				new_tag_bg.gameObject.SetActive(value: false);
				off_batch_bg.gameObject.SetActive(value: false);
			}
			else if (m_RobotName == eRobotCardName.tyrant && SecureData.PlayerGameData.Instance.GetRobotCardQuantity(eRobotCardName.tyrant) <= 0)
			{
				// Locked tyrant swaps in the `_locked` sprite and masks both stats with "???",
				// bypassing SetDamage and SetHealth so the public stat fields keep the real
				// values.
				cardImg.spriteName = m_RobotName.ToString() + "_locked";
				iap_price_value.gameObject.SetActive(value: false);
				price_value.GetComponent<UILabel>().text = "FREE";
				off_price_bg.gameObject.SetActive(value: false);
				new_tag_bg.gameObject.SetActive(value: false);
				off_batch_bg.gameObject.SetActive(value: false);
				damage_value.GetComponent<UILabel>().text = Globals.sym_damage + Globals.damage_color + "???[-]";
				health_value.GetComponent<UILabel>().text = Globals.sym_helth + Globals.health_color + "???[-]";
			}
			else if (itemDataFromItemName.m_ePurchaseType == ePurchaseType.INAPP)
			{
				off_price_bg.gameObject.SetActive(value: false);
				// The store price text comes from the in-app product list keyed by the item's
				// product id, so that key must be present.
				iap_price_value.GetComponent<UILabel>().text = SecureData.ShopData.Instance.m_InappProductList[itemDataFromItemName.m_ProductID];
				price_value.gameObject.SetActive(value: false);
				if (itemDataFromItemName.m_bIsOnDiscount)
				{
					batch_value.GetComponent<UILabel>().text = itemDataFromItemName.m_strDiscountText.Trim() + "%\nOFF";
				}
				else
				{
					off_batch_bg.gameObject.SetActive(value: false);
				}
			}
			else if (itemDataFromItemName.m_ePurchaseType == ePurchaseType.DIGI_POINTS)
			{
				iap_price_value.gameObject.SetActive(value: false);
				// Grind-coin items shown in silver take their discount from an integer percentage
				// field, e.g. price 200 with 15 off shows 200 * 85 / 100 = 170.
				if (itemDataFromItemName.m_DiscountInGrindCoins > 0)
				{
					batch_value.GetComponent<UILabel>().text = itemDataFromItemName.m_DiscountInGrindCoins + "%\nOFF";
					price_value.GetComponent<UILabel>().text = Globals.sym_silver_coin + Globals.silver_color + itemDataFromItemName.m_PriceInGrindCoins * (100 - itemDataFromItemName.m_DiscountInGrindCoins) / 100 + "[-]";
					off_price_bg.gameObject.SetActive(value: false);
				}
				else
				{
					price_value.GetComponent<UILabel>().text = Globals.sym_silver_coin + Globals.silver_color + itemDataFromItemName.m_PriceInGrindCoins + "[-]";
					off_price_bg.gameObject.SetActive(value: false);
					off_batch_bg.gameObject.SetActive(value: false);
				}
			}
			else if (itemDataFromItemName.m_ePurchaseType == ePurchaseType.GRIND_COIN)
			{
				iap_price_value.gameObject.SetActive(value: false);
				if (itemDataFromItemName.m_bIsOnDiscount)
				{
					// Gold-coin discounts are parsed from the trimmed discount text, so it must be
					// digits or Convert.ToInt32 throws. A text of "20" with price 500 shows 500 *
					// 80 / 100 = 400 and the badge "20%\nOFF".
					int discountPercent = Convert.ToInt32(itemDataFromItemName.m_strDiscountText.Trim());
					price_value.GetComponent<UILabel>().text = Globals.sym_gold_coin + Globals.gold_color + itemDataFromItemName.m_PriceInCoins * (100 - discountPercent) / 100 + "[-]";
					batch_value.GetComponent<UILabel>().text = discountPercent + "%\nOFF";
					off_price_bg.gameObject.SetActive(value: false);
				}
				else
				{
					price_value.GetComponent<UILabel>().text = Globals.sym_gold_coin + Globals.gold_color + itemDataFromItemName.m_PriceInCoins + "[-]";
					off_price_bg.gameObject.SetActive(value: false);
					off_batch_bg.gameObject.SetActive(value: false);
				}
			}
			// After setting its sprite, the promotion badge is hidden by turning off its parent
			// icon, and the energy bar is hidden because these cards track no energy.
			promotion_icon.spriteName = "pramote_icon_" + robotInfo.cardType.ToString();
			if (promotion_value != null)
			{
				promotion_value.parent.gameObject.SetActive(value: false);
			}
			m_EnergyBar.transform.gameObject.SetActive(value: false);
			if (level != null)
			{
				level.GetComponent<UILabel>().text = robotInfo.level.ToString();
			}
		}
	}

	/// <summary>
	/// Opponent cards, with `type` always Opponent. `isHidden` masks the image, frame, title and
	/// stats while the level and promotion count still come from `robotInfo`.
	/// </summary>
	public void SetCard(GameObject robotCardObj, SecureData.RobotCardInfo robotInfo, eCardType cardType, bool isHidden)
	{
		type = eCardType.Opponent;
		GetAllHandler(robotCardObj);
		RobotBattery.EnergyChanged -= EnergyChanged;
		m_RobotName = robotInfo.m_eRobotName;
		card_title.GetComponent<Localize>().mTerm = m_RobotName + "_name";
		if (robotCardObj != null)
		{
			if (isHidden)
			{
				cardImg.spriteName = "game_modifire";
				card_frame.spriteName = "supportcard_border";
			}
			else
			{
				cardImg.spriteName = m_RobotName.ToString();
				card_frame.spriteName = robotInfo.RobotCardType.ToString();
			}
			if (!cardImg.isValid)
			{
				cardImg.spriteName = "game_modifire";
			}
			if (price_value != null)
			{
				price_value.gameObject.SetActive(value: false);
			}
			// Hidden cards get an empty title, but m_RobotDisplayName on the next line still holds
			// the real localized name.
			card_title.GetComponent<UILabel>().text = ((!isHidden) ? ScriptLocalization.Get(m_RobotName + "_name").ToUpper() : string.Empty);
			m_RobotDisplayName = ScriptLocalization.Get(m_RobotName + "_name");
			// Masked stats write "?????" directly, so m_DamageTxt and m_HealthTxt keep whatever
			// they held before.
			if (damage_value != null)
			{
				if (isHidden)
				{
					damage_value.GetComponent<UILabel>().text = Globals.sym_damage + Globals.damage_color + "?????[-]";
				}
				else
				{
					SetDamage(robotInfo.BaseAPS.Power);
				}
			}
			if (health_value != null)
			{
				if (isHidden)
				{
					health_value.GetComponent<UILabel>().text = Globals.sym_helth + Globals.health_color + "?????[-]";
				}
				else
				{
					SetHealth(robotInfo.BaseAPS.Armor);
				}
			}
			quantity_value.gameObject.SetActive(value: false);
			if (cardType == eCardType.PREFIGHT_OPP)
			{
				StructOpponenetRobotInfo structOpponenetRobotInfo = null;
				StructFightInfo structFightInfo;
				if (Globals.CurrentGameMode == eGameModes.CHALLENGES)
				{
					structFightInfo = Categories.Instance.GetChallengeCurrentFightData().m_FightInfo;
				}
				else
				{
					structFightInfo = GameProgressionController.Instance.GetCurrentFightData();
				}
				// Scans the current fight's opponent list and stops at the entry for this robot;
				// in challenge mode the fight comes from the challenge data.
				for (int i = 0; i < structFightInfo.m_ListOpponenetRobotInfo.Count; i++)
				{
					structOpponenetRobotInfo = structFightInfo.m_ListOpponenetRobotInfo[i];
					if (structOpponenetRobotInfo.m_eRobotName == robotInfo.m_eRobotName)
					{
						break;
					}
				}
				// Either support slot holding a health, health-boost, damage or damage-boost card
				// spawns the same power effect used for player cards.
				if (structOpponenetRobotInfo != null && (structOpponenetRobotInfo.m_eSupportCard_1 == eOpponentSupportCard.HealthCard || structOpponenetRobotInfo.m_eSupportCard_1 == eOpponentSupportCard.HealthBoostCard || structOpponenetRobotInfo.m_eSupportCard_2 == eOpponentSupportCard.HealthCard || structOpponenetRobotInfo.m_eSupportCard_2 == eOpponentSupportCard.HealthBoostCard || structOpponenetRobotInfo.m_eSupportCard_1 == eOpponentSupportCard.DamageCard || structOpponenetRobotInfo.m_eSupportCard_1 == eOpponentSupportCard.DamageBoostCard || structOpponenetRobotInfo.m_eSupportCard_2 == eOpponentSupportCard.DamageCard || structOpponenetRobotInfo.m_eSupportCard_2 == eOpponentSupportCard.DamageBoostCard))
				{
					GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(AssetBundles.LoadResource("prefabs3D/PowerCardEffect", typeof(GameObject)));
					gameObject.transform.parent = cardImg.transform;
					gameObject.transform.localPosition = new Vector3(5f, 9f, 0f);
					gameObject.transform.localScale = Vector3.one;
					gameObject.transform.rotation = Quaternion.identity;
				}
			}
			new_tag_bg.gameObject.SetActive(value: false);
			new_tag_text.gameObject.SetActive(value: false);
			off_price_bg.gameObject.SetActive(value: false);
			off_price_value.gameObject.SetActive(value: false);
			off_batch_bg.gameObject.SetActive(value: false);
			batch_value.gameObject.SetActive(value: false);
			new_tag_bg.gameObject.SetActive(value: false);
			new_tag_text.gameObject.SetActive(value: false);
			iap_price_value.gameObject.SetActive(value: false);
			if (isHidden)
			{
				promotion_icon.spriteName = "pramote_icon_game_modifire";
			}
			else
			{
				promotion_icon.spriteName = "pramote_icon_" + robotInfo.RobotCardType;
			}
			if (promotion_value != null)
			{
				// No promotions hides the whole badge through its parent icon; otherwise the label
				// shows the count.
				if (robotInfo.NoOfPromotionsDone <= 0)
				{
					promotion_value.parent.gameObject.SetActive(value: false);
				}
				else
				{
					promotion_value.GetComponent<UILabel>().text = robotInfo.NoOfPromotionsDone.ToString();
				}
			}
			m_EnergyBar.transform.gameObject.SetActive(value: false);
			if (level != null)
			{
				level.GetComponent<UILabel>().text = robotInfo.CurrentLevel.ToString();
			}
		}
	}

	/// <summary>
	/// Preview card built from basic info, with `type` set to POPUP. The level always reads "1",
	/// and price, quantity, tags, badge and energy bar are hidden.
	/// </summary>
	public void SetPopupCard(GameObject robotCardObj, StructRobotBasicInfo robotBasicInfo, bool OnlyRobotImage = false)
	{
		type = eCardType.POPUP;
		GetAllHandler(robotCardObj);
		RobotBattery.EnergyChanged -= EnergyChanged;
		m_RobotName = robotBasicInfo.robotName;
		card_title.GetComponent<Localize>().mTerm = m_RobotName + "_name";
		if (robotCardObj != null)
		{
			cardImg.spriteName = m_RobotName.ToString();
			card_frame.spriteName = robotBasicInfo.cardType.ToString();
			if (!cardImg.isValid)
			{
				cardImg.spriteName = "game_modifire";
			}
			if (card_title != null)
			{
				card_title.GetComponent<UILabel>().text = ScriptLocalization.Get(m_RobotName + "_name").ToUpper();
			}
			m_RobotDisplayName = ScriptLocalization.Get(m_RobotName + "_name");
			SetDamage(robotBasicInfo.damage);
			SetHealth(robotBasicInfo.health);
			if (level != null)
			{
				level.GetComponent<UILabel>().text = "1";
			}
			price_value.gameObject.SetActive(value: false);
			quantity_value.gameObject.SetActive(value: false);
			new_tag_bg.gameObject.SetActive(value: false);
			iap_price_value.gameObject.SetActive(value: false);
			off_price_bg.gameObject.SetActive(value: false);
			off_batch_bg.gameObject.SetActive(value: false);
			promotion_value.parent.gameObject.SetActive(value: false);
			m_EnergyBar.transform.gameObject.SetActive(value: false);
			// Image-only mode also hides the title and both stat labels, leaving the picture and
			// frame.
			if (OnlyRobotImage)
			{
				card_title.gameObject.SetActive(value: false);
				damage_value.gameObject.SetActive(value: false);
				health_value.gameObject.SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Synergy listing, with `type` always SYNERGY. Ownership means a quantity above zero and takes
	/// priority over pricing.
	/// </summary>
	public void SetSynergyCard(GameObject robotCardObj, StructRobotBasicInfo robotInfo, eCardType cardType = eCardType.SYNERGY)
	{
		type = eCardType.SYNERGY;
		GetAllHandler(robotCardObj);
		RobotBattery.EnergyChanged -= EnergyChanged;
		m_RobotName = robotInfo.robotName;
		card_title.GetComponent<Localize>().mTerm = m_RobotName + "_name";
		bool isOwned = SecureData.PlayerGameData.Instance.GetRobotCardQuantity(robotInfo.robotName) > 0;
		if (robotCardObj != null)
		{
			cardImg.spriteName = m_RobotName.ToString();
			card_frame.spriteName = robotInfo.cardType.ToString();
			SecureData.ShopData.ShopItemData itemDataFromItemName = SecureData.ShopData.Instance.GetItemDataFromItemName(m_RobotName.ToString());
			if (!cardImg.isValid)
			{
				cardImg.spriteName = "game_modifire";
			}
			if (card_title != null)
			{
				card_title.GetComponent<UILabel>().text = ScriptLocalization.Get(m_RobotName + "_name").ToUpper();
			}
			m_RobotDisplayName = ScriptLocalization.Get(m_RobotName + "_name");
			SetDamage(robotInfo.damage);
			SetHealth(robotInfo.health);
			quantity_value.gameObject.SetActive(value: false);
			promotion_value.parent.gameObject.SetActive(value: false);
			m_EnergyBar.transform.gameObject.SetActive(value: false);
			level.gameObject.SetActive(value: false);
			// The "new" tag shows only for items flagged new that the player does not own yet,
			// with its text localized from "new_text".
			if (itemDataFromItemName.m_bIsNew && !isOwned)
			{
				new_tag_bg.gameObject.SetActive(value: true);
				new_tag_text.GetComponent<UILabel>().text = ScriptLocalization.Get("new_text");
			}
			else
			{
				new_tag_bg.gameObject.SetActive(value: false);
			}
			// Owned robots show the localized "owned_text" in the off-price label and hide every
			// price label and discount badge.
			if (isOwned)
			{
				off_price_value.GetComponent<UILabel>().text = ScriptLocalization.Get("owned_text");
				iap_price_value.gameObject.SetActive(value: false);
				price_value.gameObject.SetActive(value: false);
				new_tag_bg.gameObject.SetActive(value: false);
				off_batch_bg.gameObject.SetActive(value: false);
			}
			else if (itemDataFromItemName.m_ePurchaseType == ePurchaseType.INAPP)
			{
				off_price_bg.gameObject.SetActive(value: false);
				iap_price_value.GetComponent<UILabel>().text = SecureData.ShopData.Instance.m_InappProductList[itemDataFromItemName.m_ProductID];
				price_value.gameObject.SetActive(value: false);
				if (itemDataFromItemName.m_bIsOnDiscount)
				{
					batch_value.GetComponent<UILabel>().text = itemDataFromItemName.m_strDiscountText.Trim() + "%\nOFF";
				}
				else
				{
					off_batch_bg.gameObject.SetActive(value: false);
				}
			}
			else if (itemDataFromItemName.m_ePurchaseType == ePurchaseType.DIGI_POINTS)
			{
				iap_price_value.gameObject.SetActive(value: false);
				if (itemDataFromItemName.m_DiscountInGrindCoins > 0)
				{
					batch_value.GetComponent<UILabel>().text = itemDataFromItemName.m_DiscountInGrindCoins + "%\nOFF";
					// Same discount arithmetic as the shop card, but drawn in black, e.g. 300 with
					// 10 off shows 270. The undiscounted branches print the plain amount after a
					// space with no colour code.
					price_value.GetComponent<UILabel>().text = Globals.sym_silver_coin + Globals.black_color + itemDataFromItemName.m_PriceInGrindCoins * (100 - itemDataFromItemName.m_DiscountInGrindCoins) / 100 + "[-]";
					off_price_bg.gameObject.SetActive(value: false);
				}
				else
				{
					price_value.GetComponent<UILabel>().text = Globals.sym_silver_coin + " " + itemDataFromItemName.m_PriceInGrindCoins;
					off_price_bg.gameObject.SetActive(value: false);
					off_batch_bg.gameObject.SetActive(value: false);
				}
			}
			else if (itemDataFromItemName.m_ePurchaseType == ePurchaseType.GRIND_COIN)
			{
				iap_price_value.gameObject.SetActive(value: false);
				if (itemDataFromItemName.m_bIsOnDiscount)
				{
					// As in the shop card, the discount text must parse as an integer or
					// Convert.ToInt32 throws.
					int discountPercent = Convert.ToInt32(itemDataFromItemName.m_strDiscountText.Trim());
					price_value.GetComponent<UILabel>().text = Globals.sym_gold_coin + Globals.black_color + itemDataFromItemName.m_PriceInCoins * (100 - discountPercent) / 100 + "[-]";
					batch_value.GetComponent<UILabel>().text = discountPercent + "%\nOFF";
					off_price_bg.gameObject.SetActive(value: false);
				}
				else
				{
					price_value.GetComponent<UILabel>().text = Globals.sym_gold_coin + " " + itemDataFromItemName.m_PriceInCoins;
					off_price_bg.gameObject.SetActive(value: false);
					off_batch_bg.gameObject.SetActive(value: false);
				}
			}
		}
	}

	public void SetCard(StructRobotBasicInfo info)
	{
	}

	/// <summary>
	/// The event's energy value is ignored; the bar is reread from the stored player info, and only
	/// when the event names this card's robot.
	/// </summary>
	private void EnergyChanged(eRobotCardName name, int energyLevel)
	{
		if (m_RobotName == name)
		{
			SetEnergyLevel();
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void SetEnergyLevel()
	{
		if (m_EnergyBar != null && m_PlayerRobotCardInfo != null)
		{
			m_EnergyBar.value = m_PlayerRobotCardInfo.Energy.LevelFilled;
		}
	}

	/// <summary>
	/// Shows the highlight bar over the energy a cost would use. It needs GetAllHandler to have run
	/// and the overlay to carry TweenScale and TweenAlpha components.
	/// </summary>
	public void AnimateEnergyBar(int EnergyCost)
	{
		m_EnergyBarAnim.gameObject.SetActive(value: true);
		m_EnergyBarAnim.value = 1f;
		// Eleven pixels per energy unit, so a cost of 3 gives a 33-wide fill.
		Utility.FindTransform(m_EnergyBarAnim.transform, "filled_bar").GetComponent<UISprite>().width = 11 * EnergyCost;
		// X moves 5.5 per cost unit beyond the first, plus 11 per unit left after paying. With
		// cost 3 and bar value 0.7 (7 of 10 units): -50 + 2 * 5.5 = -39, then -39 + (7 - 3) * 11 =
		// 5.
		float highlightX = -50f + (EnergyCost - 1) * 5.5f;
		highlightX += (m_EnergyBar.value * 10f - EnergyCost) * 11f;
		Vector3 localPosition = m_EnergyBarAnim.transform.localPosition;
		localPosition.x = highlightX;
		m_EnergyBarAnim.transform.localPosition = localPosition;
		TweenScale scaleTween = m_EnergyBarAnim.gameObject.GetComponent<TweenScale>();
		scaleTween.enabled = true;
		// Both tweens are rewound before playing, so repeated calls restart the pulse from the
		// beginning instead of resuming it.
		scaleTween.ResetToBeginning();
		scaleTween.PlayForward();
		TweenAlpha alphaTween = m_EnergyBarAnim.gameObject.GetComponent<TweenAlpha>();
		alphaTween.enabled = true;
		alphaTween.ResetToBeginning();
		alphaTween.PlayForward();
	}

	/// <summary>
	/// Tints only the robot image, not the frame or labels, and needs the cached references from
	/// GetAllHandler.
	/// </summary>
	public void setCardColor(Color newClr)
	{
		cardImg.color = newClr;
	}
}
