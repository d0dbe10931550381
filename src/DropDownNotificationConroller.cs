using UnityEngine;

/// <summary>
/// The scene's access point to the drop-down banner: forwards to the DropDownNotification on the
/// same object.
/// </summary>
public class DropDownNotificationConroller : MonoBehaviour
{
	public static DropDownNotificationConroller Instance;

	public DropDownNotification m_DropDownNotification;

	void Awake()
	{
		Instance = this;
		if (m_DropDownNotification == null)
		{
			m_DropDownNotification = GetComponent<DropDownNotification>();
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
		m_DropDownNotification.Play(msg, down_duration, stay_duration, bHigherPriority);
	}
}
