// The start: Unity is the host of these scripts, and it does not run here. This builds the play scene
// in code (scenes are not written), runs it with the engine stand-in's loop and turns typed lines into
// a player's input, one frame a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// These are shared by Build, Print and Main, so Build must run before Print or any command is
	/// handled.
	/// </summary>
	static GameObject car, enemy, label;
	static Camera cam;
	static WeaponController controller;
	static Weapon[] guns;
	static Weapon1 enemyGun;
	static inputManagerScript hud;
	static GameObject[] shown;
	
	/// <summary>
	/// x, y and z are world coordinates even under a parent, since the parent setter keeps the
	/// world pose: SpawnPoint at (0, 1, 3) under the head at (0, 1, 0) ends up 3 units ahead of it.
	/// </summary>
	public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true) {
		GameObject ob = new GameObject(name);
		if(parent)
			ob.transform.parent = parent.transform;
		ob.transform.position = new Vector3(x, y, z);
		// This is done last. An object made with active false never starts, and components added
		// to it afterwards are awoken only on a copy or once it is activated.
		ob.SetActive(active);
		return ob;
	}
	
	//..a sphere collider, and a rigidbody when mass > 0
	public static GameObject Body(GameObject ob, float radius, float mass = 0) {
		ob.AddComponent<SphereCollider>().radius = radius;
		if(mass > 0)
			ob.AddComponent<Rigidbody>().mass = mass;
		return ob;
	}
	
	//..a grenade or missile prefab
	public static GameObject Projectile(string name, bool timed, float detonateTime) {
		// The template is kept inactive, so its own detonation timer never starts; each active
		// clone schedules its own.
		GameObject prefab = Body(Make(name, active: false), 0.5f, 1);
		prefab.AddComponent<Explosive>().timed = timed;
		prefab.GetComponent<Explosive>().detonateTime = detonateTime;
		return prefab;
	}
	
	static void Build() {
		// Every GameObject adds itself to the scene when it is constructed, so the scene, time,
		// time scale, volume and input are reset before anything is made, and Build can run again
		// from a clean state.
		Loop.Clear();
		car = Body(Make("PlayerCar"), 2);
		car.tag = "PlayerCar";
		car.AddComponent<PlayerHealth>();
		GameObject head = Make("Main Camera", 0, 1, 0, car);
		head.tag = "MainCamera";
		cam = head.AddComponent<Camera>();
		controller = head.AddComponent<WeaponController>();
		GameObject spawnPoint = Make("SpawnPoint", 0, 1, 3, head);
		
		GameObject bullet = Make("Bullet", active: false);
		bullet.AddComponent<GenericBullet>();
		bullet.AddComponent<Rigidbody>();
		GameObject flash = Make("MuzzleFlash", active: false);
		flash.AddComponent<GenericBullet>().lifeTime = 0.1f;
		GameObject missile = Projectile("Missile", false, 5);
		missile.AddComponent<MissileGuidance>();
		GameObject grenade = Projectile("Grenade", false, 3);
		GameObject timedGrenade = Projectile("TimedGrenade", true, 0.75f);
		AudioClip shot = new AudioClip();
		shot.name = "shot";
		
		//..in the order of Strings.weaponDesc
		var kinds = new (Weapon.WeaponType type, GameObject projectile, int damage, float fireRate)[] {
			(Weapon.WeaponType.GatlingGun, null, 5, 0.05f), (Weapon.WeaponType.MissileLauncher, missile, 50, 1),
			(Weapon.WeaponType.Rifle, null, 10, 0.1f), (Weapon.WeaponType.GrenadeLauncher, grenade, 40, 0.8f),
			(Weapon.WeaponType.GrenadeLauncher, timedGrenade, 40, 0.8f), (Weapon.WeaponType.Shotgun, null, 5, 0.8f),
			(Weapon.WeaponType.Pistol, null, 20, 0.3f), (Weapon.WeaponType.MissileLauncher, missile, 50, 1) };
		guns = new Weapon[kinds.Length];
		for(int i = 0; i < kinds.Length; i++) {
			guns[i] = Make("Gun" + i + " " + kinds[i].type, 0, 1, 0, head).AddComponent<Weapon>();
			guns[i].weaponType = kinds[i].type;
			// A prefab makes this a projectile weapon; without one, the gun fires raycasts and
			// uses the plain bullet.
			guns[i].ammoType = kinds[i].projectile ? Weapon.AmmoType.Projectile : Weapon.AmmoType.Raycast;
			guns[i].BulletPrefab = kinds[i].projectile ? kinds[i].projectile : bullet;
			guns[i].Damage = kinds[i].damage;
			guns[i].FireRate = kinds[i].fireRate;
			guns[i].Head = head;
			guns[i].BulletSpawnPoint = spawnPoint;
			guns[i].MuzzleFlashPrefab = flash;
			guns[i].recoilVertical = 0.01f;
			guns[i].ShootingSounds = new AudioClip[] { shot };
			guns[i].gameObject.SetActive(i == 0);
		}
		// Only guns[1] gets lock-on settings; the enemy car below is tagged AI, one of these tags.
		guns[1].lockTarget = true;
		guns[1].lockedTexture = new Texture2D(64, 64);
		guns[1].lockedTexture.name = "LockTexture";
		guns[1].enemyTags = new string[] { "AI", "AIG" };
		// This is the same order as guns, so controller.GetIndex() indexes guns and
		// Strings.weaponDesc alike.
		controller.weapons = guns.Select(g => g.gameObject).ToArray();
		
		// The enemy sits 40 units ahead along z with a rigidbody of mass 1000; Make takes world
		// coordinates, so RearGun below sits at the same place, 1 unit up.
		enemy = Body(Make("EnemyCar", 0, 0, 40), 2, 1000);
		enemy.tag = "AI";
		enemy.AddComponent<EnemyCarHealth>();
		GameObject rearGun = Make("RearGun", 0, 1, 40, enemy);
		enemyGun = rearGun.AddComponent<Weapon1>();
		enemyGun.Head = rearGun;
		enemyGun.BulletPrefab = bullet;
		enemyGun.Damage = 10;
		enemyGun.FireRate = 0.5f;
		enemyGun.recoil = false;
		
		// This is the inactive template the spawner copies; FindGameObjectsWithTag skips inactive
		// objects, so the printed traffic count covers only the copies.
		GameObject traffic = Body(Make("TrafficCar", active: false), 1.5f);
		traffic.tag = "Traffic";
		traffic.AddComponent<Health>();
		Spawner spawner = Make("Spawner", 15, 0, 20).AddComponent<Spawner>();
		spawner.prefab = traffic;
		spawner.maxAmount = 3;
		spawner.maxInterval = 2;
		spawner.maxRadius = 5;
		spawner.maxScale = 3;
		
		hud = new GameObject("HUD").AddComponent<inputManagerScript>();
		// These are six objects in this order; index 2, FireButton, also carries the fire image
		// and the bullet text.
		hud.GuiHidden = new string[] { "Steering", "Pedals", "FireButton", "TimeTrialTimer", "HornButton", "PauseButton" }.Select(n => Make(n)).ToArray();
		hud.Image_Fire = hud.GuiHidden[2].AddComponent<Image>();
		hud.Text_Bullets = hud.GuiHidden[2].AddComponent<Text>();
		hud.Image_LevelFaild = Make("LevelFailedPanel").AddComponent<Image>();
		hud.Image_LevelComplete = Make("LevelCompletePanel").AddComponent<Image>();
		hud.Image_Pause = Make("PausePanel").AddComponent<Image>();
		hud.SirenImage = Make("SirenImage", active: false);
		hud.Horn_Sound = hud.gameObject.AddComponent<AudioSource>();
		
		adsssScript ads = new GameObject("Ads").AddComponent<adsssScript>();
		ads.BGs = new GameObject[] { Make("BG1", active: false), Make("BG2", active: false) };
		
		label = Make("Label", -3, 2, 10);
		label.AddComponent<Xample_TestLayout>();
		label.AddComponent<Xample_TestLayoutRotator>();
		shown = hud.GuiHidden.Concat(new GameObject[] { hud.Image_LevelFaild.gameObject, hud.Image_LevelComplete.gameObject, hud.Image_Pause.gameObject, hud.SirenImage }).Concat(ads.BGs).ToArray();
	}
	
	static void Print() {
		int index = controller.GetIndex();
		AdsManager ads = AdsManager.SharedObject();
		Vector3 heading = label.transform.forward;
		Console.WriteLine($"time {Time.time:0.00}s | gun {index}: {Strings.weaponDesc[index].Split('\n')[0]}");
		Console.WriteLine($"bullets {hud.Text_Bullets.text}, fire button alpha {hud.Image_Fire.alpha} | enemy health {enemy.GetComponent<EnemyCarHealth>().health}, "
			+ $"player health {car.GetComponent<PlayerHealth>().health} | traffic cars {GameObject.FindGameObjectsWithTag("Traffic").Length}");
		Console.WriteLine("showing: " + string.Join(", ", shown.Where(g => g.activeSelf).Select(g => g.name)));
		Console.WriteLine($"siren {ECDGlobalVariables.Siren}, horn {(hud.Horn_Sound.isPlaying ? "on" : "off")} | banner {(ads.bannerShown ? "shown" : "hidden")}, "
			+ $"interstitials [{string.Join(", ", ads.interstitials)}] | scene loaded {Application.loadedLevelName ?? "none"}");
		// Atan2(x, z) gives the heading in degrees from +z toward +x, in -180 to 180; adding 360
		// and taking the remainder maps it to 0 to 360, so a forward of (-1, 0, 0) gives -90, then
		// 270.
		Console.WriteLine($"time scale {Time.timeScale}, volume {AudioListener.volume} | field of view {cam.fieldOfView} | label heading {(Math.Atan2(heading.x, heading.z) * 180 / Math.PI + 360) % 360:0} deg");
		// GUI.drawn is cleared just before each frame's OnGUI, so this lists only what the last
		// frame drew.
		Console.WriteLine("drawn: " + string.Join(", ", GUI.drawn.Select(d => $"'{d.content}' at ({d.position.x:0}, {d.position.y:0}) {d.position.width:0}x{d.position.height:0}")));
	}
	
	public static void Main() {
		Build();
		Console.WriteLine(Strings.scrollNote);
		string line;
		// One command is read per line until input ends.
		while((line = Console.ReadLine()) != null) {
			line = line.Trim();
			// The line splits into at most two parts, so for aim the rest of the line, spaces
			// included, is the name prefix.
			string[] words = line.Split(' ', 2);
			// The gun is read before the frame runs, so fire and release go to the gun selected
			// when the line is read.
			Weapon gun = guns[controller.GetIndex()];
			float seconds;
			// An exact match maps to a handler that the next frame invokes once, after Start and
			// before FixedUpdate.
			Action touch = line == "fire" ? gun.OnTouchStartFire : line == "release" ? gun.OnTouchEndFire
				: line == "enemy fire" ? enemyGun.OnTouchStartFire : line == "enemy release" ? enemyGun.OnTouchEndFire
				: line == "horn down" ? hud.OnTouchStartHorn : line == "horn up" ? hud.OnTouchEndHorn
				: line == "pause" ? hud.OnPauseButtonClick : line == "retry" ? hud.OnRetryButtonClick
				: line == "menu" ? hud.OnMenuButtonClick : line == "next" ? hud.OnNextLevelButtonClick : (Action)null;
			if(touch != null)
				Loop.Feed(touch: touch);
			else if(line == "scroll up" || line == "scroll down")
				Loop.Feed(scroll: line == "scroll up" ? 1 : -1);
			else if(line == "rightclick")
				Loop.Feed(mouseButton: 1);
			else if(line == "escape")
				Loop.Feed(keyUp: KeyCode.Escape);
			else if(words[0] == "aim" && words.Length == 2 && Loop.scene.Exists(g => g.name.StartsWith(words[1]))) {
				Vector3 to = Loop.scene.Find(g => g.name.StartsWith(words[1])).transform.position - car.transform.position;
				// The height is dropped so the car turns only about the vertical: a target at (0,
				// 0, 40) seen from the origin leaves it facing +z.
				car.transform.forward = new Vector3(to.x, 0, to.z);
			}
			else if(words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], out seconds)) {
				// This runs round(seconds × 50) frames, so wait 0.5 gives 25 and wait 0.001 gives
				// none; continue skips the single frame below.
				Loop.Run(seconds);
				Print();
				continue;
			}
			else {
				// An unknown line runs no frame and prints no state.
				Console.WriteLine("unknown command: " + line);
				continue;
			}
			// Each accepted command advances exactly one frame, 0.02 s at time scale 1, and that
			// frame clears the fed input at its end.
			Loop.Frame();
			Print();
		}
	}
}
