/*
 * Drives the in-game tutorial overlay. On Start it looks up the per-state animation transforms,
 * their call-to-action children, the tick items in the task grid and the skip button, then hides
 * them all, shifting the corner anchors inward on notched screens. FtueController then calls the
 * public methods to show a task message with a row of ticks, mark or reset ticks as combo steps
 * succeed or break, and close the dialog. CloseDialog hands control back to ProcessCheckPoint,
 * while the skip button jumps a few checkpoint states directly. Start must run before the other
 * methods, because the transforms they use are looked up there.
 */
using UnityEngine;
using I2.Loc;
using ZalreLia;

public class FtueIngame : MonoBehaviour
{
    private UISprite    m_Tick;
    private TweenScale  m_TickTween;
    private TweenScale  m_TextScale;

    private Transform   m_TaskParent;
    private UIGrid      m_TickGrid;
    private UILabel     m_TaskMsg;

    private int         m_SubTask = 0;

    Transform           m_SkipBtn   = null;
    /// <summary>
    /// Start fills these with foreground1 to foreground3 under AnimTrans[13] and foreground1 to
    /// foreground2 under AnimTrans[11].
    /// </summary>
    Transform[]         m_Sp3Anim = new Transform[3];
    Transform[]         m_Sp2Anim = new Transform[2];

    [HideInInspector]
    public  Transform[] AnimTrans = new Transform[15];
    public  Transform[] AnimTransCTA = new Transform[15];

    /// <summary>
    /// Start stores one entry per tick-grid child, so the grid must have at most four children.
    /// </summary>
    Transform[]         tickItems = new Transform[4];

    /// <summary>
    /// -1 means no combo step has been recorded yet; the caller sets currentIndex before calling
    /// UpdateLightCombo or UpdateHeavyCombo.
    /// </summary>
    public int currentIndex = -1;
    public int previousIndex = -1;

    private void Start ()
    {
        Transform tfrmTopLeft = Utility.FindTransform(transform, "TopLeft");
        Transform tfrmBottomLeft = Utility.FindTransform(transform, "BottomLeft");
        Transform tfrmBottomRight = Utility.FindTransform(transform, "BottomRight");

        // Subtracting Vector3.left * 88 moves the left anchors 88 units to the right; subtracting
        // Vector3.right * 88 moves the right anchor 88 units to the left.
        if (GameInitializer.HasNotch)
        {
            if(tfrmTopLeft != null)
            {
                tfrmTopLeft.transform.localPosition -= (Vector3.left * 88f);
            }

            if (tfrmBottomLeft != null)
            {
                tfrmBottomLeft.transform.localPosition -= (Vector3.left * 88f);
            }

            if (tfrmBottomRight != null)
            {
                tfrmBottomRight.transform.localPosition -= (Vector3.right * 88f);
            }
        }

        m_TaskParent    = transform.Find("Top/Task");
        m_TickGrid      = m_TaskParent.Find("TickGrid").GetComponent<UIGrid>();
        m_TaskMsg       = m_TaskParent.Find("Text").GetComponent<UILabel>();
        m_TextScale     = m_TaskMsg.GetComponent<TweenScale>();
        m_TextScale.enabled = false;

        for (int i = 1; i < 15; i++)
        {
            // Each state's enum name doubles as the name of its child transform.
            AnimTrans[i] = Utility.FindTransform(transform, ((FTUE_CHECKPOINT_STATES)i).ToString());        
        }

        for (int i = 1; i < 15; i++)
        {
            // This runs as a separate loop after the first, because each CTA is searched for under
            // an AnimTrans entry that must already be found.
            AnimTransCTA[i] = Utility.FindTransform( AnimTrans[i], "FtueCTA");
        }

        for (int i = 0; i < m_Sp3Anim.Length; i++)
        {
            m_Sp3Anim[i] = AnimTrans[13].Find("foreground" + (i + 1));
        }

        for (int i = 0; i < m_Sp2Anim.Length; i++)
        {
            m_Sp2Anim[i] = AnimTrans[11].Find("foreground" + (i + 1));
        }

        for (int i = 1; i < 15; i++)
        {
            AnimTrans[i].gameObject.SetActive(false);
            AnimTransCTA[i].gameObject.SetActive(false);
        }

        // Each tick is renamed to tickItems1, tickItems2 and so on, and GetHandler is called while
        // it is still active, before it is hidden.
        for(int i = 0; i < m_TickGrid.transform.childCount; i++)
        {
            tickItems[i] = m_TickGrid.transform.GetChild(i);
            tickItems[i].gameObject.name = "tickItems" + (1 + i).ToString();
            tickItems[i].GetComponent<TickItem>().GetHandler();
            tickItems[i].gameObject.SetActive(false);
        }

        currentIndex    = -1;
        previousIndex   = -1;

        m_TaskParent.gameObject.SetActive(false);
        m_SkipBtn = transform.Find("BottomRight/skip_btn");
        UIEventListener.Get(m_SkipBtn.gameObject).onClick += SkipBtnPressed;
        HideSkipButton();
    }

    private void SkipBtnPressed(GameObject obj)
    {
        // Skipping only acts at CHECKPOINT_0, in states 2A, 3A and 5. Each moves on one state,
        // reprocesses the checkpoint and logs which step was skipped; any other state does
        // nothing.
        if(FtueController.Instance.m_FtueCheckPoint == FTUE_CHECKPOINT.CHECKPOINT_0)
        {
            if(FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_2A)
            {
                FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3A;
                FtueController.Instance.ProcessCheckPoint();

                ZalreLiaManager.SendAnalyticsEvent("Skip_Tutorial", "Tap3");
            }
            else if(FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_3A)
            {
                FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_4;
                FtueController.Instance.ProcessCheckPoint();

                ZalreLiaManager.SendAnalyticsEvent("Skip_Tutorial", "Swipe3");
            }
            else if(FtueController.Instance.m_FtueCheckPointStates == FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_5)
            {
                FtueController.Instance.m_FtueCheckPointStates = FTUE_CHECKPOINT_STATES.CHECKPOINT_STATES_6;
                FtueController.Instance.ProcessCheckPoint();

                ZalreLiaManager.SendAnalyticsEvent("Skip_Tutorial", "Block");
            }
        }
    }

    public void HideSkipButton()
    {
        m_SkipBtn.gameObject.SetActive(false);
    }

    public void ShowSkipButton()
    {
        m_SkipBtn.gameObject.SetActive(true);
    }

    public void HideAllAnimTransform()
    {
        for (int i = 1; i < 15; i++)
        {
            AnimTrans[i].gameObject.SetActive(false);
            AnimTransCTA[i].gameObject.SetActive(false);
        }
    }

    public void ShowFtueTaskDialog(string msg, int subTask = 1)
    {
        m_SubTask = subTask;
        m_TaskParent.gameObject.SetActive(true);
        m_TextScale.enabled = true;
        m_TaskMsg.text = msg;
        
        m_TextScale.ResetToBeginning();
        m_TextScale.PlayForward();

        string[] swipe;
        // For 3 or 4 subtasks, a localized comma-separated string gives one label per tick, and
        // swipe[i] is read for each i below m_SubTask. For example, subTask 3 with "a,b,c" labels
        // the ticks a, b and c, so the string needs at least m_SubTask entries.
        if (m_SubTask == 4)
        {
            string swipeText = ScriptLocalization.Get("tap_swipe_text");

            swipe = swipeText.Split(',');
        }
        else if (m_SubTask == 3)
        {
            string swipeText = ScriptLocalization.Get("swipe_text");

            swipe = swipeText.Split(',');
        }      
        else
        {
            swipe = new string[] { "" };
        }
        

        // Zero or a negative count hides every tick and shows only the message.
        if (subTask > 0)
        {
            for (int i = 0; i < m_TickGrid.transform.childCount; i++)
            {
                if(i < m_SubTask)
                {
                    tickItems[i].gameObject.SetActive(true);

                    if(m_SubTask >= 3)
                    {
                        tickItems[i].GetComponent<TickItem>().StartIntro(swipe[i]);
                    }
                    else
                    {
                        tickItems[i].GetComponent<TickItem>().StartIntro("");
                    }
                }
                else
                {
                    tickItems[i].gameObject.SetActive(false);
                }
            }

            // Reposition lays the grid out again so that only the active ticks take up space.
            m_TickGrid.Reposition();
        }
        else
        {
            for (int i = 0; i < m_TickGrid.transform.childCount; i++)
            {
                tickItems[i].gameObject.SetActive(false);
            }
        }

        FtueController.Instance.bInGameStateReady = true;
    }

    public void ShowCompletedFtueTaskDialog()
    {
        // Marks the last shown tick; m_SubTask must be at least 1, or the index is -1.
        tickItems[ m_SubTask - 1].GetComponent<TickItem>().ShowTick();
    }


    public void CloseDialog()
    {
        m_TaskParent.gameObject.SetActive(false);
        FtueController.Instance.ProcessCheckPoint();
    }

    /// <summary>
    /// Hides the dialog after 0.1 s without calling ProcessCheckPoint; Invoke finds the method by
    /// its name string, so the string must match CloseAfterDelay.
    /// </summary>
    public void CloseDialogWithoutCallback()
    {
        Invoke("CloseAfterDelay", 0.1f);
    }

    void CloseAfterDelay()
    {
        m_TaskParent.gameObject.SetActive(false);
    }

    private void PlayReversedFinished()
    {
        // The handler removes itself before it advances the checkpoint, so it runs once for each
        // time it is registered.
        m_TextScale.RemoveOnFinished(new EventDelegate(PlayReversedFinished));

        FtueController.Instance.ProcessCheckPoint();   
    }

    private void Update ()
    {
    }

    /// <summary>
    /// i must be 0 to 2; the null check covers a foreground child that Start did not find.
    /// </summary>
    public void   CloseSp3BtnAnim(int i)
    {
        if(m_Sp3Anim[i] != null)
        {
            m_Sp3Anim[i].gameObject.SetActive(false);  
        }
    }

    public void CloseSp2BtnAnim(int i)
    {
        if(m_Sp2Anim[i] != null)
        {
            m_Sp2Anim[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A higher currentIndex means the combo went a step further, so that step's tick is shown; any
    /// other value resets every shown tick. For example, previous -1 and current 0 shows tick 0,
    /// then current 0 again resets ticks 0 to m_SubTask-1. The indices are updated even when
    /// m_SubTask is 1 or less and no tick changes.
    /// </summary>
    public void UpdateLightCombo()
    {
        if (currentIndex > previousIndex)
        {
            previousIndex = currentIndex;

            if (m_SubTask > 1)
            {
                tickItems[currentIndex].GetComponent<TickItem>().ShowTick();
            }
            
        }
        else
        {
            if (m_SubTask > 1)
            {
                for (int i = 0; i < m_SubTask; i++)
                {
                    tickItems[i].GetComponent<TickItem>().ResetTick();
                }
            }

            previousIndex   = currentIndex;   
        }
    }

    /// <summary>
    /// Uses the same step-or-reset logic as UpdateLightCombo, with the same shared currentIndex and
    /// previousIndex.
    /// </summary>
    public void UpdateHeavyCombo()
    {
        if (currentIndex > previousIndex)
        {
            previousIndex = currentIndex;

            if (m_SubTask > 1)
            { 
                tickItems[currentIndex].GetComponent<TickItem>().ShowTick();
            }
        }
        else
        {
            if (m_SubTask > 1)
            {
                for (int i = 0; i < m_SubTask; i++)
                {
                    tickItems[i].GetComponent<TickItem>().ResetTick();
                }
            }

            previousIndex = currentIndex;
        }
    }
}
