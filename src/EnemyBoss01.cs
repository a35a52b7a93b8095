/*
 * Runs the boss: each frame it slides toward the Player's x, fires downward at a fixed rate and
 * copies the current score into the PlayerScorePref preference. Every player bullet that hits
 * costs it one health, flashes the sprite and scores a point, with the BGreenLife bar resized to
 * the remaining health; the hit that lands at health 1 or less explodes it instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class EnemyBoss01 : MonoBehaviour {
	
	int pontok;
	int SceneID;
	int NextSceneID;
	
	public GameObject Explosion;
	public int cur_Health = 10;

	Vector3 BossPos;
	
	float speedmin = -0.02f;
	float speedpls = +0.02f;

	SpriteRenderer mySpriteR;
	
	//Projectile
	public GameObject shot;
	public Transform shotSpawn;
	public float fireRate = 1f;
	public float fireDistance = 4f;
	private float nextFire;
	// Use this for initialization
	void Start () {
		mySpriteR = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		//Movement
		Vector3 temp = transform.position;
		// Both checks can run in one frame: when the Player is level or within 0.02 to the right,
		// the +0.02 is undone by the -0.02, so the boss holds still instead of stepping back and
		// forth.
		if (GameObject.Find("Player").GetComponent<Transform>().position.x >= temp.x)
			temp.x += speedpls;
		if (GameObject.Find("Player").GetComponent<Transform>().position.x <= temp.x)
			temp.x += speedmin;
		
		transform.position = temp;
		
		//Fire
		if (Time.time > nextFire) {
			temp = transform.position;
			temp.y = temp.y - fireDistance;
			shotSpawn.position = temp;
			nextFire = Time.time + fireRate;
			Instantiate(shot, shotSpawn.position, shotSpawn.rotation);//fire			
			GetComponent<AudioSource>().Play();
		}
		
		//HighScore
		pontok = GameObject.Find("PlayerScore").GetComponent<Szamolo>().eredmeny;
		// Written every frame, so the stored score stays current while the boss lives.
		PlayerPrefs.SetInt("PlayerScorePref", pontok);
	}

	IEnumerator WaitSec() {
		yield return new WaitForSeconds(2f);	
	}

	IEnumerator BossCrash() {
		// Sets the hit color, waits 0.1 seconds, then sets the white color back.
		mySpriteR.color = new Color(255, 0, 0, 255);
		yield return new WaitForSeconds(0.1f);
		mySpriteR.color = new Color(255, 255, 255, 255);
	}

	void OnTriggerEnter2D(Collider2D obj){
		string collider = obj.gameObject.name;
		
		if (collider == "bullet(Clone)") {
			// With the default 10 health, hits one to nine lower it to 1 and the tenth destroys
			// the boss, scoring 10 points in total.
			if(cur_Health > 1){
			cur_Health--;
			Destroy (obj.gameObject);
			StartCoroutine(BossCrash());
			GameObject.Find("PlayerScore").GetComponent<Szamolo>().eredmeny ++;
			GameObject.Find("PlayerScore").GetComponent<TextMesh>().text = GameObject.Find("PlayerScore").GetComponent<Szamolo>().eredmeny.ToString();
			GameObject.Find("BGreenLife").GetComponent<RectTransform>().SetSizeWithCurrentAnchors ( RectTransform.Axis.Horizontal, cur_Health);
		}
			else {
				GameObject.Find("Robbanas").GetComponent<AudioSource>().Play();
				// The explosion object is cleaned up after 4 seconds.
				GameObject Boom = Instantiate (Explosion, transform.position, Quaternion.identity);
				Destroy (Boom, 4);
				
				GameObject.Find("PlayerScore").GetComponent<Szamolo>().eredmeny ++;
				GameObject.Find("PlayerScore").GetComponent<TextMesh>().text = GameObject.Find("PlayerScore").GetComponent<Szamolo>().eredmeny.ToString();
				
				Destroy (obj.gameObject);
				
				
				Destroy (gameObject);
				
				StartCoroutine(WaitSec());
			}
		}

	}
}
