using System;
using UnityEngine;

/// <summary>
/// The special power meter of the fight HUD; it announces when a special-move quick-time event
/// (a "Special" key of the event table) starts (with its type: defence for a block, else damage)
/// and stops (with its key).
/// </summary>
public class SpecialPowerMeter : MonoBehaviour
{
	public static event Action<eQTEType> OnSpecialQTEStarted;
	public static event Action<string> OnSpecialQTEStopped;

	void OnEnable()
	{
		QTEventManager.OnQTEStarted += QTEStarted;
		QTEventManager.OnQTEStopped += QTEStopped;
	}

	void OnDisable()
	{
		QTEventManager.OnQTEStarted -= QTEStarted;
		QTEventManager.OnQTEStopped -= QTEStopped;
	}

	void QTEStarted(string key)
	{
		if(key.Contains("Special") && OnSpecialQTEStarted != null)
		{
			QTEStructure qte = QTEventManager.Instance.QTEventAnalyser.RequestQTE(key);
			bool isBlock = qte != null && qte.Action >= eCharacterState.UpperBlock && qte.Action <= eCharacterState.UpperBlockReaction;
			OnSpecialQTEStarted(isBlock ? eQTEType.DEFENCE_QTE : eQTEType.DAMAGE_QTE);
		}
	}

	void QTEStopped(string key)
	{
		if(key.Contains("Special") && OnSpecialQTEStopped != null)
		{
			OnSpecialQTEStopped(key);
		}
	}
}
