using UnityEngine;

/// <summary>
/// Types the UILabel on the same object out letter by letter each time the component is enabled.
/// The text is read on the first frame after enabling, so a text set after the label is shown is
/// the one typed.
/// </summary>
public class TypeEffect : MonoBehaviour
{
	public float charsPerSecond = 30f;

	UILabel m_Label;
	string m_FullText = string.Empty;
	float m_Shown;
	bool m_bStarted;

	void OnEnable()
	{
		m_Label = GetComponent<UILabel>();
		m_bStarted = false;
	}

	void OnDisable()
	{
		if (m_Label != null && m_bStarted)
		{
			m_Label.text = m_FullText;
		}
	}

	void Update()
	{
		if (m_Label == null)
		{
			return;
		}
		if (!m_bStarted)
		{
			m_bStarted = true;
			m_FullText = m_Label.text ?? string.Empty;
			m_Shown = 0f;
		}
		if (m_Shown >= m_FullText.Length)
		{
			return;
		}
		m_Shown += charsPerSecond * Time.deltaTime;
		int count = Mathf.Min(m_FullText.Length, (int)m_Shown);
		m_Label.text = m_FullText.Substring(0, count);
	}
}
