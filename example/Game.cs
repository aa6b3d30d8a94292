// The start: does the host's part. It holds the build list, builds each scene from the game's classes
// wired as the inspector would, runs the frame loop and reads the player's input as typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the state that carries over between commands: the last reported lines, the PlayerPrefs
/// snapshot, how many events were already printed, and whether a scene was just built. Begin must
/// run before Run, because Begin installs Build and the build list in Engine. After that, Run can
/// be called any number of times, and each call prints only what differs from the previous report.
/// </summary>
public static class Game {

	/// <summary>
	/// This makes 13 entries: indices 0 to 2 are the menus, and 3 to 12 are "Level 1" to "Level
	/// 10". Build sends index 0, 1 and 2 to their own scenes and every higher index to LevelScene.
	/// For example, LevelSelectionScene's level = i + 3 gives index 3, which is "Level 1", for i =
	/// 0.
	/// </summary>
	public static readonly string[] BuildList = new [] { "Main Menu", "Vehicle Selection", "Level Selection" }
		.Concat (Enumerable.Range (1, 10).Select (i => "Level " + i)).ToArray ();

	/// <summary>
	/// Maps each key to the last line printed for it. A key is an object paired with a component
	/// type name. Null paired with "" holds the time scale, and an object paired with "" holds its
	/// position line.
	/// </summary>
	static Dictionary<Tuple<GameObject, string>, string> shown = new Dictionary<Tuple<GameObject, string>, string> ();
	/// <summary>
	/// A snapshot of PlayerPrefs at the last report, so that only keys that are new or have new
	/// values get printed.
	/// </summary>
	static Dictionary<string, int> prefsShown = new Dictionary<string, int> ();
	/// <summary>
	/// The number of Engine.events already printed. Engine.events only grows until Begin clears it,
	/// so skipping this many leaves exactly the new ones.
	/// </summary>
	static int eventsShown;
	/// <summary>
	/// Set by Build and cleared by Changes. It makes the next report name the scene and compare
	/// every line against Defaults rather than against the old scene.
	/// </summary>
	static bool loaded;

	/// <summary>
	/// When input comes from a file, each command is echoed before its output so the transcript
	/// reads in order. The loop ends on quit or at the end of input.
	/// </summary>
	public static void Main () {
		Console.Write (Begin ());
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null)
			Console.Write ((Console.IsInputRedirected ? "> " + line + "\n" : "") + Run (line));
	}

	/// <summary>
	/// Everything is reset here, so a second Begin starts fresh. The prefs snapshot is taken before
	/// loading, so values already in the file are not reported as changes. LoadLevel(0) only marks
	/// the scene as pending. The one frame of "wait 0" then builds the main menu and reports it.
	/// </summary>
	public static string Begin () {
		Engine.buildList = BuildList;
		Engine.buildScene = Build;
		Application.quit = false;
		Engine.events.Clear ();
		eventsShown = 0;
		prefsShown = new Dictionary<string, int> (PlayerPrefs.All);
		Application.LoadLevel (0);
		return Run ("wait 0");
	}

	/// <summary>
	/// w splits on single spaces, and rest is everything after the command word. For "drag 100 200
	/// 300 400 0.5", n(5) is 0.5. A missing word throws IndexOutOfRangeException and a doubled
	/// space gives an empty word that fails to parse. Both end up in the catch and come back as
	/// "cannot ...". Unknown commands and errors return before Changes, so their effects are
	/// reported by the next successful command.
	/// </summary>
	public static string Run (string line) {
		string[] w = line.Trim ().Split (' ');
		string rest = line.Trim ().Substring (w [0].Length).Trim ();
		Func<int, float> n = i => float.Parse (w [i], CultureInfo.InvariantCulture);
		try {
			switch (w [0]) {
			case "tap":
				// Takes the first shown object of that name that has a Button. A button that is
				// not interactable is still found, and Press then does nothing.
				var button = Engine.objects.Where (o => o.name == rest && o.activeInHierarchy).Select (o => o.GetComponent<Button> ()).FirstOrDefault (b => b != null);
				if (button == null)
					return "no button named " + rest + " is shown\n";
				button.Press ();
				Frames (0);
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse (rest, out key))
					return "unknown key " + rest + "\n";
				// Engine.Frame clears keysDown at its end, so the key is seen only by the Updates
				// of this one frame.
				Input.keysDown.Add (key);
				Frames (0);
				break;
			case "click":
			case "drag":
				// Frame clears mouseDown after the first frame, so scripts see the press once and
				// the hold afterwards. A drag then moves the held mouse without a new press for
				// n(5) seconds. The final frame with mouseHeld false lets scripts see the release.
				Mouse (n (1), n (2), true);
				Frames (0);
				if (w [0] == "drag") {
					Mouse (n (3), n (4), false);
					Frames (n (5));
				}
				Input.mouseHeld = false;
				Frames (0);
				break;
			case "touch":
				// The platform is switched to Android for the touch and back afterwards. The touch
				// is Began for one frame, then Stationary for n(3) seconds, then removed.
				Application.platform = RuntimePlatform.Android;
				foreach (var phase in new [] { TouchPhase.Began, TouchPhase.Stationary }) {
					Input.touches = new [] { new Touch { position = new Vector2 (n (1), n (2)), phase = phase } };
					Frames (phase == TouchPhase.Began ? 0 : n (3));
				}
				Input.touches = new Touch [0];
				Application.platform = RuntimePlatform.WindowsEditor;
				break;
			case "drive":
				// Sets the speed directly, in km/h. Outside a level, Bus throws, and this comes
				// back as "cannot drive ...: no bus in this scene".
				Bus ().speed = n (1);
				Frames (0);
				break;
			case "turn":
				Bus ().transform.Rotate (Vector3.up * n (1));
				Frames (0);
				break;
			case "wait":
				Frames (n (1));
				break;
			case "quit":
				Application.Quit ();
				break;
			default:
				return "unknown command " + w [0] + "\n";
			}
		} catch (Exception e) {
			return "cannot " + line + ": " + e.Message + "\n";
		}
		return Changes ();
	}

	static void Mouse (float x, float y, bool down) {
		Input.mousePosition = new Vector3 (x, y, 0);
		Input.mouseHeld = true;
		Input.mouseDown = down;
	}

	static RCCCarControllerV2 Bus () {
		var bus = GameObject.FindWithTag ("Player");
		if (bus == null)
			throw new InvalidOperationException ("no bus in this scene");
		return bus.GetComponent<RCCCarControllerV2> ();
	}

	// Each command runs at least one frame.
	static void Frames (float seconds) {
		// The count of frames is the seconds divided by the frame time, rounded. For example, 1.5
		// s at 0.02 gives 75 frames. A value of 0.01 rounds to 0, and 0 or a negative value
		// becomes 1 frame. The loop stops early once the game quits.
		for (int i = 0, k = Math.Max (1, (int)Math.Round (seconds / Engine.frameTime)); i < k && !Application.quit; i++)
			Engine.Frame ();
	}

	/// <summary>
	/// These are the values not worth printing for a line seen for the first time. "1" is the time
	/// scale after its "time scale: " prefix. "animation" is an Animator with no state and no
	/// floats.
	/// </summary>
	static readonly HashSet<string> Defaults = new HashSet<string> { "shown", "responds", "free", "1", "text \"\"", "animation" };

	// What changed since the last command; on a new scene, what differs from the defaults.
	static string Changes () {
		var o = new StringBuilder ();
		// After a scene load, shown is emptied, so nothing from the old scene is reported as
		// removed, and every new line is judged against Defaults.
		if (loaded) {
			o.AppendLine ("scene: " + BuildList [Application.loadedLevel]);
			shown.Clear ();
			loaded = false;
		}
		var now = new Dictionary<Tuple<GameObject, string>, string> ();
		// The null object gives the time scale a key of its own, so a pause shows up as a changed
		// line.
		now [Tuple.Create ((GameObject)null, "")] = "time scale: " + Time.timeScale.ToString (CultureInfo.InvariantCulture);
		foreach (var g in Engine.objects) {
			foreach (var c in g.components) {
				// Each listed component type gives one line, and other types give none. The key
				// uses the type name, so two components of the same type on one object share a key
				// and the later one wins.
				string v = c switch {
					Transform => g.activeSelf ? "shown" : "hidden",
					Text t => "text \"" + t.text + "\"",
					Image i => "sprite " + i.sprite?.name,
					Light l => l.enabled ? "light on, range " + l.range : "light off",
					Button b => b.interactable ? "responds" : "does not respond",
					Rigidbody r => r.isKinematic ? "frozen" : "free",
					Animator a => ("animation " + a.state).Trim () + string.Concat (a.floats.Select (f => " " + f.Key + "=" + f.Value)),
					Animation a => ("animation " + a.clip).Trim (),
					_ => null
				};
				if (v != null)
					now [Tuple.Create (g, c.GetType ().Name)] = Path (g.transform) + ": " + v;
			}
			// Only objects that can move get a position line: bodies, characters, cameras, the
			// pointer and a leaving passenger.
			if (g.components.Any (c => c is Rigidbody || c is CharacterController || c is Camera || c is LookATPointer || c is MovePassengerOut))
				now [Tuple.Create (g, "")] = Path (g.transform) + ": at " + V (g.transform.position) + " facing " + V (g.transform.rotation * Vector3.forward);
		}
		foreach (var k in now) {
			string old;
			// A key already shown is printed when its text changed. A new key is printed unless
			// the part after its first ": " is a default. For example, a new interactable button
			// ("responds") stays quiet, while "does not respond" is printed.
			if (shown.TryGetValue (k.Key, out old) ? old != k.Value : !Defaults.Contains (k.Value.Substring (k.Value.IndexOf (": ") + 2)))
				o.AppendLine (k.Value);
		}
		// Only the Transform keys are checked, and every object has one. So a line is printed once
		// per object that left Engine.objects, while a hidden object keeps its key and shows as
		// "hidden".
		foreach (var k in shown.Where (k => k.Key.Item2 == "Transform" && !now.ContainsKey (k.Key)))
			o.AppendLine (k.Value.Substring (0, k.Value.IndexOf (": ")) + ": removed");
		shown = now;
		// Keys that vanished from PlayerPrefs, as after DeleteAll, are not reported; only new or
		// changed values are.
		foreach (var p in PlayerPrefs.All.Where (p => !prefsShown.ContainsKey (p.Key) || prefsShown [p.Key] != p.Value))
			o.AppendLine ("PlayerPrefs " + p.Key + " = " + p.Value);
		prefsShown = new Dictionary<string, int> (PlayerPrefs.All);
		// Identical new events are merged in order of first appearance, so three "sound: horn"
		// become "sound: horn (x3)".
		foreach (var e in Engine.events.Skip (eventsShown).GroupBy (e => e))
			o.AppendLine (e.Key + (e.Count () > 1 ? " (x" + e.Count () + ")" : ""));
		eventsShown = Engine.events.Count;
		if (Application.quit)
			o.AppendLine ("the game quits");
		return o.Length == 0 ? "nothing changed\n" : o.ToString ();
	}

	/// <summary>
	/// Joins names from the root down, as in "Bus/Door 1".
	/// </summary>
	static string Path (Transform t) { return t.parent == null ? t.name : Path (t.parent) + "/" + t.name; }

	/// <summary>
	/// Prints one decimal with a dot whatever the system culture, as in (0.0, 0.0, 8.0).
	/// </summary>
	static string V (Vector3 v) { return string.Format (CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", v.x, v.y, v.z); }

	// The scenes, as the build list gives them.
	static void Build (int level) {
		// Build is called from Engine.Frame after the old objects are gone. Setting loaded first
		// makes the next report start with the scene name. Every index from 3 up builds the same
		// level.
		loaded = true;
		if (level == 0)
			MainMenuScene ();
		else if (level == 1)
			VehicleSelectionScene ();
		else if (level == 2)
			LevelSelectionScene ();
		else
			LevelScene ();
	}

	/// <summary>
	/// The position is set after the parent, and the position setter converts world to local, so x,
	/// y and z are always world coordinates. The new object joins Engine.objects at once, but its
	/// Awake waits for the next frame.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		var o = new GameObject (name) { tag = tag };
		o.transform.parent = parent == null ? null : parent.transform;
		o.transform.position = new Vector3 (x, y, z);
		return o;
	}

	static Button Btn (string name, GameObject parent, Action click) {
		var b = Obj (name, parent).AddComponent<Button> ();
		// Assigning onClick replaces any earlier handler rather than adding to it.
		b.onClick = click;
		return b;
	}

	static Text Txt (string name, GameObject parent) { return Obj (name, parent).AddComponent<Text> (); }

	// A character walking its waypoints with AIChecking.
	static GameObject Walker (string name, string tag, float speed, float radius, bool animator, params Vector3[] points) {
		// The object starts at the first point, so at least one point is needed. Each point
		// becomes a separate root object named "<name> Waypoint i".
		var o = Obj (name, null, points [0].x, points [0].y, points [0].z, tag);
		o.AddComponent<CharacterController> ().radius = radius;
		if (animator)
			o.AddComponent<Animator> ();
		var ai = o.AddComponent<AIChecking> ();
		ai.moveSpeed = speed;
		ai.Targets = points.Select ((p, i) => Obj (name + " Waypoint " + (i + 1), null, p.x, p.y, p.z)).ToArray ();
		return o;
	}

	static void MainMenuScene () {
		var menu = Obj ("Main Menu").AddComponent<MainMenu> ();
		menu.Button_Play = Btn ("Play", null, menu.Play).gameObject;
		menu.Button_More = Btn ("More", null, menu.More).gameObject;
		menu.Buton_Exit = Btn ("Exit", null, menu.Button_Exit).gameObject;
		menu.Exit_Dialog = Obj ("Exit_Dialog");
		Btn ("Yes", menu.Exit_Dialog, menu.Yes);
		Btn ("No", menu.Exit_Dialog, menu.No);
		// The MainCamera tag is what Camera.main looks for.
		var cam = Obj ("Camera", null, 0, 2, -10, "MainCamera");
		cam.AddComponent<Camera> ();
		cam.AddComponent<CameraMove> ();
		menu.Bus = Walker ("Car", "Untagged", 5, 1, false, new Vector3 (-10, 0, 0), new Vector3 (10, 0, 0)).transform;
	}

	static void VehicleSelectionScene () {
		var select = Obj ("Vehicle Selection").AddComponent<VehicleSelection> ();
		for (int i = 1; i <= 4; i++) {
			// The copy gives each lambda its own number. Capturing i instead would make every
			// button select 5, the value i has when the loop ends.
			int bus = i;
			Btn ("Bus " + i, null, () => select.SelectBus (bus));
		}
	}

	static void LevelSelectionScene () {
		var lockSprite = new Sprite { name = "Lock" };
		var select = Obj ("Level Selection").AddComponent<LevelSelection> ();
		select.Empty = new Sprite { name = "Empty" };
		select.Buttons = new GameObject [10];
		for (int i = 0; i < 10; i++) {
			// Index i + 3 is the build index of "Level i+1". The copy is needed for the same
			// capture reason as in VehicleSelectionScene.
			int level = i + 3;
			var b = Btn ("Level " + (i + 1), select.gameObject, () => select.LoadLevel (level));
			// Every button starts locked, with the shared lock sprite, and LevelSelection is left
			// to unlock them.
			b.interactable = false;
			Obj ("Label", b.gameObject);
			Obj ("Image", b.gameObject).AddComponent<Image> ().sprite = lockSprite;
			select.Buttons [i] = b.gameObject;
		}
		select.Loading = Obj ("Loading", select.gameObject);
		Btn ("Back", select.gameObject, select.BckBtn);
	}

	static void LevelScene () {
		// The bus, at the start of a straight road along z.
		var bus = Obj ("Bus", null, 0, 0, 0, "Player");
		bus.AddComponent<Rigidbody> ();
		bus.AddComponent<Collider> ().radius = 2;
		bus.AddComponent<RCCCarControllerV2> ();
		var bodies = bus.AddComponent<BusActive> ();
		// Each body carries one seat, tagged p1 to p4.
		bodies.Bus2 = Body ("Bus2", bus, "p1");
		bodies.Bus3 = Body ("Bus3", bus, "p2");
		bodies.Bus5 = Body ("Bus5", bus, "p3");
		bodies.Bus6 = Body ("Bus6", bus, "p4");
		Obj ("Door 1", bus, 1.2f, 0, 1, "p");
		Obj ("Door 2", bus, 1.2f, 0, -1, "p");
		Obj ("Horn", bus, 0, 0, 0, "Horn").AddComponent<AudioSource> ();
		var pointer = Obj ("Pointer", bus, 0, 3, 0).AddComponent<LookATPointer> ();

		var mainCam = Obj ("Main Camera", null, 0, 4, -8, "MainCamera");
		mainCam.AddComponent<Camera> ();
		mainCam.AddComponent<MoveCam> ().player = bus.transform;
		// The same AcCam goes to ParkingDetection here and to each stop's ParkingCount1.
		var acCam = Obj ("AcCam", null, 8, 3, 60);
		acCam.AddComponent<Camera> ();
		var detection = bus.AddComponent<ParkingDetection> ();
		detection.AcCam = acCam;
		detection.MainCam = mainCam;

		// The HUD; each button calls the CanvasScript method its name says.
		var hud = Obj ("HUD");
		var canvas = hud.AddComponent<CanvasScript> ();
		hud.AddComponent<HornScript> ();
		canvas.levelTime = 120;
		canvas.time = Txt ("time", hud);
		canvas.FrontLight1 = Obj ("FrontLight1", bus, -0.8f, 0.5f, 2.5f).AddComponent<Light> ();
		canvas.FrontLight2 = Obj ("FrontLight2", bus, 0.8f, 0.5f, 2.5f).AddComponent<Light> ();
		canvas.LeftLight = Obj ("LeftLight", bus, -1, 0.5f, 2.5f);
		canvas.RightLight = Obj ("RightLight", bus, 1, 0.5f, 2.5f);
		canvas.ObjectiveDia = Obj ("ObjectiveDia", hud);
		Btn ("Ok", canvas.ObjectiveDia, canvas.ButtonOk);
		var panel = canvas.InputPanelDia = Obj ("InputPanelDia", hud);
		Btn ("Pause", panel, canvas.PauseButton);
		Btn ("Capture", panel, canvas.CaptureScreen);
		Btn ("Lights", panel, canvas.FrontLightsOnOff);
		Btn ("Left", panel, canvas.LeftTurn);
		Btn ("Right", panel, canvas.RightTurn);
		Btn ("Hazard", panel, canvas.ButtonNeutral);
		// This is not a Button. With the default 100 x 100 size, a raycast at a screen point with
		// x from 1150 to 1250 and y from 50 to 150 finds it.
		Obj ("HornButton", panel, 1200, 100, 0, "horn").AddComponent<Collider2D> ();
		canvas.PauseDia = Obj ("PauseDia", hud);
		Btn ("Resume", canvas.PauseDia, canvas.ButtonResume);
		Btn ("Menu", canvas.PauseDia, canvas.ButtonBack);
		canvas.LevelFailDia = Obj ("LevelFailDia", hud);
		canvas.LevelScore = Txt ("LevelScore", canvas.LevelFailDia);
		canvas.TotalScore = Txt ("TotalScore", canvas.LevelFailDia);
		Btn ("Restart", canvas.LevelFailDia, canvas.ButtonRestart);
		Btn ("Menu", canvas.LevelFailDia, canvas.ButtonBack);
		canvas.LevelSuccessDia = Obj ("LevelSuccessDia", hud);
		canvas.LevelScoreCmplt = Txt ("LevelScoreCmplt", canvas.LevelSuccessDia);
		canvas.TotalScoreCmplt = Txt ("TotalScoreCmplt", canvas.LevelSuccessDia);
		Btn ("Next", canvas.LevelSuccessDia, canvas.ButtonNext);
		Btn ("Menu", canvas.LevelSuccessDia, canvas.ButtonBack);
		var challan = bus.AddComponent<ChallanScript> ();
		challan.Exp = Txt ("Exp", hud);
		challan.ChallanObj = Obj ("ChallanObj", hud);
		challan.ChallanObj.AddComponent<Animation> ();
		challan.ChallanText = Txt ("ChallanText", challan.ChallanObj);
		// It is hidden only after its text child is made. Because activeInHierarchy follows the
		// parent, the text is hidden with it.
		challan.ChallanObj.SetActive (false);

		// On and beside the road.
		Obj ("Obstacle", null, 0, 0, 8, "Hardle").AddComponent<Collider> ();
		// The traffic car drives up a lane at x = 2.5. The pedestrian walks at x = -6, beside the
		// road.
		Walker ("Traffic Car", "TrafficCar", 3, 1, true, new Vector3 (2.5f, 0, 12), new Vector3 (2.5f, 0, 30));
		Walker ("Pedestrian", "Untagged", 1, 0.3f, true, new Vector3 (-6, 0, 0), new Vector3 (-6, 0, 10), new Vector3 (-6, 0, 20));
		var leaving = Obj ("Leaving Passenger", null, -4, 0, 45);
		// A yaw of -90 degrees turns forward from +z to -x.
		leaving.transform.rotation = Quaternion.Euler (new Vector3 (0, -90, 0));
		leaving.AddComponent<MovePassengerOut> ().speed = 1;
		var blink = Obj ("Blink Light", null, -3, 3, 10);
		blink.AddComponent<Light> ().enabled = false;
		blink.AddComponent<OnOffLights> ();
		Obj ("Door", null, -3, 0, 40).AddComponent<DoorOpenScript> ();
		Obj ("PickingManager").AddComponent<PickingManager> ();

		// Two stops, then the end parking.
		var manager = Obj ("ParkingManager").AddComponent<ParkingManager> ();
		// This matches the two stops below.
		manager.HowManyPickUps = 2;
		// The stops are listed in road order, and PlayerDetection advances the pointer after each
		// one is served.
		pointer.Parking = new [] { Stop (1, 40, acCam), Stop (2, 80, acCam) };
		Trigger (Obj ("End Parking", null, 0, 0, 120, "Parking2"));
		// PlayerDetection and the stops' triggers only meet once these references are set. All of
		// this happens before the first frame of the level, so the first Start already sees them.
		var pickups = bus.AddComponent<PlayerDetection> ();
		pickups.parkingManager = manager;
		pickups.lookATPointer = pointer;
		pickups.canvasScript = canvas;
	}

	static GameObject Body (string name, GameObject bus, string seatTag) {
		var body = Obj (name, bus);
		// The seat is placed at world x = 0.5, which is local to the bus only because the bus is
		// built at the origin.
		Obj ("Seat", body, 0.5f, 0, 0, seatTag);
		return body;
	}

	static void Trigger (GameObject o) {
		var c = o.AddComponent<Collider> ();
		c.isTrigger = true;
		// With the bus radius of 2, contact begins when the centres are less than 5 apart.
		c.radius = 3;
	}

	static GameObject Passenger (string name, GameObject parent, float x, float z) {
		var o = Obj (name, parent, x, 0, z);
		o.AddComponent<CharacterController> ().radius = 0.3f;
		o.AddComponent<Animator> ();
		return o;
	}

	// A stop beside the road: its walk-in passengers, and its seated passengers under a root of their own.
	static Transform Stop (int n, float z, GameObject acCam) {
		// The stop object is the trigger tagged "Parking" that PlayerDetection looks for. Its two
		// walkers are root objects at x = 5, listed in both ParkingCount1 and LetsWalk. The seated
		// passengers live under a separate root at x = 7 and are listed in Parking.
		var stop = Obj ("Stop " + n, null, 3, 0, z, "Parking");
		Trigger (stop);
		var count = stop.AddComponent<ParkingCount1> ();
		count.AcCam = acCam;
		count.passengers = new [] { Passenger ("Walker " + n + "a", null, 5, z - 1), Passenger ("Walker " + n + "b", null, 5, z + 1) };
		foreach (var walker in count.passengers)
			walker.AddComponent<PassengerWalk> ().parkingCount = count;
		stop.AddComponent<LetsWalk> ().passenger = count.passengers;
		var seats = Obj ("Stop " + n + " Seats", null, 7, 0, z);
		Obj ("Bench", seats, 7, 0, z + 2);
		Obj ("Sign", seats, 7, 0, z - 2);
		var parking = stop.AddComponent<Parking> ();
		parking.passengers = new [] { Seated ("Seated " + n + "a", seats, z - 1), Seated ("Seated " + n + "b", seats, z + 1) };
		return stop.transform;
	}

	static Transform Seated (string name, GameObject seats, float z) {
		var o = Passenger (name, seats, 7, z);
		var moving = o.AddComponent<CharactersMoving> ();
		moving.AnimName = "Walk";
		moving.speed = 2;
		// While disabled, Engine does not run its Start, so the reparenting to the bus waits until
		// something enables it.
		o.AddComponent<SittingInBus> ().enabled = false;
		return o.transform;
	}
}
