/*
 * Reads the best player's name and score from HighScore.dat under Application.persistentDataPath
 * and shows them in charText. Start builds the path before calling DisplayValues; with a null path
 * File.Exists returns false and nothing is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class LoadHighScoreList : MonoBehaviour {

	public Text charText;
	
	String path;
	String readText;
	
	// Use this for initialization
	void Start () {
		path = Path.Combine (Application.persistentDataPath, "HighScore.dat");
		DisplayValues ();
	}

	public void DisplayValues(){
		// With no file the text is left as it is.
		if(File.Exists(path)){
			String name;
			int score;
			// Expects a length-prefixed string followed by a 4-byte int, as BinaryWriter writes
			// them; the using block closes the file before the text is built.
			using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open))) {
				name = reader.ReadString();
				score = reader.ReadInt32();
			}
			
			
			charText.text = "Best Player: \n";
			charText.text += "\n";
			charText.text += name + "\n";
			charText.text += score;
		}
	}
}
