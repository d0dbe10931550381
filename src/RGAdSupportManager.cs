// Stand-in for the rewarded-video ad service: plays nothing and reports the video watched to the end.
using UnityEngine;
using ZalreLia.AdMediation;

public static class RGAdSupportManager
{
	public static void ShowVideoRewardAd(string placementName, AdMediationManager.OnAdRequestResult callback)
	{
		AdRequestInfo requestInfo = new AdRequestInfo();
		requestInfo.IsRequestSuccessfull = true;
		requestInfo.ShouldReleaseReward = true;
		requestInfo.Quantity = 1;
		Debug.Log("RGAdSupportManager.ShowVideoRewardAd: " + placementName + " watched to the end, reward " + requestInfo.Quantity);
		if (callback != null)
		{
			callback(requestInfo);
		}
	}
}
