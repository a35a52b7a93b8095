/*
 * Shrinks the button to 90% scale on press and loads the Level01 scene on release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour {

	void OnMouseDown()
	{
		transform.localScale *= 0.9f;
	}
	
	void OnMouseUp()
	{
		SceneManager.LoadScene ("Level01");
	}
}
