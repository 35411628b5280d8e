/*
 * Sets up the shared AdsManager with its network keys, turns off logging and test mode, and
 * initializes it before any ads are requested. Two timed calls follow. After two seconds the first
 * two background objects are enabled. After five seconds the banner shows, with a one-time
 * interstitial.
 */
using UnityEngine;

public class adsssScript : MonoBehaviour {
    /// <summary>
    /// Static, so it outlives scene reloads and the interstitial shows at most once per app run,
    /// while the banner shows on every load.
    /// </summary>
    static bool showInterstitial = true;
	// Use this for initialization
	void Start () {
		AdsManager SharedObject = AdsManager.SharedObject();
        SharedObject.admobBannerID = "ca-app-pub-0000000000000000/0000000000";
        SharedObject.showBannerAtTop = true;	
        SharedObject.admobIntertitialID = "ca-app-pub-0000000000000000/1111111111";
        SharedObject.ChartboostAppID = "YOUR_CHARTBOOST_APP_ID";
        SharedObject.ChartboostAppSignature = "YOUR_CHARTBOOST_APP_SIGNATURE";
        SharedObject.LeadboltApiKey =  "YOUR_LEADBOLT_API_KEY";
        SharedObject.HeyzapPublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
        SharedObject.AdBuddizPublisherKey = string.Empty;

        SharedObject.DisableLogger();
        SharedObject.DisableTestMode();
        SharedObject.Initialize();

        // Called by name, so renaming ShowAds or ShowBGs silently stops these delayed calls.
        Invoke("ShowAds", 5f);
        Invoke("ShowBGs", 2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public GameObject[] BGs;
    void ShowBGs(){
        print("dszfdsa");
        // Indexes 0 and 1 directly, so BGs needs at least two entries.
        BGs[0].SetActive(true);
        BGs[1].SetActive(true);
    }
    void ShowAds(){
        // Show Banner Ad
        AdsManager.SharedObject().ShowBanner();
        if (showInterstitial) {
            showInterstitial = false;
            AdsManager.SharedObject().ShowAdmobInterstitial();
        }
    }
}
