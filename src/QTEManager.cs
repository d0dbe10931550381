/*
 * Drives the on-screen quick-time event prompts and texts, and is reachable through a static
 * instance set in Awake. While enabled, it listens to special QTE start and stop events from
 * SpecialPowerMeter and to first-input events from QTEventManager. In between, Update writes
 * QTEventManager's input percentage into a label. ShowQTE activates one prompt object chosen by
 * name and by damage or defence type, HideQTE deactivates all fourteen, and separate methods play
 * the miss and success hint tweens.
 */
using UnityEngine;
using System.Collections.Generic;

public class QTEManager : MonoBehaviour
{
    //Normal Tap
    public GameObject QTELeft;
    public GameObject QTERight;
    public GameObject QTEUp;
    public GameObject QTEDown;

    //Special Tap Attack
    public GameObject QTESpecialTap;
    public GameObject QTESpecialLeft;
    public GameObject QTESpecialRight;
    public GameObject QTESpecialUp;
    public GameObject QTESpecialDown;

    //Special Defense
    public GameObject QTESpecialTapDefanece;
    public GameObject QTESpecialLeftDefanece;
    public GameObject QTESpecialRightDefanece;
    public GameObject QTESpecialUpDefanece;
    public GameObject QTESpecialDownDefanece;

    //Added for text on tap
    public UILabel m_strQTEText;
    public UILabel m_strFtueInfoText;


    private string typeText;
    /// <summary>
    /// Records whether the three handlers are currently subscribed, so RemoveCallBacks unsubscribes
    /// only what AddCallBacks added.
    /// </summary>
    private bool bCallbackAdded;
    /// <summary>
    /// True from a special QTE start until closePercentaheText runs. It gates the label updates in
    /// Update.
    /// </summary>
    private bool bStartUpdating;
    /// <summary>
    /// Overwritten by each Awake. GetInstance returns null until some QTEManager has woken.
    /// </summary>
    private static QTEManager Instance;
    /// <summary>
    /// Type of the current special QTE, set on start. Update reads it to pick the text formula, and
    /// OnFirstInputReceived reads it to decide on the shield.
    /// </summary>
    private eQTEType Qtetype;

    //added For Hint Texts
    public TweenScale m_MisstextScale;
    public UILabel m_strMissText;

    public UILabel m_strSucessText;
    public TweenScale m_SucesstextScale;

    static Dictionary<string, int> sc;
    static Dictionary<string, int> se;
    void Awake()
    {
        QTEManager.Instance = this;
    }

    /// <summary>
    /// Returns the object set in Awake without searching or creating one.
    /// </summary>
    public static QTEManager GetInstance()
    {
        return Instance;
    }


    private void AddCallBacks()
    {
        // Removing first keeps each handler subscribed once, even if AddCallBacks runs twice with
        // no OnDisable between.
        RemoveCallBacks();
        bCallbackAdded = true;
        SpecialPowerMeter.OnSpecialQTEStarted += OnSpecialQTEStarted;
        SpecialPowerMeter.OnSpecialQTEStopped += OnSpecialQTEStopped;
        QTEventManager.OnFirstInputReceived += OnFirstInputReceived;
        
    }

    private void RemoveCallBacks()
    {
        if (bCallbackAdded)
        {
            bCallbackAdded = false;
            SpecialPowerMeter.OnSpecialQTEStarted -= OnSpecialQTEStarted;
            SpecialPowerMeter.OnSpecialQTEStopped -= OnSpecialQTEStopped;
            QTEventManager.OnFirstInputReceived -= OnFirstInputReceived;
        }
    }

    /// <summary>
    /// Handlers are live only while this object is enabled. OnDisable unsubscribes them so the
    /// static events stop holding this object.
    /// </summary>
    void OnEnable()
    {
        AddCallBacks();
    }
    void OnDisable()
    {
        RemoveCallBacks();
    }

    private void OnSpecialQTEStarted(eQTEType type)
    {
        Qtetype = type;
        // Only the damage and defence types set typeText; any other type keeps the previous text.
        switch (type)
        {
            case eQTEType.DAMAGE_QTE:
                typeText = I2.Loc.ScriptLocalization.Get("damage_text");
                break;
            case eQTEType.DEFENCE_QTE:
                typeText = I2.Loc.ScriptLocalization.Get("defence_text");
                break;
        }
        bStartUpdating = true;
        // The labels are collapsed to zero scale and cleared, so no text from the previous QTE
        // shows before new input arrives.
        m_strQTEText.gameObject.transform.localScale = Vector3.zero;
        m_strQTEText.text = string.Empty;

        m_strFtueInfoText.gameObject.transform.localScale = Vector3.zero;
        m_strFtueInfoText.text = string.Empty;

        m_strMissText.text = string.Empty;
        m_strSucessText.text = string.Empty;

        // The tutorial hint shows only when FTUE is active and QTEventManager has a structure
        // loaded. A structure with a None swipe direction gets the tap hint; any other direction
        // gets the swipe hint.
        if (Globals.IsFTUEActive && QTEventManager.Instance.QTEStructure!=null)
        {
            TweenScale ts = TweenScale.Begin(m_strFtueInfoText.gameObject, 0.1f, Vector3.one);
            if (QTEventManager.Instance.QTEStructure.SwipeDirection == FingerGestures.SwipeDirection.None)
            {
                m_strFtueInfoText.text = (I2.Loc.ScriptLocalization.Get("tap_rapidly_text"));
            }
            else
            {
                m_strFtueInfoText.text = (I2.Loc.ScriptLocalization.Get("swipe_rapidly_text"));
            }
        }
    }

    private void OnSpecialQTEStopped(string part)
    {
        // The label is closed 0.02 seconds after the stop event through Invoke by method name, so
        // renaming closePercentaheText silently stops it.
        Invoke("closePercentaheText",0.02f);
    }

    public void closePercentaheText()
    {
        bStartUpdating = false;
        // The percentage label is shown at full scale and shrunk away after a one-second delay,
        // but only if the player made any progress.
        if (QTEventManager.Instance.InputPercentage > 0)
        {
            m_strQTEText.gameObject.transform.localScale = Vector3.one;
            TweenScale ts = TweenScale.Begin(m_strQTEText.gameObject, 0.3f, Vector3.zero);
            ts.delay = 1;
        }

        // The FTUE hint shrinks away at once, without the delay the percentage label gets.
        if (Globals.IsFTUEActive)
        {
            m_strFtueInfoText.gameObject.transform.localScale = Vector3.one;
            TweenScale.Begin(m_strFtueInfoText.gameObject, 0.3f, Vector3.zero);
        }
    }

    private void OnFirstInputReceived(string QTEKey)
    {
        // Only keys containing "Special" count. During a defence QTE, the first such input enables
        // the current tag-team player's shield; damage QTEs do nothing here.
        if (QTEKey.Contains("Special"))
        {
            switch (Qtetype)
            {
                case eQTEType.DEFENCE_QTE:
                    TagTeamController.Instance_TagteamController.GetCurrentPlayer().m_objRobotConfig.EnableShield();
                    break;
                default:
                    break;

            }
        }
    }

    void Start()
    {

    }

    void Update()
    {
        

        // Runs every frame while a special QTE is active and has progress, restarting a 0.1 second
        // grow tween each frame.
        if (bStartUpdating && QTEventManager.Instance.InputPercentage > 0)
        {
            

            if (Qtetype == eQTEType.DAMAGE_QTE)
            {
           
            // Damage shows 100 plus the percentage: an InputPercentage of 0.37 gives 37 + 100 =
            // 137 %.
            int value = (int)(QTEventManager.Instance.InputPercentage * 100) + 100;
            m_strQTEText.text = (value).ToString() + " % " + typeText;
            }
            else if (Qtetype == eQTEType.DEFENCE_QTE)
            {
                // Defence shows half the truncated percentage, using integer division: 0.37 gives
                // 37 / 2 = 18 %, and a full 1.0 gives 50 %.
                int value = ((int)(QTEventManager.Instance.InputPercentage * 100) /2 );
                m_strQTEText.text = (value).ToString() + " % " + typeText;

            }
            TweenScale ts = TweenScale.Begin(m_strQTEText.gameObject, 0.1f, Vector3.one);
            ts.delay = 0;
        }
    }

    /// <summary>
    /// Unknown names or types activate nothing. The four basic directional prompts are shared by
    /// both types, while the special prompts use the separate Defanece objects for DEFENCE_QTE.
    /// Nothing is hidden here, so HideQTE must clear earlier prompts.
    /// </summary>
    public void ShowQTE(string name,eQTEType type = eQTEType.DAMAGE_QTE)
    {    
        switch(type)
        {
            case eQTEType.DAMAGE_QTE:
                switch (name)
                {
                    case "QTELeft":
                        QTELeft.SetActive(true);
                        break;
                    case "QTERight":
                        QTERight.SetActive(true);
                        break;
                    case "QTEUp":
                        QTEUp.SetActive(true);
                        break;
                    case "QTEDown":
                        QTEDown.SetActive(true);
                        break;
                    case "QTESpecialTap":
                        QTESpecialTap.SetActive(true);
                        break;
                    case "QTESpecialLeft":
                        QTESpecialLeft.SetActive(true);
                        break;
                    case "QTESpecialRight":
                        QTESpecialRight.SetActive(true);
                        break;
                    case "QTESpecialUp":
                        QTESpecialUp.SetActive(true);
                        break;
                    case "QTESpecialDown":
                        QTESpecialDown.SetActive(true);
                        break;
                }
                break;


            case eQTEType.DEFENCE_QTE:
                switch (name)
                {
                    case "QTELeft":
                        QTELeft.SetActive(true);
                        break;
                    case "QTERight":
                        QTERight.SetActive(true);
                        break;
                    case "QTEUp":
                        QTEUp.SetActive(true);
                        break;
                    case "QTEDown":
                        QTEDown.SetActive(true);
                        break;
                    case "QTESpecialTap":
                        QTESpecialTapDefanece.SetActive(true);
                        break;
                    case "QTESpecialLeft":
                        QTESpecialLeftDefanece.SetActive(true);
                        break;
                    case "QTESpecialRight":
                        QTESpecialRightDefanece.SetActive(true);
                        break;
                    case "QTESpecialUp":
                        QTESpecialUpDefanece.SetActive(true);
                        break;
                    case "QTESpecialDown":
                        QTESpecialDownDefanece.SetActive(true);
                        break;
                }
                break;
        }


    }


    /// <summary>
    /// Sets the localized miss text and plays its scale tween forward.
    /// </summary>
    public void PlayLp4MissAnimation()
    {
        m_strMissText.text = I2.Loc.ScriptLocalization.Get("combo_missed_text");
        m_MisstextScale.PlayForward();
    }


    public void PlaySucessTextAnimation(eCharacterState state)
    {
        switch (state)
        {
            case eCharacterState.LP4:
                m_strSucessText.text = I2.Loc.ScriptLocalization.Get("light_attack_combo_text");
                break;
            case eCharacterState.HP3:
                m_strSucessText.text = I2.Loc.ScriptLocalization.Get("Heavy_attack_combo_text");
                break;
        }

        // The success tween starts 0.5 seconds later through Invoke by name. For states other than
        // LP4 and HP3, the previous success text is kept.
        Invoke("PlayTextAnimation", 0.5f);
        
    }

    void PlayTextAnimation()
    {
        m_SucesstextScale.PlayForward();
    }

    /// <summary>
    /// Deactivates every prompt of both types, whichever one ShowQTE activated.
    /// </summary>
    public void HideQTE()
    {
        QTELeft.SetActive(false);
        QTERight.SetActive(false);
        QTEUp.SetActive(false);
        QTEDown.SetActive(false);

        QTESpecialTap.SetActive(false);
        QTESpecialLeft.SetActive(false);
        QTESpecialRight.SetActive(false);
        QTESpecialUp.SetActive(false);
        QTESpecialDown.SetActive(false);

        QTESpecialTapDefanece.SetActive(false);
        QTESpecialLeftDefanece.SetActive(false);
        QTESpecialRightDefanece.SetActive(false);
        QTESpecialUpDefanece.SetActive(false);
        QTESpecialDownDefanece.SetActive(false);

    }

}
