/*
 * Drives the game through Program.Run and Host.Frame on the scenes that Scenes builds, then checks
 * scene names, positions, component fields and the high-score file. The engine's state is static
 * and shared. The constructor therefore resets the file and the input before each test. Most level
 * tests start from Level, which loads Level01 and takes Spawn out so that only what a test puts in
 * acts. Put clones a prefab into the scene, and the next frame moves bodies and sends triggers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine is static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// One test for each job of shared/JOBS.md, then the branches they rest on; all on the host's scenes.
public class JobTests {

	/// <summary>
	/// persistentDataPath reads PERSISTENT_DATA_PATH, so SaveName's HighScore.dat is written to
	/// this path.
	/// </summary>
	static readonly string dir = Path.Combine (Path.GetTempPath (), "shooter-tests");
	static readonly string highScore = Path.Combine (dir, "HighScore.dat");

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test.
	/// </summary>
	public JobTests () {
		Directory.CreateDirectory (dir);
		Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", dir);
		File.Delete (highScore);
		Input.horizontal = 0;
		Input.acceleration = new Vector3 ();
	}

	static GameObject Find (string name) => GameObject.Find (name);

	static void Run (string line) => Program.Run (line);

	static Szamolo Score => Find ("PlayerScore").GetComponent<Szamolo> ();

	static float Width (string bar) => Find (bar).GetComponent<RectTransform> ().sizeDelta.x;

	static float Green (string name) => Find (name).GetComponent<SpriteRenderer> ().color.g;

	/// <summary>
	/// The player's bullet prefab; Put places a player shot with it.
	/// </summary>
	static GameObject Bullet => Find ("Player").GetComponent<Player> ().bullet;

	/// <summary>
	/// The clone gets Awake at once and Start on its next frame; Find sees it as
	/// "&lt;name&gt;(Clone)".
	/// </summary>
	static GameObject Put (GameObject prefab, float x, float y) => Object.Instantiate (prefab, new Vector3 (x, y, 0), Quaternion.identity);

	// Level01 without its waves, so that only what a test puts in plays; Spawn still holds the prefabs.
	static Spawn Level () {
		Scenes.Load ("Level01");
		var spawn = Find ("Spawn").GetComponent<Spawn> ();
		// This frame drops Spawn from the scene, and the timers it owns never run, so no wave
		// comes.
		Object.Destroy (spawn.gameObject);
		Host.Frame ();
		return spawn;
	}

	static void Click (string button, string scene) {
		// Found before the click, because the load clears the scene; the old object can still be
		// read afterwards.
		var pressed = Find (button);
		Run ("click " + button);
		// The pressed button is left scaled to 0.9; 3 is the number of decimal places compared.
		Assert.Equal (0.9f, pressed.transform.localScale.x, 3);
		Assert.Equal (scene, SceneManager.sceneName);
	}

	static void SaveAs (string name, int score) {
		PlayerPrefs.SetInt ("PlayerScorePref", score);
		Scenes.Load ("SaveNameScene");
		Run ("type Name " + name);
		Click ("Save", "Scores");
	}

	[Fact]
	public void StartLoadsLevel01 () {
		Scenes.Load ("Menu");
		Click ("Start", "Level01");
	}

	[Fact]
	public void ScreensAreBrowsed () {
		Scenes.Load ("Menu");
		Click ("Credits", "Credits");
		Click ("Back", "Menu");
		Click ("Scores", "Scores");
		Click ("Enemies", "Enemies");
		Click ("Back", "Scores");
		Click ("Continue", "Menu");
	}

	[Fact]
	public void QuitEndsTheHost () {
		var output = new StringWriter ();
		// "show" would print, so empty output proves that the loop stopped after Quit.
		Console.SetIn (new StringReader ("click Quit\nshow\n"));
		Console.SetOut (output);
		Program.Main ();
		Assert.Equal ("", output.ToString ());
	}

	[Fact]
	public void MenuAllowsOnlyLandscape () {
		// These settings are the opposite of the expected ones, so the asserts show that Menu
		// changed them.
		Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = true;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Scenes.Load ("Menu");
		Assert.Equal (ScreenOrientation.AutoRotation, Screen.orientation);
		Assert.True (Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight);
		Assert.False (Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown);
	}

	[Fact]
	public void AxisAndTiltFlyThePlayer () {
		Level ();
		var player = Find ("Player").transform;
		Run ("axis 1");
		Run ("wait 1");
		// Positions carry over from step to step. x goes from 0 to 29, then to 14 after half a
		// second at axis -0.5, then to -16 by tilt alone, and y never changes.
		Assert.Equal (29, player.position.x, 3);
		Run ("axis -0.5");
		Run ("wait 0.5");
		Assert.Equal (14, player.position.x, 3);
		Run ("axis 0");
		Run ("tilt -0.1");
		Run ("wait 0.5");
		Assert.Equal (-16, player.position.x, 3);
		Assert.Equal (-12.4f, player.position.y, 3);
	}

	[Fact]
	public void FireShootsABulletUpUntilItLeavesTheScreen () {
		Level ();
		Run ("fire");
		// fire1 holds until the first of these six frames reads it.
		Run ("wait 0.1");
		Assert.Equal (6, Find ("bullet(Clone)").GetComponent<Rigidbody2D> ().velocity.y);
		Assert.True (Find ("Player").GetComponent<AudioSource> ().isPlaying);
		// Six seconds at 6 a second covers 36, the view's full height, so by then the bullet has
		// left and been removed.
		Run ("wait 6");
		Assert.Null (Find ("bullet(Clone)"));
	}

	[Fact]
	public void EnemyFiresEverySecondAndShotDownScoresTwo () {
		var spawn = Level ();
		var enemy = Put (spawn.enemy, 10, 5);
		// In one frame the enemy fires, and its shot stands at y 2, 3 below where the enemy was
		// put.
		Host.Frame ();
		Assert.Equal (2, Find ("EnemyBullet(Clone)").transform.position.y, 3);
		// 63 frames, which leaves slack past the one-second mark for the second shot.
		Run ("wait 1.05");
		Assert.Equal (-5, enemy.GetComponent<Rigidbody2D> ().velocity.y);
		Assert.Equal (2, Host.objects.Count (o => o.name == "EnemyBullet(Clone)"));
		Assert.Equal (-8, Find ("EnemyBullet(Clone)").GetComponent<Rigidbody2D> ().velocity.y);

		// A player shot placed on the enemy overlaps it in the next frame's trigger pass.
		Put (Bullet, enemy.transform.position.x, enemy.transform.position.y);
		Host.Frame ();
		Assert.Equal ("2", Find ("PlayerScore").GetComponent<TextMesh> ().text);
		Assert.True (Find ("Robbanas").GetComponent<AudioSource> ().isPlaying);
		Assert.Null (Find ("Enemy(Clone)") ?? Find ("bullet(Clone)"));
		// The explosion outlives 3.9 s and is gone by 4.1 s.
		Run ("wait 3.9");
		Assert.NotNull (Find ("Explosion(Clone)"));
		Run ("wait 0.2");
		Assert.Null (Find ("Explosion(Clone)"));
	}

	[Fact]
	public void EnemyPassingOrRammingCostsHealthAndGoesAfterEightSeconds () {
		var spawn = Level ();
		// Starts 1.5 above ClearEnemy's middle; both boxes are 1 high, so they meet once their
		// middles are less than 1 apart.
		Put (spawn.enemy, 10, -15);
		Run ("wait 0.5");
		Assert.Equal (-1, Score.eredmeny);
		Assert.Equal (8, Width ("GreenLife"));

		// 0.4 from the player, so they touch on this frame.
		Put (spawn.enemy, 0, -12);
		Host.Frame ();
		Assert.Equal (7, Score.max_Health);
		Assert.Equal (-1, Score.eredmeny);
		Assert.Equal (0, Green ("Player"));
		Assert.Null (Find ("Enemy(Clone)"));
		Assert.NotNull (Find ("Explosion(Clone)"));

		// At y 200 it is never inside the view, so it is removed only by the eight-second limit,
		// which falls between 7.9 and 8.1 s.
		Put (spawn.enemy, 20, 200);
		Run ("wait 7.9");
		Assert.NotNull (Find ("Enemy(Clone)"));
		Run ("wait 0.2");
		Assert.Null (Find ("Enemy(Clone)"));
	}

	[Fact]
	public void SpitfireBombsOnlyInsideTheScreenAndLeavesAtClearEnemyS () {
		var spawn = Level ();
		// Starts outside the view: a box 1 wide is in view only while its middle is within x
		// ±32.5.
		Put (spawn.Spitfire, 34, 12);
		Host.Frame ();
		Assert.Equal (33.5f, Find ("Spitfire(Clone)").transform.position.x);
		Run ("wait 2.3");
		var bombs = Host.objects.Where (o => o.name == "Bomb01(Clone)").ToList ();
		Assert.Equal (2, bombs.Count);
		// Both bombs were dropped inside the view, and leaving at ClearEnemyS costs no score.
		Assert.All (bombs, b => Assert.InRange (b.transform.position.x, -28, 28));
		Assert.Equal (-10, bombs[0].GetComponent<Rigidbody2D> ().velocity.y);
		Assert.Null (Find ("Spitfire(Clone)"));
		Assert.Equal (0, Score.eredmeny);
		Run ("wait 2");
		Assert.Null (Find ("Bomb01(Clone)"));
	}

	[Fact]
	public void SpitfireAndBombsScoreWhenShotAndBombsPassingCostAPoint () {
		var spawn = Level ();
		Put (spawn.Spitfire, 0, 12);
		Put (Bullet, 0, 12);
		Host.Frame ();
		// Spitfire is worth 5 and a shot bomb 1; a bomb reaching ClearEnemy takes 1 back without
		// costing health.
		Assert.Equal (5, Score.eredmeny);
		Assert.Null (Find ("Spitfire(Clone)"));

		var bomb = spawn.Spitfire.GetComponent<Spitfire> ().shot;
		Put (bomb, 0, 0);
		Put (Bullet, 0, 0);
		Host.Frame ();
		Assert.Equal (6, Score.eredmeny);
		Put (bomb, 10, -15);
		Run ("wait 0.5");
		Assert.Equal (5, Score.eredmeny);
		Assert.Equal (9, Score.max_Health);
	}

	[Fact]
	public void BossFollowsFiresAndFallsOnTheTenthHit () {
		var spawn = Level ();
		var boss = Put (spawn.enemyboss, 5, 10);
		Host.Frame ();
		// In one frame it moves 0.02 toward the player at x 0 and fires from 4 below.
		Assert.Equal (4.98f, boss.transform.position.x, 3);
		Assert.Equal (6, Find ("EnemyBullet3(Clone)").transform.position.y, 3);
		for (int hit = 1; hit <= 9; hit++) {
			Put (Bullet, boss.transform.position.x, 10);
			Host.Frame ();
			// BGreenLife loses 1 of width per hit: from 10 down to 1 after the ninth.
			Assert.Equal (10 - hit, Width ("BGreenLife"));
			if (hit == 1)
				Assert.Equal (0, Green ("EnemyBoss01(Clone)"));
		}
		Assert.Equal (9, Score.eredmeny);
		Assert.Equal (9, PlayerPrefs.GetInt ("PlayerScorePref"));
		Run ("wait 0.2");
		// The hit tint lasts under 0.2 s, after which green is back at 255.
		Assert.Equal (255, Green ("EnemyBoss01(Clone)"));

		Put (Bullet, boss.transform.position.x, 10);
		Host.Frame ();
		Assert.Equal (10, Score.eredmeny);
		Assert.Null (Find ("EnemyBoss01(Clone)"));
		Assert.NotNull (Find ("Explosion(Clone)"));
	}

	[Fact]
	public void WavesComeOnTime () {
		// Set first, so the assert shows that loading Level01 restores 1.
		Time.timeScale = 0.5f;
		Scenes.Load ("Level01");
		Assert.Equal (1, Time.timeScale);
		float start = Time.time;
		Score.max_Health = 1000; // lives through the waves
		Run ("axis 1"); // at x 29, out of reach of what Spawn puts at x inside +-28
		var first = new Dictionary<string, (float time, Vector3 at)> ();
		// Records the time and place where each name first appears, across 100 s of frames.
		while (Time.time - start < 100.1f) {
			Host.Frame ();
			foreach (var o in Host.objects)
				first.TryAdd (o.name, (Time.time - start, o.transform.position));
		}
		// Each wave must come within 0.05 s, three frames, after its time.
		void Came (string name, float time) => Assert.InRange (first[name].time, time, time + 0.05f);
		Came ("Enemy(Clone)", 2);
		Came ("Spitfire(Clone)", 20);
		Came ("HealthBox(Clone)", 20);
		Came ("SpeedBox(Clone)", 20);
		Came ("Countdown(Clone)", 20);
		Came ("Enemy2(Clone)", 45);
		Came ("EnemyBoss01(Clone)", 50);
		Came ("Enemy3(Clone)", 100);
		Assert.InRange (first["Enemy(Clone)"].at.x, -28, 28);
		Assert.Equal (-13, first["SpeedBox(Clone)"].at.y);
		Assert.Equal ((21, 15.5f), (first["Countdown(Clone)"].at.x, first["Countdown(Clone)"].at.y));
		Assert.Equal ((0, 10), (first["EnemyBoss01(Clone)"].at.x, first["EnemyBoss01(Clone)"].at.y));
	}

	[Fact]
	public void EnemyShotsAndBombsCostHealthAndHealthBoxAddsOne () {
		var spawn = Level ();
		// The four shot prefabs, each put on the player; each hit takes 1 of width, 9 down to 5.
		var shots = new[] { spawn.enemy, spawn.enemy2, spawn.enemy3 }.Select (e => e.GetComponent<Enemy> ().shot)
			.Append (spawn.Spitfire.GetComponent<Spitfire> ().shot);
		foreach (var shot in shots) {
			Put (shot, 0, -12.4f);
			Host.Frame ();
			Assert.Null (Find (shot.name + "(Clone)"));
		}
		Assert.Equal (5, Width ("GreenLife"));
		Assert.Equal (0, Green ("Player"));
		Run ("wait 0.2");
		Assert.Equal (255, Green ("Player"));

		// At y -13 its box is 0.6 from the player's, so they touch at once.
		Put (spawn.HealthBox, 0, -13);
		Host.Frame ();
		Assert.Equal (6, Width ("GreenLife"));
		Assert.Null (Find ("HealthBox(Clone)"));
	}

	[Fact]
	public void HealthBoxAddsNothingAtNine () {
		var spawn = Level ();
		Put (spawn.HealthBox, 0, -13);
		Host.Frame ();
		Assert.Equal (9, Score.max_Health);
		Assert.Null (Find ("HealthBox(Clone)"));
	}

	[Fact]
	public void SpeedBoxSlowsTimeForACountdownOfThousandFrames () {
		var spawn = Level ();
		Put (spawn.SpeedBox, 0, -13);
		var text = Put (spawn.CountDownObj, 21, 15.5f).GetComponent<TextMesh> ();
		// This frame picks up the box and halves timeScale.
		Host.Frame ();
		Assert.Equal (0.5f, Time.timeScale);
		Assert.Null (Find ("SpeedBox(Clone)"));
		Run ("wait 0.5");
		Assert.Equal ("97", text.text);
		// 1 + 30 + 969 = 1000 frames slow so far; the next three end the slowdown and clear the
		// countdown.
		Run ("wait 16.15");
		Assert.Equal (0.5f, Time.timeScale);
		Run ("wait 0.05");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("", text.text);
		Assert.Null (Find ("Countdown(Clone)"));
	}

	[Fact]
	public void NoHealthEndsTheGameAndSaveNameSceneShowsTheScore () {
		var spawn = Level ();
		// Kept from Level01; the reference can still be read after the scene load clears the
		// scene.
		var sound = Find ("Robbanas").GetComponent<AudioSource> ();
		Score.eredmeny = 7;
		Score.max_Health = 1;
		// One enemy shot on the player at 1 health ends the game.
		Put (spawn.enemy.GetComponent<Enemy> ().shot, 0, -12.4f);
		Run ("wait 0.1");
		Assert.True (sound.isPlaying);
		Assert.Equal ("SaveNameScene", SceneManager.sceneName);
		// The new scene's PlayerScore is another object, with a GUIText, and it still shows 7.
		Assert.Equal ("7", Find ("PlayerScore").GetComponent<GUIText> ().text);
	}

	[Fact]
	public void SaveWritesTheNameAndScore () {
		SaveAs ("Ann", 7);
		using (var reader = new BinaryReader (File.OpenRead (highScore))) {
			// BinaryWriter's layout: a length-prefixed string, then a four-byte int.
			Assert.Equal ("Ann", reader.ReadString ());
			Assert.Equal (7, reader.ReadInt32 ());
		}
	}

	[Fact]
	public void ScoresShowsTheBestPlayer () {
		// Written in SaveName's layout, so Scores reads it as if it had been saved.
		using (var writer = new BinaryWriter (File.Create (highScore))) {
			writer.Write ("Ann");
			writer.Write (7);
		}
		Scenes.Load ("Scores");
		Assert.Equal ("Best Player: \n\nAnn\n7", Find ("BestPlayer").GetComponent<Text> ().text);
	}

	[Fact]
	public void NoFileShowsNothingAndALowerScoreKeepsTheBestPlayer () {
		Scenes.Load ("Scores");
		Assert.Null (Find ("BestPlayer").GetComponent<Text> ().text);
		SaveAs ("Ann", 7);
		// 5 is below the saved 7, so SaveName returns before writing; an equal score would keep
		// Ann too.
		SaveAs ("Bob", 5);
		Assert.Equal ("Best Player: \n\nAnn\n7", Find ("BestPlayer").GetComponent<Text> ().text);
	}
}
