/*
 * Shrinks the button to 90% scale on press and loads the Menu scene on release.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ContinueButton : MonoBehaviour {

    void OnMouseDown()
    {
		transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
        SceneManager.LoadScene ("Menu");
	}
}
