using UnityEngine;

public class GravityAcces : MonoBehaviour {

	public int speed = 10;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Device tilt on x moves the object sideways each frame, scaled by speed.
		transform.Translate (Input.acceleration.x * speed, 0, 0);
	}
}
