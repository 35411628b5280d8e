// Stand-in for the ad networks, which are not rebuilt here: it keeps the settings and what is asked of
// it, and logs each call. No ad is shown.
using System.Collections.Generic;
using UnityEngine;

public class AdsManager {
	static AdsManager sharedObject;
	public string admobBannerID, admobIntertitialID, ChartboostAppID, ChartboostAppSignature, LeadboltApiKey, HeyzapPublisherID, AdBuddizPublisherKey;
	public bool showBannerAtTop, initialized, bannerShown;
	public List<string> interstitials = new List<string>();	//..shown, oldest first
	
	public static AdsManager SharedObject(){
		if(sharedObject == null)
			sharedObject = new AdsManager();
		return sharedObject;
	}
	
	void Log(string call){
		Debug.Log("Ads: " + call);
	}
	
	public void DisableLogger(){ Log("DisableLogger"); }
	public void DisableTestMode(){ Log("DisableTestMode"); }
	public void Initialize(){ Log("Initialize"); initialized = true; }
	public void ShowBanner(){ Log("ShowBanner"); bannerShown = true; }
	public void HideBanner(){ Log("HideBanner"); bannerShown = false; }
	public void ShowAdmobInterstitial(){ Log("ShowAdmobInterstitial"); interstitials.Add("Admob"); }
	public void ShowHeyzapInterstitial(){ Log("ShowHeyzapInterstitial"); interstitials.Add("Heyzap"); }
	public void ShowLeadboltInterstitial(){ Log("ShowLeadboltInterstitial"); interstitials.Add("Leadbolt"); }
	public void HideLeadboltInterstitial(){ Log("HideLeadboltInterstitial"); }
}
