using UnityEngine;

/// <summary>
/// Types the UILabel on the same object out letter by letter each time the component is enabled.
/// </summary>
public class TypeEffect : MonoBehaviour
{
	public float charsPerSecond = 30f;

	UILabel m_Label;
	string m_FullText = string.Empty;
	float m_Shown;

	void OnEnable()
	{
		m_Label = GetComponent<UILabel>();
		m_FullText = m_Label.text ?? string.Empty;
		m_Shown = 0f;
		m_Label.text = string.Empty;
	}

	void OnDisable()
	{
		if (m_Label != null)
		{
			m_Label.text = m_FullText;
		}
	}

	void Update()
	{
		if (m_Label == null || m_Shown >= m_FullText.Length)
		{
			return;
		}
		m_Shown += charsPerSecond * Time.deltaTime;
		int count = Mathf.Min(m_FullText.Length, (int)m_Shown);
		m_Label.text = m_FullText.Substring(0, count);
	}
}
