// The host's stand-in for the scenes, which are not written: each is built from the real scripts of src/,
// under the names that they look up.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The static constructor runs before the first Scenes.Load, so every builder is in
/// SceneManager.scenes before LoadScene looks for it.
/// </summary>
public static class Scenes {

	// What moves or is hit: a sprite, a body that moves by its velocity, a trigger box and a sound.
	static readonly Type[] Body = { typeof (SpriteRenderer), typeof (Rigidbody2D), typeof (Collider2D), typeof (AudioSource) };

	static Scenes () {
		SceneManager.scenes["Menu"] = () => {
			Make ("Start", 0, 6, typeof (StartButton));
			Make ("Credits", 0, 2, typeof (Credits));
			Make ("Scores", 0, -2, typeof (HighscoreLoad));
			Make ("Quit", 0, -6, typeof (CloseButton));
			Make ("Orientation", 0, 0, typeof (ScreenOrient));
		};
		SceneManager.scenes["Credits"] = () => Make ("Back", 0, -12, typeof (CloseCredits));
		SceneManager.scenes["Enemies"] = () => Make ("Back", 0, -12, typeof (CloseEnemies));
		SceneManager.scenes["Scores"] = () => {
			var best = Make ("BestPlayer", 0, 4, typeof (Text), typeof (LoadHighScoreList));
			// AddComponent leaves fields at their defaults, so each builder wires the references
			// that the scripts read.
			best.GetComponent<LoadHighScoreList> ().charText = best.GetComponent<Text> ();
			Make ("Continue", -8, -12, typeof (ContinueButton));
			Make ("Enemies", 8, -12, typeof (LoadEnemies));
		};
		SceneManager.scenes["SaveNameScene"] = () => {
			var score = Make ("PlayerScore", 0, 8, typeof (GUIText), typeof (Szamolo));
			score.GetComponent<Szamolo> ().ScoreText = score.GetComponent<GUIText> ();
			var name = Make ("Name", 0, 0, typeof (Text));
			// Save also carries HighscoreLoad, the script behind the menu's Scores button.
			Make ("Save", 0, -8, typeof (SaveName), typeof (HighscoreLoad)).GetComponent<SaveName> ().nameText = name.GetComponent<Text> ();
		};
		SceneManager.scenes["Level01"] = Level01;
	}

	// Loads a scene as the scripts do; it stands at the end of this frame.
	public static void Load (string scene) {
		SceneManager.LoadScene (scene);
		// LoadScene only records the name; this frame builds the scene and sends Awake and Start,
		// so the scene stands when Load returns.
		Host.Frame ();
	}

	static GameObject Make (string name, float x, float y, params Type[] components) {
		var go = new GameObject (name, components);
		go.transform.position = new Vector3 (x, y, 0);
		return go;
	}

	/// <summary>
	/// The object leaves Host.objects, so it gets no frames or messages and Find misses it;
	/// Instantiate brings copies back as "&lt;name&gt;(Clone)".
	/// </summary>
	static GameObject Prefab (string name, params Type[] components) => Host.Prefab (new GameObject (name, Body.Concat (components).ToArray ()));

	static void Level01 () {
		var boom = Prefab ("Explosion");
		// A live object. Instantiate remaps only fields that point into the original, so all
		// clones share this transform.
		var shotSpawn = new GameObject ("ShotSpawn").transform;
		GameObject Shooter (string name, Type script, GameObject shot) {
			var go = Prefab (name);
			// dynamic lets Enemy, Spitfire and EnemyBoss01 take the same three fields by name; a
			// type that lacks one of them throws when Level01 is built.
			dynamic s = go.AddComponent (script);
			s.shot = shot;
			s.shotSpawn = shotSpawn;
			s.Explosion = boom;
			return go;
		}
		var bomb = Prefab ("Bomb01");
		bomb.AddComponent<PlaneBomb> ().Explosion = boom;

		var player = Make ("Player", 0, -12.4f, Body);
		player.AddComponent<GravityAcces> ();
		var p = player.AddComponent<Player> ();
		p.bullet = Prefab ("bullet", typeof (Bullet));
		p.Explosion = boom;

		Make ("PlayerScore", -26, 16, typeof (Szamolo), typeof (TextMesh)).GetComponent<TextMesh> ().text = "0";
		// Widths start at 9 and 10, matching nine health and a boss that falls on the tenth hit.
		Make ("GreenLife", -26, 14, typeof (RectTransform)).GetComponent<RectTransform> ().sizeDelta = new Vector2 (9, 1);
		Make ("BGreenLife", 0, 16, typeof (RectTransform)).GetComponent<RectTransform> ().sizeDelta = new Vector2 (10, 1);
		Make ("Robbanas", 0, 0, typeof (AudioSource));
		// With no Rigidbody2D, these boxes only meet bodies that have one. ClearEnemy spans x -32
		// to 32 at y -17 to -16.
		Make ("ClearEnemy", 0, -16.5f, typeof (Collider2D)).transform.localScale = new Vector3 (64, 1, 1);
		// ClearEnemyS spans y -20 to 20 at x -34.5 to -33.5, left of the view's edge at x -32.
		Make ("ClearEnemyS", -34, 0, typeof (Collider2D)).transform.localScale = new Vector3 (1, 40, 1);

		var spawn = Make ("Spawn", 0, 17, typeof (Renderer), typeof (Spawn)).GetComponent<Spawn> ();
		// Renderer.bounds is the scale, so Spawn's bounds are 56 wide; the tests expect spawns
		// inside x ±28, half of that.
		spawn.transform.localScale = new Vector3 (56, 1, 1);
		var bullet3 = Prefab ("EnemyBullet3", typeof (Bullet_enemy));
		spawn.enemy = Shooter ("Enemy", typeof (Enemy), Prefab ("EnemyBullet", typeof (Bullet_enemy)));
		spawn.enemy2 = Shooter ("Enemy2", typeof (Enemy), Prefab ("EnemyBullet2", typeof (Bullet_enemy)));
		spawn.enemy3 = Shooter ("Enemy3", typeof (Enemy), bullet3);
		spawn.Spitfire = Shooter ("Spitfire", typeof (Spitfire), bomb);
		spawn.enemyboss = Shooter ("EnemyBoss01", typeof (EnemyBoss01), bullet3);
		spawn.HealthBox = Prefab ("HealthBox");
		spawn.SpeedBox = Prefab ("SpeedBox");
		spawn.CountDownObj = Prefab ("Countdown", typeof (TextMesh), typeof (Countdown));
		// The field points at the prefab's own TextMesh, so each Instantiate repoints it at the
		// copy's.
		spawn.CountDownObj.GetComponent<Countdown> ().CountdownText = spawn.CountDownObj.GetComponent<TextMesh> ();
	}
}
