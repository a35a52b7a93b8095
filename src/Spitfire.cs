/*
 * Moves a plane leftward by a fixed 0.5 units per frame, firing downward at fireRate intervals
 * only while its x lies strictly between -28 and 28. A player bullet destroys it with sound,
 * explosion and ENEMY_score points, and the bullet goes too; touching the ClearEnemyS object
 * removes it without changing the score.
 */
using UnityEngine;

public class Spitfire : MonoBehaviour {

	public Transform shotSpawn;
	public GameObject shot;
	public GameObject Explosion;

	public float fireRate = 1f;
	public float fireDistance = 3f;
	private float nextFire;


	public int ENEMY_score = 5;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		Vector3 temp = transform.position;
		temp.x -= 0.5f;
		transform.position = temp;

		// From Spawn's start at x 34 the plane reaches 27.5 after 13 frames, the first frame it
		// can fire.
		if (Time.time > nextFire && temp.x < 28 &&temp.x > -28) {
			temp = transform.position;
			temp.y = temp.y - fireDistance;
			// shotSpawn is placed fireDistance below the plane, 3 units by default.
			shotSpawn.position = temp;
			nextFire = Time.time + fireRate;
			Instantiate(shot, shotSpawn.position, shotSpawn.rotation);//fire			
			GetComponent<AudioSource>().Play();
		}
	
	}

	void OnTriggerEnter2D(Collider2D obj){
		string collider = obj.gameObject.name;
		if (collider == "bullet(Clone)") {
			GameObject.Find("Robbanas").GetComponent<AudioSource>().Play();
			GameObject Boom = Instantiate (Explosion, transform.position, Quaternion.identity);
			Destroy (Boom, 4);
			
			Destroy (gameObject);
			
			GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny += ENEMY_score;
			GameObject.Find ("PlayerScore").GetComponent<TextMesh> ().text = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny.ToString ();
			
			Destroy (obj.gameObject);
		}
		
		if (collider == "ClearEnemyS") {
			Destroy (gameObject);
			
		}
	}
}
