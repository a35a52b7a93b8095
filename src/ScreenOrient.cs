/*
 * Limits automatic rotation to landscape: the screen is first set to LandscapeLeft, then to
 * AutoRotation, so it may turn between left and right landscape but never to portrait.
 */
using UnityEngine;

public class ScreenOrient : MonoBehaviour{

	void Start(){
		// enable specific orientations by: 
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		
		//screen orientation:
		Screen.orientation = ScreenOrientation.AutoRotation;
		
	}
	
	void Update(){
		
	}
}
