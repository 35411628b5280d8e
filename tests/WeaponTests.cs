/*
 * Builds the player's car with its camera and gun through Gun, places targets through Target, and
 * fires by feeding touches on the fire handlers to the loop. Each test then checks the
 * User_Bullets count, target health, pushed velocities, spawned clones or drawn GUI. Every target
 * starts at 100 health, and one default pistol shot leaves 50. HealthOf reads Health from traffic
 * and EnemyCarHealth from the other tags, matching what Target adds.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class WeaponTests : SceneTest {
	//..the player's car at the origin, its camera at (0,1,0) looking ahead, and a gun on the camera that
	//..launches from 3 m ahead, once its aim has settled after its Start
	static Weapon Gun(Weapon.WeaponType type, GameObject projectile = null) {
		GameObject car = Body(Make("PlayerCar"), 2);
		// Tag and PlayerHealth let the rear gun test damage this car and end the game.
		car.tag = "PlayerCar";
		car.AddComponent<PlayerHealth>();
		GameObject head = Camera();
		// Parenting makes the car the gun's root, which the rear gun test reaches through
		// transform.root.
		head.transform.parent = car.transform;
		Weapon gun = Make("Gun", 0, 1, 0, head).AddComponent<Weapon>();
		gun.weaponType = type;
		gun.Head = head;
		gun.BulletSpawnPoint = Make("SpawnPoint", 0, 1, 3, head);
		gun.BulletPrefab = projectile;
		// Without a projectile the gun uses raycast ammo; the test uses the engine object's bool
		// conversion for null.
		gun.ammoType = projectile ? Weapon.AmmoType.Projectile : Weapon.AmmoType.Raycast;
		Loop.Run(1);
		return gun;
	}
	
	//..a car at (x, 0, z) with the health class that its tag is damaged through
	static GameObject Target(string tag, float x, float z) {
		GameObject car = Body(Make(tag + "Car", x, 0, z), 2, 1);
		car.tag = tag;
		if(tag == "Traffic")
			car.AddComponent<Health>();
		else
			car.AddComponent<EnemyCarHealth>();
		return car;
	}
	
	static int HealthOf(GameObject car) {
		// Falls back to EnemyCarHealth when the car has no Health.
		return car.GetComponent<Health>() ? car.GetComponent<Health>().health : car.GetComponent<EnemyCarHealth>().health;
	}
	
	//..a touch on the fire button for one frame, then some seconds
	static void Shoot(Weapon gun, float seconds) {
		// The touch ends after one frame, so a press that is not held fires once.
		Loop.Feed(touch: gun.OnTouchStartFire);
		Loop.Frame();
		Loop.Feed(touch: gun.OnTouchEndFire);
		Loop.Run(seconds);
	}
	
	[Fact]
	public void HeldFireButtonShootsAtTheFireRateTillReleased() {
		Weapon gun = Gun(Weapon.WeaponType.GatlingGun);
		gun.BulletPrefab = Make("Bullet", active: false);
		gun.BulletPrefab.AddComponent<GenericBullet>();
		gun.BulletPrefab.AddComponent<Rigidbody>();
		gun.MuzzleFlashPrefab = Make("Flash", active: false);
		gun.FireRate = 0.1f;
		gun.Damage = 10;
		gun.recoilVertical = 0.01f;
		GameObject enemy = Target("AI", 0, 40);
		Loop.Feed(touch: gun.OnTouchStartFire);
		// 0.5 s at FireRate 0.1 gives 4 or 5 shots, depending on how frames fall, each doing 10
		// damage; 5 shots leave 100 - 50 = 50.
		Loop.Run(0.5f);
		int shots = 100 - ECDGlobalVariables.User_Bullets;
		Assert.InRange(shots, 4, 5);
		Assert.Equal(100 - 10 * shots, HealthOf(enemy));
		// The shots travel along +z from the origin toward the car at z 40, so the hit pushes it
		// that way.
		Assert.True(enemy.GetComponent<Rigidbody>().velocity.z > 0);
		Assert.True(gun.disperse > 0);	//..spray grows
		Assert.True(gun.Head.transform.forward.y > 0);	//..recoil
		Assert.Equal(shots, Loop.scene.Count(g => g.name == "Flash(Clone)" && g.transform.parent == gun.transform));
		Loop.Feed(touch: gun.OnTouchEndFire);
		Loop.Run(0.5f);
		// After release no further bullets are used, and the spray closes back to 0.
		Assert.Equal(100 - shots, ECDGlobalVariables.User_Bullets);
		Assert.Equal(0, gun.disperse);
		Assert.DoesNotContain(Loop.scene, g => g.name == "Bullet(Clone)");	//..they end at the hit, before their lifetime
	}
	
	[Fact]
	public void NoShotAndNoBulletTakenWithoutBullets() {
		Weapon gun = Gun(Weapon.WeaponType.Pistol);
		GameObject enemy = Target("AI", 0, 40);
		// With one bullet, the held touch fires once and then stops by itself. The later touch and
		// the direct Fire call shoot nothing, so the health stays at the single shot's 50.
		ECDGlobalVariables.User_Bullets = 1;
		Loop.Feed(touch: gun.OnTouchStartFire);
		Loop.Run(0.5f);
		Assert.False(gun.FireUP);	//..the last bullet, then it stopped by itself
		Loop.Feed(touch: gun.OnTouchStartFire);
		Loop.Frame();
		gun.Fire();
		Assert.False(gun.FireUP);
		Assert.Equal(0, ECDGlobalVariables.User_Bullets);
		Assert.Equal(50, HealthOf(enemy));
	}
	
	[Fact]
	public void ShotgunFiresTenPelletsForOneBullet() {
		Weapon gun = Gun(Weapon.WeaponType.Shotgun);
		// One bullet fires ten pellets of 5 damage each; 100 - 10 × 5 = 50 means all ten hit at 40
		// m.
		gun.Damage = 5;
		GameObject enemy = Target("AI", 0, 40);
		Shoot(gun, 0);
		Assert.Equal(99, ECDGlobalVariables.User_Bullets);
		Assert.Equal(50, HealthOf(enemy));
	}
	
	[Fact]
	public void ShotDamagesEnemyCarsAndTrafficByTheirTags() {
		// AI, AIG and Traffic take the shot's 50; Untagged keeps 100.
		foreach(var (tag, health) in new (string, int)[] { ("AI", 50), ("AIG", 50), ("Traffic", 50), ("Untagged", 100) }) {
			NewScene();
			Weapon gun = Gun(Weapon.WeaponType.Pistol);
			GameObject target = Target(tag, 0, 40);
			Shoot(gun, 0);
			Assert.Equal(health, HealthOf(target));
		}
	}
	
	[Fact]
	public void GrenadeDetonatesOnCollisionDamagingAndPushingWhatIsNear() {
		Weapon gun = Gun(Weapon.WeaponType.GrenadeLauncher, Projectile("Grenade", false, 3));
		GameObject enemy = Target("AI", 0, 40);
		// This car stands 4 m to the side of the enemy, yet it still takes the blast's 50.
		GameObject traffic = Target("Traffic", 4, 42);
		Shoot(gun, 1);
		Assert.Equal(50, HealthOf(enemy));
		Assert.Equal(50, HealthOf(traffic));
		Assert.True(enemy.GetComponent<Rigidbody>().velocity.z > 0);
		Assert.DoesNotContain(Loop.scene, g => g.name == "Grenade(Clone)");
	}
	
	[Fact]
	public void GrenadesDetonateOnTheirTimerTheTimedOneThroughACollision() {
		foreach(bool timed in new bool[] { false, true }) {
			NewScene();
			Weapon gun = Gun(Weapon.WeaponType.GrenadeLauncher, Projectile("Grenade", timed, 0.5f));
			GameObject beside = Target("Traffic", 3, 28);	//..where it is at 0.5 s
			GameObject inPath = Target("AI", 0, timed ? 15 : 200);
			// At 0.4 s the grenade has not gone off; by 0.6 s it has. In the timed pass the enemy
			// at 15 m is in the grenade's path yet keeps 100; in the other pass that enemy stands
			// at 200 m.
			Shoot(gun, 0.4f);
			Assert.Equal(100, HealthOf(beside));
			Loop.Run(0.2f);
			Assert.Equal(50, HealthOf(beside));
			Assert.Equal(100, HealthOf(inPath));
		}
	}
	
	//..one missile at enemies standing at (x, 0, z) pairs; their health 2 s later
	static int[] Missile(bool lockTarget, params float[] xz) {
		// Called several times within one test, so it clears the scene itself.
		NewScene();
		GameObject missile = Projectile("Missile", false, 5);
		missile.AddComponent<MissileGuidance>();
		Weapon gun = Gun(Weapon.WeaponType.MissileLauncher, missile);
		gun.lockTarget = lockTarget;
		gun.enemyTags = new string[] { "AI" };
		GameObject[] enemies = Enumerable.Range(0, xz.Length / 2).Select(i => Target("AI", xz[2 * i], xz[2 * i + 1])).ToArray();
		// One frame before firing lets the gun see the enemies it can lock on to.
		Loop.Frame();
		Shoot(gun, 2);
		return enemies.Select(HealthOf).ToArray();
	}
	
	[Fact]
	public void MissileFliesToTheLockedTargetOrFindsOneOrFliesStraight() {
		// Locking picks the enemy in line at 60 m over the nearer one at (8, 15); with none in
		// line it takes the nearest; without a lock it hits nothing off its line.
		Assert.Equal(new int[] { 50, 100 }, Missile(true, 0, 60, 8, 15));	//..locked in line, though another is nearer
		Assert.Equal(new int[] { 50 }, Missile(true, 8, 30));	//..none in line: the nearest
		Assert.Equal(new int[] { 100 }, Missile(false, 8, 30));	//..no lock: straight past
	}
	
	[Fact]
	public void LockDrawsItsTextureOnTheTargetScaledByDistanceTillRightClick() {
		Weapon gun = Gun(Weapon.WeaponType.MissileLauncher);
		gun.lockTarget = true;
		gun.enemyTags = new string[] { "AI", "AIG" };
		gun.lockedTexture = new Texture2D(64, 64);
		Target("AIG", 0, 40);
		Loop.Frame();
		Rect drawn = GUI.drawn.Single().position;
		Assert.InRange(drawn.width, 32, 33);	//..about half size at 40 m of 400
		Assert.InRange(drawn.x + drawn.width / 2, 640, 644);	//..the centre, with the noise
		// A right click drops the lock, and nothing more is drawn.
		Loop.Feed(mouseButton: 1);
		Loop.Frame();
		Assert.Empty(GUI.drawn);
	}
	
	[Fact]
	public void RearGunFiresBackAtThePlayerTillTheGameIsOver() {
		GameObject player = Gun(Weapon.WeaponType.Pistol).transform.root.gameObject;
		player.AddComponent<Rigidbody>();
		GameObject enemy = Target("AI", 0, 40);
		// The rear gun stands on the enemy at z 40 and is its own Head, so it shoots back toward
		// the player at the origin.
		Weapon1 rearGun = Make("RearGun", 0, 1, 40, enemy).AddComponent<Weapon1>();
		rearGun.Head = rearGun.gameObject;
		rearGun.FireRate = 0.5f;
		rearGun.recoil = false;
		rearGun.BulletPrefab = Make("Bullet", active: false);
		rearGun.BulletPrefab.tag = "Bullet";
		rearGun.BulletPrefab.AddComponent<GenericBullet>();
		rearGun.BulletPrefab.AddComponent<Rigidbody>();
		Loop.Frame();
		Loop.Feed(touch: rearGun.OnTouchStartFire);
		// One second at FireRate 0.5 brings the player to 0 health and ends the game. The enemy is
		// unhurt, and the player's 100 bullets are untouched by this gun.
		Loop.Run(1);
		Assert.Equal(0, player.GetComponent<PlayerHealth>().health);
		Assert.True(ECDGlobalVariables.isGameover);
		Assert.True(player.GetComponent<Rigidbody>().velocity.z < 0);	//..pushed away from the shots
		Assert.Equal(100, HealthOf(enemy));
		Assert.Equal(100, ECDGlobalVariables.User_Bullets);
		Object.Destroy(player);	//..nothing behind: a missed shot's bullet flies back too
		Loop.Run(0.5f);
		Assert.All(GameObject.FindGameObjectsWithTag("Bullet"), bullet => Assert.True(bullet.GetComponent<Rigidbody>().velocity.z < 0));
	}
}
