/*
 * Declares the shared enumerations the game uses for sound cues, robots, cards, rewards,
 * purchases, menus, tutorials and data-table columns, with no logic of its own. Most members take
 * implicit sequential values, so a member's integer depends on its position. Several enums start
 * at -1 so that a "none" entry sits below the first real value at 0, and many end in a MAX or
 * count member equal to the number of real entries before it. Some enums also declare aliases that
 * share a value with another member, and two aliases with the same value cannot be told apart at
 * run time.
 */
using System;
using UnityEngine;

/// <summary>
/// NONE is -1, so STATE_INTRO is 0 and STATE_LOSE is 3; a default-initialized field therefore holds
/// STATE_INTRO, not NONE.
/// </summary>
public enum eMusicStates
{
    NONE = -1,
    STATE_INTRO, 
    STATE_ACTION, 
    STATE_WIN,
    STATE_LOSE,
}

/// <summary>
/// No member has an explicit value, so each one's integer is its position counting from 0.
/// Inserting a member anywhere but the end shifts every value after it, which changes what any
/// stored integer or Unity-serialized field of this type resolves to.
/// </summary>
public enum eSoundName
{
    T3_sfx_item_purchased,
    T3_sfx_text_type,
    T3_sfx_synergy_active,
    T3_sfx_card_active,
    T3_sfx_fight_button,
    T3_sfx_card_shuffle,
    T3_sfx_card_assign,
    T3_sfx_card_removed,
    T3_sfx_energy_recharge,
    T3_sfx_power_card_flip_button,
    T3_sfx_power_card_unflip_button,
    T3_sfx_sp1_active,
    T3_sfx_sp2_active,
    T3_sfx_sp3_active,
    T3_sfx_passive_skill,
    T3_sfx_game_end_slam,
    T3_sfx_countdown_0,
    T3_sfx_countdown_1,
    T3_sfx_countdown_2,
    T3_sfx_countdown_3,
    T3_sfx_result_slam,
    T3_sfx_xp_bar_fill,
    T3_sfx_level_up,
    T3_sfx_less_coins,
    T3_sfx_collect_button,
    T3_sfx_pulse_promote,
    T3_sfx_special_led_blink,
    T3_sfx_tier_unlocked,
    T3_sfx_ladder_unlocked,
    T3_sfx_tap_negative,
    T3_sfx_popup,
    T3_sfx_button_tap,
    T3_sfx_pulse,
    T3_sfx_coins_added,
    T3_sfx_coins_reduced,
    T3_sfx_battery_charge,
    T3_sfx_battery_discharge,
    T3_sfx_buttontap_no,
    T3_sfx_buttontap_yes,

    T3_sfx_scifi_extra_light_attack,
    T3_sfx_scifi_light_attack,
    T3_sfx_scifi_medium_attack,
    T3_sfx_scifi_heavy_attack,
    T3_sfx_scifi_super_heavy_attack,
    T3_sfx_scifi_extreme_attack,

    T3_sfx_grungy_extra_light_attack,
    T3_sfx_grungy_light_attack,
    T3_sfx_grungy_medium_attack,
    T3_sfx_grungy_heavy_attack,
    T3_sfx_grungy_super_heavy_attack,
    T3_sfx_grungy_extreme_attack,

    T3_sfx_sleek_extra_light_attack,
    T3_sfx_sleek_light_attack,
    T3_sfx_sleek_medium_attack,
    T3_sfx_sleek_heavy_attack,
    T3_sfx_sleek_super_heavy_attack,
    T3_sfx_sleek_extreme_attack,

    T3_sfx_scifi_reaction_light,
    T3_sfx_scifi_reaction_medium,
    T3_sfx_scifi_reaction_heavy,

    T3_sfx_grungy_reaction_light,
    T3_sfx_grungy_reaction_medium,
    T3_sfx_grungy_reaction_heavy,

    T3_sfx_sleek_reaction_light,
    T3_sfx_sleek_reaction_medium,
    T3_sfx_sleek_reaction_heavy,

    T3_sfx_scifi_successful_block,
    T3_sfx_grungy_successful_block,
    T3_sfx_sleek_successful_block,

    T3_sfx_tag_in_sound,
    T3_sfx_tag_out_sound,

    T3_sfx_scifi_ground_fall,
    T3_sfx_grungy_ground_fall,
    T3_sfx_sleek_ground_fall,

    T3_sfx_ghost_sp1,
    T3_sfx_ghost_sp2,
    T3_sfx_ghost_sp3,

    T3_sfx_hanzo_sp1,
    T3_sfx_hanzo_sp2,
    T3_sfx_hanzo_sp3,

    T3_sfx_hazmat_sp1,
    T3_sfx_hazmat_sp2,
    T3_sfx_hazmat_sp3,

    T3_sfx_oni_sp1,
    T3_sfx_oni_sp2,
    T3_sfx_oni_sp3,

    T3_sfx_redsun_sp1,
    T3_sfx_redsun_sp2,
    T3_sfx_redsun_sp3,

    T3_sfx_ronin_sp1,
    T3_sfx_ronin_sp2,
    T3_sfx_ronin_sp3,

    T3_sfx_sp_slow_motion,

    T3_sfx_scifi_hand_attack_1,
    T3_sfx_scifi_hand_attack_2,
    T3_sfx_scifi_split,
    T3_sfx_scifi_jump,
    T3_sfx_scifi_turn,

    T3_sfx_grungy_hand_attack_1,
    T3_sfx_grungy_hand_attack_2,
    T3_sfx_grungy_split,
    T3_sfx_grungy_jump,
    T3_sfx_grungy_turn,

    T3_sfx_sleek_hand_attack_1,
    T3_sfx_sleek_hand_attack_2,
    T3_sfx_sleek_split,
    T3_sfx_sleek_jump,
    T3_sfx_sleek_turn,

    T3_sfx_grungy_translation,
    T3_sfx_scifi_translation,
    T3_sfx_sleek_translation,

    T3_sfx_upgrade_sp1,
    T3_sfx_upgrade_sp2,
    T3_sfx_upgrade_sp3,
    
    T3_music_result_win,
    T3_music_result_lose,

    T3_sfx_counter,
    T3_sfx_defeated,
    T3_sfx_level_text_up,
    T3_sfx_reward_popup,
    T3_sfx_result_transition,

    T3_sfx_maximum,

    T3_sfx_quest_transition,
    T3_sfx_quest_complete,
}

public enum eSecondaryFtue
{
    NONE, 
    OPP_SYNERGY_ALERT,
    OPP_POWER_CARD_ALERT,
    OPP_BOOST_ALERT,
    OPP_PLAYER_SYNERGY_ALERT
}

/// <summary>
/// Numbering starts at 1, so DEAL_MODE is 1 and WAIT_MODE is 2; the default value 0 matches neither
/// name.
/// </summary>
public enum ePROMO_MODE 
{
    DEAL_MODE = 1, 
    WAIT_MODE, 
}

/// <summary>
/// NONE is -1, leaving USER_ROBOT at 0 and OPPONENT_ROBOT at 1, so a default-initialized field
/// holds USER_ROBOT.
/// </summary>
public enum ePlayerType
{
    NONE = -1, 
    USER_ROBOT,
    OPPONENT_ROBOT
}

public enum eAllUpgrades
{
    POWER_CORE_UPGRADE,
    MOTHER_BOARD_UPGRADE,
    HYDRAULIC_UPGRADE,
    COOLANT_UPGRADE
}


/// <summary>
/// INVALID is -1 and the five parts run from MainFrame 0 to Coolent 4, so MAX_PARTS is 5 and can
/// size an array indexed by part.
/// </summary>
public enum eRobotInternalParts
{
    INVALID = -1,
    MainFrame,
    PowerCore,
    MotherBoard,
    Hydraulics,
    Coolent,
    MAX_PARTS
}
public enum eRobotSoundType{
    None = -1,
    Sleek,
    Grungy,
    Sci_Fi,
    Elemental,
    Tanky_Hydraulic
}

public enum eRobotMaterialType
{
    SKIN,
    DAMAGE
}
/// <summary>
/// INVALID_INDEX and ANY_LADDER are both -1, so they compare equal, converting -1 to text yields
/// only one of the two names, and a switch cannot list both as separate cases. Ladder_1 is 0, so
/// MAX_LADDERS is 8.
/// </summary>
public enum eLadders
{
    INVALID_INDEX = -1,
    ANY_LADDER = -1,
    Ladder_1,//0
    Ladder_2,//1
    Ladder_3,//2
    Ladder_4,//3
    Ladder_5,//4
    Ladder_6,//5
    Ladder_7,//6
    Ladder_8,//7
    MAX_LADDERS//8
};


#region UI RELATED ENUM
/// <summary>
/// COINS, GRINDCOINS and GRIND_COIN are aliases of GOLD_POINTS, all 0, and MAX is 4, the count of
/// GOLD_POINTS through FREE. The aliases follow MAX so they do not reset the implicit numbering;
/// were one placed before MAX, MAX would become 1.
/// </summary>
public enum ePurchaseType
{
    NONE = -1,
    GOLD_POINTS,
    DIGI_POINTS,
    INAPP,
    FREE,
    MAX,
    COINS = GOLD_POINTS,
    GRINDCOINS = GOLD_POINTS,
    GRIND_COIN = GOLD_POINTS
}

/// <summary>
/// max is 2, the count of the two server entries before it.
/// </summary>
public enum eServerType
{  
    IndiaServer, 
    cdnServer,
    max
}

public enum eProductStatus
{
    ACTIVE,
    INACTIVE
}

public enum eMenu3DCameraState
{
    NULL,
    SWIPE_CONTROLLED,
    FREE_ROTATION,
    SPECIAL_CAMERA,
    PINCH_CONTROLLED
};

/// <summary>
/// English is 1 and Portuguese 10, so a zero-initialized field holds no named language and the ten
/// values do not map directly onto zero-based indices.
/// </summary>
public enum eLangauges
{
    English = 1,
    Spanish,
    Italian,
    French,
    German,
    Chinese,
    Korean,
    Japanese,
    Russian,
    Portuguese

}
#endregion

#region QTE
/// <summary>
/// Members run from QTEKey 0 to CurveType 8, so MAX is 9, the number of entries before it.
/// </summary>
public enum eQTEOrder
{
    QTEKey = 0,
    SwipeDirection,
    ProgressValue,
    InputCount,
    DepletionStatus,
    DepletionRate,
    TimeToInit,
    Action,
    CurveType,
    MAX
}

public enum eQTEType
{
    DAMAGE_QTE = 0,
    DEFENCE_QTE,
}

#endregion QTE

#region robotCard_canvas
/// <summary>
/// none is -1, bronze 0, silver 1, gold 2 and any 3, so MaxType is 4; SILVER and GOLD are
/// upper-case aliases of silver (1) and gold (2).
/// </summary>
public enum eRobotCardTypes
{
    none = -1,
    bronze,
    silver,
    gold,
    any,
    MaxType,
    SILVER = silver,
    GOLD = gold
};
/// <summary>
/// none is -1 and bubbles is pinned to 0, so the named cards run from 0 to 47 and max is 48, their
/// count; adding a card just before max keeps every existing value.
/// </summary>
public enum eRobotCardName
{
    none = -1,
    bubbles = 0,
    kawaii,
    hazmat,
    ghostface,
    myrmillo,
    cryobot,
    depthcharge,
    duhh,
    dreadbot,
    jackhammer,
    decibella,
    jonnielaw,
    brutalbarista,
    hanzo,
    secutor,
    ronin,
    forty4,
    moreduhh,
    stronghold,
    zerog,
    mrsmashy,
    razor,
    cyberlich,
    trigore,
    starfighter,
    derbygirl,
    psipunk,
    onslaught,
    kaotika,
    siegelord,
    deadeyes,
    doubleduhh,
    thraex,
    oyabun,
    khan,
    anubis,
    redsun,
    uhuru,
    tripocalypse,
    nojoke,
    shaoshi,
    obliterator,
    osiris,
    drakon,
    tyrant,
    robocop1,
    robocop2,
    robocop3,
    max
};

/// <summary>
/// None is -1, so Min is 0, Max 1 and Any 2.
/// </summary>
public enum eRobotCardStats
{
    None = -1,
    Min,
    Max,
    Any
};

/// <summary>
/// INVALID is an alias of None (-1) and Card an alias of RobotCard (0); placing them last keeps
/// them from resetting the implicit numbering of any member after them.
/// </summary>
public enum eRewardTypes
{
    None = -1,
    RobotCard,
    SupportCard,
    EnergyCard,
    DigiPoint,
    GoldPoint,
    SynergyPack,
    Pack,
    Buff,
    CoinMultiplier,
    DamageMultiplier,
    INVALID = None,
    Card = RobotCard
}

/// <summary>
/// NONE is -1, DEFEAT_OPP_IN_TIME_X 0 and WIN_FIGHT 18; WIN_FIGHT_IN_X_SECONDS is an alias with
/// value 0, so it equals DEFEAT_OPP_IN_TIME_X in comparisons and switches.
/// </summary>
public enum eRewardConditions
{
    NONE = -1,
    DEFEAT_OPP_IN_TIME_X,
    DEFEAT_OPP_WITH_X_HP,
    USE_SPECIAL_X_OPP_Y_HP_Remaining,
    USE_SPECIAL_X_Y_TIMES,
    USE_SPECIAL_MOVE_X_FINISH_OPP,
    SURVIVE_X_SECONDS,
    NO_DAMAGE,
    BLOCK_X_TIMES,
    BLOCK_X_TIMES_SUCCESSFULLY,
    USE_HEAVY_ATTACK_FINISH_OPP,
    USE_HEAVY_ATTACK_MAX_X,
    USE_HEAVY_ATTACK_MIN_X,
    USE_LIGHT_ATTACK_FINISH_OPP,
    USE_LIGHT_ATTACK_MAX_X,
    USE_LIGHT_ATTACK_MIN_X,
    MISS_OPP_X_USING_HEAVY_ATTACK,
    MISS_OPP_X_USING_LIGHT_ATTACK,
    FIGHT_WITHOUT_SPECIAL,
    WIN_FIGHT,
    WIN_FIGHT_IN_X_SECONDS = DEFEAT_OPP_IN_TIME_X
}

public enum eRobotPack
{
    ROBOT_PACK1,
    ROBOT_PACK2,
    ROBOT_PACK3,
    ROBOT_PACK4
}

/// <summary>
/// RobotName is 0 through MaxLevel 6, so MaxValues is 7, the count of the fields before it.
/// </summary>
public enum eRobotBasicInfo
{
    RobotName,
    DisplayName,
    Ability,
    CardType,
    Health,
    Damage,
    MaxLevel,
    MaxValues
}

/// <summary>
/// None and none are two names for -1 that differ only in case, and owned is 0, so a
/// default-initialized field reads as owned, not None.
/// </summary>
public enum eRobotStatus
{
    None = -1,
    owned,
    unowned,
    promoted,
    any,
    none = None
}

/// <summary>
/// No explicit values, so Agg is 0 and is what a default-initialized field holds.
/// </summary>
public enum eRobotBehavior
{
    Agg,
    Def,
    AggDef,
    DefAgg
}

#endregion

#region other enums
/// <summary>
/// Every value is explicit, so reordering these lines changes no value; MAX_LEADERBOARD is 5, the
/// count of LEADERBOARD0 through LEADERBOARD4.
/// </summary>
public enum eLeaderBoard
{
    LEADERBOARD0 = 0,
    LEADERBOARD1 = 1,
    LEADERBOARD2 = 2,
    LEADERBOARD3 = 3,
    LEADERBOARD4 = 4,
    MAX_LEADERBOARD = 5

}

/// <summary>
/// SUCESS is 0 and FAIL -1, so a default-initialized eResponse reads as SUCESS.
/// </summary>
public enum eResponse
{
    SUCESS = 0,
    FAIL = -1
}

/// <summary>
/// None is 0, so it is also the default value.
/// </summary>
public enum eBoosterCard
{
    None,
    MainframeBooster,
    PowerCardBooster,
    MotherBoardBooster,
    HydraulicsBooster,
    SynergyBooster,

}

/// <summary>
/// NONE is -1, so GOLD_POINTS is 0 and BUFF 11; GOLD_POINTS and DIGI_POINTS share names and values
/// with ePurchaseType, but the two are separate types and converting needs an explicit cast or a
/// name lookup.
/// </summary>
public enum eProductCategory
{
    NONE = -1,
    GOLD_POINTS,
    DIGI_POINTS,
    ROBOT_CARD,
    SUPPORT_CARD,
    ENERGY,
    PACK_DATA,
    SYNERGY_PACK,
    SP_UPGRADE,
    SP_UNLOCK,
    FREE_GOLD,
    FREE_ENERGY,
    BUFF,

}

/// <summary>
/// MENU_SCENE is 0 and DOJO 10, so MAX is 11, the number of scenes before it.
/// </summary>
public enum eScenes
{
    MENU_SCENE,
    LOADING_SCENE,
    TEMPLE_RUINED,
    GARAGE_ARENA,
    HOOVER_DAM,
    ASIAN_PALACE,
    ROOFTOP,
    AIRCRAFT_CARRIER,
    IRON_FACTORY,
    SUBWAY,
    DOJO,
    MAX
};

public enum ePacksData
{
    PACK_0,
    PACK_1,
    PACK_2,
    PACK_3,
    PACK_4,
    PACK_5,
    PACK_6,
    PACK_7,
    PACK_8,
    PACK_9
}

/// <summary>
/// ITEM_NAME is 0 and STATUS 9. PRODUCT_ID is 5 here and in the SP upgrade and unlock headers, but
/// 6 in the robot and support card headers, which insert SELL_PRICE at 5, so the same member name
/// gives a different index across these enums.
/// </summary>
public enum ePacksDataHeader
{
    ITEM_NAME = 0,
    ITEM_DISPLAY_NAME,
    QUANTITY,
    PURCHASE_TYPE,
    PRICE,
    PRODUCT_ID,
    SAMSUNG_ID,
    PRODUCT_TYPE,
    INDEX,
    STATUS
}

/// <summary>
/// Normal is 0 and Elite5 5, so MaxRank is 6; RANK_SHINY is declared after MaxRank as an alias of
/// Elite5 (5), not of the maximum.
/// </summary>
public enum eRobotRanks
{
    Normal = 0,
    Elite1,
    Elite2,
    Elite3,
    Elite4,
    Elite5,
    MaxRank,
    RANK_SHINY = Elite5
}

public enum eNonConsumableItems
{
    FAST_RECHARGE = 0,
    BATTERY_1,
    BATTERY_2,
    BATTERY_3,
    COIN_DOUBLER,
    TIME_EXTENDER_1,
    TIME_EXTENDER_2,
    ATOM_ORIGIN,
}

public enum eInAppCashItems
{
    CASH_1,
    CASH_2,
    CASH_3,
    CASH_4,
    CASH_5,
    CASH_6,

}

public enum eInAppCoinItems
{
    COIN_1,
    COIN_2,
    COIN_3,
    COIN_4,
    COIN_5,
    COIN_6,
}

public enum eInAppScreen
{
    cash_selector,
    coin_selector,
    robot_pack_selector,
    battery_selector,
    free_coins_cash_selector
}

/// <summary>
/// None is -1, the sixteen GACHA packs take 0 to 15, the twenty CUSTOM packs 16 to 35,
/// PROMOTIONAL_PACK 36 and MaxCards 37.
/// </summary>
public enum ePackCardID 
{ 
    None = -1,
    GACHA_PACK_1,
    GACHA_PACK_2,
    GACHA_PACK_3,
    GACHA_PACK_4,
    GACHA_PACK_5,
    GACHA_PACK_6,
    GACHA_PACK_7,
    GACHA_PACK_8,
    GACHA_PACK_9,
    GACHA_PACK_10,
    GACHA_PACK_11,
    GACHA_PACK_12,
    GACHA_PACK_13,
    GACHA_PACK_14,
    GACHA_PACK_15,
    GACHA_PACK_16,
    CUSTOM_PACK_1,
    CUSTOM_PACK_2,
    CUSTOM_PACK_3,
    CUSTOM_PACK_4,
    CUSTOM_PACK_5,
    CUSTOM_PACK_6,
    CUSTOM_PACK_7,
    CUSTOM_PACK_8,
    CUSTOM_PACK_9,
    CUSTOM_PACK_10,
    CUSTOM_PACK_11,
    CUSTOM_PACK_12,
    CUSTOM_PACK_13,
    CUSTOM_PACK_14,
    CUSTOM_PACK_15,
    CUSTOM_PACK_16,
    CUSTOM_PACK_17,
    CUSTOM_PACK_18,
    CUSTOM_PACK_19,
    CUSTOM_PACK_20,
    PROMOTIONAL_PACK,
    MaxCards
};


/// <summary>
/// Explicit values order silver 0, bronze 1, gold 2, unlike eRobotCardTypes where bronze is 0 and
/// silver 1, so an integer cast between the two swaps bronze and silver.
/// </summary>
public enum ePackCardType
{
    silver = 0,
    bronze = 1,
    gold = 2,
    temp = 3,
}

public enum eStarterPackPopUpType
{
    ATOM_PACK = 0,
    ROBOT_PACK = 1,
}

public enum ePackCardInfluenceType
{
    All_Robots,
    Catagery_Robots,
}

public enum ePauseSubMenuTypes
{
    NONE = -1,
    PAUSE_MENU,
    QUEST,
    SOUND_SETTING,
    HELP,
}

public enum ePopupType
{
    NONE = -1,
    GENERIC,
    LEVEL_UP_REWARD,
    TAPPABLE_BUFF,
    BATTERY,
    FREE_COIN,
    HOF_ACHIEVED,
    STARTER_PACK_PROMO,
    SURPRISE_MODE,
    TIER_REWARD,
    DIALY_BATTLE_REWARD,
    FACEBOOK_GIFT,
    FACEBOOK_LOGIN_REWARD,
    FULL_UPGRADE_POPUP,
    VIP_LOGIN_POPUP,
    FREE_ROBOTDETAIL_POPUP,
    FIGHT_WARNING_POPPUP,
    GACHA_HELP_POPUP,
}

public enum eInGameCustomPopUp
{
    NONE,
    TAPPABLE_BUFF,
    GC_HELP,
}

public enum eProfileScreens
{
    ACHIEVMENT = 0,
    STATISTICS,
    HALL_OF_FRAME,
}

public enum eRobotsCard
{
    ROBOT_0,
    ROBOT_1,
    ROBOT_2,
    ROBOT_3,
    ROBOT_4,
    ROBOT_5,
    ROBOT_6,
    ROBOT_7,
    ROBOT_8,
    ROBOT_9,
}

public enum eProcessType
{
    NONE = -1,
    GRINDED,
    SOLD_EARNED,
    FREE,
    PURCHASED,
    SPENDED,
}

/// <summary>
/// None is -1, so MaxCards is 4, the count of the four cards; NONE and NOT_ASSIGNED come after it
/// as aliases of -1 and leave that count unchanged.
/// </summary>
public enum eOpponentSupportCard
{
    None = -1,
    HealthCard,
    DamageCard,
    HealthBoostCard,
    DamageBoostCard,
    MaxCards,
    NONE = None,
    NOT_ASSIGNED = None
};


public enum eSettingOptions
    {
        COMMAND_LIST = 0,
        BUTTON_CONFIG,
        SOUND,
        LANGUAGE,
        ABOUT,
        FACEBOOK,
        ICLOUD,
        INAPP_RESTORE,
        GAME_CONTROLLER_HELP
}

public enum eMainMenuScreens
{
        TIER_SELECTION_SCREEN = 0,
        LADDER_SELECTION_SCREEN,
        PREFIGHT_SCREEN,
        PLAY
}

public enum eLevelUpAnimStates
{
        STATE_1 = 0,
        STATE_2, 
        STATE_3,
        STATE_4,
        STATE_5,
}

/// <summary>
/// STATE_INACTIVE_SHUFFLED is 0, so it is the value a default-initialized field holds.
/// </summary>
public enum eCardStates
{
        STATE_INACTIVE_SHUFFLED = 0,
        STATE_INACTIVE_ASSIGNED,
        STATE_ACTIVE,
}

#region FTUE
/// <summary>
/// NONE is 0 and also the default value; the tutorial screens run from CONTROL_NAV_TUTORIAL 1 to
/// RIPOFF_TUTORIAL 10.
/// </summary>
public enum eIGTutorilScreen
    {
        NONE = 0,
        CONTROL_NAV_TUTORIAL, 
        CONTROL_LP_TUTORIAL,            
        CONTROL_HP_TUTORIAL,
        CONTROL_BLOCK_TUTORIAL,
        FILL_SP_BAR_TUTORIAL, 
        SP_TUTORIAL,
        MAX_DAMAGE_TUTORIAL,
        MAX_DEFENSE_TUTORIAL,
        FIGHT_END_TUTORIAL,
        RIPOFF_TUTORIAL
    }
#endregion

#region GACHA

/// <summary>
/// Head is 0 and RightLeg 4; there is no count member, so the five entries must be counted by hand.
/// </summary>
public enum eRipOff
    {
        Head = 0,
        LeftHand,
        RightHand,
        LeftLeg,
        RightLeg
    }

#endregion GACHA

#region PASSIVE_SKILLS 
/// <summary>
/// None is -1, so PassiveSkill_1 is 0 and PassiveSkill_80 is 79, one below the number in each name;
/// Max_Skill_IDs is 80, the count of skills.
/// </summary>
public enum ePassiveSkills 
    { 
        None=-1,
        PassiveSkill_1,
        PassiveSkill_2,
        PassiveSkill_3,
        PassiveSkill_4,
        PassiveSkill_5,
        PassiveSkill_6,
        PassiveSkill_7,
        PassiveSkill_8,
        PassiveSkill_9,
        PassiveSkill_10,
        PassiveSkill_11,
        PassiveSkill_12,
        PassiveSkill_13,
        PassiveSkill_14,
        PassiveSkill_15,
        PassiveSkill_16,
        PassiveSkill_17,
        PassiveSkill_18,
        PassiveSkill_19,
        PassiveSkill_20,
        PassiveSkill_21,
        PassiveSkill_22,
        PassiveSkill_23,
        PassiveSkill_24,
        PassiveSkill_25,
        PassiveSkill_26,
        PassiveSkill_27,
        PassiveSkill_28,
        PassiveSkill_29,
        PassiveSkill_30,
        PassiveSkill_31,
        PassiveSkill_32,
        PassiveSkill_33,
        PassiveSkill_34,
        PassiveSkill_35,
        PassiveSkill_36,
        PassiveSkill_37,
        PassiveSkill_38,
        PassiveSkill_39,
        PassiveSkill_40,
        PassiveSkill_41,
        PassiveSkill_42,
        PassiveSkill_43,
        PassiveSkill_44,
        PassiveSkill_45,
        PassiveSkill_46,
        PassiveSkill_47,
        PassiveSkill_48,
        PassiveSkill_49,
        PassiveSkill_50,
        PassiveSkill_51,
        PassiveSkill_52,
        PassiveSkill_53,
        PassiveSkill_54,
        PassiveSkill_55,
        PassiveSkill_56,
        PassiveSkill_57,
        PassiveSkill_58,
        PassiveSkill_59,
        PassiveSkill_60,
        PassiveSkill_61,
        PassiveSkill_62,
        PassiveSkill_63,
        PassiveSkill_64,
        PassiveSkill_65,
        PassiveSkill_66,
        PassiveSkill_67,
        PassiveSkill_68,
        PassiveSkill_69,
        PassiveSkill_70,
        PassiveSkill_71,
        PassiveSkill_72,
        PassiveSkill_73,
        PassiveSkill_74,
        PassiveSkill_75,
        PassiveSkill_76,
        PassiveSkill_77,
        PassiveSkill_78,
        PassiveSkill_79,
        PassiveSkill_80,
        Max_Skill_IDs//80
    };

#endregion

#region SPECIAL_POWERS
/// <summary>
/// None is -1 and SP_1 to SP_3 are 0 to 2, so Max_COUNT is 3; MAX is declared after it as an alias
/// and does not become 4.
/// </summary>
public enum eSpecialPowerType
    {
        None = -1,
        SP_1,
        SP_2,
        SP_3,
        Max_COUNT,
        MAX = Max_COUNT
    };


/// <summary>
/// None is 0 and the default, and SP1 is 2, so these values do not line up with eSpecialPowerType,
/// where SP_1 is 0.
/// </summary>
public enum eSpCameraState
    {
        None = 0,
        Win, 
        SP1,
        SP2,
        SP3,
    }
    #endregion

#region majorChoice
/// <summary>
/// None is -1 and LP 0 through Idle 6, so MaxChoices is 7.
/// </summary>
public enum eMajorChoice
{
    None = -1,
    LP,
    HP,
    CounterBlock,
    SpecialMove,
    Block,
    DashForward,
    Idle,
    MaxChoices
};
#endregion majorChoice

    #region robotCard_status
/// <summary>
/// Shares its layout with eSupportCardHeader: SELL_PRICE at 5 pushes PRODUCT_ID to 6 and STATUS to
/// 10.
/// </summary>
public enum eRobotsCardHeader
{
        ITEM_NAME = 0,
        ITEM_DISPLAY_NAME,
        QUANTITY,
        PURCHASE_TYPE,
        PRICE,
        SELL_PRICE,
        PRODUCT_ID,
        SAMSUNG_ID,
        PRODUCT_TYPE,
        INDEX,
        STATUS
}
#endregion

    #region SupportCard_status
public enum eSupportCardHeader
{
        ITEM_NAME = 0,
        ITEM_DISPLAY_NAME,
        QUANTITY,
        PURCHASE_TYPE,
        PRICE,
        SELL_PRICE,
        PRODUCT_ID,
        SAMSUNG_ID,
        PRODUCT_TYPE,
        INDEX,
        STATUS
}
#endregion

    #region spupgrade_status
/// <summary>
/// Shares its layout with ePacksDataHeader and eSpUnlockHeader, with no SELL_PRICE, so PRODUCT_ID
/// is 5 and STATUS is 9.
/// </summary>
public enum eSpUpgradeHeader
{
        ITEM_NAME = 0,
        ITEM_DISPLAY_NAME,
        QUANTITY,
        PURCHASE_TYPE,
        PRICE,
        PRODUCT_ID,
        SAMSUNG_ID,
        PRODUCT_TYPE,
        INDEX,
        STATUS
}
#endregion

    #region spunlock_status
public enum eSpUnlockHeader
{
        ITEM_NAME = 0,
        ITEM_DISPLAY_NAME,
        QUANTITY,
        PURCHASE_TYPE,
        PRICE,
        PRODUCT_ID,
        SAMSUNG_ID,
        PRODUCT_TYPE,
        INDEX,
        STATUS
}
#endregion

#region STATISTICS
/// <summary>
/// Statistics1 is 0 and Statistics10 9, so NoOfStatistics is 10.
/// </summary>
public enum eStatistics
    {
        Statistics1 = 0, 
        Statistics2,
        Statistics3,
        Statistics4,
        Statistics5,
        Statistics6,
        Statistics7,
        Statistics8,
        Statistics9,
        Statistics10,
        NoOfStatistics
    }
#endregion
#endregion
