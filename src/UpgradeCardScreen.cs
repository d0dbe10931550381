/*
 * Shows one owned robot card for upgrading: its name, level and XP bar, rank, damage and health
 * with next-rank and maximum values, three special-power slots and the robot's support cards.
 * Start calls GetAllHandler, which finds every widget by child name once and then hides the
 * screen. ShowScreen passes the robot name through SetParam into cardInfo and calls ShowCard,
 * which rebuilds the labels and, when asked, the big card and support icons. Buttons open purchase
 * popups or promote the card, and the purchase-success event writes a bought upgrade into
 * cardInfo, saves it and redraws. A promotion plays a rank-up sequence timed by Invoke calls and
 * animation callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZalreLia;
using I2.Loc;

public class UpgradeCardScreen : BaseScreen, IScreen
{
    /// <summary>
    /// Set only by SetParam. It is null when the robot is not owned, and then ShowCard hides the
    /// screen.
    /// </summary>
    PlayerRobotCardInfo cardInfo = null;
    Transform card_holder;
    UIGrid support_cards_holder;
    BigRobotCardHandler robot_card_handler;
    UILabel robotName;
    UILabel robotAbilityDisp;
    UILabel levelText;
    UIProgressBar xpBar;
    UILabel xpProgressText;
	UILabel damage_title;
	UILabel health_title;
	UILabel rank_title;
    UILabel damage;
    UILabel health;
	UILabel rank;
    UILabel extraCardsValue;
    UILabel extraCardsText;
    Transform skill_1;
    Transform skill_2;
    Transform skill_3;
	UIProgressBar skillBar_1;
	UIProgressBar skillBar_2;
	UIProgressBar skillBar_3;
	UIButton skillButton_1;
	UIButton skillButton_2;
    UIButton skillButton_3;
    UIButton skillUnlockButton_2;
    UIButton skillUnlockButton_3;
    UIButton promoteButton;
    Transform promoteAnim;

    UIButton synergyButton;
    UIGrid gridArrow;
    UIGrid gridUpgradeValue;
    UIGrid gridParam;
    UIGrid gridParamValue;
    UILabel upgradeDamage;
    UILabel upgradeHealth;
    UILabel upgradeRank;
    Transform next_heading;
    Transform max_heading;
    UIGrid gridMaxValue;
    UILabel maxRank;
    UILabel maxDamage;
    UILabel maxHealth;
    UILabel support_cards_text;
    UILabel max_rankup_achieved_text;

    Transform rank_up_anim;
    UILabel rank_up_damage;
    UILabel rank_up_health;
    UILabel rank_up_rank;
    UILabel rank_up_upgrade_damage;
    UILabel rank_up_upgrade_health;
    UILabel rank_up_upgrade_rank;
    Transform rank_up_arrow_grid;
    Transform rank_up_trans_bg;
	Transform rank_up_param_anim_rank;
	Transform rank_up_param_anim_damage;
	Transform rank_up_param_anim_health;

	/// <summary>
	/// Stays none when SetParam's lookup finds no owned card, so the name and cardInfo are set or
	/// cleared together.
	/// </summary>
	eRobotCardName robotCardName = eRobotCardName.none;
    /// <summary>
    /// Set after GetAllHandler has found the widgets. ShowCard returns early while this is false
    /// and a robot is already chosen, because the widget fields would still be null.
    /// </summary>
    bool bStartDone;

    /// <summary>
    /// Fallback promote effects for the rank, damage and health labels, at indexes 0, 1 and 2. They
    /// are filled and used only when the scene has no rank_up_anim object.
    /// </summary>
    TweenScale[] RankUpScale = new TweenScale[3];
    TweenAlpha[] RankUpAlpha = new TweenAlpha[3];
    /// <summary>
    /// normalClr tints a stat at or below its MaxAPs value, and greenClr tints a stat above it.
    /// ShowCard and EndRankUpAnim both apply these colours.
    /// </summary>
    Color normalClr = new Color(0.73f, 0.72f, 0.75f);
    Color greenClr = new Color(0.33f, 0.94f, 0.47f);
    /// <summary>
    /// Captured once in GetAllHandler, before any layout change. At Elite5 the max heading and max
    /// grid move into the next-rank heading and grid positions, and below Elite5 they return to
    /// their own positions.
    /// </summary>
    Vector3 nextPos;
    Vector3 maxPos;
    Vector3 nextHeadingPos;
    Vector3 maxHeadingPos;

    // Use this for initialization
    void Start()
    {
        // The base setup runs first. GetAllHandler then finishes by deactivating this object, so
        // the screen stays hidden until ShowCard turns it on.
        base.Start();
        GetAllHandler();
        bStartDone = true;
    }

    void OnEnable()
    {
        // The handler is subscribed only while the screen is enabled, and OnDisable removes it, so
        // purchases made elsewhere while the screen is hidden are not applied here.
        SecureData.InAppPurchase.purchaseSuccessfull += purchaseSuccessfull;
    }

    void OnDisable()
    {
        SecureData.InAppPurchase.purchaseSuccessfull -= purchaseSuccessfull;
    }

    /// <summary>
    /// Runs for every successful purchase and branches on the shop item's category: special-power
    /// upgrade, support card, robot card or special-power unlock. The special-power branches also
    /// need a loaded cardInfo. Each branch changes saved data and then refreshes only the affected
    /// widgets.
    /// </summary>
    void purchaseSuccessfull(string purchaseId, ePurchaseType m_purchaseType)
    {
        Debug.Log("purchaseSuccessfull purchaseId>>" + purchaseId);
        SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemData(purchaseId);

        if (cardInfo != null && itemData.m_ProductCategory == eProductCategory.SP_UPGRADE)
        {
            // The item name is split at "_" plus the upper-case card type, and the part before
            // that is parsed case-insensitively as the power type. For example, an item named
            // SP_2_ followed by this card's upper-case type yields SP_2.
            string[] separator = { "_" + cardInfo.RobotCardType.ToString().ToUpper() };
            string[] nameParts = itemData.m_ItemName.Split(separator, StringSplitOptions.None);
            eSpecialPowerType spType = (eSpecialPowerType)Enum.Parse(typeof(eSpecialPowerType), nameParts[0], true);
            // The upgrade is applied only to a power whose enum index does not exceed the unlocked
            // level. An upgrade for a still-locked slot changes nothing.
            if ((int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel >= (int)spType)
            {
                // A product id containing "full", or a purchase type whose value is 0, jumps the
                // level straight to 10. Ten is the top of the scale, because ShowCard fills the
                // skill bars with DamageLevel / 10. Any other purchase type raises the level by
                // one.
                if (purchaseId.Contains("full"))
                {
                    cardInfo.m_objSpecialPower.SpecialPowerInfoList[(int)spType].DamageLevel = 10;
                }
                else if ((int)m_purchaseType == 0)
                {
                    cardInfo.m_objSpecialPower.SpecialPowerInfoList[(int)spType].DamageLevel = 10;
                }
                else
                {
                    cardInfo.m_objSpecialPower.SpecialPowerInfoList[(int)spType].DamageLevel++;
                }
                // The data is saved before the redraw. ShowCard(false) updates the labels and bars
                // but keeps the existing card object and support icons.
                cardInfo.SaveToPrefs();
                ShowCard(false);
                // StatsData keeps the highest special-power level reached across cards. Its
                // achievement check runs only when this purchase sets a new highest level.
                if (StatsData.Instance.MaxSPLevel < cardInfo.m_objSpecialPower.SpecialPowerInfoList[(int)spType].DamageLevel)
                {
                    StatsData.Instance.MaxSPLevel = cardInfo.m_objSpecialPower.SpecialPowerInfoList[(int)spType].DamageLevel;
                    StatsData.Instance.AchievementSPUpgrade();
                }
                // When the level is below 10 and when it is exactly 10, the popup for the same
                // product opens again with this card and power index.
                if (cardInfo.m_objSpecialPower.SpecialPowerInfoList[(int)spType].DamageLevel < 10f)
                {
                    SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(itemData.m_ProductID, ePurchaseType.NONE, cardInfo, (int)spType, null, null, false, "test");
                }
                else if (cardInfo.m_objSpecialPower.SpecialPowerInfoList[(int)spType].DamageLevel == 10f)
                {
                    SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(itemData.m_ProductID, ePurchaseType.NONE, cardInfo, (int)spType, null, null, false, "test");
                }
                // The quest system receives the level as it stands after this purchase.
                QuestTarget.FireOnUpgradeSPEvent(cardInfo.m_eRobotName, spType, cardInfo.m_objSpecialPower.SpecialPowerInfoList[(int)spType].DamageLevel);
            }
        }
        else if (itemData.m_ProductCategory == eProductCategory.SUPPORT_CARD)
        {
            // The support icons are named after their shop item names, so the bought card's icon
            // is found by that name under the holder.
            GameObject cardHolderTemp = Utility.FindTransform(support_cards_holder.transform, itemData.m_ItemName).gameObject;
            if (cardHolderTemp != null)
            {
                // The item name doubles as the eSupportCardID enum name.
                eSupportCardID id = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), itemData.m_ItemName);
                StructSupportCard cardDetail = SupportCardInfo.Instance.GetSupportCardDetail(id);
                cardHolderTemp.GetComponent<SupportCardHandler>().SetCardIcon(cardHolderTemp, cardDetail, eCardType.UPGRADE);

                cardInfo.SaveToPrefs();
                ShowCard(false);
                // This recounts how many of the robot's support cards the player owns, using the
                // same rule as ShowCard. For example, two owned cards show "2/3" in the colour
                // tag.
                List<StructSupportCard> lstCards = SupportCardInfo.Instance.GetSupportCardListForRobot(robotCardName);
                if (lstCards != null && lstCards.Count > 0)
                {
                    int ownedSupportCardCount = 0;
                    for (int i = 0; i < lstCards.Count; i++)
                    {
                        if (SecureData.PlayerGameData.Instance.GetSupportCardQuantity(lstCards[i].SupportCardId) > 0)
                        {
                            ownedSupportCardCount ++;
                        }
                    }
                    support_cards_text.text = ScriptLocalization.Get("active_powercard_text").ToUpper() + " [ffc441]" + ownedSupportCardCount + "/3[-]";
                }
            }
        }
        else if (itemData.m_ProductCategory == eProductCategory.ROBOT_CARD)
        {
            // Runs the same path as the promote button. Whether that promotes or reopens the
            // purchase popup depends on ExtraCards at that moment.
            PromotePressed(null);
        }
        else if (cardInfo != null && itemData.m_ProductCategory == eProductCategory.SP_UNLOCK)
        {
            // SP_2 is checked first. Each matching branch raises the unlock level, saves, redraws
            // that slot, and then offers the power's "_FULL" upgrade product, passing index 1 for
            // SP_2 or 2 for SP_3.
            if (itemData.m_ItemName.Contains(eSpecialPowerType.SP_2.ToString()))
            {
                cardInfo.m_objSpecialPower.MaxSPUnlockLevel = eSpecialPowerType.SP_2;
                cardInfo.m_objSpecialPower.SaveToPrefs();
                SetSkill(skill_2, (int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel >= (int)eSpecialPowerType.SP_2);
                string productName = eSpecialPowerType.SP_2.ToString() + "_" + cardInfo.RobotCardType.ToString().ToUpper() + "_FULL";
                Debug.Log("productName " + productName);
                SecureData.ShopData.ShopItemData fullItemData = SecureData.ShopData.Instance.GetItemDataFromItemName(productName);
                SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(fullItemData.m_ProductID, ePurchaseType.NONE, cardInfo, 1, null, null);
            }
            else if (itemData.m_ItemName.Contains(eSpecialPowerType.SP_3.ToString()))
            {
                cardInfo.m_objSpecialPower.MaxSPUnlockLevel = eSpecialPowerType.SP_3;
                cardInfo.m_objSpecialPower.SaveToPrefs();
                SetSkill(skill_3, (int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel >= (int)eSpecialPowerType.SP_3);
                string productName = eSpecialPowerType.SP_3.ToString() + "_" + cardInfo.RobotCardType.ToString().ToUpper() + "_FULL";
                Debug.Log("productName " + productName);
                SecureData.ShopData.ShopItemData fullItemData = SecureData.ShopData.Instance.GetItemDataFromItemName(productName);
                SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(fullItemData.m_ProductID, ePurchaseType.NONE, cardInfo, 2, null, null);
            }
            // This fires for every unlock purchase with the current unlock level, even when
            // neither name check matched and the level stayed the same.
            QuestTarget.FireOnUnlockSPEvent(cardInfo.m_eRobotName, cardInfo.m_objSpecialPower.MaxSPUnlockLevel);
        }
    }

    /// <summary>
    /// Every widget is found by its child name through Utility.FindTransform. Lookups for labels
    /// that share names, such as "0_rank_value", start from their own grid so that the right copy
    /// is found. This must run before ShowCard, which uses all of these fields without null checks.
    /// </summary>
    public void GetAllHandler()
    {
        card_holder = Utility.FindTransform(transform, "card_holder");
        support_cards_holder = Utility.FindTransform(transform, "support_cards_holder").GetComponent<UIGrid>();

        robotName = Utility.FindTransform(transform, "robot_name").GetComponent<UILabel>();
        robotAbilityDisp = Utility.FindTransform(transform, "robot_ability_disp").GetComponent<UILabel>();
        levelText = Utility.FindTransform(transform, "level").GetComponent<UILabel>();
        xpBar = Utility.FindTransform(transform, "xp_bar").GetComponent<UIProgressBar>();
        xpProgressText = Utility.FindTransform(transform, "xp_progress").GetComponent<UILabel>();

        Transform gridParamTransform = Utility.FindTransform(transform, "grid_param");
        rank_title = Utility.FindTransform(gridParamTransform, "0_rank").GetComponent<UILabel>();
        damage_title = Utility.FindTransform(gridParamTransform, "1_damage").GetComponent<UILabel>();
        health_title = Utility.FindTransform(gridParamTransform, "2_health").GetComponent<UILabel>();

        Transform gridParamValueTransform = Utility.FindTransform(transform, "grid_param_value");
        rank = Utility.FindTransform(gridParamValueTransform, "0_rank_value").GetComponent<UILabel>();
        damage = Utility.FindTransform(gridParamValueTransform, "1_damage_value").GetComponent<UILabel>();
        health = Utility.FindTransform(gridParamValueTransform, "2_health_value").GetComponent<UILabel>();
        extraCardsValue = Utility.FindTransform(transform, "extra_cards_value").GetComponent<UILabel>();
        extraCardsText = Utility.FindTransform(transform, "extra_cards").GetComponent<UILabel>();
        max_rankup_achieved_text = Utility.FindTransform(transform, "max_rankup_achieved").GetComponent<UILabel>();

        Transform skillTransform = Utility.FindTransform(transform, "grid_skills");
        skill_1 = Utility.FindTransform(skillTransform, "skill_1");
		skill_2 = Utility.FindTransform(skillTransform, "skill_2");
		skill_3 = Utility.FindTransform(skillTransform, "skill_3");

		skillBar_1 = Utility.FindTransform(skill_1, "bar").GetComponent<UIProgressBar>();
		skillBar_2 = Utility.FindTransform(skill_2, "bar").GetComponent<UIProgressBar>();
		skillBar_3 = Utility.FindTransform(skill_3, "bar").GetComponent<UIProgressBar>();

		skillButton_1 = skill_1.GetComponent<UIButton>();
		skillButton_2 = skill_2.GetComponent<UIButton>();
		skillButton_3 = skill_3.GetComponent<UIButton>();

		// methodIndex stores each slot's power index. SkillPressed and SetSkill cast it to
		// eSpecialPowerType, so slot 1 maps to SP_1 (0), slot 2 to SP_2 (1) and slot 3 to SP_3
		// (2).
		skillButton_1.methodIndex = 0;
		skillButton_2.methodIndex = 1;
		skillButton_3.methodIndex = 2;

		// Click handlers are added here once per Start. ShowCard adds only the card and
		// support-icon handlers, which it creates again on each rebuild.
		UIEventListener.Get( skillButton_1.gameObject ).onClick += SkillPressed;
        UIEventListener.Get(skillButton_2.gameObject).onClick += SkillPressed;
        UIEventListener.Get(skillButton_3.gameObject).onClick += SkillPressed;

        promoteButton = Utility.FindTransform(transform, "promote_button").GetComponent<UIButton>();
		UIEventListener.Get(promoteButton.gameObject).onClick += PromotePressed;
        promoteAnim = Utility.FindTransform(promoteButton.transform, "button_anim");

        synergyButton = Utility.FindTransform(transform, "synergy_button").GetComponent<UIButton>();
        UIEventListener.Get(synergyButton.gameObject).onClick += SynergyPressed;

        gridArrow = Utility.FindTransform(transform, "grid_arrow").GetComponent<UIGrid>();
        gridUpgradeValue = Utility.FindTransform(transform, "grid_upgrade_value").GetComponent<UIGrid>();
        gridParam = Utility.FindTransform(transform, "grid_param").GetComponent<UIGrid>();
        gridParamValue = Utility.FindTransform(transform, "grid_param_value").GetComponent<UIGrid>();
        upgradeRank = Utility.FindTransform(gridUpgradeValue.transform, "0_rank_value").GetComponent<UILabel>();
        upgradeDamage = Utility.FindTransform(gridUpgradeValue.transform, "1_damage_value").GetComponent<UILabel>();
        upgradeHealth = Utility.FindTransform(gridUpgradeValue.transform, "2_health_value").GetComponent<UILabel>();

        // support_cards_text is looked up under m_Center rather than this transform. It starts as
        // the plain heading, and an "owned/3" count is appended once a robot's cards are listed.
        support_cards_text = Utility.FindTransform(m_Center, "support_cards").GetComponent<UILabel>();
        support_cards_text.text = ScriptLocalization.Get("active_powercard_text").ToUpper();

        next_heading = Utility.FindTransform(transform, "upgrade_heading");
        max_heading = Utility.FindTransform(transform, "max_heading");
        gridMaxValue = Utility.FindTransform(transform, "grid_max_value").GetComponent<UIGrid>();
        maxRank = Utility.FindTransform(gridMaxValue.transform, "0_rank_value").GetComponent<UILabel>();
        maxDamage = Utility.FindTransform(gridMaxValue.transform, "1_damage_value").GetComponent<UILabel>();
        maxHealth = Utility.FindTransform(gridMaxValue.transform, "2_health_value").GetComponent<UILabel>();
        // Original positions are saved before ShowCard or EndRankUpAnim move anything, so both can
        // restore them later.
        nextHeadingPos = next_heading.localPosition;
        maxHeadingPos = max_heading.localPosition;
        nextPos = gridUpgradeValue.transform.localPosition;
        maxPos = gridMaxValue.transform.localPosition;
        // The full rank-up animation is optional. When present, its own value grids, arrow grid
        // and per-stat effect children are cached, and the animation and its background start
        // hidden.
        Transform rank_up_anim_parent = Utility.FindTransform(m_Center, "rank_up_anim");
        if (rank_up_anim_parent != null)
        {
            rank_up_anim = Utility.FindTransform(rank_up_anim_parent, "anim");
            rank_up_trans_bg = Utility.FindTransform(transform, "rank_up_trans_bg");
            Transform gridParamValueAnim = Utility.FindTransform(rank_up_anim, "grid_param_value");
            Transform gridUpgradeValueAnim = Utility.FindTransform(rank_up_anim, "grid_upgrade_value");
            rank_up_arrow_grid = Utility.FindTransform(rank_up_anim, "grid_arrow");
            if (gridParamValueAnim != null)
            {
                rank_up_rank = Utility.FindTransform(gridParamValueAnim.transform, "0_rank_value").GetComponent<UILabel>();
                rank_up_damage = Utility.FindTransform(gridParamValueAnim.transform, "1_damage_value").GetComponent<UILabel>();
                rank_up_health = Utility.FindTransform(gridParamValueAnim.transform, "2_health_value").GetComponent<UILabel>();
                rank_up_param_anim_rank = Utility.FindTransform(rank_up_rank.transform, "anim_rank");
                rank_up_param_anim_damage = Utility.FindTransform(rank_up_damage.transform, "anim_damage");
                rank_up_param_anim_health = Utility.FindTransform(rank_up_health.transform, "anim_health");
            }
            if (gridUpgradeValueAnim != null)
            {
                rank_up_upgrade_rank = Utility.FindTransform(gridUpgradeValueAnim.transform, "0_rank_value").GetComponent<UILabel>();
                rank_up_upgrade_damage = Utility.FindTransform(gridUpgradeValueAnim.transform, "1_damage_value").GetComponent<UILabel>();
                rank_up_upgrade_health = Utility.FindTransform(gridUpgradeValueAnim.transform, "2_health_value").GetComponent<UILabel>();
            }
            rank_up_anim.gameObject.SetActive(false);
            rank_up_trans_bg.gameObject.SetActive(false);
        }
        // Without the full animation, each stat label needs a child named promoteAnim1,
        // promoteAnim2 or promoteAnim3 carrying TweenScale and TweenAlpha. These effects start
        // hidden and are played by ShowAnimationOnUpgrade.
        if (rank_up_anim == null)
        {
            RankUpScale[0] = rank.transform.Find("promoteAnim1").GetComponent<TweenScale>();
            RankUpAlpha[0] = rank.transform.Find("promoteAnim1").GetComponent<TweenAlpha>();

            RankUpScale[1] = damage.transform.Find("promoteAnim2").GetComponent<TweenScale>();
            RankUpAlpha[1] = damage.transform.Find("promoteAnim2").GetComponent<TweenAlpha>();

            RankUpScale[2] = health.transform.Find("promoteAnim3").GetComponent<TweenScale>();
            RankUpAlpha[2] = health.transform.Find("promoteAnim3").GetComponent<TweenAlpha>();
            for (int i = 0; i < 3; ++i)
            {
                RankUpAlpha[i].gameObject.SetActive(false);
            }
        }
        // The screen starts hidden, and ShowCard activates it when a card is loaded.
        this.gameObject.SetActive(false);
    }

	/// <summary>
	/// Switches one skill slot between its unlocked and locked look: the bar, the enabled or
	/// disabled icon, the "unlock at level" text, and grey or white colours. It reads cardInfo and
	/// the slot button's methodIndex, so cardInfo must be non-null.
	/// </summary>
	void SetSkill( Transform skill,bool bEnabled )
	{
		UIProgressBar bar = Utility.FindTransform( skill,"bar").GetComponent<UIProgressBar>();
		UIButton button = skill.GetComponent<UIButton>();
        UISprite line = Utility.FindTransform(skill, "line").GetComponent<UISprite>();
        UIButton icon = Utility.FindTransform(skill, "skill_icon").GetComponent<UIButton>();
		UISprite iconEnabled = Utility.FindTransform( skill,"skill_icon_enabled").GetComponent<UISprite>();
		UISprite iconDisable = Utility.FindTransform( skill,"skill_icon_disabled").GetComponent<UISprite>();
		UILabel skillName = Utility.FindTransform( skill,"skill_name").GetComponent<UILabel>();
		UILabel skillUnlock = Utility.FindTransform( skill,"skill_unlock").GetComponent<UILabel>();
        // The unlock level shown comes from the slot's power index and this card's type.
        skillUnlock.text = string.Format(ScriptLocalization.Get("unlock_at_level_text"),
                                    GameCalculation.Instance.GetUnlockLevel((eSpecialPowerType)button.methodIndex, cardInfo.RobotCardType));
        bar.gameObject.SetActive(bEnabled);
		iconEnabled.gameObject.SetActive(bEnabled);
		iconDisable.gameObject.SetActive(!bEnabled);
		skillUnlock.gameObject.SetActive(!bEnabled);
		Color disabledClr = new Color(0.66f,0.66f,0.66f);
		skillName.color= bEnabled ? Color.white : disabledClr;
		// The title key is built from the robot name and the one-based slot number. For example,
		// methodIndex 1 gives "<robot>_sp2_title".
		skillName.text = ScriptLocalization.Get(cardInfo.m_eRobotName + "_sp" + (button.methodIndex + 1) + "_title");
		line.color= bEnabled ? Color.white : disabledClr;
		button.SetState(bEnabled?UIButtonColor.State.Normal:UIButtonColor.State.Disabled,true);
		icon.SetState(bEnabled?UIButtonColor.State.Normal:UIButtonColor.State.Disabled,true);
        icon.isEnabled = bEnabled;

		// The unlock and upgrade tags are optional children, so each is toggled only if found.
		Transform unlock_tag = Utility.FindTransform( skill,"skill_unlock_tag");
		if( unlock_tag != null )
		{
			unlock_tag.gameObject.SetActive(!bEnabled);	
		}
		Transform upgrade_tag = Utility.FindTransform( skill,"skill_upgrade_tag");
		if( upgrade_tag != null )
		{
			upgrade_tag.gameObject.SetActive(bEnabled);	
		}
    }

	/// <summary>
	/// Decides what a skill click does. A locked SP_2 offers its unlock product. A locked SP_3
	/// either explains that SP_2 must come first or offers its own unlock product. Any unlocked
	/// slot, including SP_1, offers the upgrade product for that power and card type.
	/// </summary>
	void SkillPressed( GameObject obj )
	{
		UIButton button = obj.GetComponent<UIButton>();
		eSpecialPowerType skillIndex = (eSpecialPowerType)button.methodIndex;

		// MaxSPUnlockLevel below 1 means only SP_1 is open.
		if( skillIndex == eSpecialPowerType.SP_2 && (int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel < 1 )
		{
			Debug.Log("start sp2 unlock purchase...");
            string productName = skillIndex.ToString() + "_" + cardInfo.RobotCardType.ToString().ToUpper()+ "_UNLOCK";
            SecureData.ShopData.ShopItemData itemData1 = SecureData.ShopData.Instance.GetItemDataFromItemName(productName);
            SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(itemData1.m_ProductID, ePurchaseType.NONE, cardInfo, (int)skillIndex, null, null);

        }
		else if( skillIndex == eSpecialPowerType.SP_3 && (int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel < 2 )
		{
            // SP_3 cannot be unlocked while SP_2 is still locked, so an information popup is shown
            // instead of a purchase.
            if ((int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel < 1)
            {
                Debug.Log("sp2 is locked ");
                string[] buttonMessages = { ScriptLocalization.Get("ok_text").ToUpper() };
                PopUpController.ButtonStates[] buttonStates = new PopUpController.ButtonStates[1];
                GameObject gameObject = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/LaurenImage", typeof(GameObject)));

                // In the localized message, "*" becomes the slot number 2 and "~" becomes this
                // robot's SP_2 title.
                string contentMsg = ScriptLocalization.Get("sp2_locked_msg").Replace("*", "2");

                contentMsg = contentMsg.Replace("~", ScriptLocalization.Get(cardInfo.m_eRobotName + "_sp2_title"));

                PopUpController.Instance.ShowImgMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("sp2_locked_title"),
                    contentMsg, null, null, false, buttonMessages, buttonStates, gameObject.transform);
            }
            else
            {
                string productName = skillIndex.ToString() + "_" + cardInfo.RobotCardType.ToString().ToUpper() + "_UNLOCK";
                SecureData.ShopData.ShopItemData itemData1 = SecureData.ShopData.Instance.GetItemDataFromItemName(productName);
                SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(itemData1.m_ProductID, ePurchaseType.NONE, cardInfo, (int)skillIndex, null, null);
                Debug.Log("start sp3 unlock purchase...");
            }
		}
		else
		{
			// The special-skills exploration flag is set once, and only after both synergy flags
			// are already 1. It then grants the achievement and saves the stats.
			if( StatsData.Instance.ExporeSpecialSkills == 0 
				&& StatsData.Instance.ExporeSynergyBible == 1
				&& StatsData.Instance.ExporeSynergy == 1)
			{
				StatsData.Instance.ExporeSpecialSkills = 1;
                StatsData.Instance.AchievementWithLevelID(ACHIEVEMENTS.Neural_Linking, 1, null, LEVEL.LEVEL_3);
				StatsData.Instance.SaveToPrefs();				
			}

            // Upgrade products are named "<power>_<TYPE>" with no suffix. Unlock products add
            // "_UNLOCK", and maxed upgrades add "_FULL".
            string productName = skillIndex.ToString() + "_" + cardInfo.RobotCardType.ToString().ToUpper();
            Debug.Log("productName " + productName);
            Globals.PlayButtionClickSounds( eGroopName.MenuSFX, (skillIndex == eSpecialPowerType.SP_1) ? eSoundName.T3_sfx_sp1_active : ((skillIndex == eSpecialPowerType.SP_2) ? eSoundName.T3_sfx_sp2_active : eSoundName.T3_sfx_sp3_active));


            SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemDataFromItemName(productName);
            SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(itemData.m_ProductID, ePurchaseType.NONE, cardInfo, (int)skillIndex, null, null);
		}
	}

    /// <summary>
    /// During FTUE, the widgets that ProcessFtue moved are restored first. A promotion needs at
    /// least one extra card and a rank below Elite5. With no extra cards it opens the robot-card
    /// purchase instead, and at Elite5 it does nothing.
    /// </summary>
    void PromotePressed(GameObject obj)
    {
        if (Globals.IsFTUEActive)
        {
			ResetToOriginal ();
        }

        if (cardInfo != null)
        {
            if (cardInfo.ExtraCards > 0 && cardInfo.RobotRank < eRobotRanks.Elite5)
            {
                // The old current and next-rank texts are copied into the animation labels before
                // the stats change, so the animation starts from the pre-promotion values.
                if (rank_up_anim != null)
                {
                    rank_up_rank.text = rank.text;
                    rank_up_damage.text = damage.text;
                    rank_up_health.text = health.text;
                    rank_up_upgrade_rank.text = upgradeRank.text;
                    rank_up_upgrade_damage.text = upgradeDamage.text;
                    rank_up_upgrade_health.text = upgradeHealth.text;
                }


                Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);

                // The stats promotion counter and its achievement are updated only on this card's
                // first promotion.
                cardInfo.NoOfPromotionsDone++;
                if (cardInfo.NoOfPromotionsDone == 1)
                {
                    StatsData.Instance.PromotionCount++;
                    StatsData.Instance.AchievementPromotion();
                }

                // The rank goes up first, so the multiplier is looked up for the new rank. This is
                // the same factor ShowCard used for the preview. For example, Power 200 with a
                // factor of 1.1 previewed "220", and promoting applies that factor to damage and
                // health.
                cardInfo.RobotRank += 1;
                cardInfo.UpdateRobotHealthByPercentage(GameCalculation.Instance.GetPromotionMulFac(cardInfo.RobotRank, cardInfo.RobotCardType));
                cardInfo.UpdateRobotDamageByPercentage(GameCalculation.Instance.GetPromotionMulFac(cardInfo.RobotRank, cardInfo.RobotCardType));

                // One copy of this robot card is spent from the player's inventory.
                SecureData.PlayerGameData.Instance.DecreaseRobotCardByValue(cardInfo.m_eRobotName, 1);
                QuestTarget.FireOnRobotRankUpEvent(cardInfo.m_eRobotName, cardInfo.RobotRank);

                // The order matters. The fallback effects play, then ShowCard rebuilds the card
                // with the new values, and the data is saved. StartRankUpAnim runs last, because
                // OnScaleAnimFinished later reads the updated labels.
                ShowAnimationOnUpgrade();
                ShowCard(true);
                cardInfo.SaveToPrefs();
				if (!Globals.IsFTUEActive) {			
					ZalreLiaManager.SendAnalyticsEvent ("Upgrade_Robot", cardInfo.m_eRobotName + ";Promote;Promote_Rank_" + cardInfo.RobotRank + ";;" + cardInfo.CurrentLevel);
					ZalreLiaManager.SendAnalyticsEvent ("Upgrade_Robot_Clicked", m_MainMenuController.CurrentScreenName + ";Yes");
				}

                StartRankUpAnim();
            }
            else if (cardInfo.ExtraCards <= 0 && cardInfo.RobotRank < eRobotRanks.Elite5)
            {
                Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
                // The robot's shop item is looked up by its enum name. If no item exists, nothing
                // is shown.
                SecureData.ShopData.ShopItemData itemData = SecureData.ShopData.Instance.GetItemDataFromItemName(cardInfo.m_eRobotName.ToString());

                if (itemData != null)
                {
                    string title = ScriptLocalization.Get("promote_text").ToUpper();
                    string message = string.Format(ScriptLocalization.Get("rankup_description"), cardInfo.RobotDisplayName.ToUpper());


					// During FTUE the popup is opened with the GOLD_POINTS purchase type.
					// Otherwise it uses NONE.
					if (Globals.IsFTUEActive)
					{
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(itemData.m_ProductID, ePurchaseType.GOLD_POINTS, cardInfo, 0, title, message, true);
					}
					else
					{
						SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(itemData.m_ProductID, ePurchaseType.NONE, cardInfo, 0, title, message, true);
					}

                }
            }
        }
    }

    /// <summary>
    /// Called when the rank-up ends at FTUE checkpoint 4, state 2. It puts the card panel back to
    /// depth 78, logs the step, and moves the tutorial on to checkpoint 5, state 1.
    /// </summary>
    void ProcessFtueOnUpgrade()
    {
        card_holder.gameObject.GetComponent<UIPanel>().depth = 78;

        ZalreLia.ZalreLiaManager.SendAnalyticsEvent("FTUE", "Promote_Robot;" + cardInfo.m_eRobotName.ToString());
        FtueController.Instance.m_FtueCheckPoint = FTUE_CHECKPOINT.CHECKPOINT_5;
        FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_1;
        FtueController.Instance.ProcessCheckPoint();
    }

    void SynergyPressed(GameObject obj)
    {
        if (cardInfo != null)
        {
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_synergy_active);
            // Pushes the synergy screen with this robot's name as its parameter.
            m_MainMenuController.PushScreen("own_robot_synergy_screen", robotCardName, true, true);
        }
    }

    /// <summary>
    /// Rebuilds the whole screen from cardInfo. With bDestroyCard it also replaces the big card
    /// object and all support icons, while false only refreshes labels, bars and visibility. If
    /// cardInfo is null, the screen is hidden.
    /// </summary>
    public void ShowCard(bool bDestroyCard = true)
    {
        if (!bStartDone && robotCardName != eRobotCardName.none)
            return;
        if (cardInfo != null)
        {
            gameObject.SetActive(true);

            // Special-power levels are refreshed before the skill bars read them.
            cardInfo.UpdateSpecialPowerLevel();

            // Any rank-up overlay left from an earlier promotion is hidden before the values are
            // redrawn.
            if (rank_up_trans_bg != null)
            {
                rank_up_trans_bg.gameObject.SetActive(false);
            }
            if (rank_up_anim != null)
            {
                rank_up_anim.gameObject.SetActive(false);
            }

            robotName.text = ScriptLocalization.Get(GameProgressionController.Instance.GetRobotCardBasicInfo(robotCardName).robotName + "_name").ToUpper();
            robotAbilityDisp.text = ScriptLocalization.Get("ability_text") + " : " + ScriptLocalization.Get(robotCardName + "_ability_text");


            levelText.text = string.Format(ScriptLocalization.Get("level_no_upgrade_card_text"), cardInfo.CurrentLevel.ToString() + "/" + cardInfo.MaxlevelUp);
            Debug.LogError(levelText.text);

            gridParam.gameObject.SetActive(true);
            gridParamValue.gameObject.SetActive(true);

            string strProgTxt = string.Empty;
            float percentage = 1.0f;
            
            if (cardInfo.isMaxLevelReach())
            {
                // At max level, both numbers show the requirement for the current level, and the
                // bar is full.
                strProgTxt = string.Format("{0}/{1}", GameCalculation.Instance.GetXpRequiredForLevelUp(cardInfo.CurrentLevel), GameCalculation.Instance.GetXpRequiredForLevelUp(cardInfo.CurrentLevel));
                percentage = 1f;
            }
            else
            {
                // The shown XP is floored and capped at the next level's requirement, while the
                // bar fraction uses the raw XP. For example, 45.6 XP against a requirement of 100
                // gives "45/100" and a bar value of 0.456.
                double baseXP = (Math.Floor(cardInfo.CurrentXP) > GameCalculation.Instance.GetXpRequiredForLevelUp(cardInfo.CurrentLevel + 1)) ? GameCalculation.Instance.GetXpRequiredForLevelUp(cardInfo.CurrentLevel + 1) : Math.Floor(cardInfo.CurrentXP);
                strProgTxt = string.Format("{0}/{1}", baseXP, GameCalculation.Instance.GetXpRequiredForLevelUp(cardInfo.CurrentLevel + 1));
                percentage = cardInfo.CurrentXP / GameCalculation.Instance.GetXpRequiredForLevelUp(cardInfo.CurrentLevel + 1);
            }

            xpBar.value = percentage;
            xpProgressText.text = strProgTxt;
            damage.text = Math.Floor(cardInfo.CurrentAPS.Power).ToString();
            health.text = Math.Floor(cardInfo.CurrentAPS.Armor).ToString();
            damage.color = cardInfo.CurrentAPS.Power > cardInfo.MaxAPs.Power ? greenClr : normalClr;
            health.color = cardInfo.CurrentAPS.Armor > cardInfo.MaxAPs.Armor ? greenClr : normalClr;

            string rankTxt = cardInfo.RobotRank.ToString().ToLower() + "_text";
            rank.text = ScriptLocalization.Get(rankTxt);

            maxRank.text = ScriptLocalization.Get(eRobotRanks.Elite5.ToString().ToLower() + "_text");
            maxDamage.text = string.Format("{0}", Math.Floor(cardInfo.MaxAPs.Power));
            maxHealth.text = string.Format("{0}", Math.Floor(cardInfo.MaxAPs.Armor));
            extraCardsValue.text = cardInfo.ExtraCards.ToString();

            // Each bar shows the power level out of 10. For example, level 4 fills 0.4.
            skillBar_1.value = cardInfo.m_objSpecialPower.SpecialPowerInfoList[0].DamageLevel / 10f;
            skillBar_2.value = cardInfo.m_objSpecialPower.SpecialPowerInfoList[1].DamageLevel / 10f;
            skillBar_3.value = cardInfo.m_objSpecialPower.SpecialPowerInfoList[2].DamageLevel / 10f;

            SetSkill(skill_1, (int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel >= (int)eSpecialPowerType.SP_1);
            SetSkill(skill_2, (int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel >= (int)eSpecialPowerType.SP_2);
            SetSkill(skill_3, (int)cardInfo.m_objSpecialPower.MaxSPUnlockLevel >= (int)eSpecialPowerType.SP_3);

            // nextRank stays equal to the current rank at Elite5. The preview labels are then left
            // unchanged, and their grids are hidden just below.
            eRobotRanks nextRank = cardInfo.RobotRank;
            if (nextRank < eRobotRanks.Elite5)
            {
                nextRank++;
            }
            if (nextRank != cardInfo.RobotRank)
            {
                // The preview multiplies the current stats by the next rank's factor and floors
                // the result. PromotePressed later applies the same factor.
                upgradeDamage.text = string.Format("{0}", Math.Floor(cardInfo.CurrentAPS.Power * GameCalculation.Instance.GetPromotionMulFac(nextRank, cardInfo.RobotCardType)));
                upgradeHealth.text = string.Format("{0}", Math.Floor(cardInfo.CurrentAPS.Armor * GameCalculation.Instance.GetPromotionMulFac(nextRank, cardInfo.RobotCardType)));
                upgradeRank.text = ScriptLocalization.Get("" + (nextRank.ToString().ToLower() + "_text"));
            }
            gridArrow.gameObject.SetActive(cardInfo.RobotRank < eRobotRanks.Elite5);
            gridUpgradeValue.gameObject.SetActive(cardInfo.RobotRank < eRobotRanks.Elite5);

            promoteButton.gameObject.SetActive(cardInfo.RobotRank < eRobotRanks.Elite5);
            promoteAnim.gameObject.SetActive(cardInfo.ExtraCards > 0 && cardInfo.RobotRank < eRobotRanks.Elite5);
            // Below Elite5, the next-rank heading shows and the max block keeps its own position.
            // At Elite5, the max block moves up into the next-rank slots.
            if (cardInfo.RobotRank < eRobotRanks.Elite5)
            {
                next_heading.gameObject.SetActive(true);
                max_heading.localPosition = maxHeadingPos;
                gridMaxValue.transform.localPosition = maxPos;
            }
            else
            {
                next_heading.gameObject.SetActive(false);
                max_heading.localPosition = nextHeadingPos;
                gridMaxValue.transform.localPosition = nextPos;
            }

            // The extra-card count turns red when it is zero. The promote button's animation runs
            // only when a card is available and the rank is below Elite5.
            extraCardsText.color = cardInfo.ExtraCards > 0 ? Color.white : Color.red;
            extraCardsValue.color = extraCardsText.color;
            extraCardsValue.parent.gameObject.SetActive(cardInfo.RobotRank < eRobotRanks.Elite5);
            max_rankup_achieved_text.gameObject.SetActive(cardInfo.RobotRank >= eRobotRanks.Elite5);

            //synergy
            List<ePassiveSkills> matchingTeamSkills = PassiveSkills.Instance.GetMatchingTeamSkills(robotCardName);
            // The second call leaves the synergy button hidden whatever the matching list
            // contains.
            synergyButton.gameObject.SetActive(matchingTeamSkills != null && matchingTeamSkills.Count > 0);
            synergyButton.gameObject.SetActive(false);

            if (bDestroyCard)
            {
                // The holder keeps one big card, so only its first child is destroyed before a new
                // one is created.
                if (card_holder.childCount > 0)
                {
                    Destroy(card_holder.GetChild(0).gameObject);
                }
                GameObject card = Globals.InstantiateBigRobotCard(robotCardName, card_holder, eCardType.UPGRADE).gameObject;
                robot_card_handler = card.GetComponent<BigRobotCardHandler>();
                // The rank-up effect is loaded on the new card. Later, StartRankUpAnim and
                // OnAnimFinished drive it through robot_card_handler.
                robot_card_handler.LoadRankUpVFX();
                UIEventListener.Get(card).onClick += RobotCardClick;

                // All old support icons are destroyed. Unity's Destroy takes effect at the end of
                // the frame, so the old icons are still children while the new ones are added.
                if (support_cards_holder.transform.childCount > 0)
                {
                    for (int i = 0, iMax = support_cards_holder.transform.childCount; i < iMax; i++)
                    {
                        Destroy(support_cards_holder.transform.GetChild(i).gameObject);
                    }
                }
                List<StructSupportCard> lstCards = SupportCardInfo.Instance.GetSupportCardListForRobot(robotCardName);

                if (lstCards != null && lstCards.Count > 0)
                {
                    int ownedSupportCardCount = 0;
                    for (int i = 0; i < lstCards.Count; i++)
                    {
                        // Each icon is created under the grid with a click handler. Owned ones are
                        // counted for the "owned/3" text.
                        GameObject supportCard = Globals.InstantiateSuportCardIcon(lstCards[i].SupportCardId, support_cards_holder.transform, eCardType.UPGRADE).gameObject;
                        UIEventListener.Get(supportCard).onClick += SupportCardSelect;
                        if (SecureData.PlayerGameData.Instance.GetSupportCardQuantity(lstCards[i].SupportCardId) > 0)
                        {
                            ownedSupportCardCount ++;
                        }
                    }
                    support_cards_text.text = ScriptLocalization.Get("active_powercard_text").ToUpper() + " [ffc441]" + ownedSupportCardCount + "/3[-]";
                }
                // The zero-delay Invoke moves the grid layout to a later frame, after the
                // destroyed icons have been removed, so only the new icons are laid out.
                Invoke("Reposition", 0);
            }
        }
		else
			gameObject.SetActive(false);
			
    }

    void Reposition()
    {
        support_cards_holder.Reposition();
    }

    void Update()
    {
    }

    /// <summary>
    /// Looks up the shop item by the clicked icon's object name. An owned card shows a details
    /// popup with a copy of the icon. A card that is not owned opens its purchase popup without any
    /// robot card info.
    /// </summary>
    void SupportCardSelect(GameObject supportCard)
    {
        SecureData.ShopData.ShopItemData productData = SecureData.ShopData.Instance.GetItemDataFromItemName(supportCard.name);
        eSupportCardID cardId = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), productData.m_ItemName);

        if (SecureData.PlayerGameData.Instance.GetSupportCardQuantity(cardId) > 0)
        {
            PopUpController.ButtonMode buttonMode = PopUpController.ButtonMode.WITHOUT_BUTTONS;
            string overrideHeader = ScriptLocalization.Get("power_card_details_text").ToUpper();
            StructSupportCard cardDetail = SupportCardInfo.Instance.GetSupportCardDetail(cardId);
            string overrideMessage = ScriptLocalization.Get("robot_supportCard_" + cardDetail.SupportCardType + "_buy_msg");
            // "*" becomes the percentage rounded up. For example, 0.155 becomes 16. "_" becomes
            // the localized name of the first robot in the card's robot list.
            overrideMessage = overrideMessage.Replace("*", Mathf.Ceil(cardDetail.Percentage * 100f).ToString());
            overrideMessage = overrideMessage.Replace("_", ScriptLocalization.Get(GameProgressionController.Instance.GetRobotCardBasicInfo(cardDetail.RobotNameList[0]).robotName + "_name"));
            string cardStatus = ScriptLocalization.Get("currently_active_text");
            string[] buttonMessages = { ScriptLocalization.Get("ok_text") };
            PopUpController.ButtonStates[] buttonStates = new PopUpController.ButtonStates[1];
            Transform imgTransform = Instantiate(supportCard.transform);
            PopUpController.Instance.ShowImgMsgPopUp(buttonMode, overrideHeader, overrideMessage, cardStatus, null, true, buttonMessages, buttonStates, imgTransform, 1.22f);
        }
        else
        {

            SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(productData.m_ProductID, ePurchaseType.NONE, null, 0);
        }
        if (!Globals.IsFTUEActive)
        {
            // The analytics event sends the product id from character index 22 onward, and
            // cardInfo must be loaded here.
            ZalreLiaManager.SendAnalyticsEvent("Upgrade_Robot", cardInfo.m_eRobotName + ";SupportCard;" + productData.m_ProductID.Substring(22) + ";;" + cardInfo.CurrentLevel);
        }
    }

    /// <summary>
    /// Runs only when the full animation exists. It hides the static stat grids, resets every tween
    /// under the animation's parent, zeroes the effect scales, shows the background, and queues
    /// three sounds at 0.5, 1 and 1.5 seconds and the rank-up sound at 2.2 seconds.
    /// </summary>
    void StartRankUpAnim()
    {

        if (rank_up_anim != null)
        {
            gridArrow.gameObject.SetActive(false);
            gridUpgradeValue.gameObject.SetActive(false);
            gridParam.gameObject.SetActive(false);
            gridParamValue.gameObject.SetActive(false);       
            // NoOfPromotionsDone was already raised by PromotePressed, so this passes a count that
            // starts at zero.
            robot_card_handler.SetPromoteValue(cardInfo.NoOfPromotionsDone - 1);
            rank_up_anim.gameObject.SetActive(true);
            Utility.ResetTweenToBeginning(rank_up_anim.parent, true);
            rank_up_anim.localScale = Vector3.one;
            rank_up_upgrade_rank.transform.localScale = Vector3.one;
            rank_up_upgrade_damage.transform.localScale = Vector3.one;
            rank_up_upgrade_health.transform.localScale = Vector3.one;


			// The first child of each upgrade label is scaled to zero, so its effect stays
			// invisible until the animation scales it up.
			rank_up_upgrade_rank.transform.GetChild(0).localScale = Vector3.zero;
			rank_up_upgrade_damage.transform.GetChild(0).localScale = Vector3.zero;
			rank_up_upgrade_health.transform.GetChild(0).localScale = Vector3.zero;	

			rank_up_param_anim_rank.localScale = Vector3.zero;
			rank_up_param_anim_damage.localScale = Vector3.zero;
			rank_up_param_anim_health.localScale = Vector3.zero;
			rank_up_param_anim_rank.gameObject.SetActive (false);
			rank_up_param_anim_damage.gameObject.SetActive (false);
			rank_up_param_anim_health.gameObject.SetActive (false);
						
            rank_up_trans_bg.gameObject.SetActive(true);

			Invoke ("PlayElitAnimSound", 0.5f);
			Invoke ("PlayElitAnimSound", 1f);
			Invoke ("PlayElitAnimSound", 1.5f);
			Invoke ("PlayRankup", 2.2f);
        }
    }

    // Function called when animation finished rank up animation
    public void OnRankUpAnimFinished(GameObject obj)
    {
        // Goes straight to the same cleanup that the setupAnim2 chain reaches.
        EndRankUpAnim();
    }
	public void PlayRankup()
	{
		// Queued by StartRankUpAnim at 2.2 seconds.
		Globals.PlayButtionClickSounds( eGroopName.MenuSFX, eSoundName.T3_sfx_level_text_up);
	}
	public void PlayElitAnimSound()
	{
		// Queued three times by StartRankUpAnim, 0.5 seconds apart.
		Globals.PlayButtionClickSounds( eGroopName.MenuSFX, eSoundName.T3_sfx_reward_popup);
	}

    // Function called when scale animation finished
    public void OnScaleAnimFinished(GameObject obj)
    {
        // By this point ShowCard has already drawn the promoted values, so copying them now swaps
        // the animation from old to new numbers.
        rank_up_rank.text = rank.text;
        rank_up_damage.text = damage.text;
        rank_up_health.text = health.text;
		
		rank_up_param_anim_rank.gameObject.SetActive(true);
		rank_up_param_anim_damage.gameObject.SetActive(true);
		rank_up_param_anim_health.gameObject.SetActive(true);
        // The preview values follow 0.3 seconds later.
        Invoke("setupAnim1", 0.3f);
    }

    /// <summary>
    /// Shows the next-rank preview for the new rank. The current values are reset to full size, and
    /// the preview labels are set to zero scale for their tweens to grow. The next step waits 0.1
    /// seconds below Elite5, or 1 second at Elite5.
    /// </summary>
    void setupAnim1()
    {
        rank_up_upgrade_rank.text = upgradeRank.text;
        rank_up_upgrade_damage.text = upgradeDamage.text;
        rank_up_upgrade_health.text = upgradeHealth.text;
        rank_up_rank.transform.localScale = Vector3.one;
        rank_up_damage.transform.localScale = Vector3.one;
        rank_up_health.transform.localScale = Vector3.one;
        rank_up_upgrade_rank.transform.localScale = Vector3.zero;
        rank_up_upgrade_damage.transform.localScale = Vector3.zero;
        rank_up_upgrade_health.transform.localScale = Vector3.zero;
        Invoke("setupAnim2", cardInfo.RobotRank < eRobotRanks.Elite5 ? 0.1f : 1.0f);
    }


    /// <summary>
    /// Below Elite5, the arrows reappear and cleanup follows after 0.3 seconds. At Elite5 there is
    /// no next rank to point to, so cleanup runs at once.
    /// </summary>
    void setupAnim2()
    {
        if (cardInfo.RobotRank < eRobotRanks.Elite5)
        {
            for (int i = 0; i < rank_up_arrow_grid.childCount; i ++)
            {
                rank_up_arrow_grid.GetChild(i).localScale = Vector3.one;
            }
            Invoke("EndRankUpAnim", 0.3f);
        }
        else
        {
            EndRankUpAnim();
        }
    }

    /// <summary>
    /// Hides the overlay and restores the static grids, stat colours and heading layout the same
    /// way ShowCard does. At FTUE checkpoint 4, state 2, it first advances the tutorial.
    /// </summary>
    void EndRankUpAnim()
    {
        if (Globals.IsFTUEActive && FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4
                    && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2 )
        {
            ProcessFtueOnUpgrade();
        }
		rank_up_trans_bg.gameObject.SetActive(false);
        rank_up_anim.gameObject.SetActive(false);
        rank_up_trans_bg.gameObject.SetActive(false);
		gridArrow.gameObject.SetActive(cardInfo.RobotRank < eRobotRanks.Elite5);
        gridUpgradeValue.gameObject.SetActive(cardInfo.RobotRank < eRobotRanks.Elite5);
        gridParam.gameObject.SetActive(true);
        gridParamValue.gameObject.SetActive(true);
        damage.color = cardInfo.CurrentAPS.Power > cardInfo.MaxAPs.Power ? greenClr : normalClr;
        health.color = cardInfo.CurrentAPS.Armor > cardInfo.MaxAPs.Armor ? greenClr : normalClr;

        if (cardInfo.RobotRank < eRobotRanks.Elite5)
        {
            next_heading.gameObject.SetActive(true);
            max_heading.localPosition = maxHeadingPos;
            gridMaxValue.transform.localPosition = maxPos;
        }
        else
        {
            next_heading.gameObject.SetActive(false);
            max_heading.localPosition = nextHeadingPos;
            gridMaxValue.transform.localPosition = nextPos;
        }
    }

    public void OnAnimFinished(GameObject obj)
    {
        // Starts the big card's own rank-up effect, which was loaded in ShowCard.
        robot_card_handler.PlayRankUpAnim();
    }

    /// <summary>
    /// Expects an eRobotCardName boxed in obj, and does nothing for null. The owned card is looked
    /// up again only when the name changes, so showing the same robot reuses the existing cardInfo
    /// object.
    /// </summary>
    public void SetParam(object obj)
    {
        if (obj != null)
        {
            eRobotCardName tempName = (eRobotCardName)obj;
            if (robotCardName != tempName)
            {
                cardInfo = GameProgressionController.Instance.GetOwnedRobotCardInfo(tempName);
                robotCardName = cardInfo == null ? eRobotCardName.none : tempName;
            }
        }
    }

    public object GetParam()
    {
        return robotCardName;
    }

    public void InitScreen()
    {

    }

    public void ShowScreen(object obj, int index, int subIndex)
    {
        // In fallback mode, effects left visible by an earlier promotion are hidden before the
        // redraw.
        if (rank_up_anim == null)
        {
            for (int i = 0; i < 3; i++)
            {
                RankUpAlpha[i].gameObject.SetActive(false);
            }
        }
        // SetParam must run before ShowCard so the new card is drawn. ProcessFtue runs afterwards
        // because it reparents widgets that ShowCard has just set up.
        SetParam(obj);
        ShowCard(true);
        synergyButton.gameObject.SetActive(false);
        ProcessFtue();
		// Only pushed arrivals with a known previous screen are logged, and only outside FTUE.
		if (m_MainMenuController.ScreenAppearedThrough == ScreenAppear.THROUGH_PUSH && !string.IsNullOrEmpty (m_MainMenuController.GetPreviousScreen ())) {	
			if(!Globals.IsFTUEActive) ZalreLiaManager.SendAnalyticsEvent ("Upgrade_Robot", m_MainMenuController.GetPreviousScreen ());
		}
    }

    public void HideScreen()
    {
        this.transform.gameObject.SetActive(false);
    }

    //This function helps to update anything related to the screen.
    public void UpdateScreen()
    {

    }
    public void ShowPanel(string strPanelName)
    {

    }
    public void HidePanel()
    {

    }

    public string GetBackScreenName()
    {
        // An empty back-screen name and zero indexes are all this screen reports to the menu
        // controller.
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
        // Both the back button and the device back key pop this screen from the menu stack.
        m_MainMenuController.PopScreen();
    }

    /// <summary>
    /// Removes the big card and the first support icon when the screen is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (card_holder != null && card_holder.childCount > 0)
        {
            Destroy(card_holder.GetChild(0).gameObject);
        }
        if (support_cards_holder != null && support_cards_holder.transform.childCount > 0)
        {
            Destroy(support_cards_holder.transform.GetChild(0).gameObject);
        }
    }

    void RobotCardClick(GameObject obj)
    {
        // Card clicks are ignored during FTUE.
        if(Globals.IsFTUEActive)
            return;

        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
        // The showcase screen is given this screen's name as its previous screen.
        ShowCaseRobotStruct shwStr = new ShowCaseRobotStruct();
        shwStr.robotName = robotCardName;
        shwStr.prevScreen = "upgrade_card_screen";
        m_MainMenuController.PushScreen("showcase_screen", shwStr, true, true);
        ZalreLia.ZalreLiaManager.SendAnalyticsEvent("Upgrade_Showcase", robotCardName.ToString());
    }

    public void DeviceBackKeyPressed()
    {
        BackButtonPressed();
    }

    /// <summary>
    /// At FTUE checkpoint 4, state 2, raises the card panel to depth 380 and moves the promote
    /// button, stat grids and extra-card text under card_holder so they draw with that panel. The
    /// grids are turned off and on again so they pass through disable and enable under their new
    /// parent. The promote button stays hidden until AnimateFtueUpgradeBtn shows it.
    /// </summary>
    public void ProcessFtue()
    {
        if (Globals.IsFTUEActive && FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_4
                    && FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2)
        {
            card_holder.gameObject.GetComponent<UIPanel>().depth = 380;
			promoteButton.transform.parent = card_holder ;
			gridArrow.transform.parent = card_holder ;
			gridParamValue.transform.parent = card_holder ;
			gridUpgradeValue.transform.parent = card_holder ;
			gridParam.transform.parent = card_holder ;
			extraCardsText.transform.parent = card_holder ;

            synergyButton.gameObject.SetActive(false);
            promoteButton.gameObject.SetActive(false);
            gridArrow.gameObject.SetActive(false);
            gridParamValue.gameObject.SetActive(false);
            gridUpgradeValue.gameObject.SetActive(false);
            gridParam.gameObject.SetActive(false);


            gridArrow.gameObject.SetActive(true);
            gridParamValue.gameObject.SetActive(true);
            gridUpgradeValue.gameObject.SetActive(true);
            gridParam.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Undoes ProcessFtue. It restores depth 78, moves the same widgets back under m_Center,
	/// toggles them off and on, shows the promote button and hides the tutorial menu.
	/// PromotePressed calls it whenever FTUE is active.
	/// </summary>
	void ResetToOriginal()
	{
		card_holder.gameObject.GetComponent<UIPanel>().depth = 78;
		promoteButton.transform.parent = m_Center ;
		gridArrow.transform.parent = m_Center ;
		gridParamValue.transform.parent = m_Center ;
		gridUpgradeValue.transform.parent = m_Center ;
		gridParam.transform.parent = m_Center ;
		extraCardsText.transform.parent = m_Center ;

		promoteButton.gameObject.SetActive(false);
		gridArrow.gameObject.SetActive(false);
		gridParamValue.gameObject.SetActive(false);
		gridUpgradeValue.gameObject.SetActive(false);
		gridParam.gameObject.SetActive(false);

		promoteButton.gameObject.SetActive(true);
		gridArrow.gameObject.SetActive(true);
		gridParamValue.gameObject.SetActive(true);
		gridUpgradeValue.gameObject.SetActive(true);
		gridParam.gameObject.SetActive(true);

		FtueController.Instance.m_FtueMenu.HideMenuFtue ();
	}

	public void AnimateFtueUpgradeBtn()
	{
		// Reveals the promote button that ProcessFtue hid during the tutorial step.
		promoteButton.gameObject.SetActive (true);
	}


    /// <summary>
    /// This is the promote effect when no full rank-up animation exists. Each stat's alpha and
    /// scale tweens are restarted from the beginning, and the rank-up sound plays. With the full
    /// animation this does nothing, and StartRankUpAnim handles the effect instead.
    /// </summary>
    public void ShowAnimationOnUpgrade()
    {
        if (rank_up_anim == null)
        {
            for (int i = 0; i < 3; i++)
            {
                RankUpAlpha[i].gameObject.SetActive(true);
                RankUpAlpha[i].ResetToBeginning();
                RankUpAlpha[i].PlayForward();
                RankUpScale[i].ResetToBeginning();
                RankUpScale[i].PlayForward();
            }
            Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_level_text_up);
        }
    }
}
