/*
 * Shows one large robot card: it fills the card's image, title, damage, health, promotion and
 * level labels, either from a player's card record or from basic robot info, and plays the card's
 * level-up and rank-up tweens, particles and sounds. Both SetCard overloads first call
 * GetAllHandler, which caches the named child nodes once, so a SetCard call must come before any
 * animation or effect method. Rank-up runs as a chain: PlayRankUpAnim starts the icon tween, its
 * finished callback OnRankUpAnimFinished restores the label and calls PlayRankUpVFX, and that
 * plays a second sound after a delay. The level-up background chains sprite_anim_1 into
 * sprite_anim_2 through their finished callbacks. LoadVFX and LoadRankUpVFX fill the effect
 * holders that the matching Play methods later show.
 */
using UnityEngine;
using I2.Loc;
using System;


public class BigRobotCardHandler : MonoBehaviour
{
    /// <summary>
    /// Card identity, set by each SetCard overload and used to build the texture path and the
    /// localization key.
    /// </summary>
    eRobotCardName m_RobotName;


    UITexture cardImg;
    UITexture promotion_icon;
    Transform card_title;
    Transform damage_value;
    Transform health_value;
    Transform promotion_value;
    public Transform level;

    TweenScale levelUp;
    public TweenScale levelUpTextTween;

    Transform anim_arrow;


    Transform rank_up_animation;
    Transform rank_up_icon_anim;
    Transform rank_up_value_anim;

    EventDelegate OnAnimFinish;

    GameObject LevelUp_anim;
    GameObject vfx_holder;
    GameObject rankup_vfx_holder;

    TweenScale sprite_anim_1, sprite_anim_2;

    GameObject stats_bg;


    /// <summary>
    /// Set only by the player-info SetCard overload, and read by LoadRankUpVFX, PlayRankUpAnim and
    /// OnRankUpAnimFinished, so those need that overload to have run first.
    /// </summary>
    PlayerRobotCardInfo m_PlayerRobotCardInfo;

    /// <summary>
    /// Makes GetAllHandler run its lookups and callback registrations once per component, so
    /// repeated SetCard calls do not add the finished callbacks to the tweens again.
    /// </summary>
    bool bHandlersAvailable = false;

    /// <summary>
    /// Finds each named child under the card object, caches it, and hides the animation and effect
    /// nodes so the card starts static. rank_up_animation is the only child whose absence is
    /// handled, so the card prefab must contain the other named children.
    /// </summary>
    void GetAllHandler ( GameObject robotCardObj )
    {
        if (!bHandlersAvailable)

        {
            cardImg = Utility.FindTransform ( robotCardObj.transform, "card" ).GetComponent<UITexture> ();
            promotion_icon = Utility.FindTransform ( robotCardObj.transform, "promotion_icon" ).GetComponent<UITexture> ();
            card_title = Utility.FindTransform ( robotCardObj.transform, "card_title" );
            damage_value = Utility.FindTransform ( robotCardObj.transform, "damage_value" );
            health_value = Utility.FindTransform ( robotCardObj.transform, "health_value" );

            promotion_value = Utility.FindTransform ( robotCardObj.transform, "promotion_value" );
            level = Utility.FindTransform ( robotCardObj.transform, "level" );

            levelUp = Utility.FindTransform ( robotCardObj.transform, "LevelUp" ).GetComponent<TweenScale> ();
            levelUpTextTween = Utility.FindTransform ( robotCardObj.transform, "LevelUpText" ).GetComponent<TweenScale> ();

            energy_bar = Utility.FindTransform(robotCardObj.transform, "energy_bar").GetComponent<UIProgressBar> ();
           

            // The arrow and the rank-up node are searched under the promotion icon, not under the
            // card root.
            anim_arrow = Utility.FindTransform ( promotion_icon.transform, "anim_arrow" );
            anim_arrow.gameObject.SetActive ( false );
            
            rank_up_animation = Utility.FindTransform(promotion_icon.transform, "rank_up_animation");

            // A card without a rank-up node skips the whole rank-up chain, and PlayRankUpAnim,
            // OnRankUpAnimFinished and OnDestroy check the same fields.
            if (rank_up_animation != null)
            {
                rank_up_icon_anim = Utility.FindTransform(rank_up_animation.transform, "rank_up_icon_anim");
                rank_up_value_anim = Utility.FindTransform(rank_up_animation.transform, "rank_up_value_anim");


                // The delegate names OnRankUpAnimFinished as a string and is kept in a field so
                // OnDestroy can remove this same instance, so renaming that method would silently
                // break the callback.
                OnAnimFinish = new EventDelegate(this, "OnRankUpAnimFinished");  
                rank_up_icon_anim.GetComponent<TweenScale>().AddOnFinished(OnAnimFinish);

                rank_up_animation.gameObject.SetActive(false);
            }

            LevelUp_anim = Utility.FindTransform(robotCardObj.transform, "LevelUp_anim").gameObject;

            LevelUp_anim.SetActive(false);



            vfx_holder = Utility.FindTransform(robotCardObj.transform, "vfx_holder").gameObject;

            vfx_holder.SetActive(false);



            sprite_anim_1 = Utility.FindTransform(robotCardObj.transform, "sprite_anim_1").GetComponent<TweenScale>();
            // This callback and the one for sprite_anim_2 are registered once here: when sprite 1
            // finishes, OnSprite1Finished starts sprite 2, and when sprite 2 finishes it is
            // hidden.
            sprite_anim_1.AddOnFinished(() => OnSprite1Finished());

            sprite_anim_1.gameObject.SetActive(false);

            sprite_anim_2 = Utility.FindTransform(robotCardObj.transform, "sprite_anim_2").GetComponent<TweenScale>();
            sprite_anim_2.AddOnFinished(() => OnSprite2Finished());

            sprite_anim_2.gameObject.SetActive(false);

            rankup_vfx_holder = Utility.FindTransform(robotCardObj.transform, "rankup_vfx_holder").gameObject;

            rankup_vfx_holder.SetActive(false);

            stats_bg = Utility.FindTransform(robotCardObj.transform, "stats_bg").gameObject;

            stats_bg.SetActive(false);


            levelUp.gameObject.SetActive ( false );
            levelUpTextTween.gameObject.SetActive ( false );

            bHandlersAvailable = true;
        }
    }


    /// <summary>
    /// Instantiates the level-up particle prefab under vfx_holder and moves the holder sideways by
    /// 200 units per step of i past 1, so i = 3 moves it 400 and i = 1 leaves it in place. The
    /// shift adds to the current position, so each further call moves it again. ChangeLayer is
    /// enabled while the holder is hidden, so its OnEnable runs when PlayLevelUpVFX activates the
    /// holder.
    /// </summary>
    public void LoadVFX ( int i )
    {
        GameObject vfx = ( GameObject )Instantiate(AssetBundles.LoadResource("Prefabs/levelup_vfx",typeof(GameObject)));

        if ( vfx!=null)
        {
            Vector3 v = vfx_holder.transform.localPosition;
            v.x += (i - 1) * 200;
            vfx_holder.transform.localPosition = v;

            vfx.transform.parent = vfx_holder.transform;
            vfx.transform.localPosition = Vector3.zero;
            vfx.transform.localScale = Vector3.one;
            vfx.transform.rotation = Quaternion.identity;
            vfx_holder.GetComponent<ChangeLayer>().enabled = true;

            vfx_holder.SetActive(false);
        }

    }

    /// <summary>
    /// The prefab name ends with the card type, so each card type needs its own rankup_vfx_ prefab.
    /// The holder is left hidden until PlayRankUpVFX shows it.
    /// </summary>
    public void LoadRankUpVFX()
    {
        GameObject rank_up_vfx = (GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/rankup_vfx_"+m_PlayerRobotCardInfo.RobotCardType.ToString(),typeof(GameObject)));

        if (rank_up_vfx != null)
        {
            rank_up_vfx.transform.parent = rankup_vfx_holder.transform;
            rank_up_vfx.transform.localPosition = Vector3.zero;
            rank_up_vfx.transform.localScale = Vector3.one;
            rank_up_vfx.transform.rotation = Quaternion.identity;
            rankup_vfx_holder.GetComponent<ChangeLayer>().enabled = true;

            rankup_vfx_holder.SetActive(false);
        }
    }

    public void PlayLevelUpVFX()
    {
        vfx_holder.SetActive(true);
        // Finds the child fight_reward_unlocked under the holder; it must carry a ParticleSystem,
        // which is then played.
        GameObject vfx=Utility.FindTransform(vfx_holder.transform,"fight_reward_unlocked").GetComponent<ParticleSystem>().gameObject;

        vfx.GetComponent<ParticleSystem>().Play();
    }

    public void PlayRankUpVFX()
    {
        rankup_vfx_holder.SetActive(true);

        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_card_active);
        // Invoke calls PlayBlast by name 1.2 seconds after the activation sound, so the method
        // name must stay as it is.
        Invoke("PlayBlast", 1.2f);
    }

    void PlayBlast()
    {
        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_collect_button);
    }

    public void SetPromoteValue ( int value )
    {
        if ( promotion_value!=null)
            promotion_value.GetComponent<UILabel>().text = value.ToString();
    }

    /// <summary>
    /// Resets the rank-up tweens to their start and hides the static promotion count, then copies
    /// the current icon texture and promotion count onto the animated copies. The end of the
    /// animation is handled by OnRankUpAnimFinished.
    /// </summary>
    public void PlayRankUpAnim()
    {
        if (rank_up_animation!=null)
        {
            rank_up_animation.gameObject.SetActive(true);
            Utility.ResetTweenToBeginning(rank_up_animation, true);

            promotion_value.gameObject.SetActive(false);

            rank_up_icon_anim.GetComponent<UITexture>().mainTexture = promotion_icon.mainTexture;
            rank_up_value_anim.GetComponent <UILabel>().text = m_PlayerRobotCardInfo.NoOfPromotionsDone.ToString();
        }
    }

    /// <summary>
    /// Puts the static count back and then starts the rank-up effect and sounds, so the effect
    /// follows the animation. It must stay public and keep its name because the EventDelegate calls
    /// it by name.
    /// </summary>
    public void OnRankUpAnimFinished()
    {
        if (rank_up_animation != null)
        {
            rank_up_animation.gameObject.SetActive(false);
            promotion_value.gameObject.SetActive(true);
            // Zero or negative promotion counts show "0": with -1 the label reads "0", and with 3
            // it reads "3".
            promotion_value.GetComponent<UILabel>().text = m_PlayerRobotCardInfo.NoOfPromotionsDone > 0 ? m_PlayerRobotCardInfo.NoOfPromotionsDone.ToString() : "0";

            PlayRankUpVFX();
        }
    }

    /// <summary>
    /// Writes the final level and stats directly. Stats are floored, so a power of 12.7 shows 12.
    /// </summary>
    public void UpdateStatsOnLevelUp( int levelNo, float  armor, float power )
    {
        level.GetComponent<UILabel>().text = levelNo.ToString();
        damage_value.GetComponent<UILabel>().text = Globals.sym_damage + Globals.damage_color + Math.Floor(power).ToString();
        health_value.GetComponent<UILabel>().text = Globals.sym_helth + Globals.health_color + Math.Floor(armor).ToString();
    }

    public void UpdateLevelUpText( int levelNo )
    {
        level.GetComponent<UILabel>().text = levelNo.ToString();

    }

    /// <summary>
    /// Counts the damage and health labels from their old values to their new ones. The int casts
    /// truncate toward zero, which matches Math.Floor for non-negative stats (12.7 becomes 12). The
    /// labels also scale and move, and stats_bg is shown; SkipWinScreenAnimations puts the labels
    /// back at their start positions.
    /// </summary>
    public void PlayStatsCounter( float armor_old, float power_old, float armor_new, float power_new )
    {
        TweenCounter damage_counter = damage_value.GetComponent<TweenCounter>();
        damage_counter.from = (int)power_old;
        damage_counter.to = (int)power_new;
        damage_counter.PlayForward();

        TweenCounter health_counter = health_value.GetComponent<TweenCounter>();
        health_counter.from = (int)armor_old;
        health_counter.to = (int)armor_new;
        health_counter.PlayForward();

        damage_value.GetComponent<TweenScale>().PlayForward();
        health_value.GetComponent<TweenScale>().PlayForward();

        damage_value.GetComponent<TweenPosition>().PlayForward();
        health_value.GetComponent<TweenPosition>().PlayForward();

        stats_bg.SetActive(true);
        stats_bg.GetComponent<TweenScale>().PlayForward();
        stats_bg.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// Each tween is reset before it plays, so repeated calls replay the animation from the start.
    /// </summary>
    public void PlayLevelUpAnimation()
    {
        levelUp.gameObject.SetActive(true);
        levelUpTextTween.gameObject.SetActive(true);

        levelUp.ResetToBeginning();
        levelUp.PlayForward();

        levelUpTextTween.ResetToBeginning();
        levelUpTextTween.PlayForward();

        Globals.PlayButtionClickSounds(eGroopName.MenuSFX, eSoundName.T3_sfx_level_up);

        TweenPosition textPos = levelUpTextTween.gameObject.GetComponent<TweenPosition>();
        textPos.ResetToBeginning();
        textPos.PlayForward();
    }

    /// <summary>
    /// Starts the background scale and alpha tweens and the first sprite; the second sprite follows
    /// through OnSprite1Finished.
    /// </summary>
    public void PlayLevelUpBgAnim()
    {
        LevelUp_anim.SetActive(true);

        LevelUp_anim.GetComponent<TweenScale>().ResetToBeginning();
        LevelUp_anim.GetComponent<TweenAlpha>().ResetToBeginning();

        LevelUp_anim.GetComponent<TweenScale>().PlayForward();

        LevelUp_anim.GetComponent<TweenAlpha>().PlayForward();

        sprite_anim_1.gameObject.SetActive(true);
        sprite_anim_1.ResetToBeginning();
        sprite_anim_1.PlayForward();


    }

    /// <summary>
    /// Swaps sprite 1 for sprite 2 and resets both of sprite 2's scale and alpha tweens so it plays
    /// from the start.
    /// </summary>
    public void OnSprite1Finished()
    {
        sprite_anim_1.gameObject.SetActive(false);

        sprite_anim_2.gameObject.SetActive(true);
        sprite_anim_2.ResetToBeginning();
        sprite_anim_2.PlayForward();

        sprite_anim_2.GetComponent<TweenAlpha>().ResetToBeginning();
        sprite_anim_2.GetComponent<TweenAlpha>().PlayForward();
    }

    public void OnSprite2Finished()
    {
        sprite_anim_2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Replays only the level label's scale tween; the label text is set separately by
    /// UpdateLevelUpText or UpdateStatsOnLevelUp.
    /// </summary>
    public void PlayLavelUpTextAnim()
    {
        level.GetComponent<TweenScale>().ResetToBeginning();
        level.GetComponent<TweenScale>().PlayForward();
    }

    /// <summary>
    /// Hides the level-up visuals and snaps the stat labels back to their TweenPosition start,
    /// which undoes the movement from PlayStatsCounter. The rank-up nodes and stats_bg are left as
    /// they are.
    /// </summary>
    public void SkipWinScreenAnimations()
    {

        levelUp.gameObject.SetActive(false);
        LevelUp_anim.SetActive(false);
        levelUpTextTween.gameObject.SetActive(false);
        vfx_holder.SetActive(false);
        sprite_anim_1.gameObject.SetActive(false);
        sprite_anim_2.gameObject.SetActive(false);

        damage_value.transform.localPosition = damage_value.GetComponent<TweenPosition>().from;
        health_value.transform.localPosition = health_value.GetComponent<TweenPosition>().from;
    }

    /// <summary>
    /// Fills the card from the player's record. When no texture exists for the robot name, the
    /// ronin texture is used instead.
    /// </summary>
    public void SetCard( GameObject robotCardObj, PlayerRobotCardInfo playerRobotInfo, eCardType cardType )

    {
        GetAllHandler ( robotCardObj );

        m_RobotName = playerRobotInfo.m_eRobotName;
        m_PlayerRobotCardInfo = playerRobotInfo;

        if ( robotCardObj!=null)
        {
            string prefabPath = "RobotCardsBig/";
            // The texture path is the folder plus the enum name, e.g. RobotCardsBig/ followed by
            // the robot name.
            Texture2D robot = ( Texture2D )AssetBundles.LoadResource(prefabPath+m_RobotName.ToString(),typeof(Texture2D));

            if ( robot == null )
            {
                robot = ( Texture2D )AssetBundles.LoadResource(prefabPath+"ronin",typeof(Texture2D));
            }
            
            cardImg.GetComponent<UITexture> ().mainTexture = robot;

            //Set the default values
            anim_arrow.gameObject.SetActive(false);

            // The UPGRADE screen hides the title and the level-up nodes. Other card types show the
            // uppercased localized title from the key "<robot>_name". Both set the energy bar from
            // Energy.LevelFilled.
            if ( cardType == eCardType.UPGRADE )
            {
                //No title in Upgrade Screen
                card_title.gameObject.SetActive ( false );
                levelUp.gameObject.SetActive ( false );
                levelUpTextTween.gameObject.SetActive ( false );

                energy_bar.value = playerRobotInfo.Energy.LevelFilled;
            }
            else
            {
                if ( card_title!=null)
                card_title.GetComponent<UILabel> ().text = ScriptLocalization.Get(playerRobotInfo.m_eRobotName +"_name").ToUpper();

                energy_bar.value = playerRobotInfo.Energy.LevelFilled;

            }

            
            if ( damage_value!=null)
                damage_value.GetComponent<UILabel> ().text = Globals.sym_damage+Globals.damage_color + Math.Floor(playerRobotInfo.CurrentAPS.Power).ToString()+"[-]"; 
            
            if ( health_value!=null)
                health_value.GetComponent<UILabel> ().text = Globals.sym_helth+Globals.health_color + Math.Floor(playerRobotInfo.CurrentAPS.Armor).ToString()+"[-]";
            
            // The icon texture is chosen by card type: RobotCardsBig/pramote_icon_<type>_big.
            promotion_icon.mainTexture = ( Texture2D )AssetBundles.LoadResource(prefabPath+"pramote_icon_"+playerRobotInfo.RobotCardType.ToString()+"_big",typeof(Texture2D));
            promotion_value.gameObject.SetActive(true);

            // Both branches write the same label and differ only in whether the icon shows. With
            // extra cards the icon is always shown; otherwise it shows only after at least one
            // promotion. For example, ExtraCards 0 and 0 promotions hide the icon, and the label
            // reads "0".
            if ( playerRobotInfo.ExtraCards >0)
            {
                promotion_icon.gameObject.SetActive ( true );
                promotion_value.GetComponent<UILabel> ().text = playerRobotInfo.NoOfPromotionsDone >0? playerRobotInfo.NoOfPromotionsDone.ToString():"0";
            }
            else
            {
                promotion_icon.gameObject.SetActive ( playerRobotInfo.NoOfPromotionsDone >0);
                promotion_value.GetComponent<UILabel> ().text = playerRobotInfo.NoOfPromotionsDone >0? playerRobotInfo.NoOfPromotionsDone.ToString():"0";
            }

            anim_arrow.gameObject.SetActive ( playerRobotInfo.ExtraCards > 0);

            if ( level!=null)
                level.GetComponent<UILabel> ().text = playerRobotInfo.CurrentLevel.ToString ();
        }
    }

    /// <summary>
    /// Fills the card from the static basic info, with promotion, level and energy bar hidden. The
    /// GameObject's name must parse as an eRobotCardName member, because Enum.Parse throws
    /// ArgumentException otherwise and is case-sensitive. This overload does not set
    /// m_PlayerRobotCardInfo.
    /// </summary>
    public void SetCard ( GameObject robotCardObj )
    {
        GetAllHandler ( robotCardObj );

        eRobotCardName name = ( eRobotCardName )Enum.Parse(typeof(eRobotCardName), robotCardObj.name ); 

        m_RobotName = name;

        StructRobotBasicInfo robotInfo = GameProgressionController.Instance.GetRobotCardBasicInfo( m_RobotName );



        if ( robotCardObj!=null)
        {
            string prefabPath = "RobotCardsBig/";
            Texture2D robot = ( Texture2D )AssetBundles.LoadResource(prefabPath+m_RobotName.ToString(),typeof(Texture2D));

            if ( robot == null )
            {
                robot = ( Texture2D )AssetBundles.LoadResource(prefabPath+"ronin",typeof(Texture2D));
            }
            
            cardImg.GetComponent<UITexture> ().mainTexture = robot;

            //Set the default values
            anim_arrow.gameObject.SetActive(false);

            if ( card_title!=null)
            card_title.GetComponent<UILabel> ().text = ScriptLocalization.Get(m_RobotName +"_name").ToUpper();
            if ( damage_value!=null)
            damage_value.GetComponent<UILabel> ().text = Globals.sym_damage+Globals.damage_color + Math.Floor(robotInfo.damage).ToString()+"[-]"; 
            if ( health_value!=null)
            health_value.GetComponent<UILabel> ().text = Globals.sym_helth+Globals.health_color + Math.Floor(robotInfo.health).ToString()+"[-]"; 

            promotion_icon.gameObject.SetActive ( false );
            promotion_value.gameObject.SetActive(false);
            card_title.gameObject.SetActive ( true );

            levelUp.gameObject.SetActive ( false );
            levelUpTextTween.gameObject.SetActive ( false );

            anim_arrow.gameObject.SetActive (false);


            // The level label is hidden here, but its text is still set below.
            level.gameObject.SetActive(false);
            energy_bar.gameObject.SetActive(false);

            if ( level!=null)
                level.GetComponent<UILabel> ().text = robotInfo.level.ToString ();
        }
    }

    void Start () {
	
	}
	
	void Update () {

	}

    /// <summary>
    /// Removes the rank-up callback using the same delegate instance stored in GetAllHandler. This
    /// runs only when the rank-up node was found.
    /// </summary>
    void OnDestroy()
    {
        if (rank_up_icon_anim != null)
            rank_up_icon_anim.GetComponent<TweenScale>().RemoveOnFinished(OnAnimFinish);
    }

    /// <summary>
    /// Shows the energy fill from Energy.LevelFilled and is cached in GetAllHandler like the other
    /// fields.
    /// </summary>
    UIProgressBar energy_bar;

}
