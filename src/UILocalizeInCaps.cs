/*
 * Fills the attached UILabel with the localized text for key, uppercased, at Start.
 */
using UnityEngine;

public class UILocalizeInCaps : MonoBehaviour {
	public string key;	

	void Start()
	{
		OnLocalize();
	}
	
	void OnLocalize()
	{
		GetComponent<UILabel>().text = Localization.Get (key).ToUpper ();
	}
}
