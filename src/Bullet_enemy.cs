/*
 * Sends the enemy shot downward by negating speed, so the default 8 becomes a y velocity of -8,
 * and destroys it once offscreen.
 */
using UnityEngine;

public class Bullet_enemy : MonoBehaviour {
	
	public int speed = 8;
	
	// Use this for initialization
	void Start () {
		Vector2 temp = GetComponent<Rigidbody2D> ().velocity;
		temp.y = speed * -1;
		GetComponent<Rigidbody2D> ().velocity = temp;
	}
	
	void OnBecameInvisible(){
		Destroy (gameObject);
		
	}
}
