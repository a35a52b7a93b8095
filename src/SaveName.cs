using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;

public class SaveName : MonoBehaviour {

	public Text nameText;

	void OnMouseUp()
	{
		String path = Path.Combine (Application.persistentDataPath, "HighScore.dat");
		int score = PlayerPrefs.GetInt ("PlayerScorePref");
		// The best player stays unless this score beats the saved one; LoadHighScoreList reads the same layout.
		if (File.Exists (path)) {
			using (BinaryReader reader = new BinaryReader (File.Open (path, FileMode.Open))) {
				reader.ReadString ();
				if (reader.ReadInt32 () >= score)
					return;
			}
		}
		using (BinaryWriter writer = new BinaryWriter (File.Open (path, FileMode.Create))) {
			writer.Write (nameText.text);
			writer.Write (score);
		}
	}
}
