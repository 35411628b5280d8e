/*
 * Drives the gameplay HUD from shared ECDGlobalVariables flags. Each frame it refreshes the bullet
 * count and dims the fire button when ammo runs out. On game over or level complete it hides the
 * first six GuiHidden controls, mutes audio, freezes time and shows the matching panel. Pause is
 * toggled from Escape or a button, using a zero Time.timeScale as the paused state. Button
 * handlers load scenes, and each state change also shows or hides ads.
 */
using UnityEngine;

public class inputManagerScript : MonoBehaviour {
    public AudioSource Horn_Sound;
    public UnityEngine.UI.Image Image_Fire;
    public UnityEngine.UI.Text Text_Bullets;
    public UnityEngine.UI.Image Image_LevelFaild;
    public UnityEngine.UI.Image Image_LevelComplete;
    public UnityEngine.UI.Image Image_Pause;
    public GameObject[] GuiHidden;
    public GameObject SirenImage;
    bool adsShown;

	void Start () {
        
        adsShown = false;
        // Restores normal speed, since the end panels leave time at zero and
        // OnNextLevelButtonClick loads a scene without resetting it.
        Time.timeScale = 1;
		AudioListener.volume = ECDGlobalVariables.Sound;

        
        Image_LevelFaild.gameObject.SetActive(false);
        Image_Pause.gameObject.SetActive(false);
        Image_LevelComplete.gameObject.SetActive(false);

        // The static flag outlives the previous scene, so it is cleared here; otherwise a lost
        // level would end the new one at once.
        ECDGlobalVariables.isGameover = false;
        AdsManager.SharedObject().HideBanner();

  }
	
	void Update () {
        Text_Bullets.text = ECDGlobalVariables.User_Bullets.ToString();
        if (ECDGlobalVariables.User_Bullets <= 0)
        {
            // The third argument ignores timescale, so the fade still runs while the game is
            // frozen.
            Image_Fire.CrossFadeAlpha(0.1F, 1, true);
        }
        else if (!ECDGlobalVariables.isPause && !ECDGlobalVariables.isGameover)
        {
            Image_Fire.CrossFadeAlpha(1f, 1, true);
        }
        if (ECDGlobalVariables.isGameover)
        {
            // Needs at least six GuiHidden entries. This block repeats every frame while the flag
            // stays set.
            for (int i = 0; i < 6; i++)
            {
                GuiHidden[i].gameObject.SetActive(false);
            }
            AudioListener.volume = 0;
            Time.timeScale = 0;
            Image_LevelFaild.gameObject.SetActive(true);

            // The same field guards the level-complete branch, so only one ad pair shows per load.
            if (!adsShown)
            {
                adsShown = true;
                AdsManager.SharedObject().ShowHeyzapInterstitial();
                AdsManager.SharedObject().ShowBanner();
            }

        }
        if (ECDGlobalVariables.isLevelComplate)
        {
            for (int i = 0; i < 6; i++)
            {
                GuiHidden[i].gameObject.SetActive(false);
            }

            AudioListener.volume = 0;
            Time.timeScale = 0;
            Image_LevelComplete.gameObject.SetActive(true);
            if (!adsShown)
            {
                adsShown = true;
                AdsManager.SharedObject().ShowHeyzapInterstitial();
                AdsManager.SharedObject().ShowBanner();
            }
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape toggles pause unless the level is lost.
            if (!ECDGlobalVariables.isGameover)
                OnPauseButtonClick();
        }
	}
    public void OnTouchStartHorn()
    {
        // Acts as a toggle. A first touch starts the siren and shows its image, and a second touch
        // stops both.
        if (!ECDGlobalVariables.Siren)
        {
            ECDGlobalVariables.Siren = true;
            SirenImage.SetActive(true);
            Horn_Sound.Play();
        }
        else{
            SirenImage.SetActive(false);
            ECDGlobalVariables.Siren = false;
            Horn_Sound.Stop();
        }
    }

    public void OnTouchEndHorn()
    {
        // Release always silences the horn but leaves SirenImage as it was.
        ECDGlobalVariables.Siren = false;
        Horn_Sound.Stop();
    }

    public void OnPauseButtonClick()
    {
        // Resuming unhides all six controls, then hides GuiHidden[3] again outside time-trial
        // mode, and removes the pause ads.
        if (Time.timeScale == 0)
        {
            ECDGlobalVariables.isPause  = false;
            AudioListener.volume = ECDGlobalVariables.Sound;
            Time.timeScale = 1;
            Image_Pause.gameObject.SetActive(false);
            for (int i = 0; i < 6; i++)
            {
                GuiHidden[i].gameObject.SetActive(true);
            }
            if (!ECDGlobalVariables.TimeTrialMood)
            {
                GuiHidden[3].gameObject.SetActive(false);
            }
            AdsManager.SharedObject().HideBanner();
            AdsManager.SharedObject().HideLeadboltInterstitial();
        }
        else
        {

            // Pausing mutes audio, hides the controls and freezes time, then shows a banner and
            // Leadbolt interstitial that resuming hides again.
            ECDGlobalVariables.isPause = true;
            AudioListener.volume = 0;
            Image_Pause.gameObject.SetActive(true);
            for (int i = 0; i < 6; i++)
            {
                GuiHidden[i].gameObject.SetActive(false);
            }
            Time.timeScale = 0;
            AdsManager.SharedObject().ShowBanner();
            AdsManager.SharedObject().ShowLeadboltInterstitial();
        }
    }
    public void OnRetryButtonClick()
    {
        // The loaded scene starts with this timescale, so it is restored before loading.
        Time.timeScale = 1;
        Application.LoadLevel("CCPPlayScene1");
        AdsManager.SharedObject().HideBanner();
    }

    public void OnMenuButtonClick()
    {
        Time.timeScale = 1;
        Application.LoadLevel("ModeSelection");
        AdsManager.SharedObject().HideBanner();
    }

    public void OnNextLevelButtonClick()
    {
        // Picks the scene from the mode flags, with time trial first. If neither flag is set no
        // scene loads, but the banner still hides.
        if (ECDGlobalVariables.TimeTrialMood)
        {
            Application.LoadLevel("TimeTrial");
        }
        else if (ECDGlobalVariables.ObjectiveMood)
        {
            Application.LoadLevel("ObjectiveMode");
        }
        AdsManager.SharedObject().HideBanner();
    }


}
