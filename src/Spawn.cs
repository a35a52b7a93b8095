/*
 * Schedules all spawning for a level with InvokeRepeating, each spawner first firing after one
 * period and then repeating at it. Basic enemies, health boxes and speed boxes appear at a random
 * x across the spawner's renderer width, while the boss and Spitfire use fixed points. bossNumber
 * and planeNumber count those spawns and gate enemy3 and enemy2, so those join only after two
 * bosses or two Spitfires have appeared.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {

	public int BossSpawntime = 50;
	public int SpitfireSpawntime = 20;
	public float spawnTime = 2f;
	public float spawnTime2 = 15;
	public float spawnTime3 = 10;
	
	public GameObject enemy;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemyboss;
	
	public GameObject HealthBox;
	public GameObject SpeedBox;
	public GameObject Spitfire;
	
	public GameObject CountDownObj;

	int bossNumber;
	int planeNumber;
	
	void Awake() {
		// Time.timeScale persists across scene loads, so this clears any speed box slow-down left
		// from an earlier run.
		Time.timeScale = 1;
	}
	// Use this for initialization
	void Start () {
		// InvokeRepeating runs on scaled time, so a speed box slow-down also stretches these
		// intervals.
		InvokeRepeating ("addHealthBox", 20, 20);
		InvokeRepeating ("addSpeedBox", 20, 20);
		InvokeRepeating ("addEnemyBoss", BossSpawntime, BossSpawntime);
		InvokeRepeating ("addEnemy", spawnTime, spawnTime);
		InvokeRepeating ("addEnemy2", spawnTime2, spawnTime2);
		InvokeRepeating ("addEnemy3", spawnTime3, spawnTime3);
		InvokeRepeating ("addSpitfire", SpitfireSpawntime, SpitfireSpawntime);
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void addEnemy() {
		// The span is the renderer width centred on the spawner: at x 0 with width 50, x is drawn
		// from -25 to 25.
		float xMin = transform.position.x - GetComponent<Renderer>().bounds.size.x / 2f;
		float xMax = transform.position.x + GetComponent<Renderer>().bounds.size.x / 2f;

		var pos = new Vector2 (Random.Range (xMin, xMax), transform.position.y);
		
		//enemy spawn
		Instantiate (enemy, pos, Quaternion.identity);
		
	}

	void addEnemy2() {
		float xMin = transform.position.x - GetComponent<Renderer>().bounds.size.x / 2f;
		float xMax = transform.position.x + GetComponent<Renderer>().bounds.size.x / 2f;
		
		var pos = new Vector2 (Random.Range (xMin, xMax), transform.position.y);
		
		//enemy spawn
		if(planeNumber >= 2){
		Instantiate (enemy2, pos, Quaternion.identity);
		}
	}

	void addEnemy3() {
		float xMin = transform.position.x - GetComponent<Renderer>().bounds.size.x / 2f;
		float xMax = transform.position.x + GetComponent<Renderer>().bounds.size.x / 2f;
		
		var pos = new Vector2 (Random.Range (xMin, xMax), transform.position.y);
		
		//enemy spawn
		if(bossNumber >= 2){
		Instantiate (enemy3, pos, Quaternion.identity);
		}
	}
	
	void addEnemyBoss() {
		var pos = new Vector2 (0, 10);
		Instantiate (enemyboss, pos, Quaternion.identity);
		bossNumber ++;
	}
	
	void addSpitfire() {
		// Starts beyond the x 28 firing limit in Spitfire, so the plane flies in before shooting.
		var pos = new Vector2 (34, 12);
		Instantiate (Spitfire, pos, Quaternion.identity);
		planeNumber ++;
	}
	
	void addHealthBox() {
		float xMin = transform.position.x - GetComponent<Renderer>().bounds.size.x / 2f;
		float xMax = transform.position.x + GetComponent<Renderer>().bounds.size.x / 2f;
		
		var pos = new Vector2 (Random.Range (xMin, xMax), -13);
		Instantiate (HealthBox, pos, Quaternion.identity);
	}
	
	void addSpeedBox() {
		float xMin = transform.position.x - GetComponent<Renderer>().bounds.size.x / 2f;
		float xMax = transform.position.x + GetComponent<Renderer>().bounds.size.x / 2f;
		
		var pos = new Vector2 (Random.Range (xMin, xMax), -13);
		Instantiate (SpeedBox, pos, Quaternion.identity);

		// Each speed box comes with a Countdown object, which shows 10 at start while the box
		// exists.
		var pos2 = new Vector2 (21, 15.5f);
		Instantiate (CountDownObj, pos2, Quaternion.identity);
	}
}
