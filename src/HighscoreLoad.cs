/*
 * Shrinks the button to 90% scale on press and loads the Scores scene on release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HighscoreLoad : MonoBehaviour {
	void OnMouseDown()
	{
		transform.localScale *= 0.9f;
	}
	
	void OnMouseUp()
	{
		SceneManager.LoadScene ("Scores");
	}

}
