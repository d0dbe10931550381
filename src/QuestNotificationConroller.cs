using UnityEngine;

/// <summary>
/// The scene's access point to the quest banner: forwards to the QuestNotification on the same
/// object.
/// </summary>
public class QuestNotificationConroller : MonoBehaviour
{
	public static QuestNotificationConroller Instance;

	public QuestNotification m_QuestNotification;

	void Awake()
	{
		Instance = this;
		if (m_QuestNotification == null)
		{
			m_QuestNotification = GetComponent<QuestNotification>();
		}
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public void Play(string msg, float down_duration = 1.0f, float stay_duration = 1.0f, bool bHigherPriority = false)
	{
		m_QuestNotification.Play(msg, down_duration, stay_duration, bHigherPriority);
	}
}
