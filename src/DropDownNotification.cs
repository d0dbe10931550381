/*
 * Shows queued text messages one at a time on a panel that slides in with a TweenPosition, stays
 * for a per-message time, then slides back. Play adds an entry to the list and, when idle,
 * schedules RearrangeMsg one second later; that moves the first high-priority entry after index 0
 * to the front and calls Show. Each message chains tween-finished callbacks: PlayForwardFinished
 * schedules PlayReverse after the stay time, and PlayReverseFinished sets a flag that Update reads
 * to move to the next entry. When no entry is left at the next index, Update clears the list.
 * ClearAll resets the list, flags, pending invokes and tween callbacks.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

	public class DropDownNotification: MonoBehaviour {
		TweenPosition m_PanelTween;

		UILabel label;
		UISprite bg;

		List<notificationData> msgQueue;
		int msgIndex;

		bool bShowNextMsg;

		bool bInProgress;

		float default_duration = 1.0f;

		float down_duration = 1.0f;
		float stay_duration = 1.0f;

		// Use this for initialization
		void Awake () {
			if(msgQueue == null)
			{
				msgQueue = new List<notificationData>();
				msgIndex = 0;
			}
		}

		void Start () {
			if(label == null)
			{
				label = gameObject.transform.Find("Top/panel/label").GetComponent<UILabel>();
			}

			if(bg == null)
			{
				bg = gameObject.transform.Find("Top/panel").GetComponent<UISprite>();
			}

			m_PanelTween = gameObject.transform.Find("Top/panel").GetComponent<TweenPosition>();

			default_duration = m_PanelTween.duration;

			m_PanelTween.enabled = false;
		}

		void AddMsg(string msg, float downDur =1.0f, float stayDur = 1.0f , bool bHighPriority = false)
		{
			if(msgQueue == null)
			{
				msgQueue = new List<notificationData>();
				msgIndex = 0;
			}

			if (msg != null) {
				notificationData newData = new notificationData(msg,downDur,stayDur,bHighPriority);
				msgQueue.Add(newData);
			}
		}

		void RearrangeMsg()
		{
			// Runs only when idle, since reordering while a message is showing would shift entries
			// under msgIndex.
			if(msgQueue != null && !bInProgress && !bShowNextMsg)
			{
				if(msgQueue.Count > 1)
				{
					bInProgress = true;
					int pos = -1;
					notificationData foundOne = null;
					// Scanning starts at 1 because index 0 is shown first anyway, and only the
					// first high-priority match moves: [a, b, c(high), d(high)] becomes [c, a, b,
					// d].
					for(int i=1;i<msgQueue.Count;i++)
					{
						if(msgQueue[i].bIsHighPriority)
						{
							foundOne = msgQueue[i];
							pos = i;
							msgQueue.Remove(foundOne);
							break;
						}
					}

					if(foundOne != null)
					{
						msgQueue.Insert(0,foundOne);
					}
				}

				msgIndex = 0;
				Show();
			}
		}

		public string Text{

			set{

				label.text=value;

				float minWidth = 450;
				float margin = 100;

				// For a printed width of 600, bg.width = floor(450 + 100 + 150) = 700; at 450 or
				// less the background width is left as it was.
				if(label.printedSize.x > minWidth)
				{
					float diffW = label.printedSize.x - minWidth;

					bg.width = (int)Math.Floor((minWidth + margin + diffW));

				}
			}
		}

		bool Show()
		{
			if(msgQueue != null && msgQueue.Count > 0 && msgIndex >=0 && msgIndex < msgQueue.Count)
			{
				notificationData data = msgQueue[msgIndex];
				if(data != null && data.msg != null)
				{
					bInProgress = true;
					bShowNextMsg = false;

					Text = data.msg;

					stay_duration = data.stay_duration;

					m_PanelTween.duration = data.down_duration;
					m_PanelTween.enabled = true;

					// Added for each message and removed in PlayForwardFinished, so it fires once
					// per slide-in.
					m_PanelTween.AddOnFinished(new EventDelegate.Callback(PlayForwardFinished));
					m_PanelTween.PlayForward();

					return true;
				}
			}

			return false;
		}

		public void Play(string msg, float down_duration =1.0f, float stay_duration = 1.0f , bool bHigherPriority = false) {
			if (msg != null) {
				AddMsg(msg,down_duration, stay_duration, bHigherPriority);
				if(!bInProgress)
				{
					Invoke("RearrangeMsg",1);
				}
			}
		}

		// Update is called once per frame
		void Update () {
			if(bShowNextMsg)
			{
				bShowNextMsg = false;
				// Shown entries stay in the list; once the index runs past the end, Show returns
				// false and the whole list is cleared.
				msgIndex++;

				if(!Show())
				{
					if(msgQueue != null)
					{
						msgQueue.Clear();

						msgIndex = 0;
					}
				}
			}
		}

		void PlayForwardFinished()
		{
			m_PanelTween.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(PlayForwardFinished)));

			// stay_duration holds the value Show copied from the current entry.
			Invoke("PlayReverse",stay_duration);
		}

		void PlayReverse()
		{
			m_PanelTween.AddOnFinished(new EventDelegate.Callback(PlayReverseFinished));
			m_PanelTween.PlayReverse();
		}

		void PlayReverseFinished()
		{
			m_PanelTween.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(PlayReverseFinished)));

			bInProgress = false;
			bShowNextMsg = true;
		}

		public void ClearAll()
		{
			if(msgQueue != null)
			{
				msgQueue.Clear();

				// Setting the list to null makes AddMsg create a new one on the next Play.
				msgQueue = null;

				msgIndex = 0;
			}

			CancelInvoke();

			if(m_PanelTween != null)
			{
				m_PanelTween.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(PlayForwardFinished)));
				m_PanelTween.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(PlayReverseFinished)));
				m_PanelTween.enabled = false;
			}

			bInProgress = false;
			bShowNextMsg = false;
		}

		void OnDestroy()
		{
			ClearAll();
		}
}

class notificationData {

	public string msg;
	public bool bIsHighPriority;

	public float down_duration = 1.0f;
	public float stay_duration = 1.0f;

	public notificationData(string txt, float downDur = 1.0f, float stayDur = 1.0f, bool bHighPriority = false)
	{
		msg = txt;

		down_duration = downDur;
		stay_duration = stayDur;

		bIsHighPriority = bHighPriority;
	}

	~notificationData()
	{
		msg = null;
	}
}
