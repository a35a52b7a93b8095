/*
 * Shows a countdown after a speed box is taken: counting runs only once no SpeedBox(Clone) is left
 * and a Countdown(Clone) exists, lowering szamolo by one each frame and showing a tenth of it.
 * When szamolo reaches zero it restores Time.timeScale to 1 and removes itself.
 */
using UnityEngine;
using System.Collections;

public class Countdown : MonoBehaviour {

	public TextMesh CountdownText;

	int szamolo2;
	int szamolo = 1000;
	// Use this for initialization
	void Start () {
		if (GameObject.Find ("SpeedBox(Clone)") != null) {
			CountdownText.text = "10";
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GameObject.Find("SpeedBox(Clone)")== null && GameObject.Find("Countdown(Clone)") != null){
			StartCoroutine (Szamolas());
			szamolo--;
			// Integer division: 1000 becomes 999 on the first counted frame and shows 99, and the
			// object goes after 1000 counted frames.
			szamolo2 = szamolo / 10;
			CountdownText.text = szamolo2.ToString();
			if (szamolo <= 0) {
				// Undoes the 0.5 slow-down that Player sets when it touches a speed box.
				Time.timeScale = 1;
				CountdownText.text = string.Empty;
				Destroy(gameObject);
			}
		}
	}

	IEnumerator Szamolas(){
		yield return new WaitForSeconds(10f);
	}
}
