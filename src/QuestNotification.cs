/*
 * Queues text messages and shows them one at a time by restarting a position tween on the child
 * "notification_panel" and writing each message into its label. Play appends a message and, if
 * nothing is showing, schedules RearrangeMsg one second later; that moves the first high-priority
 * entry after index 0 to the front and shows entry 0. When the tween finishes, PlayReverseFinished
 * raises bShowNextMsg, and Update sees it on the next frame and shows the entry at the next index.
 * When the index runs past the end, the whole queue is cleared. Awake must run before Play,
 * because Show uses the label and tween that Awake looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestNotification : MonoBehaviour {
	private UIPlayTween m_QuestNotification = null;
	private UILabel m_NotificationText = null;
	private TweenPosition m_NotificationPanel = null;

	/// <summary>
	/// Shown messages stay in the list while msgIndex walks forward; the list is only emptied once
	/// the index runs past its end.
	/// </summary>
	private List<notificationData> msgQueue = null;
	int msgIndex;
	/// <summary>
	/// Set when the tween finishes and consumed by Update to advance to the next message.
	/// </summary>
	bool bShowNextMsg;
	/// <summary>
	/// True while a message is on screen or being reordered, which keeps Play and RearrangeMsg from
	/// starting another one.
	/// </summary>
	bool bInProgress;

	float default_duration = 1.0f;	
	float down_duration = 1.0f;
	float stay_duration = 1.0f;

    void Awake () 
	{
		if(msgQueue == null )
		{
			msgQueue = new List<notificationData>();
			msgIndex = 0;
		}

		m_QuestNotification = gameObject.transform.GetComponent<UIPlayTween>();

		m_NotificationText = (gameObject.transform.Find("notification_panel/notificationtxt")).GetComponent<UILabel>();

		m_NotificationPanel = (gameObject.transform.Find("notification_panel")).GetComponent<TweenPosition>();
		// Each restart of the panel tween waits half a second before moving.
		m_NotificationPanel.delay = 0.5f;
        if (Debug.isDebugBuild)
        {
            Debug.LogError("**********************in the QuestNotification Awake");
        }
	}

	// Use this for initialization
	void Start () {
        Debug.LogError("**********************in the QuestNotification start");

    }

	void AddMsg(string msg, float downDur = 1.0f, float stayDur = 1.0f, bool bHighPriority = false)
	{
		// ClearAll sets the list to null, so it is rebuilt here to allow messages to be added
		// after a clear.
		if(msgQueue == null )
		{
			msgQueue = new List<notificationData>();
			msgIndex = 0;
		}



		if(msg != null)
		{
			notificationData notif = new notificationData(msg, downDur, stayDur, bHighPriority);

			msgQueue.Add( notif );

		}



	}

	bool Show()
	{
		if(msgQueue == null || msgQueue.Count == 0 )
			return false;

		// An index past the end makes Show return false, which Update treats as the end of the
		// queue.
		if(msgIndex < 0 || msgIndex >= msgQueue.Count )
			return false;

		notificationData data;

		data = msgQueue[msgIndex];
		if(data == null || data.msg == null)
			return false;


		bInProgress = true;
		bShowNextMsg = false;
		m_NotificationText.text = data.msg;
		m_NotificationPanel.enabled = true;
		// The finish callback is added on every Show, and PlayReverseFinished removes it when it
		// fires.
		m_NotificationPanel.AddOnFinished(new EventDelegate.Callback(PlayReverseFinished ));
		// Resetting before PlayForward makes each message slide in from the start position, even
		// if the last run left the panel at its end.
		m_NotificationPanel.ResetToBeginning();
		m_NotificationPanel.PlayForward();


		return true;

	}

	void RearrangeMsg()
	{
		if( msgQueue != null )
		{
			// The queue is only reordered when nothing is showing and no advance is pending, so
			// the message on screen is never moved.
			if( !bInProgress && !bShowNextMsg )
			{
				if( msgQueue.Count > 1)
				{
					bInProgress = true;
					int index = -1;
					notificationData hightPriorityData = null;
					// The scan starts at 1 so entry 0 stays put, and only the first high-priority
					// match moves; for example, [A, B, C(high), D(high)] becomes [C, A, B, D].
					for(int i = 1 ; i < msgQueue.Count ; i++ )
					{
						if(msgQueue[i].bIsHighPriority)
						{
							hightPriorityData = msgQueue[i];
							index = i;
							msgQueue.Remove(hightPriorityData);
							break;
						}
					}

					if(hightPriorityData != null)
					{
						msgQueue.Insert (0, hightPriorityData );
					}
				}


				msgIndex = 0;
				Show();
			}
		}
	}

	public void Play(string msg, float down_duration = 1.0f, float stay_duration = 1.0f, bool bHigherPriority = false )
	{
		if(msg != null)
		{
			AddMsg(msg, down_duration, stay_duration,bHigherPriority);

			// If several Play calls arrive before the delay ends, several RearrangeMsg calls run;
			// only the first finds bInProgress false and shows anything.
			if(!bInProgress)
				this.Invoke("RearrangeMsg", 1);
		}
	}




	void Update()
	{

		if(bShowNextMsg )
		{
			bShowNextMsg = false;
			msgIndex ++;
			// When Show fails because the index is past the end or the entry is empty, all
			// messages are dropped and the index goes back to 0.
			if(!Show() && msgQueue != null)
			{
				msgQueue.Clear();
				msgIndex = 0;
			}

		}
	}


	void PlayReverseFinished()
	{
		m_NotificationPanel.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(PlayReverseFinished )));
		bInProgress = false;
		bShowNextMsg = true;
	}

	public void ClearAll()
	{
		if( msgQueue != null)
		{
			msgQueue.Clear();
			msgQueue = null;
			msgIndex = 0;
		}

		// Stops any pending RearrangeMsg call, so nothing is shown after the clear.
		CancelInvoke();

		if(m_NotificationPanel != null)
		{
			m_NotificationPanel.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(PlayReverseFinished)));
			m_NotificationPanel.enabled = false;
		}

		bInProgress = false;
		bShowNextMsg = false;
	}


	void OnDestroy()
	{
		ClearAll();

	}
}
