/*
 * Shows a percentage label during a special QTE. It subscribes to SpecialPowerMeter's start and
 * stop events while enabled, and each frame in between writes QTEventManager's input percentage
 * followed by a damage or defence word. On stop, it shrinks the label away after a one-second
 * delay.
 */
using UnityEngine;

public class QTETextManager : MonoBehaviour 
{
	public UILabel m_strQTEText;
	
	private string typeText;
	
	private bool bCallbackAdded;
	private bool bStartUpdating;
	
	private void AddCallBacks()
	{
		// Removing first keeps each handler subscribed once, even if AddCallBacks runs twice.
		RemoveCallBacks();
		bCallbackAdded = true;
		SpecialPowerMeter.OnSpecialQTEStarted += OnSpecialQTEStarted;
		SpecialPowerMeter.OnSpecialQTEStopped += OnSpecialQTEStopped;
	}
	
	private void RemoveCallBacks()
	{
		if (bCallbackAdded) 
		{
			bCallbackAdded = false;
			SpecialPowerMeter.OnSpecialQTEStarted -= OnSpecialQTEStarted;
			SpecialPowerMeter.OnSpecialQTEStopped -= OnSpecialQTEStopped;
		}
	}
	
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
		switch(type)
		{
			case eQTEType.DAMAGE_QTE:
			typeText = Localization.Get("damage_text");
			break;
			case eQTEType.DEFENCE_QTE:
			typeText = Localization.Get("defence_text");
			break;
		}
		bStartUpdating = true;
		m_strQTEText.gameObject.transform.localScale = Vector3.zero;
	}
	
	private void OnSpecialQTEStopped(string part)
	{
		bStartUpdating = false;
		m_strQTEText.gameObject.transform.localScale = Vector3.one;
		TweenScale ts = TweenScale.Begin(m_strQTEText.gameObject, 0.3f, Vector3.zero);
		ts.delay = 1;
	}
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (bStartUpdating && QTEventManager.Instance.InputPercentage > 0)
		{
			// Truncates to a whole percent, so 0.456 becomes 45 % followed by the localized type
			// text. The label regrows over 0.1 seconds each frame.
			m_strQTEText.text = ((int)(QTEventManager.Instance.InputPercentage * 100)).ToString() + " % " + typeText;
			TweenScale ts = TweenScale.Begin(m_strQTEText.gameObject, 0.1f, Vector3.one);
			ts.delay = 0;
		}
	}
}
