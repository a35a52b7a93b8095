/*
 * Shrinks the button to 90% scale on press and quits the application on release.
 */
using UnityEngine;

public class CloseButton : MonoBehaviour {

    void OnMouseDown()
    {
		transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
        Application.Quit ();
	}
}
