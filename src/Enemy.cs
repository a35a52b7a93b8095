/*
 * Drives a basic enemy: it falls at a fixed velocity, fires shots downward at a fixed interval and
 * despawns after 8 seconds. Its trigger handler covers being shot by a player bullet, reaching the
 * ClearEnemy object, or ramming the Player. Score and player health both live on the Szamolo
 * component of the PlayerScore object, so each branch reads that value, changes it and writes it
 * back, refreshing the score text or the GreenLife bar.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Enemy : MonoBehaviour {

	public int speed = -5;
	public GameObject Explosion;
	public float cur_Health;
	public int ENEMY_score = 2;

	public GameObject shot;
	public Transform shotSpawn;
	public float fireRate = 1f;
	public float fireDistance = 3f;
	private float nextFire;
	// Use this for initialization
	void Start () {
		
		Vector2 temp = GetComponent<Rigidbody2D> ().velocity;
		// speed is negative, so the default -5 gives a downward y velocity while the x velocity is
		// kept.
		temp.y = speed;
		GetComponent<Rigidbody2D> ().velocity = temp;
		
		// Timed removal 8 seconds after spawn, whether or not the enemy was hit.
		Destroy (gameObject, 8);
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 temp = transform.position;

		// nextFire starts at 0, so the first shot comes as soon as Time.time exceeds 0; with
		// fireRate 1 the next follows a second later.
		if (Time.time > nextFire) {
			temp = transform.position;
			// shotSpawn is moved fireDistance below the enemy; at y 10 with the default 3 the shot
			// appears at y 7.
			temp.y -= fireDistance;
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

			// Destroy takes effect at the end of the frame, so the score update below still runs.
			Destroy (gameObject);

			GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny += ENEMY_score;
			GameObject.Find ("PlayerScore").GetComponent<TextMesh> ().text = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny.ToString ();

			Destroy (obj.gameObject);
		}

			if (collider == "ClearEnemy") {
				Destroy (gameObject);

				// An enemy that gets past costs one point and one health.
				GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny--;
				GameObject.Find ("PlayerScore").GetComponent<TextMesh> ().text = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny.ToString ();

				cur_Health = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health;
				cur_Health--;
				// Bar width in units equals health, so 9 health gives width 9 and this hit shrinks
				// it to 8.
				GameObject.Find ("GreenLife").GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, cur_Health);
				GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health = cur_Health;
			}
			if(collider == "Player"){
				cur_Health = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health;
				cur_Health--;
				GameObject.Find ("GreenLife").GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, cur_Health);
				GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health = cur_Health;

				GameObject.Find ("Robbanas").GetComponent<AudioSource> ().Play (); 

				// The enemy itself is not destroyed in this branch.
				Instantiate (Explosion, transform.position, transform.rotation);
			}
	}
}
