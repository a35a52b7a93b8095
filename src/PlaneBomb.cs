/*
 * Moves a bomb straight down and removes it once offscreen. A player bullet destroys it along with
 * the bullet, plays the explosion sound, spawns an explosion cleaned up after 4 seconds and adds
 * ENEMY_score to the shared score. Touching the ClearEnemy object instead removes it and takes one
 * point away.
 */
using UnityEngine;

public class PlaneBomb : MonoBehaviour {
	
	public int speed = 10;
	public GameObject Explosion;
	
	public int ENEMY_score = 1;

	// Use this for initialization
	void Start () {
		Vector2 temp = GetComponent<Rigidbody2D> ().velocity;
		// Negated so the default 10 becomes a y velocity of -10.
		temp.y = speed * -1;
		GetComponent<Rigidbody2D> ().velocity = temp;
	}
	
	void OnBecameInvisible(){
		Destroy (gameObject);
		
	}
	
	void OnTriggerEnter2D(Collider2D obj){
		string collider = obj.gameObject.name;
		if (collider == "bullet(Clone)") {
			GameObject.Find("Robbanas").GetComponent<AudioSource>().Play();
			GameObject Boom = Instantiate (Explosion, transform.position, Quaternion.identity);
			Destroy (Boom, 4);
			
			// Destroy is deferred to the end of the frame, so the lines below still run.
			Destroy (gameObject);

			GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny += ENEMY_score;
			GameObject.Find ("PlayerScore").GetComponent<TextMesh> ().text = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny.ToString ();
			
			Destroy (obj.gameObject);
		}
		
		if (collider == "ClearEnemy") {
			Destroy (gameObject);
			
			GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny--;
			GameObject.Find ("PlayerScore").GetComponent<TextMesh> ().text = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().eredmeny.ToString ();
			
		}

	}
}
