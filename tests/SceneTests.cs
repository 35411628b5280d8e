/*
 * Sets up the base that every test class derives from: before each test it clears the scene and
 * puts the globals back to their start values. It also checks the spawner, scroll-wheel weapon
 * switching, the layout label, the rotator, and the console program's Main with redirected input
 * and output. Camera builds the tagged main camera that the weapon and layout tests look through.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

//..the engine stand-in keeps the scene in static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//..each test starts from an empty scene and the globals' start values
public abstract class SceneTest {
	/// <summary>
	/// NewScene resets none of this manager's fields, so tests set bannerShown themselves and count
	/// interstitials from a baseline.
	/// </summary>
	protected static AdsManager Ads { get { return AdsManager.SharedObject(); } }
	
	/// <summary>
	/// xUnit makes a new instance for every test, so every test begins with NewScene.
	/// </summary>
	protected SceneTest() {
		NewScene();
	}
	
	protected static void NewScene() {
		Loop.Clear();
		// 100 is the ammo that the weapon tests count shots from, as 100 minus User_Bullets.
		ECDGlobalVariables.User_Bullets = 100;
		ECDGlobalVariables.isGameover = ECDGlobalVariables.isPause = ECDGlobalVariables.isLevelComplate = false;
		ECDGlobalVariables.Siren = ECDGlobalVariables.TimeTrialMood = ECDGlobalVariables.ObjectiveMood = false;
	}
	
	protected static GameObject Camera() {
		GameObject head = Make("Main Camera", 0, 1, 0);
		head.tag = "MainCamera";
		head.AddComponent<Camera>();
		return head;
	}
}

public class SceneTests : SceneTest {
	[Fact]
	public void SpawnerKeepsMaxAmountOfCopiesAroundItAndReplacesADestroyedOne() {
		// The prefab stays inactive; the count of one after 0.9 s shows that only its copies are
		// found by the tag.
		GameObject prefab = Make("Car", active: false);
		prefab.tag = "Traffic";
		prefab.AddComponent<Health>();
		Spawner spawner = Make("Spawner", 10, 0, 20).AddComponent<Spawner>();
		spawner.prefab = prefab;
		spawner.maxAmount = 3;
		spawner.maxInterval = 2;
		spawner.maxRadius = 5;
		spawner.maxScale = 3;
		// 0.9 s is less than maxInterval's 2, yet one copy already exists. After 10 s more there
		// are exactly maxAmount, 3.
		Loop.Run(0.9f);
		Assert.Single(GameObject.FindGameObjectsWithTag("Traffic"));
		Loop.Run(10);
		GameObject[] cars = GameObject.FindGameObjectsWithTag("Traffic");
		Assert.Equal(3, cars.Length);
		Assert.All(cars, car => {
			Assert.Same(spawner.transform, car.transform.parent);
			// The spawner stands at (10, 0, 20) with radius 5, so copies lie within x 5 to 15 and
			// z 15 to 25, and their scale runs from 1 to maxScale 3.
			Assert.InRange(car.transform.position.x, 5, 15);
			Assert.InRange(car.transform.position.z, 15, 25);
			Assert.InRange(car.transform.localScale.x, 1, 3);
		});
		// 100 damage removes the car, and within 0.1 s a new copy appears; Except drops all three
		// old cars, so only the new one is left.
		cars[0].GetComponent<Health>().ReduceHealth(100);
		Loop.Run(0.1f);
		cars = GameObject.FindGameObjectsWithTag("Traffic").Except(cars).ToArray();
		Assert.Single(cars);	//..one new beside the two left
	}
	
	[Fact]
	public void ScrollWheelCyclesTheWeaponsAndPutsBackTheFieldOfView() {
		GameObject head = Camera();
		WeaponController controller = head.AddComponent<WeaponController>();
		controller.weapons = new GameObject[] { Make("Gun0"), Make("Gun1", active: false), Make("Gun2", active: false) };
		Loop.Frame();
		head.GetComponent<Camera>().fieldOfView = 20;	//..zoomed in
		// From gun 0, scroll -1 goes to 1 and +1 back to 0. Another +1 wraps to 2, and -1 wraps
		// from 2 to 0.
		foreach(var (scroll, index) in new (int, int)[] { (-1, 1), (1, 0), (1, 2), (-1, 0) }) {
			Loop.Feed(scroll: scroll);
			Loop.Frame();
			Assert.Equal(index, controller.GetIndex());
			Assert.Equal(new int[] { index }, Enumerable.Range(0, 3).Where(i => controller.weapons[i].activeSelf));
		}
		// Switching puts the zoomed 20 back to 60.
		Assert.Equal(60, head.GetComponent<Camera>().fieldOfView);
	}
	
	[Fact]
	public void LabelIsPushedOntoTheLayoutAtStart() {
		Camera();
		Make("Label", 0, 1, 10).AddComponent<Xample_TestLayout>().label = "Score";
		Loop.Frame();
		Assert.Equal("Score", GUI.drawn.Single().content);
	}
	
	[Fact]
	public void RotatorTurnsAboutYAtItsDegreesPerSecond() {
		Transform label = Make("Label").AddComponent<Xample_TestLayoutRotator>().transform;
		Loop.Run(3);
		// Forward's x reaching 1 means a quarter turn from the z axis to the x axis in 3 s, which
		// 30 degrees a second gives.
		Assert.Equal(1, label.forward.x, 3);
	}
	
	[Fact]
	public void StartShowsTheActiveGunsTextAndNamesAnUnknownLine() {
		TextWriter console = Console.Out;
		StringWriter screen = new StringWriter();
		// Main reads these two lines; output is restored in finally, so a throwing Main does not
		// leave the console redirected.
		Console.SetIn(new StringReader("scroll down\nbogus\n"));
		Console.SetOut(screen);
		try {
			Main();
		}
		finally {
			Console.SetOut(console);
		}
		Assert.Contains("gun 1: -Missile Launcher locks targets", screen.ToString());
		Assert.Contains("unknown command: bogus", screen.ToString());
	}
}
