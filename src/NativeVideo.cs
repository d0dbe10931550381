using UnityEngine;
using System;

public class NativeVideo
{
	private NativeVideo(){

	}

	private static NativeVideo m_instance = null;

	private AndroidJavaObject videoplayer;
	private AndroidJavaObject jo;

	private bool bFinished = true;

	public static NativeVideo Instance{
		get{
			if(m_instance == null){
				m_instance = new NativeVideo();
			}
			return m_instance;
		}
	}

	public void PlayVideo(string vindeoname){
		#if !UNITY_EDITOR
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");	
			jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

			try{
				videoplayer = new AndroidJavaObject("com.seldetro.NativeVideo");
			}
			catch(Exception e){
				Debug.Log("Catch Error"+e.ToString());
			}

			if (videoplayer != null){
				Debug.Log("Native Video Player Intialization Complete");
				videoplayer.Call("show",jo,vindeoname);	
				bFinished = false;
				Debug.Log("Native Player Intialization Complete2");
			}
		}
		#endif
	}

	public void Pause(){
		#if !UNITY_EDITOR
		if (videoplayer == null || jo == null || bFinished) return;
		videoplayer.Call("pause",jo);
		#endif
	}

	public void Resume(){
		#if !UNITY_EDITOR
		if (videoplayer == null || jo == null || bFinished) return;
		videoplayer.Call("resume",jo);
		#endif
	}

	public void Hide(){
		#if !UNITY_EDITOR
		if (videoplayer == null || jo == null || bFinished) return;
		videoplayer.Call("hide",jo);
		VideoFinished();
		#endif
	}

	public void VideoFinished(){
		bFinished = true;
	}

	public bool isVideoPlaying(){
		return !bFinished;
	}
}
