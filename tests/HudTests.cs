/*
 * Drives the HUD and ads scripts through the scene loop, using fed touches and keys, and checks
 * the HUD's images, bullet text, pause, siren and scene buttons against the shared globals and the
 * ads manager. Hud wires every field the HUD script reads and runs one frame so its Start has run
 * before a test touches anything. Touch feeds one touch and runs one frame, so a button handler's
 * effect can be asserted right after it. Ad checks start from an interstitial count taken first,
 * so entries left in the manager from earlier scenes or tests do not matter.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class HudTests : SceneTest {
	//..the HUD after its Start
	static inputManagerScript Hud() {
		inputManagerScript hud = Make("HUD").AddComponent<inputManagerScript>();
		hud.Image_Fire = Make("FireButton").AddComponent<Image>();
		hud.Text_Bullets = Make("Bullets").AddComponent<Text>();
		hud.Image_LevelFaild = Make("LevelFailed").AddComponent<Image>();
		hud.Image_LevelComplete = Make("LevelComplete").AddComponent<Image>();
		hud.Image_Pause = Make("Pause").AddComponent<Image>();
		// Six objects at indices 0 to 5; the pause test expects index 3 alone to follow
		// TimeTrialMood.
		hud.GuiHidden = Enumerable.Range(0, 6).Select(i => Make("Gui" + i)).ToArray();
		// The siren starts inactive so that the horn test's first touch can be seen turning it on.
		hud.SirenImage = Make("Siren", active: false);
		hud.Horn_Sound = hud.gameObject.AddComponent<AudioSource>();
		Loop.Frame();
		return hud;
	}
	
	static void Touch(Action button) {
		Loop.Feed(touch: button);
		Loop.Frame();
	}
	
	/// <summary>
	/// Kept in GuiHidden's order so that a test can compare positions, such as index 3.
	/// </summary>
	static bool[] Shown(inputManagerScript hud) {
		return hud.GuiHidden.Select(g => g.activeSelf).ToArray();
	}
	
	[Fact]
	public void AdsAreSetUpThenBGsThenBannerWithOneInterstitialARun() {
		// The private static flag is set through reflection to start a new run, so the first scene
		// below shows one Admob interstitial and the second scene shows none.
		typeof(adsssScript).GetField("showInterstitial", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);	//..a new run
		// This count is taken once before the loop, so the check in the second scene still expects
		// only the first scene's Admob entry.
		int shown = Ads.interstitials.Count;
		for(int scene = 0; scene < 2; scene++) {
			NewScene();
			// Cleared here so that the false-then-true checks below see the banner come up in this
			// scene.
			Ads.bannerShown = false;
			adsssScript ads = Make("Ads").AddComponent<adsssScript>();
			ads.BGs = new GameObject[] { Make("BG1", active: false), Make("BG2", active: false) };
			Loop.Frame();
			Assert.True(Ads.initialized);
			// At 2.1 s the BGs are on but the banner is not; after 3 s more, about 5.1 s in all,
			// it is.
			Loop.Run(2.1f);
			Assert.All(ads.BGs, bg => Assert.True(bg.activeSelf));
			Assert.False(Ads.bannerShown);
			Loop.Run(3);
			Assert.True(Ads.bannerShown);
			Assert.Equal(new string[] { "Admob" }, Ads.interstitials.Skip(shown));	//..none for the second
		}
	}
	
	[Fact]
	public void BulletTextAndFireButtonFollowTheBulletsButNotWhilePaused() {
		inputManagerScript hud = Hud();
		// With no bullets the fire button dims to alpha 0.1.
		ECDGlobalVariables.User_Bullets = 0;
		Loop.Frame();
		Assert.Equal(0.1f, hud.Image_Fire.alpha);
		ECDGlobalVariables.User_Bullets = 7;
		// While paused, the text already reads 7 but the alpha stays at 0.1; the second click
		// resumes, and the alpha returns to 1.
		Touch(hud.OnPauseButtonClick);
		Assert.Equal("7", hud.Text_Bullets.text);
		Assert.Equal(0.1f, hud.Image_Fire.alpha);
		Touch(hud.OnPauseButtonClick);
		Assert.Equal(1f, hud.Image_Fire.alpha);
	}
	
	[Fact]
	public void ZeroHealthEndsTheLevelOrTheGameWithOneAdPairAScene() {
		foreach(bool playerDies in new bool[] { false, true }) {
			NewScene();
			inputManagerScript hud = Hud();
			int shown = Ads.interstitials.Count;
			// Both health scripts take an int through ReduceHealth, so one delegate serves either
			// pass.
			Action<int> damage = playerDies ? Make("PlayerCar").AddComponent<PlayerHealth>().ReduceHealth : Make("EnemyCar").AddComponent<EnemyCarHealth>().ReduceHealth;
			// 99 points do not end the level, and time still runs; the next single point does.
			damage(99);
			Loop.Frame();
			Assert.Equal(1, Time.timeScale);
			damage(1);
			Loop.Run(0.1f);
			Assert.DoesNotContain(true, Shown(hud));
			Assert.Equal(0, AudioListener.volume);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(playerDies, hud.Image_LevelFaild.gameObject.activeSelf);
			Assert.Equal(!playerDies, hud.Image_LevelComplete.gameObject.activeSelf);
			// Exactly one interstitial is shown for each ending, and the banner comes up with it.
			Assert.Equal(shown + 1, Ads.interstitials.Count);
			Assert.True(Ads.bannerShown);
		}
	}
	
	[Fact]
	public void PauseButtonPausesAndEscapeResumesEntry3OnlyInTimeTrial() {
		foreach(bool timeTrial in new bool[] { false, true }) {
			NewScene();
			ECDGlobalVariables.TimeTrialMood = timeTrial;
			inputManagerScript hud = Hud();
			Touch(hud.OnPauseButtonClick);
			Assert.True(ECDGlobalVariables.isPause);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal(0, AudioListener.volume);
			Assert.True(hud.Image_Pause.gameObject.activeSelf);
			Assert.DoesNotContain(true, Shown(hud));
			// Pausing shows a Leadbolt interstitial last.
			Assert.Equal("Leadbolt", Ads.interstitials.Last());
			Loop.Feed(keyUp: KeyCode.Escape);
			Loop.Frame();
			Assert.False(ECDGlobalVariables.isPause);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(1, AudioListener.volume);
			Assert.False(hud.Image_Pause.gameObject.activeSelf);
			Assert.False(Ads.bannerShown);
			// Resuming shows every GUI object again except index 3, which shows only in time
			// trial.
			Assert.Equal(new bool[] { true, true, true, timeTrial, true, true }, Shown(hud));
		}
	}
	
	[Fact]
	public void EscapeDoesNothingAfterGameOver() {
		inputManagerScript hud = Hud();
		// After the game-over frame the time scale is 0, and Escape neither resumes it nor shows
		// the pause image.
		ECDGlobalVariables.isGameover = true;
		Loop.Frame();
		Loop.Feed(keyUp: KeyCode.Escape);
		Loop.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.False(hud.Image_Pause.gameObject.activeSelf);
	}
	
	[Fact]
	public void HornTouchTogglesTheSirenAndItsEndStopsTheSound() {
		inputManagerScript hud = Hud();
		// Each touch start flips the siren, its image and the horn sound together: on, off, on.
		foreach(bool on in new bool[] { true, false, true }) {
			Touch(hud.OnTouchStartHorn);
			Assert.Equal(on, ECDGlobalVariables.Siren);
			Assert.Equal(on, hud.SirenImage.activeSelf);
			Assert.Equal(on, hud.Horn_Sound.isPlaying);
		}
		// Ending the touch while the siren is on turns both the siren and the sound off.
		Touch(hud.OnTouchEndHorn);
		Assert.False(ECDGlobalVariables.Siren);
		Assert.False(hud.Horn_Sound.isPlaying);
	}
	
	[Fact]
	public void ButtonsLoadTheirScenesAndHideTheBanner() {
		inputManagerScript hud = Hud();
		// Each entry lists the button, the two mode flags, the scene it should load and the time
		// scale it should leave. Next level with neither mode loads nothing (null) and leaves time
		// at 0, while retry and menu set it back to 1.
		var buttons = new (Action button, bool timeTrial, bool objective, string scene, float timeScale)[] {
			(hud.OnNextLevelButtonClick, false, false, null, 0), (hud.OnNextLevelButtonClick, true, false, "TimeTrial", 0),
			(hud.OnNextLevelButtonClick, false, true, "ObjectiveMode", 0), (hud.OnRetryButtonClick, false, false, "CCPPlayScene1", 1),
			(hud.OnMenuButtonClick, false, false, "ModeSelection", 1) };
		foreach(var b in buttons) {
			// Reset on every pass, because the previous button may have set it to 1.
			Time.timeScale = 0;	//..paused or over
			// The banner is set on, so each button is seen hiding it.
			Ads.bannerShown = true;
			ECDGlobalVariables.TimeTrialMood = b.timeTrial;
			ECDGlobalVariables.ObjectiveMood = b.objective;
			Touch(b.button);
			Assert.Equal(b.scene, Application.loadedLevelName);
			Assert.Equal(b.timeScale, Time.timeScale);
			Assert.False(Ads.bannerShown);
		}
	}
}
