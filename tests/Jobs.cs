/*
 * These xUnit tests play the game through text commands sent to Game.Run, then check the static
 * Engine state: its object list and event log, PlayerPrefs, Application and Time. Every test
 * starts with Start, which wipes saved prefs before Game.Begin, and helpers such as Level, DriveTo
 * and ServeFirstStop chain commands to reach a point in play. Assertions look objects up by name,
 * so scene object names are part of each test's contract.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each job played through the start's own scenes with typed commands.
public class Jobs {

	/// <summary>
	/// First throws when no object has the name, so a renamed or missing object fails the test
	/// here; with duplicate names the earliest in Engine.objects wins.
	/// </summary>
	static GameObject Find (string name) { return Engine.objects.First (o => o.name == name); }
	static T Get<T> (string name) where T : Component { return Find (name).GetComponent<T> (); }
	static bool Shown (string name) { return Find (name).activeSelf; }
	static string Text (string name) { return Get<Text> (name).text; }
	static int Pref (string key) { return PlayerPrefs.GetInt (key); }
	/// <summary>
	/// Count needs an exact event string, while Logged matches any substring, so ad checks pass the
	/// full "ad: ..." text.
	/// </summary>
	static int Count (string e) { return Engine.events.Count (x => x == e); }
	static bool Logged (string part) { return Engine.events.Any (e => e.Contains (part)); }
	static float Z (string name) { return Find (name).transform.position.z; }
	static Vector3 Facing (string name) { return Find (name).transform.rotation * Vector3.forward; }
	/// <summary>
	/// The unit vector from name to target must match the facing within 0.01; a pointer facing
	/// (0,0,1) with its target straight ahead along z gives a difference of zero.
	/// </summary>
	static bool Faces (string name, string target) { return ((Find (target).transform.position - Find (name).transform.position).normalized - Facing (name)).magnitude < 0.01f; }

	/// <summary>
	/// Commands run in order, so each one sees the state the earlier ones left.
	/// </summary>
	static void Run (params string[] commands) {
		foreach (var c in commands)
			Game.Run (c);
	}

	static void Start (params string[] commands) {
		// Prefs are cleared before Game.Begin, so a test that needs a pref must set it after
		// calling Start.
		PlayerPrefs.DeleteAll ();
		Game.Begin ();
		Run (commands);
	}

	/// <summary>
	/// Level goes menu, bus choice, level 1, then dismisses the objective dialog, leaving the clock
	/// running.
	/// </summary>
	static void Level (int bus = 1) { Start ("tap Play", "tap Bus " + bus, "tap Level 1", "tap Ok"); }

	// Drives on to z at 30 km/h and stands there a second.
	static void DriveTo (float z) { Run ("drive 30", "wait " + ((z - Z ("Bus")) / 8.33f).ToString (CultureInfo.InvariantCulture), "drive 0", "wait 1"); }

	// At a stop the throttle is held while the passengers board; the bus leaves once they are in.
	static void ServeFirstStop () {
		Level ();
		// DriveTo turns distance into seconds at 8.33 m/s, which is 30 km/h: a 40 unit gap takes
		// about 4.8 s.
		DriveTo (40);
	}

	[Fact]
	public void MenuExitDialog () {
		Start ();
		Assert.True (Logged ("ads initialised") && !Shown ("Exit_Dialog"));
		Run ("tap Exit");
		// Tapping Exit hides the three menu buttons and sets LevelF to 1.
		Assert.True (Shown ("Exit_Dialog") && !Shown ("Play") && !Shown ("More") && !Shown ("Exit") && Pref ("LevelF") == 1);
		Run ("tap No");
		Assert.True (!Shown ("Exit_Dialog") && Shown ("Play") && Shown ("More") && Shown ("Exit"));
		// Escape reopens the dialog but leaves Play visible, unlike the Exit button.
		Run ("key Escape");
		Assert.True (Shown ("Exit_Dialog") && Shown ("Play"));
		Run ("tap Yes");
		Assert.True (Application.quit);
	}

	[Fact]
	public void MenuCameraSpins () {
		Start ();
		Vector3 before = Facing ("Camera");
		Run ("wait 1");
		Vector3 after = Facing ("Camera");
		// Atan2 of x and z gives the yaw of the forward vector; the change over one second must be
		// 20 degrees, compared to one decimal place.
		Assert.Equal (20, (Math.Atan2 (after.x, after.z) - Math.Atan2 (before.x, before.z)) * 180 / Math.PI, 1);
	}

	[Fact]
	public void BusChoiceOpensLevelSelection () {
		Start ("tap Play", "tap Bus 2");
		// Scene 2 is level selection, and the chosen bus is saved as BusActive.
		Assert.True (Pref ("BusActive") == 2 && Application.loadedLevel == 2);
	}

	[Fact]
	public void LevelSelectionAdsAlternate () {
		Start ("tap Play", "tap Bus 1");
		Assert.True (Logged ("banner shown") && Count ("ad: AdMob interstitial") == 1);
		Run ("tap Back", "tap Bus 1");
		// A second visit shows a Leadbolt interstitial while the AdMob count stays at 1, so the
		// two networks alternate.
		Assert.True (Count ("ad: Leadbolt interstitial") == 1 && Count ("ad: AdMob interstitial") == 1);
	}

	[Fact]
	public void OnlyUnlockedLevelsOpen () {
		Start ();
		// LockLevels 1 opens Level 2 but not Level 3, so tapping Level 3 leaves scene 2 loaded.
		PlayerPrefs.SetInt ("LockLevels", 1);
		Run ("tap Play", "tap Bus 1", "tap Level 3");
		Assert.True (Get<Button> ("Level 2").interactable && !Get<Button> ("Level 3").interactable && Application.loadedLevel == 2);
		// The second child's image shows the lock state: Empty when open, Lock when locked.
		Func<string, string> sprite = level => Find (level).transform.GetChild (1).GetComponent<Image> ().sprite.name;
		Assert.True (sprite ("Level 2") == "Empty" && sprite ("Level 3") == "Lock");
		Run ("tap Back");
		Assert.Equal (1, Application.loadedLevel);
		Run ("tap Bus 1");
		// Pressing the button shows Loading at once; the scene change to 4 happens only on the
		// next wait.
		Get<Button> ("Level 2").Press ();
		Assert.True (Shown ("Loading"));
		Run ("wait 0");
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void UnlockedLevelsCappedAtTen () {
		Start ();
		// 15 is more than the ten level buttons; Level 10 must open with no exception logged.
		PlayerPrefs.SetInt ("LockLevels", 15);
		Run ("tap Play", "tap Bus 1");
		Assert.True (Get<Button> ("Level 10").interactable && !Logged ("Exception"));
	}

	[Fact]
	public void ChosenBusShown () {
		Level (3);
		// Choosing bus 3 is expected to show the object named Bus5 and hide the others.
		Assert.True (Shown ("Bus5") && !Shown ("Bus2") && !Shown ("Bus3") && !Shown ("Bus6"));
	}

	[Fact]
	public void HudStartAndOk () {
		Start ("tap Play", "tap Bus 1", "tap Level 1");
		Assert.True (Shown ("ObjectiveDia") && !Shown ("InputPanelDia") && !Shown ("PauseDia") && !Shown ("LevelFailDia") && !Shown ("LevelSuccessDia"));
		// Before Ok the front light is off and time runs at normal speed.
		Assert.True (!Get<Light> ("FrontLight1").enabled && Time.timeScale == 1);
		Run ("tap Ok");
		Assert.True (!Shown ("ObjectiveDia") && Shown ("InputPanelDia"));
	}

	[Fact]
	public void CountdownFailsTheLevel () {
		Level ();
		Run ("wait 3");
		// The clock starts at 119 and drops one per second: 119 - 3 = 116. Another 118 seconds
		// takes it past zero.
		Assert.Equal ("116", Text ("time"));
		int ads = Count ("ad: AdMob interstitial");
		Run ("wait 117", "wait 1");
		// Failing freezes time and shows zero scores.
		Assert.True (Shown ("LevelFailDia") && Text ("LevelScore") == "0" && Text ("TotalScore") == "0" && Time.timeScale == 0);
		Assert.Equal (ads + 1, Count ("ad: AdMob interstitial"));
	}

	[Fact]
	public void PauseStopsTime () {
		Level ();
		Run ("tap Pause", "wait 2");
		// While paused the clock holds at 119; one second after Resume it reads 118.
		Assert.True (Shown ("PauseDia") && Text ("time") == "119");
		Run ("tap Resume", "wait 1");
		Assert.True (!Shown ("PauseDia") && Text ("time") == "118");
	}

	[Fact]
	public void RestartAlternatesAdsAndMenuLeaves () {
		Level ();
		// 121 seconds runs out the clock, so the fail dialog is open for Restart.
		Run ("wait 121", "tap Restart");
		Assert.True (Count ("ad: Unity Ads video") == 1 && Pref ("LevelFaa") == 1 && !Shown ("LevelFailDia"));
		Run ("tap Ok", "wait 121", "tap Restart");
		// The second restart shows no video and puts LevelFaa back to 0, so the video plays on
		// every other restart.
		Assert.True (Count ("ad: Unity Ads video") == 1 && Pref ("LevelFaa") == 0);
		Run ("tap Ok", "tap Pause", "tap Menu");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void CaptureNumbersScreenshots () {
		Level ();
		Run ("tap Capture", "tap Capture");
		// File numbers come from the CaptureScreen pref, which ends at 2 after two captures.
		Assert.True (File.Exists ("Screen 0.png") && File.Exists ("Screen 1.png") && Pref ("CaptureScreen") == 2);
	}

	[Fact]
	public void FrontLightsCycle () {
		Level ();
		var light = Get<Light> ("FrontLight1");
		// The light starts off and stays off after the first tap, then goes to range 30, range 15,
		// and off again.
		Run ("tap Lights");
		Assert.False (light.enabled);
		Run ("tap Lights");
		Assert.True (light.enabled && light.range == 30);
		Run ("tap Lights");
		Assert.True (light.enabled && light.range == 15);
		Run ("tap Lights");
		Assert.False (light.enabled);
	}

	[Fact]
	public void Indicators () {
		Level ();
		Run ("tap Left");
		Assert.True (Shown ("LeftLight") && !Shown ("RightLight"));
		Run ("tap Right");
		Assert.True (!Shown ("LeftLight") && Shown ("RightLight"));
		Run ("tap Hazard");
		// Hazard lights both indicators, and a second tap clears both.
		Assert.True (Shown ("LeftLight") && Shown ("RightLight"));
		Run ("tap Hazard");
		Assert.True (!Shown ("LeftLight") && !Shown ("RightLight"));
	}

	[Fact]
	public void Fines () {
		Level ();
		// One second at 30 km/h reaches the Obstacle, giving a 20 fine whose notice is gone 1.5 s
		// later.
		Run ("drive 30", "wait 1", "drive 0");
		Assert.True (Shown ("ChallanObj") && Text ("ChallanText") == "- 20 $");
		Run ("wait 1.5");
		Assert.False (Shown ("ChallanObj"));
		Run ("drive 30", "wait 2");
		// The second hit costs 50, so the saved total is -20 - 50 = -70.
		Assert.True (Text ("ChallanText") == "- 50 $" && Pref ("TotalScore") == -70 && Text ("Exp") == "-70");
	}

	[Fact]
	public void NoFineForAnUntaggedObject () {
		Level ();
		// Fines depend on the Obstacle's tag, not only on contact.
		Find ("Obstacle").tag = "Untagged";
		Run ("drive 30", "wait 1");
		Assert.True (Pref ("TotalScore") == 0 && !Shown ("ChallanObj"));
	}

	[Fact]
	public void HornPlaysAgainOnlyAfterTheClip () {
		Level ();
		// Holding the far right of the screen for 2.5 s gives three horns; the horn plays again
		// only after its clip has ended.
		Run ("drag 1200 100 1200 100 2.5");
		Assert.Equal (3, Count ("sound: horn"));
		Run ("wait 1", "touch 1200 100 1.5");
		Assert.Equal (5, Count ("sound: horn"));
	}

	[Fact]
	public void DragTurnsTheCameraOnlyFromItsArea () {
		Level ();
		Vector3 before = Facing ("Main Camera");
		// A drag starting at the lower left leaves the camera alone; one starting at (600, 600)
		// turns it.
		Run ("drag 100 100 300 100 1");
		Assert.Equal (before, Facing ("Main Camera"));
		Run ("drag 600 600 700 600 1");
		Assert.NotEqual (before, Facing ("Main Camera"));
	}

	[Fact]
	public void WalkInPassengersBoardWhileTheBusIsHeld () {
		ServeFirstStop ();
		var bus = Get<Rigidbody> ("Bus");
		float z = Z ("Bus");
		// At the stop the bus is held kinematic and the view moves to AcCam.
		Assert.True (bus.isKinematic && !Shown ("Main Camera") && Shown ("AcCam"));
		Run ("drive 30", "wait 1");
		// Throttle does not move the bus while it is held.
		Assert.Equal (z, Z ("Bus"));
		// After three seconds the walkers are gone, the stop counts 2 and the bus moves again.
		Run ("drive 0", "wait 3", "drive 30", "wait 1");
		Assert.True (!Engine.objects.Any (o => o.name.StartsWith ("Walker 1")) && Get<ParkingCount1> ("Stop 1").NumberOfPassengerAtStop == 2);
		Assert.True (!bus.isKinematic && Shown ("Main Camera") && !Shown ("AcCam") && Z ("Bus") > z);
		// The second stop holds the bus the same way.
		DriveTo (80);
		z = Z ("Bus");
		Run ("drive 30", "wait 1");
		Assert.Equal (z, Z ("Bus"));
	}

	[Fact]
	public void PassengersTouchingSomethingElseStayOut () {
		Level ();
		foreach (var name in new [] { "Walker 1a", "Seated 1a" }) {
			// Moving each passenger onto the Obstacle and calling Move with zero makes it register
			// that contact.
			Find ("Obstacle").transform.position = Find (name).transform.position;
			Get<CharacterController> (name).Move (Vector3.zero);
		}
		Run ("wait 0.1");
		// Those passengers are not counted: the walker stays in the scene and the seated one keeps
		// moving.
		Assert.True (Get<ParkingCount1> ("Stop 1").NumberOfPassengerAtStop == 0 && Engine.objects.Contains (Find ("Walker 1a")));
		Assert.True (Get<CharactersMoving> ("Seated 1a").enabled);
	}

	[Fact]
	public void SeatedPassengersRideInTheBus () {
		ServeFirstStop ();
		Run ("drive 30", "wait 4");
		// Seated passengers become children of the Bus and are counted in parkingSlot.
		Assert.True (Find ("Seated 1a").transform.parent == Find ("Bus").transform && Find ("Stop 1 Seats").transform.childCount == 2 && Pref ("parkingSlot") == 1);
		float z = Z ("Seated 1a");
		Run ("wait 1");
		// Over one second they move more than 8 in z, keeping pace with a bus at 8.33 m/s.
		Assert.True (Z ("Seated 1a") > z + 8);
	}

	[Fact]
	public void PickupsTurnThePointerThenEnd () {
		ServeFirstStop ();
		var manager = Get<ParkingManager> ("ParkingManager");
		// After the first pickup the pointer aims at Stop 2.
		Assert.True (manager.HowManyPickUpsCounter == 1 && Faces ("Pointer", "Stop 2"));
		Run ("drive 30", "wait 4");
		DriveTo (80);
		Run ("drive 30", "wait 4");
		// After the second pickup, pickCheck is off and the pointer aims at End Parking.
		Assert.True (manager.HowManyPickUpsCounter == 2 && !Get<PlayerDetection> ("Bus").pickCheck && Faces ("Pointer", "End Parking"));
	}

	[Fact]
	public void StopServedOnceHoweverLongTheBusStands () {
		ServeFirstStop ();
		// Standing five more seconds does not serve the stop again.
		Run ("wait 5");
		Assert.Equal (1, Get<ParkingManager> ("ParkingManager").HowManyPickUpsCounter);
	}

	[Fact]
	public void NothingServedWithoutStopping () {
		Level ();
		DriveTo (120);
		// Stopping at the end without pickups neither wins nor unlocks a level.
		Assert.True (Get<ParkingManager> ("ParkingManager").HowManyPickUpsCounter == 0 && !Shown ("LevelSuccessDia") && Pref ("LockLevels") == 0);
	}

	[Fact]
	public void EndParkingWinsTheLevel () {
		ServeFirstStop ();
		int ads = Count ("ad: AdMob interstitial");
		Run ("drive 30", "wait 4");
		DriveTo (80);
		Run ("drive 30", "wait 4");
		DriveTo (120);
		// The level score is 200, while the saved total is expected at 130.
		Assert.True (Shown ("LevelSuccessDia") && Text ("LevelScoreCmplt") == "200" && Pref ("TotalScore") == 130 && Pref ("LockLevels") == 1);
		Assert.True (Count ("ad: AdMob interstitial") == ads + 1 && Time.timeScale == 0);
		Run ("tap Next");
		// Next loads scene 4.
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void TrafficWalksForwardAndBack () {
		Level ();
		// The traffic car walks at speed 2, faces back after 7 s and forward again after 6 more.
		Assert.Equal (2, Get<Animator> ("Traffic Car").floats ["speed"]);
		Run ("wait 7");
		Assert.True (Facing ("Traffic Car").z < 0);
		Run ("wait 6");
		Assert.True (Facing ("Traffic Car").z > 0);
		// Restarting mid-test with Start must run five seconds without an exception.
		Start ("wait 5");
		Assert.False (Logged ("Exception"));
	}

	[Fact]
	public void LeavingPassengerWalksAndGoes () {
		Level ();
		Run ("wait 2.9");
		// By 2.9 s the leaving passenger has passed x -6.5; two seconds later it is removed.
		Assert.True (Find ("Leaving Passenger").transform.position.x < -6.5f);
		Run ("wait 2");
		Assert.DoesNotContain (Engine.objects, o => o.name == "Leaving Passenger");
	}

	[Fact]
	public void LightBlinks () {
		Level ();
		var light = Get<Light> ("Blink Light");
		// The light is on at 0.15 s, off at 0.55 s and on again at 0.95 s.
		Run ("wait 0.15");
		Assert.True (light.enabled);
		Run ("wait 0.4");
		Assert.False (light.enabled);
		Run ("wait 0.4");
		Assert.True (light.enabled);
	}
}
