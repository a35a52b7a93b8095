/*
 * Controls the player ship and its health. Each frame it moves along x from the Horizontal axis,
 * fires a bullet on Fire1 and checks the shared health stored as max_Health on the PlayerScore
 * object's Szamolo, ending the run when it drops to zero. The trigger handler sorts colliders by
 * GameObject name: health boxes add health, enemy projectiles and bombs take one away and flash
 * the sprite, enemies are destroyed with a flash, and speed boxes halve Time.timeScale until
 * Countdown restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Player : MonoBehaviour {
	
	public float PlayerSpeed = 1.0f;
	
	public float cur_Health;
	
	const float ypos = -12.4f;
	public GameObject Explosion;
	
	Vector3 playerPos;
	
	public GameObject bullet;

	SpriteRenderer mySpriteR;
	
	// Use this for initialization
	void Start () {
		mySpriteR = gameObject.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Axis value times PlayerSpeed is added to x; at x 28.5 with input 1 and speed 1 the
		// result 29.5 is clamped to 29.
		float xNew = transform.position.x + Input.GetAxis ("Horizontal") * PlayerSpeed;
		
		// y is pinned to ypos and z to 0, so only x ever moves.
		playerPos = new Vector3 (Mathf.Clamp(xNew, -29f, 29f), ypos, 0);
		
		transform.position = playerPos;
		
		//shot ora
		if (Input.GetButtonDown ("Fire1")) {
			// Each press spawns one bullet at the ship's position; Bullet gives it its upward
			// velocity.
			Instantiate(bullet, transform.position, Quaternion.identity);
			GetComponent<AudioSource>().Play();
		}
		
		//Health
		Robbanas ();
		
	}

	/// <summary>
	/// Health is read fresh every frame, so any script lowering max_Health to 0 or below ends the
	/// run on the next Update.
	/// </summary>
	void Robbanas() {
		cur_Health = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health;
		// Ha nincs eleg eleted akkor meghalsz
		if (cur_Health <= 0) {
			// StartCoroutine runs up to the first yield at once, so the sound and explosion happen
			// before the ship is destroyed.
			StartCoroutine(PlayerExplosion());
			Destroy (gameObject);

			// The score is stored before the scene change so the next scene can read it from
			// PlayerPrefs.
			PlayerPrefs.SetInt("PlayerScorePref", GameObject.Find("PlayerScore").GetComponent<Szamolo>().eredmeny);
			SceneManager.LoadScene ("SaveNameScene");
		}
	}

	void OnTriggerEnter2D(Collider2D obj){
		string collider = obj.gameObject.name;
		
		//HealthBox
		if (collider == "HealthBox(Clone)") {
			cur_Health = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health;
			// Caps health at 9: at 8 it rises to 9, at 9 it stays, but the box is consumed either
			// way.
			if (cur_Health <= 8) {
				cur_Health ++;
				GameObject.Find ("GreenLife").GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, cur_Health);
				GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health = cur_Health;
			}

			Destroy (obj.gameObject);
		}
		
		if(collider == "Enemy(Clone)"){
			// No health is taken here; Enemy's own handler for a collider named Player does that.
			StartCoroutine(PlayerCrash());
			
			Destroy (obj.gameObject);
		}
		
		if (collider == "EnemyBullet(Clone)") {
			cur_Health = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health;
			// Each enemy projectile or bomb takes one health: read the shared value, lower it,
			// resize the GreenLife bar, write it back.
			cur_Health--;
			GameObject.Find ("GreenLife").GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, cur_Health);
			GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health = cur_Health;

			StartCoroutine(PlayerCrash());
			Destroy (obj.gameObject);
		}
		
		if (collider == "EnemyBullet2(Clone)") {
			cur_Health = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health;
			cur_Health--;
			GameObject.Find ("GreenLife").GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, cur_Health);
			GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health = cur_Health;
			
			StartCoroutine(PlayerCrash());
			Destroy (obj.gameObject);
		}
		
		if (collider == "EnemyBullet3(Clone)") {
			cur_Health = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health;
			cur_Health--;
			GameObject.Find ("GreenLife").GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, cur_Health);
			GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health = cur_Health;
			
			StartCoroutine(PlayerCrash());
			Destroy (obj.gameObject);
		}

		if (collider == "Bomb01(Clone)") {
			cur_Health = GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health;
			cur_Health--;
			GameObject.Find ("GreenLife").GetComponent<RectTransform> ().SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, cur_Health);
			GameObject.Find ("PlayerScore").GetComponent<Szamolo> ().max_Health = cur_Health;
			
			StartCoroutine(PlayerCrash());
			Destroy (obj.gameObject);
		}

		
		//SpeedBox
		if (collider == "SpeedBox(Clone)") {
			// Halves Time.timeScale, slowing physics movement and scaled timers until Countdown
			// sets it back to 1.
			Time.timeScale = 0.5f;
			Destroy (obj.gameObject);
		}
		
	}
	
	IEnumerator PlayerExplosion() {
		GameObject.Find("Robbanas").GetComponent<AudioSource>().Play();
		Instantiate(Explosion, transform.position, transform.rotation);
		yield return new WaitForSeconds(2f);	
	}

	IEnumerator PlayerCrash() {
		// Sets the hit color, waits 0.1 seconds, then sets the white color back.
		mySpriteR.color = new Color(255, 0, 0, 255);
		yield return new WaitForSeconds(0.1f);
		mySpriteR.color = new Color(255, 255, 255, 255);
	}

}
