/*
 * Drives the example scene through Game.Run as the console would, and checks the scripts' statics,
 * the prefs and which objects are active. The constructor resets the prefs and some statics, then
 * starts the game, so every test begins at the menu after one frame. Small helpers find objects by
 * name or component, always taking the newest match, while Play and Spawn chain commands into a
 * whole run or a wanted track group.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The prefs and the scripts' statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene with clean prefs and drives it with the example's commands:
/// first one test for each thing the game does, then the rules these rest on.
/// </summary>
public class GameTests {

	public GameTests () {
		// Cleared before Start so the scripts read empty prefs when they wake; quit and url would
		// otherwise carry over from the last test, since Load never resets them.
		PlayerPrefs.DeleteAll ();
		ButtonManager.shopActive = false;
		Engine.quit = false;
		Engine.url = null;
		Game.Start ();
	}

	static void Run (params string[] commands) {
		foreach (string command in commands) Game.Run (command);
	}

	static GameObject Find (string name) => Game.Find (name);
	/// <summary>
	/// Uses activeInHierarchy, so a label inside the hidden shop counts as hidden.
	/// </summary>
	static bool Shown (string name) => Find (name).activeInHierarchy;
	static string Label (string name) => Find (name).GetComponent<Text> ().text;
	static int Balls () => Engine.scene.Count (go => go.name == "ball");
	static Rigidbody Thrown () => Find ("ball").GetComponent<Rigidbody> ();
	static Material Colour () => Find ("Player").GetComponent<Renderer> ().material;
	static int Panes () => Engine.scene.Count (go => go.GetComponent<BreakGlass> () != null);
	/// <summary>
	/// Panes share names, so this takes the newest pane, which is the one Game.Find also picks by
	/// that name.
	/// </summary>
	static string Pane () => Engine.scene.Last (go => go.GetComponent<BreakGlass> () != null).name;
	static int Tiles () => Engine.scene.Count (go => go.GetComponent<TileScript> () != null);
	static GameObject Tile () => Engine.scene.Last (go => go.GetComponent<TileScript> () != null);

	/// <summary>Starts a run, then throws all 50 balls, the first ones breaking glass.</summary>
	static void Play (int broken) {
		// The first tap after GameStart throws nothing, so the 50 taps in the loop are the throws.
		Run ("GameStart", "tap 540 960");
		for (int i = 0; i < 50; i++) {
			Run ("tap 540 960");
			// Needs a pane in the scene for each hit, or Pane throws.
			if (i < broken) Run ("hit ball " + Pane ());
		}
	}

	static GameObject Spawn (string group) {
		while (Engine.scene.All (go => go.name != group)) Run ("exit Player TileManager");
		return Find (group);
	}

	[Fact]
	public void GameStartShowsTheHudAndStartsTheRun () {
		Run ("frames 10", "tap 540 960", "tap 540 960");
		// Taps before GameStart neither move the player nor throw a ball.
		Assert.Equal (0, Find ("Player").transform.position.z);
		Assert.Equal (0, Balls ());
		Run ("GameStart", "frames 10");
		Assert.True (ButtonManager.Begin);
		Assert.False (Shown ("menu") || Shown ("soundGroup"));
		Assert.True (Shown ("score") && Shown ("ballNb"));
		Assert.True (Find ("Player").transform.position.z > 0);
	}

	[Fact]
	public void SoundMutesAndIsRestoredAtTheNextLoad () {
		Run ("Sound");
		// Muting is saved at once, so the reload below restores it.
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Run ("ReloadLevel");
		Assert.True (Shown ("noSound"));
		Assert.False (Shown ("sound"));
		Assert.Equal (0, AudioListener.volume);
		Run ("Sound");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.True (Shown ("sound"));
		Assert.False (Shown ("noSound"));
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void TheShopHidesTheMenuAndBackRestoresItFlashing () {
		Run ("Sound", "Shop");
		Assert.True (Shown ("shop"));
		Assert.False (Shown ("menu") || Shown ("sound") || Shown ("noSound"));
		Assert.False (Find ("light").GetComponent<Light> ().enabled);
		// The menu is hidden for these 60 frames, and Switch cleared its blink coroutine when it
		// left the active scene.
		Run ("frames 60", "BackShop");
		Assert.True (Shown ("menu") && Shown ("noSound"));
		Assert.False (Shown ("shop") || Shown ("sound"));
		Assert.True (Find ("light").GetComponent<Light> ().enabled);
		Text text = Find ("tapToPlay").GetComponent<Text> ();
		bool shown = text.enabled;
		// The BackShop frame and these 26 make 0.54 s, past the 0.5 s wait and short of 1 s, so
		// the text has toggled once.
		Run ("frames 26");
		Assert.NotEqual (shown, text.enabled);
	}

	[Fact]
	public void AColourCosts200OnceAndIsRestoredAtTheNextLoad () {
		// Set before the reload, since the shop reads the coins when it wakes.
		PlayerPrefs.SetInt ("money", 450);
		Run ("ReloadLevel", "Shop", "Buy3");
		Assert.Equal (250, ShopManager.money);
		Assert.Equal ("colour3", Colour ().name);
		Assert.Equal ("x250", Label ("money"));
		Run ("ReloadLevel");
		Assert.Equal ("colour3", Colour ().name);
		Run ("Shop");
		Assert.True (Shown ("Btn3B"));
		Assert.False (Shown ("Btn3A"));
		Assert.Equal ("x250", Label ("money"));
	}

	[Fact]
	public void ATapThrowsABallTowardThePointTapped () {
		// 1000 is right of the centre 540, hence velocity.x > 0 below.
		Run ("GameStart", "tap 1000 960");
		Assert.Equal (0, Balls ());
		Run ("tap 1000 960");
		Assert.Equal (49, Ball.ballNb);
		Assert.Equal ("49", Label ("ballNb"));
		// power 2500 for one step of 0.02 s on a ball of mass 2; the tap is right of centre.
		Assert.Equal (25, Thrown ().velocity.magnitude, 3);
		Assert.True (Thrown ().velocity.x > 0 && Thrown ().velocity.z > 0);
	}

	[Fact]
	public void ABallBreaksGlassAndIsRemovedAtTheDeadWall () {
		Run ("GameStart", "tap 540 960", "tap 540 960");
		int panes = Panes ();
		Run ("hit ball " + Pane ());
		Assert.Equal (panes - 1, Panes ());
		Assert.Equal (1, Ball.score);
		Assert.Equal (1, PlayerPrefs.GetInt ("money"));
		// The ball's 25 is halved to 12.5, matching the panes' SlowdownCoefficient 0.5.
		Assert.Equal (12.5f, Thrown ().velocity.magnitude, 3);
		Run ("enter ball deadWall");
		Assert.Equal (0, Balls ());
	}

	[Fact]
	public void TheLastBallEndsTheRunAndSavesABeatenBest () {
		Play (1);
		// A tap after all 50 throws throws nothing more and ends the run.
		Run ("tap 540 960");
		Assert.Equal (50, Balls ());
		Assert.True (BreakGlass.isDead);
		Assert.True (Shown ("loose"));
		Assert.Equal ("Score: 1", Label ("loose"));
		Assert.False (Shown ("score") || Shown ("ballNb"));
		// With no level pref the record goes under the Normal key.
		Assert.Equal (1, PlayerPrefs.GetInt ("bestScoreNormal"));
		Run ("ReloadLevel");
		Assert.Equal ("Best Score: 1", Label ("bestScore"));
	}

	[Fact]
	public void ARestartIsAFreshRunThatKeepsThePrefs () {
		Play (1);
		Run ("ReloadLevel");
		Assert.True (Shown ("menu"));
		Assert.False (ButtonManager.Begin);
		// The reload resets the run's counts and track but keeps the coin earned.
		Assert.Equal (50, Ball.ballNb);
		Assert.Equal (0, Ball.score);
		Assert.Equal (1, Tiles ());
		Assert.Equal (1, ShopManager.money);
		Run ("GameStart", "enter Player " + Tile ().name);
		Assert.True (Shown ("menu"));
		Assert.False (ButtonManager.Begin);
	}

	[Fact]
	public void LeavingTheTriggerSpawnsAGroupAndMovesTheTriggerAhead () {
		Assert.Equal (1, Tiles ());
		// 7.5 for TileManager plus 30 for spawn.
		Assert.Equal (37.5f, Tile ().transform.position.z);
		Run ("GameStart", "frames 50");
		float speed = Find ("Player").GetComponent<Movement> ().speed;
		float z = Find ("Player").transform.position.z;
		Run ("exit Player TileManager");
		Assert.Equal (2, Tiles ());
		// The trigger moves to the player's z plus 7.5, its starting offset.
		Assert.Equal (z + 7.5f, Find ("TileManager").transform.position.z, 3);
		Assert.True (Find ("Player").GetComponent<Movement> ().speed > speed);
	}

	[Fact]
	public void ObstaclesBobSlideAndFallAndTilesGoAfter20Seconds () {
		GameObject group = Spawn ("groupe2");
		Transform slide = Find ("glassMove").transform, bob = Find ("glassFloat").transform;
		float x = slide.localPosition.x, y = bob.localPosition.y, tileY = group.transform.position.y;
		// 50 frames make 1 s; 25 more reverse the slide.
		Run ("frames 50");
		Assert.True (slide.localPosition.x > x);
		Assert.NotEqual (y, bob.localPosition.y);
		Assert.NotEqual (tileY, group.transform.position.y);
		x = slide.localPosition.x;
		Run ("frames 25");
		Assert.True (slide.localPosition.x < x);
		Spawn ("groupe3");
		Run ("GameStart", "tap 540 960", "tap 540 960", "enter ball glassDead");
		Assert.False (Find ("glassFall").GetComponent<Rigidbody> ().isKinematic);
		// 1000 frames at 0.02 s make 20 s, so each spawned tile has been up at least that long.
		Run ("frames 1000");
		Assert.Equal (0, Tiles ());
	}

	[Fact]
	public void TheSkyIsOneOfFiveSkyboxes () {
		Texture sky = Find ("manager").GetComponent<Texture> ();
		// sky is the index of the chosen skybox among m0 to m4.
		Assert.Same (new [] { sky.m0, sky.m1, sky.m2, sky.m3, sky.m4 }[sky.sky], RenderSettings.skybox);
	}

	[Fact]
	public void TheFpsLabelShowsTheSmoothedFrameTime () {
		// After 200 frames of 0.02 s the smoothed time settles at 20.0 ms, or 50 fps.
		Assert.Equal ("2.0 ms (500 fps)", Engine.labels.Single ());
		Run ("frames 200");
		Assert.Equal ("20.0 ms (50 fps)", Engine.labels.Single ());
	}

	[Fact]
	public void EscapeTwiceQuits () {
		Run ("key Escape");
		Assert.True (Shown ("quit"));
		Assert.False (Engine.quit);
		Run ("key Escape");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void RateOpensTheStorePage () {
		Run ("Rate");
		Assert.StartsWith ("market://details?id=", Engine.url);
	}

	[Fact]
	public void ShareOpensTheFeedDialogWithTheBestScore () {
		PlayerPrefs.SetInt ("bestScoreNormal", 12);
		Run ("FacebookShare");
		Assert.StartsWith ("https://www.facebook.com/dialog/feed?", Engine.url);
		Assert.Contains ("&caption=My%20best%20score%20in%20", Engine.url);
		Assert.Contains ("%20is%2012!%20Can%20you%20do%20better?&", Engine.url);
	}

	[Fact]
	public void TooFewCoinsChangeNothingAndAnOwnedColourSwitchesFree () {
		PlayerPrefs.SetInt ("money", 350);
		// 350 buys one colour and leaves 150, under the 200 a second would cost.
		Run ("ReloadLevel", "Shop", "Buy1", "Buy2");
		Assert.Equal (150, ShopManager.money);
		Assert.Equal ("colour1", Colour ().name);
		Assert.False (Shown ("Btn2B"));
		// Buying an owned colour again costs nothing and saves it as actualMaterial.
		Run ("DefaultColor", "Buy1");
		Assert.Equal (150, ShopManager.money);
		Assert.Equal ("colour1", Colour ().name);
		Assert.Equal (1, PlayerPrefs.GetInt ("actualMaterial"));
	}

	[Fact]
	public void GlassBreaksOnlyAtItsVelocityOrImpulse () {
		Run ("GameStart", "tap 540 960", "tap 540 960");
		int panes = Panes ();
		// Mass 2 against BreakVelocity 20 and BreakImpulse 30: 12 passes neither, 16 the impulse alone.
		Thrown ().velocity = new Vector3 (0, 0, 12);
		Run ("hit ball " + Pane ());
		Assert.Equal (panes, Panes ());
		Thrown ().velocity = new Vector3 (0, 0, 16);
		Run ("hit ball " + Pane ());
		Assert.Equal (panes - 1, Panes ());
	}

	[Fact]
	public void TheRecordFollowsTheLevelAndStaysUnlessBeaten () {
		// Level 1 files the record under the Nightmare key.
		PlayerPrefs.SetInt ("level", 1);
		Play (1);
		Assert.Equal (1, PlayerPrefs.GetInt ("bestScoreNightmare"));
		Assert.Equal (0, PlayerPrefs.GetInt ("bestScoreNormal"));
		PlayerPrefs.SetInt ("level", 0);
		PlayerPrefs.SetInt ("bestScoreNormal", 5);
		Run ("ReloadLevel");
		// A score of 1 does not beat the saved 5.
		Play (1);
		Assert.Equal (5, PlayerPrefs.GetInt ("bestScoreNormal"));
	}

	[Fact]
	public void AnotherKeyOrTwoTouchesCancelTheQuit () {
		Run ("key Escape", "key Space");
		Assert.False (Shown ("quit"));
		// Two touches between the presses cancel the first, so the second Escape does not quit.
		Run ("key Escape", "touches 2", "key Escape");
		Assert.False (Engine.quit);
	}

	[Fact]
	public void NoGroupSpawnsOnceDeadAndARestartGrowsTheTrackAgain () {
		Play (0);
		// Once the run is dead, leaving the trigger adds no group.
		Run ("exit Player TileManager");
		Assert.Equal (1, Tiles ());
		Run ("ReloadLevel", "exit Player TileManager");
		Assert.Equal (2, Tiles ());
	}
}
