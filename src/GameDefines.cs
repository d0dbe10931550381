/// <summary>
/// constants for file Defines.cs
/// </summary>

public enum eVFXNames
{
    /// <summary>
    /// Invalid is 0, which is also the value of an unset eVFXNames field; every later member takes
    /// the previous value plus one, so inserting or removing a member shifts the value of each
    /// member after it.
    /// </summary>
    Invalid = 0,

    m_tinyAttack1,
    m_tinyAttack2,
    m_tinyAttack3,

    m_smallAttack1,
    m_smallAttack2,

    m_mediumAttack1,
    m_mediumAttack2,

    m_heavyAttack1,
    m_heavyAttack2,

    m_superHeavyAttack1,
    m_superHeavyAttack2,

    m_extremeAttack1,
    m_extremeAttack2,


    /// <summary>
    /// Counting on from m_tinyAttack1 at 1, m_extremeAttack2 is 13, so m_traileffect_bronze_0 is
    /// 14, silver 15 and gold 16.
    /// </summary>
    m_traileffect_bronze_0,
    m_traileffect_silver_0,
    m_traileffect_gold_0,

    m_sp1_traileffect1,
    m_sp1_traileffect2,

    m_sp2_traileffect1,
    m_sp2_traileffect2,

    m_sp3_traileffect1,
    m_sp3_traileffect2,

    m_sp1_genarationeffect1,
    m_sp1_genarationeffect2,

    m_sp2_genarationeffect1,
    m_sp2_genarationeffect2,

    m_sp3_genarationeffect1,
    m_sp3_genarationeffect2,

    m_blockeffect1,
    m_blockeffect2,
    m_blockeffect3,

    m_blockeffect1_flip,
    m_blockeffect2_flip,
    m_blockeffect3_flip,

    m_falleffect1,
    m_falleffect2,
    m_falleffect3,

    m_forwardDash,
    m_ripOffShortCircuit,




    m_jackhammer_sp3_1,
    m_heart,

    m_hazmat_sp1,
    m_hazmat_sp2,
    m_hazmat_sp3,

    m_threax_traileffect,
    m_secutor_traileffect,
    /// <summary>
    /// The cryobot members are not consecutive: m_cryobot_sp1 is 47 and m_cryobot_sp2 is 48, but
    /// the two ghostface members take 49 and 50, leaving m_cryobot_sp3 at 51.
    /// </summary>
    m_cryobot_sp1,
    m_cryobot_sp2,

    // ghostface =>
    m_ghostface_sp1,
    m_ghostface_sp1_start,
    // ghostface <=

    m_cryobot_sp3,


    m_depthcharge_sp1_genarate,
    m_depthcharge_sp2,
    m_depthcharge_sp2_genarate,

    m_tyrant_sp3_1,
    m_tyrant_sp3_2,
    m_tyrant_sp1,

    m_decbella_disc_bullet,

    m_laser,

    m_ninja_weapon,
    m_ninja_weapon2,

    m_dreadbot_wall,
    m_dreadbot_pantagone,

    m_cyberlich_head,

    m_zerog_fire,

    m_smashy_sp1_hands,

    m_shaoshi_hit,

    m_drakon_sp1_hands,
    m_drakon_sp2,

    m_drakon_fireball_sp3,
    m_drakon_fireballs_sp3,
    m_drakon_firespit_sp3,

    m_oblitra_gun,

    m_oblitrator_missile,

    m_onslaught_missile,
    m_onslaught_missile_1,

    m_anubis_pyramid_destroy,
    m_anubis_sp2_thunder,
    m_anubis_storm,

    m_duhh_fart,
    m_explode_1,
    m_explode_2,
    m_explode_3,
    m_explode_4,
    m_explode_5,


    //other====================
    m_smoke,
    m_smoke_1,

    m_forty4_sp3_hands,

    m_forty4_sp3_drag,

    m_gravity,

    m_blue_fire,
    m_fire,

    m_trigore_wall,
    m_trigore_wall_impact,

    m_tornado,

    m_starfighter_fire,

    m_redsun_sp2_start,
    m_redsun_sp2_stone,
    m_redsun_sp2,

    m_redsun_sp3_hands,
    m_redsun_sp3_lhands,

    m_electric,
    m_electric1,
    m_electric2,


    m_kaotika_fireball_sp3,
    m_kaotika_firespit_sp3,


    m_cake,

    m_hazmat_gun,
    m_dust,
    m_ice,
    m_drilling,
    m_threax_sword,
    m_cloud_thunder,

    m_tyrant_fire,

    m_dreadbot_fire,

    m_gravity_1,

    m_drakon_win,

    m_dreadbot_win,

    m_mrsmashy_win,

    m_anubis_win,


    m_cloud_thunder_1,


    m_cam_click,



    m_Robocop_electric,

    m_Robocop_Gunflash1,

    m_Robocop_jetpack_fire,

    m_Robocop_sp,

    m_Robocop_sp1,

    m_Robocop_sp2,

    /// <summary>
    /// m_Robocop_sp3 is the last member and no count member follows it, so the enum itself gives no
    /// upper bound to loop to.
    /// </summary>
    m_Robocop_sp3
};


public enum eTitleScreenButtons
{
    /// <summary>
    /// FACEBOOK is 0 and each following button counts up by one, ending with MULTIPLAYER at 6.
    /// </summary>
    FACEBOOK,
    GAMECENTER,//the leaderboard
    ACHIEVEMENT,
    SETTINGS,
    STATS,
    CAREER,
    MULTIPLAYER,
}

public enum eSwipeState
{
	/// <summary>
	/// NO_INPUT is 0, so an unset eSwipeState reads as no input.
	/// </summary>
	NO_INPUT,
	
	//states
	START_SWIPE,
	IN_SWIPE,
	END_SWIPE,
	
	TAP,
	
	/// <summary>
	/// The swipe states are 1 to 3 and TAP is 4, so the pinch states run from PINCH_START at 5 to
	/// PINCH_END at 9.
	/// </summary>
	PINCH_START,
	PINCH_CONTINUE,
	PINCH_ZOOM_OUT,
	PINCH_ZOOM_IN,
	PINCH_END
}

public enum eSupportCardType
{
	None = -1,
	/// <summary>
	/// Because None is -1, Health takes 0, which is also what an unset eSupportCardType field
	/// holds, not None.
	/// </summary>
	Health,
	Damage,
	XP,
	Battery_Regeneration,
    coins,
    any,
    /// <summary>
    /// INVALID is another name for None, both -1, so they compare equal.
    /// </summary>
    INVALID = None
}


public enum eSupportCardInfluenceType
{
	All_Robots = 0,
	Catagery_Robots,
	/// <summary>
	/// AllRobot, Common and PowerUp are aliases of All_Robots, so the enum has just two distinct
	/// values: 0 for those four names and 1 for Catagery_Robots.
	/// </summary>
	AllRobot = All_Robots,
	Common = All_Robots,
	PowerUp = All_Robots,
}


/// <summary>
/// refer dtm sheet eSupportCardID
/// </summary>
public enum eSupportCardID
{
	None = -1,
	/// <summary>
	/// None is -1, so common_HealthCard1 is 0; an unset eSupportCardID field therefore holds that
	/// card, not None.
	/// </summary>
	common_HealthCard1,
	common_DamageCard1,
	common_XPCard1,
    common_CoinsCard1,

	/// <summary>
	/// The second common set repeats the first set's order, taking values 4 to 7 after 0 to 3.
	/// </summary>
	common_HealthCard2,
	common_DamageCard2,
	common_XPCard2,
    common_CoinsCard2,


    /// <summary>
    /// bubbles_HealthCard is 8; from here each robot has three consecutive cards in Health, Damage,
    /// BatteryRegen order, so a robot's first card is 8 plus three times its zero-based position in
    /// this list.
    /// </summary>
    bubbles_HealthCard,
	bubbles_DamageCard,
	bubbles_BatteryRegenCard,
	
	kawaii_HealthCard,
	kawaii_DamageCard,
	kawaii_BatteryRegenCard,
	
	hazmat_HealthCard,
	hazmat_DamageCard,
	hazmat_BatteryRegenCard,


    ghostface_HealthCard,
    ghostface_DamageCard,
    ghostface_BatteryRegenCard,


    myrmillo_HealthCard,
	myrmillo_DamageCard,
	myrmillo_BatteryRegenCard,
	
	cryobot_HealthCard,
	cryobot_DamageCard,
	cryobot_BatteryRegenCard,
	
	depthcharge_HealthCard,
	depthcharge_DamageCard,
	depthcharge_BatteryRegenCard,
	
	duhh_HealthCard,
	duhh_DamageCard,
	duhh_BatteryRegenCard,
	
	dreadbot_HealthCard,
	dreadbot_DamageCard,
	dreadbot_BatteryRegenCard,
	
	jackhammer_HealthCard,
	jackhammer_DamageCard,
	jackhammer_BatteryRegenCard,
	
	decibella_HealthCard,
	decibella_DamageCard,
	decibella_BatteryRegenCard,
	
	jonnielaw_HealthCard,
	jonnielaw_DamageCard,
	jonnielaw_BatteryRegenCard,
	
	brutalbarista_HealthCard,
	brutalbarista_DamageCard,
	brutalbarista_BatteryRegenCard,
	
	hanzo_HealthCard,
	hanzo_DamageCard,
	hanzo_BatteryRegenCard,
	
	secutor_HealthCard,
	secutor_DamageCard,
	secutor_BatteryRegenCard,
	
	ronin_HealthCard,
	ronin_DamageCard,
	ronin_BatteryRegenCard,
	
	forty4_HealthCard,
	forty4_DamageCard,
	forty4_BatteryRegenCard,
	
	moreduhh_HealthCard,
	moreduhh_DamageCard,
	moreduhh_BatteryRegenCard,
	
	stronghold_HealthCard,
	stronghold_DamageCard,
	stronghold_BatteryRegenCard,
	
	zerog_HealthCard,
	zerog_DamageCard,
	zerog_BatteryRegenCard,
	
	mrsmashy_HealthCard,
	mrsmashy_DamageCard,
	mrsmashy_BatteryRegenCard,
	
	razor_HealthCard,
	razor_DamageCard,
	razor_BatteryRegenCard,
	
	cyberlich_HealthCard,
	cyberlich_DamageCard,
	cyberlich_BatteryRegenCard,
	
	trigore_HealthCard,
	trigore_DamageCard,
	trigore_BatteryRegenCard,
	
	starfighter_HealthCard,
	starfighter_DamageCard,
	starfighter_BatteryRegenCard,
	
	derbygirl_HealthCard,
	derbygirl_DamageCard,
	derbygirl_BatteryRegenCard,
	
	psipunk_HealthCard,
	psipunk_DamageCard,
	psipunk_BatteryRegenCard,
	
	onslaught_HealthCard,
	onslaught_DamageCard,
	onslaught_BatteryRegenCard,
	
	kaotika_HealthCard,
	kaotika_DamageCard,
	kaotika_BatteryRegenCard,
	
	siegelord_HealthCard,
	siegelord_DamageCard,
	siegelord_BatteryRegenCard,
	
	deadeyes_HealthCard,
	deadeyes_DamageCard,
	deadeyes_BatteryRegenCard,
	
	doubleduhh_HealthCard,
	doubleduhh_DamageCard,
	doubleduhh_BatteryRegenCard,
	
	thraex_HealthCard,
	thraex_DamageCard,
	thraex_BatteryRegenCard,
	
	oyabun_HealthCard,
	oyabun_DamageCard,
	oyabun_BatteryRegenCard,
	
	khan_HealthCard,
	khan_DamageCard,
	khan_BatteryRegenCard,
	
	anubis_HealthCard,
	anubis_DamageCard,
	anubis_BatteryRegenCard,
	
	redsun_HealthCard,
	redsun_DamageCard,
	redsun_BatteryRegenCard,
	
	uhuru_HealthCard,
	uhuru_DamageCard,
	uhuru_BatteryRegenCard,
	
	tripocalypse_HealthCard,
	tripocalypse_DamageCard,
	tripocalypse_BatteryRegenCard,
	
	nojoke_HealthCard,
	nojoke_DamageCard,
	nojoke_BatteryRegenCard,
	
	shaoshi_HealthCard,
	shaoshi_DamageCard,
	shaoshi_BatteryRegenCard,
	
	obliterator_HealthCard,
	obliterator_DamageCard,
	obliterator_BatteryRegenCard,
	
	osiris_HealthCard,
	osiris_DamageCard,
	osiris_BatteryRegenCard,
	
	drakon_HealthCard,
	drakon_DamageCard,
	drakon_BatteryRegenCard,
	
	tyrant_HealthCard,
	tyrant_DamageCard,
	tyrant_BatteryRegenCard,

    robocop1_HealthCard,
    robocop1_DamageCard,
    robocop1_BatteryRegenCard,

    robocop2_HealthCard,
    robocop2_DamageCard,
    robocop2_BatteryRegenCard,

    /// <summary>
    /// With 8 common cards and 48 robots at three cards each, robocop3_BatteryRegenCard is 151 and
    /// MaxCards, right after it, is 152, the number of cards from 0 upward.
    /// </summary>
    robocop3_HealthCard,
    robocop3_DamageCard,
    robocop3_BatteryRegenCard,

    //the last
	MaxCards,
}


internal enum leaderboardIds
{
	/// <summary>
	/// Internal, not public, and numbered 0 to 4 from fights_won to support_cards.
	/// </summary>
	fights_won = 0,
	fatest_time,
	digi_coins_earned,
	robot_cards,
	support_cards,
}

public enum eSynergyPackHeader//what have changed   //previously eShopPackHeader
{
	/// <summary>
	/// Every member has an explicit value from 0 to 9, so reordering these lines keeps each name's
	/// number.
	/// </summary>
	ITEM_NAME = 0,					
	ITEM_DISPLAY_NAME = 1,
	QUANTITY = 2,
	PURCHASE_TYPE = 3,
	PRICE = 4,
	PRODUCT_ID = 5,
	SAMSUNG_ID = 6,
	PRODUCT_TYPE = 7,
    INDEX = 8,
    STATUS =9

}

public enum eTutorialNotification
{
	/// <summary>
	/// TN_1 is 0, so TN_n has the value n minus 1, up to TN_11 at 10.
	/// </summary>
	TN_1 = 0,
	TN_2,
	TN_3,
	TN_4,
	TN_5,
	TN_6,
	TN_7,
	TN_8,
	TN_9,
	TN_10,
	TN_11,

	/// <summary>
	/// TN_5_FAIL comes after TN_11 rather than beside TN_5, taking 11, which puts TN_MAX at 12 and
	/// counts it among the values below TN_MAX.
	/// </summary>
	TN_5_FAIL,

	TN_MAX,
}
/// <summary>
/// NONE - everything is closed
/// FORCE - show popup with force option and close the game force on close btn
/// OPTIONAL - show popup with optional option and have option to continue to fight scene
/// LEGAL - show popup with legal terms to accept
/// </summary>
public enum eUpdatePopupState
{
    None = 0,

    /// <summary>
    /// Counting from None at 0, ForceUpdateState is 1, ForceUpdateStateOPtional 2, LegalInfoMain 3
    /// and LegalInfoSub 4.
    /// </summary>
    ForceUpdateState,
    ForceUpdateStateOPtional,
    LegalInfoMain,
    LegalInfoSub
}


/// <summary> Main enum for the versus screen.. used to set and move throgh the versus animation </summary>
enum eVersus
{
    /// <summary>
    /// With no access modifier this enum is internal; the steps count up from 0 in the order
    /// listed.
    /// </summary>
    ROBOT_INTRO = 0,
    ROBOT_INTRO1,	
	VS_LOGO_ZOOM_OUT,
	ALL_SMALL_ZOOM_IN,
	ALL_SMALL_ZOOM_OUT,
	LOAD_LEVEL,

	/// <summary>
	/// NONE is 6, last rather than 0, so a default eVersus value is ROBOT_INTRO, not NONE.
	/// </summary>
	NONE
}


public enum eWeaponBodyPart
{
    /// <summary>
    /// Values run from R_Hand at 0 to Spine2 at 6 in the order written, with L_Forearm at 5.
    /// </summary>
    R_Hand = 0, L_Hand, R_Clavicle, L_Clavicle, UpperSpine, L_Forearm, Spine2
}
