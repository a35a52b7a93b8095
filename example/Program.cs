// The console host: it plays the engine's part for the scripts of src/ on the stand-in engine, starting at
// Menu and reading one command a line until the input ends or Quit is pressed.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Set by the handler that Main adds to Application.quitting.
	/// </summary>
	static bool quit;

	public static void Main () {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.quitting += () => quit = true;
		Scenes.Load ("Menu");
		string line;
		// quit is tested before each read, so nothing after the quitting line is read.
		while (!quit && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	/// <summary>
	/// "wait 1.05" runs Math.Round(63.0) = 63 frames. "fire" runs no frame, so the next frame reads
	/// fire1 and clears it.
	/// </summary>
	public static void Run (string line) {
		// The split gives three pieces at most, so "type Name Ann Lee" keeps "Ann Lee" whole.
		var w = line.Split (' ', 3);
		var target = GameObject.Find (w.Length > 1 ? w[1] : "");
		float.TryParse (w.Length > 1 ? w[1] : "", NumberStyles.Float, CultureInfo.InvariantCulture, out var number);
		if (w[0] == "click" && target != null) {
			target.SendMessage ("OnMouseDown");
			// The frame after each message lets it act; a scene load asked for in OnMouseUp is
			// built by the second frame.
			Host.Frame ();
			target.SendMessage ("OnMouseUp");
			Host.Frame ();
		} else if (w[0] == "type" && target?.GetComponent<Text> () != null)
			target.GetComponent<Text> ().text = w.Length > 2 ? w[2] : "";
		else if (w[0] == "axis")
			Input.horizontal = number;
		else if (w[0] == "tilt")
			Input.acceleration.x = number;
		else if (w[0] == "fire")
			Input.fire1 = true;
		else if (w[0] == "wait")
			for (int i = 0; i < Math.Round (number * 60); i++) Host.Frame ();
		else if (w[0] == "show")
			Show ();
		else
			Console.WriteLine ("commands: click NAME, type NAME TEXT, axis X, tilt X, fire, wait SECONDS, show");
	}

	static void Show () {
		Console.WriteLine ($"scene {SceneManager.sceneName} time {Time.time:0.##} timeScale {Time.timeScale}");
		foreach (var go in Host.objects) {
			// The text comes from the first of TextMesh, GUIText or Text that the object has; the
			// width is shown only when it has none of them.
			var text = go.GetComponent<TextMesh> ()?.text ?? go.GetComponent<GUIText> ()?.text ?? go.GetComponent<Text> ()?.text;
			var bar = go.GetComponent<RectTransform> ();
			Console.WriteLine ($"{go.name} {go.transform.position.x:0.##} {go.transform.position.y:0.##}"
				+ (text != null ? " \"" + text.Replace ("\n", "\\n") + "\"" : bar != null ? " width " + bar.sizeDelta.x : ""));
		}
	}
}
