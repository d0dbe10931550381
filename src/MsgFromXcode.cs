using UnityEngine;

public class MsgFromXcode : MonoBehaviour
{
	/// <summary>
	/// Kept across scene loads so the native side can always find this receiver.
	/// </summary>
	void Awake ()
	{
		DontDestroyOnLoad(this);
	}
	
	// Use this for initialization
	void Start ()
	{
        
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
    
    
    public void OpenFromLocalNotification(string msg)
    {
    }
    
    public void OpenFromRemoteNotification(string msg)
    {
    }
}
