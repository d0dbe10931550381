using UnityEngine;

/// <summary>
/// A full-screen colour over a camera: FadeIn clears it, FadeOut covers the view, over the given
/// seconds.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public UIWidget m_FadeWidget;

	float m_From;
	float m_To;
	float m_Duration;
	float m_Elapsed;
	bool m_bFading;

	public void FadeIn(float duration)
	{
		Begin(1f, 0f, duration);
	}

	public void FadeOut(float duration)
	{
		Begin(0f, 1f, duration);
	}

	void Begin(float from, float to, float duration)
	{
		m_From = from;
		m_To = to;
		m_Duration = duration;
		m_Elapsed = 0f;
		m_bFading = true;
		Apply(duration > 0f ? from : to);
		if (duration <= 0f)
		{
			m_bFading = false;
		}
	}

	void Update()
	{
		if (!m_bFading)
		{
			return;
		}
		m_Elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(m_Elapsed / m_Duration);
		Apply(Mathf.Lerp(m_From, m_To, t));
		if (t >= 1f)
		{
			m_bFading = false;
		}
	}

	void Apply(float alpha)
	{
		m_FadeWidget.alpha = alpha;
	}
}
