/*
 * Sets up the Appodeal ad SDK for interstitial, banner and rewarded video ads when the component
 * starts, and offers public methods to show or hide them. A finished rewarded video is passed to
 * the UiController on the same GameObject, while the other rewarded callbacks only log or do
 * nothing.
 */
using UnityEngine;

public class ADS : MonoBehaviour, AppodealAds.Unity.Common.IRewardedVideoAdListener
{

	// Use this for initialization
	void Start()
	{
		string appKey = "YOUR_APPODEAL_APP_KEY";
		
		AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck();
		// The ad-type flags are combined with bitwise OR so that one call sets up all three
		// formats.
		AppodealAds.Unity.Api.Appodeal.initialize(appKey, 
		                                          AppodealAds.Unity.Api.Appodeal.INTERSTITIAL |
		                                          AppodealAds.Unity.Api.Appodeal.BANNER |
		                                          AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
		
		// Registers this object to receive the rewarded video callbacks below, after
		// initialization.
		AppodealAds.Unity.Api.Appodeal.setRewardedVideoCallbacks (this);
	}
	
	public void ShowRewardedVideo()
	{
		
		AppodealAds.Unity.Api.Appodeal.show(
		                                          AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);

	}

	//RewardedVideoAds
	public void onRewardedVideoFinished(int amount, string name)
	{
		// The reward amount and name are ignored, and without a UiController on this GameObject
		// this call throws.
		GetComponent<UiController>().VideoViewed ();
	
	}
	//BannerAds
	public void ShowBanner()
	{
	
		AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
	
	}
	//BannerAdsHide
	public void HideBanner()
	{
		
		// Hides with the general BANNER flag, not BANNER_BOTTOM.
		AppodealAds.Unity.Api.Appodeal.hide(AppodealAds.Unity.Api.Appodeal.BANNER);
		
	}
	//InterstialAds
	public void ShowInterstitial()
	{
		
		AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
		
	}



	//////////////////Callback from RewardedVideoAd
	
	public void onRewardedVideoLoaded ()
	{
	Debug.Log("ok");
	}

	public void onRewardedVideoFailedToLoad ()
	{

	}

	public void onRewardedVideoShown ()
	{
	Debug.Log("ok");
	}

	public void onRewardedVideoClosed ()
	{
	Debug.Log("ok");
	}

	


}
