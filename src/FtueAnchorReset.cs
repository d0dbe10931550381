using UnityEngine;

public class FtueAnchorReset : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Includes inactive children, so anchors on hidden objects are switched back on too.
	/// </summary>
	public void ResetAnchors()
	{
		UIAnchor[] comp = gameObject.GetComponentsInChildren<UIAnchor>(true);

		if(comp != null)
		{
			foreach(UIAnchor anchor in comp)
			{
				anchor.enabled = true;
			}
		}
	}
}
