/*
 * Switches the view from a normal camera to a child special camera while a camera clip plays on
 * this object's Animation, then switches back. MakeCameraActive loads the clip named after a robot
 * and starts it. Update checks the clip each frame, stops it on any touch, and once it stops
 * playing restores the normal camera and fires the completion callback. showCaseAnimation holds
 * the clip name that every method uses.
 */
using UnityEngine;

public class ShowcaseSpecialCamera : MonoBehaviour
{
	public delegate void ShowcaseAnimationOver();

	Camera MySpCam;						//Special camera component
	public Camera ShowcaseNormalCam;	//Normal camera component
	string showCaseAnimation = string.Empty;
	
	public bool bSPCamActive;
	public ShowcaseAnimationOver delegateShowcaseAnimationOver;

	void Start()
	{
		// The special camera is expected to be the first child of this object.
		GameObject ChildCamera = transform.GetChild(0).gameObject;		//Get Special camera child gameobject
		
		if(ChildCamera != null)
		{
			MySpCam = ChildCamera.GetComponent<Camera>();	//Get camera component of special camera
		}
		
	}


	//Update
	void Update () 
	{
		if(bSPCamActive)
		{
			// This is also true the frame after a touch stops the clip, so a touch leads to the
			// same restore-and-notify path.
			if(GetComponent<Animation>().IsPlaying(showCaseAnimation) == false)	//if animation not playing then disable
			{
				DisableSPCam();
				if(delegateShowcaseAnimationOver!=null)
				{
					delegateShowcaseAnimationOver();
					// Cleared so the callback runs once, and a later showcase needs it set again.
					delegateShowcaseAnimationOver = null;
				}
			}
			else if(Input.touchCount > 0 &&  GetComponent<Animation>().IsPlaying(showCaseAnimation))
			{
				GetComponent<Animation>().Stop(showCaseAnimation);
			}
		}
		else
		{
			if(GetComponent<Animation>().IsPlaying(showCaseAnimation))
			{
				GetComponent<Animation>().Stop(showCaseAnimation);
			}
		}
	}

//Public interface

	#region Function whether camera animation is playing or paused
	public bool IsAnimationPlaying()
	{
		if(GetComponent<Animation>()!=null)
		{
			return GetComponent<Animation>().IsPlaying(showCaseAnimation);
		}
		return false;
	}
	#endregion
	#region Function stop camera animation
	public void StopAnimation()
	{
		if(GetComponent<Animation>()!=null)
		{
			GetComponent<Animation>().Stop(showCaseAnimation);
		}
	}
	#endregion

	#region Function to play camera
	public void PlaySPCam()
	{
		ShowcaseNormalCam.enabled = false;	//Disable normal camera
		MySpCam.enabled = true;				//Enable special camera


		bSPCamActive = true;				//Mark as special camera activated
		GetComponent<Animation>().playAutomatically = true;
		GetComponent<Animation>().Play(showCaseAnimation);
	}
	#endregion
	
	#region Function to disable camera
	void DisableSPCam()
	{
		// Removing the clip lets the next showcase hold only its newly loaded clip.
		GetComponent<Animation>().RemoveClip(showCaseAnimation);
		GetComponent<Animation>().Stop();	//Stop any playing animation
		ShowcaseNormalCam.enabled = true;	//Enable normal camera
		MySpCam.enabled = false;			//Disable special camera
		bSPCamActive = false;				//Mark as special camera de-activated
	}
	#endregion
	#region Function to load dynamic camera animations
	void LoadCameraAnimations(string camAnimName)
	{
		showCaseAnimation = camAnimName;
		
		// A robot name R gives a bundle path ending "spcam@R_showcase" and the clip name
		// "R_showcase".
		AnimationClip newAnimClip = AssetBundles.LoadAnimClipFromAssetBunddle("robots/animation/showcase/showcaseCamera/spcam@" + showCaseAnimation ,showCaseAnimation);
		if(newAnimClip == null)
		{
			showCaseAnimation = "forty4_showcase"; //Default animation
			newAnimClip = AssetBundles.LoadAnimClipFromAssetBunddle("robots/animation/showcase/showcaseCamera/spcam@" + showCaseAnimation ,showCaseAnimation);
		}
		newAnimClip.name = showCaseAnimation; 
		// With WrapMode.Once the clip ends on its own, so Update then sees it as not playing.
		newAnimClip.wrapMode = WrapMode.Once;

		GetComponent<Animation>().clip = newAnimClip;
		GetComponent<Animation>().AddClip(newAnimClip,showCaseAnimation);	

		GetComponent<Animation> ().playAutomatically = true;
	}
	#endregion
//Showcase
	public void MakeCameraActive(eRobotCardName robotName)
	{
		// Loading must come first, because PlaySPCam plays whatever name showCaseAnimation holds.
		LoadCameraAnimations(robotName.ToString()+"_showcase");
		PlaySPCam();
	}
//Device Key pressed
	public void DeviceBackKeyPressed()
	{
	}
}
