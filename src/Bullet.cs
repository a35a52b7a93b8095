/*
 * Sets the bullet's y velocity to speed, upward, and destroys it once no camera renders it.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public int speed = 6;

	// Use this for initialization
	void Start () {
		Vector2 temp = GetComponent<Rigidbody2D> ().velocity;
		temp.y = speed;
		GetComponent<Rigidbody2D> ().velocity = temp;
	}
	
	void OnBecameInvisible(){
		Destroy (gameObject);

	}
}
