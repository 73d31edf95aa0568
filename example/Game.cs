// The start: it plays the engine's part for the scripts of src/, on the stand-in of stubs/, and no
// more. It builds the game's one scene in code, wired as the scene would wire it, then reads commands
// from standard input, one a line, runs a frame after each and prints what the screen shows.
using System;
using System.Linq;
using Lean;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build refills the scene and the canvas and light fields on each load, Run turns a command into
/// messages and frames, and Print reads those fields, so Print needs Start to have run first.
/// </summary>
public static class Game {

	/// <summary>
	/// A first word that is neither one of these names nor a switch case throws ArgumentException
	/// instead of being sent to the scene.
	/// </summary>
	static readonly string[] buttons = { "GameStart", "Sound", "Shop", "BackShop", "Buy1", "Buy2", "Buy3", "Buy4", "Buy5", "Buy6", "Buy7", "Buy8", "DefaultColor", "ReloadLevel", "Rate", "FacebookShare" };

	static GameObject canvas, light;

	public static void Main () {
		// The first screen comes after Start's frame, so it already shows what the scripts set in
		// Awake and Start.
		Start ();
		Print ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				// A command that fails before its step runs no frame; the loop reports it and
				// reads on.
				Console.WriteLine ("cannot do \"" + line + "\": " + e.Message);
			}
			Print ();
		}
	}

	public static void Start () {
		// Load destroys the old roots, calls Build, then wakes the active roots; this Step gives
		// each script its Start and first frame.
		Engine.Load (Build);
		Engine.Step ();
	}

	/// <summary>
	/// Commands: a button's handler by name; tap X Y; key NAME; touches N; frames N; hit A B (a
	/// collision); enter A B and exit A B (a trigger). Each is followed by a frame, or N with frames.
	/// </summary>
	public static void Run (string line) {
		// An empty line gives an empty array, so the default case reads w[0] and throws
		// IndexOutOfRangeException.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (w.FirstOrDefault ()) {
		case "tap":
			// Pixels from the bottom left, so 540 960 is the centre of the 1080 by 1920 screen.
			LeanTouch.OnFingerTap?.Invoke (new LeanFinger (float.Parse (w[1]), float.Parse (w[2])));
			break;
		case "key":
			// Case is ignored; Step clears the keys after OnGUI, so the key is down for exactly
			// one frame.
			Engine.keys.Add (Enum.Parse<KeyCode> (w[1], true));
			break;
		case "touches":
			Engine.touches = int.Parse (w[1]);
			break;
		case "frames":
			frames = int.Parse (w[1]);
			break;
		case "hit":
			GameObject a = Find (w[1]), b = Find (w[2]);
			// Both sides get the same vector, a's velocity minus b's, with no Rigidbody counting
			// as still: a ball at (0, 0, 25) hitting a resting pane gives (0, 0, 25).
			Vector3 relative = Velocity (a) - Velocity (b);
			a.SendMessage ("OnCollisionEnter", new Collision { gameObject = b, relativeVelocity = relative });
			b.SendMessage ("OnCollisionEnter", new Collision { gameObject = a, relativeVelocity = relative });
			break;
		case "enter":
		case "exit":
			string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
			GameObject first = Find (w[1]), second = Find (w[2]);
			first.SendMessage (message, second.GetComponent<Collider> ());
			second.SendMessage (message, first.GetComponent<Collider> ());
			break;
		default:
			if (!buttons.Contains (w[0])) throw new ArgumentException ("no such command");
			// Only active objects get the message, so handlers on hidden objects never run;
			// ToArray lets handlers add or destroy objects during the loop.
			foreach (GameObject go in Engine.scene.ToArray ()) if (go.activeInHierarchy) go.SendMessage (w[0]);
			break;
		}
		// A level load that a handler asked for is applied at the start of this first step.
		for (int i = 0; i < frames; i++) Engine.Step ();
	}

	/// <summary>The newest object of that name in the scene.</summary>
	public static GameObject Find (string name) => Engine.scene.Last (go => go.name == name);

	static Vector3 Velocity (GameObject go) => go.GetComponent<Rigidbody> ()?.velocity ?? new Vector3 ();

	static void Print () {
		Console.WriteLine ("--- screen");
		foreach (Transform t in canvas.transform) Show (t, "");
		Console.WriteLine ("sky " + RenderSettings.skybox?.name + ", light " + (light.GetComponent<Light> ().enabled ? "on" : "off") + ", volume " + AudioListener.volume);
		foreach (string label in Engine.labels) Console.WriteLine ("label: " + label);
		foreach (GameObject go in Engine.scene.Where (go => go.activeInHierarchy && go.GetComponent<Renderer> () != null)) {
			// TrimEnd drops the trailing space left when the renderer has no material.
			Console.WriteLine ((go.name + " " + go.transform.position + " " + go.GetComponent<Renderer> ().material?.name).TrimEnd ());
		}
		if (Engine.url != null) Console.WriteLine ("opened " + Engine.url);
		// Cleared once printed, so each opened URL appears on one screen only.
		Engine.url = null;
		if (Engine.quit) Console.WriteLine ("quit");
	}

	static void Show (Transform t, string indent) {
		// An object hidden by its own flag is skipped together with all its children.
		if (!t.gameObject.activeSelf) return;
		Text text = t.GetComponent<Text> ();
		Console.WriteLine (indent + t.gameObject.name + (text != null && text.enabled ? ": " + text.text : ""));
		foreach (Transform child in t) Show (child, indent + "  ");
	}

	static GameObject Make (string name, GameObject parent = null, string tag = "Untagged") {
		var go = new GameObject (name) { tag = tag };
		go.transform.SetParent (parent?.transform);
		return go;
	}

	static Text Label (string name, GameObject parent, bool active, string text = "") {
		GameObject go = Make (name, parent);
		// Hidden before any script is added, so Switch has nothing to wake; the label's scripts
		// wake when it is shown.
		go.SetActive (active);
		Text label = go.AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static GameObject Glass (GameObject group, string name, float x) {
		GameObject go = Make (name, group);
		go.transform.localPosition = new Vector3 (x, 1, 0);
		go.AddComponent<Renderer> ();
		go.AddComponent<Collider> ();
		// Every pane starts kinematic and gets the same break settings.
		go.AddComponent<Rigidbody> ().isKinematic = true;
		BreakGlass glass = go.AddComponent<BreakGlass> ();
		glass.SlowdownCoefficient = 0.5f;
		glass.BreakByVelocity = true;
		glass.BreakVelocity = 20;
		glass.BreakByImpulse = true;
		glass.BreakImpulse = 30;
		return go;
	}

	/// <summary>A group of the track: a tile that bobs and goes after 20 s, carrying its glass.</summary>
	static GameObject Group (string name) {
		GameObject go = Make (name);
		go.AddComponent<Collider> ();
		TileScript tile = go.AddComponent<TileScript> ();
		tile.speed = 1;
		tile.weigth = 0.5f;
		tile.frequency = 2;
		return go;
	}

	/// <summary>
	/// Load calls this after destroying the old roots and wakes the scripts only after it returns,
	/// so every field set here is in place before their Awake.
	/// </summary>
	public static void Build () {
		Console.WriteLine ("level " + Application.loadedLevel + " loaded");

		GameObject player = Make ("Player", null, "Player");
		player.AddComponent<Collider> ();
		player.AddComponent<Renderer> ();
		Movement movement = player.AddComponent<Movement> ();
		movement.speed = 0.05f;
		movement.acceleration = 0.01f;
		// Tagged MainCamera so Camera.main finds it; as the player's child it follows the player,
		// three units behind and one up.
		GameObject cameraObj = Make ("Main Camera", player, "MainCamera");
		cameraObj.transform.localPosition = new Vector3 (0, 1, -3);
		cameraObj.AddComponent<Camera> ();
		AudioListener listener = cameraObj.AddComponent<AudioListener> ();
		light = Make ("light");
		light.AddComponent<Light> ();

		GameObject ballPrefab = Make ("ball", null, "ball");
		ballPrefab.AddComponent<Renderer> ();
		ballPrefab.AddComponent<Collider> ();
		// Mass 2 with power 2500 over one 0.02 s step gives a throw speed of 2500 × 0.02 / 2 = 25.
		ballPrefab.AddComponent<Rigidbody> ().mass = 2;
		ballPrefab.AddComponent<GlassBreaker> ();
		// A prefab is built like any object, with its children, then taken out of the scene.
		Engine.Unlist (ballPrefab);

		// Built like the prefab and unlisted with their panes: two plain panes, a sliding and a
		// bobbing pane, and a trap holding glassFall in ok.
		GameObject groupe1 = Group ("groupe1");
		Glass (groupe1, "glass", -1);
		Glass (groupe1, "glass", 1);
		GameObject groupe2 = Group ("groupe2");
		glassMove slide = Glass (groupe2, "glassMove", -1).AddComponent<glassMove> ();
		slide.speed = 0.02f;
		slide.wait = 1;
		Float bob = Glass (groupe2, "glassFloat", 1).AddComponent<Float> ();
		bob.speed = 1;
		bob.weigth = 0.5f;
		bob.frequency = 2;
		bob.amplitude = 1;
		GameObject groupe3 = Group ("groupe3");
		GameObject trap = Make ("glassDead", groupe3);
		trap.AddComponent<Collider> ();
		trap.AddComponent<glassDead> ().ok = Glass (groupe3, "glassFall", 0);
		Engine.Unlist (groupe1);
		Engine.Unlist (groupe2);
		Engine.Unlist (groupe3);

		GameObject tiles = Make ("TileManager");
		// With spawn at local z 30, the first group stands at 7.5 + 30 = 37.5.
		tiles.transform.position = new Vector3 (0, 0, 7.5f);
		tiles.AddComponent<Collider> ();
		GameObject spawn = Make ("spawn", tiles);
		spawn.transform.localPosition = new Vector3 (0, 0, 30);
		TileManager tileManager = tiles.AddComponent<TileManager> ();
		tileManager.groupe1 = groupe1;
		tileManager.groupe2 = groupe2;
		tileManager.groupe3 = groupe3;
		tileManager.spawn = spawn.transform;
		tileManager.player = player.transform;
		Make ("deadWall", null, "deadWall").AddComponent<Collider> ();

		// Print lists the tree under Canvas; levelSelect, shop and four labels start hidden.
		canvas = Make ("Canvas");
		GameObject menu = Make ("menu", canvas);
		Label ("bestScore", menu, true).gameObject.AddComponent<TextBestScore> ();
		Label ("tapToPlay", menu, true, "TAP TO PLAY").gameObject.AddComponent<FlashingText> ();
		GameObject levelSelect = Make ("levelSelect", canvas);
		levelSelect.SetActive (false);
		GameObject soundGroup = Make ("soundGroup", canvas);
		GameObject sound = Make ("sound", soundGroup);
		GameObject noSound = Make ("noSound", soundGroup);
		GameObject shop = Make ("shop", canvas);
		shop.SetActive (false);
		Label ("money", shop, true).gameObject.AddComponent<MoneyTxt> ();
		Text score = Label ("score", canvas, false);
		score.gameObject.AddComponent<LooseTxt> ();
		Text balls = Label ("ballNb", canvas, false);
		balls.gameObject.AddComponent<ballTxt> ();
		Text loose = Label ("loose", canvas, false);
		loose.gameObject.AddComponent<LooseTxt> ();
		Text quit = Label ("quit", canvas, false, "Press again to quit");

		Ball ball = player.AddComponent<Ball> ();
		ball.prefab = ballPrefab;
		ball.power = 2500;
		ball.text = balls;
		ball.looseG = loose.gameObject;
		ball.scoreTxt = score.gameObject;
		ball.ballNbG = balls.gameObject;

		GameObject manager = Make ("manager");
		ButtonManager buttonManager = manager.AddComponent<ButtonManager> ();
		buttonManager.audioListener = listener;
		buttonManager.cameraObj = cameraObj;
		buttonManager.light = light;
		buttonManager.menuG = menu;
		buttonManager.levelSelectG = levelSelect;
		buttonManager.sound = sound;
		buttonManager.noSound = noSound;
		buttonManager.shopG = shop;
		buttonManager.soundG = soundGroup;
		buttonManager.scoreTxt = score.gameObject;
		buttonManager.ballNb = balls.gameObject;
		ShopManager shopManager = manager.AddComponent<ShopManager> ();
		shopManager.player = player;
		// Fields are found by name: material0 to material8 get colour0 to colour8, and Btn1A to
		// Btn8A shown and Btn1B to Btn8B hidden objects in the shop; a name with no field makes
		// SetValue throw on null.
		for (int i = 0; i <= 8; i++) typeof (ShopManager).GetField ("material" + i).SetValue (shopManager, new Material ("colour" + i));
		for (int i = 1; i <= 8; i++) {
			typeof (ShopManager).GetField ("Btn" + i + "A").SetValue (shopManager, Make ("Btn" + i + "A", shop));
			GameObject owned = Make ("Btn" + i + "B", shop);
			owned.SetActive (false);
			typeof (ShopManager).GetField ("Btn" + i + "B").SetValue (shopManager, owned);
		}
		manager.AddComponent<Share> ();
		Texture sky = manager.AddComponent<Texture> ();
		// This Texture has fields m0 to m4, given skyboxes sky0 to sky4.
		for (int i = 0; i < 5; i++) typeof (Texture).GetField ("m" + i).SetValue (sky, new Material ("sky" + i));
		manager.AddComponent<Fps> ();
		manager.AddComponent<Success> ().quitTxt = quit.gameObject;
	}
}
