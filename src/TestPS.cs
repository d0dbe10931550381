/*
 * Plays a particle effect, then after a delay pauses it and swaps which of two objects is active.
 */
using UnityEngine;

public class TestPS : MonoBehaviour
{
	public GameObject m_stuffToHide;
	public GameObject m_stuffToShow;
	public ParticleSystem m_particle;
	public float m_timeTillHidden = 1.0f;

	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDestroy()
	{
	}
	
	public void OnShow()
	{
		// The delay is in seconds, and TimeToShow is looked up by name for a single call.
		Invoke ("TimeToShow", m_timeTillHidden);
		m_particle.Play();
	}
	
	void TimeToShow()
	{
		m_particle.Pause();
		m_stuffToShow.SetActive(true);
		m_stuffToHide.SetActive(false);
	}
}
