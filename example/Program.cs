/*
 * The host's part, as the engine's player: sets the screen, registers the levels, starts the one
 * named on the command line (a build index, 0 when none is named) and runs typed commands.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		Screen.width = 1024;
		Screen.height = 768;
		Levels.Register ();
		// A first argument of n above 0 goes to LevelLoader as n - 1, so "2" gives LoadLevel (1).
		// An argument of 0, a negative one, or none loads build index 0 directly.
		int index = args.Length > 0 ? int.Parse (args[0]) : 0;
		if (index > 0) {
			LevelLoader.LoadLevel (index - 1);
		} else {
			Application.LoadLevel (0);
		}
		string line;
		// Commands are read until input ends. Blank lines and lines starting with "#" are skipped.
		while ((line = Console.ReadLine ()) != null) {
			string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith ("#")) continue;
			try {
				Run (w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Console.WriteLine ("bad command: " + line);
			}
		}
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same under any system locale.
	/// </summary>
	static float F (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	static void Run (string[] w) {
		switch (w[0]) {
		case "frames":
			// A count of 0 or less runs no frame.
			for (int i = int.Parse (w[1]); i > 0; i--) Engine.Frame ();
			break;
		case "touch":
		case "drag":
			Input.SetTouch (int.Parse (w[1]), F (w[2]), F (w[3]));
			break;
		case "lift":
			Input.LiftTouch (int.Parse (w[1]));
			break;
		case "key":
			Input.PressKey (Enum.Parse<KeyCode> (w[1], true));
			break;
		case "mouse":
			Input.mousePresent = w[1] == "on";
			break;
		case "press":
		case "release":
			// The coordinates are GUI coordinates with y down, unlike touch coordinates.
			Input.SetMouseButton (w[0] == "press", F (w[1]), F (w[2]));
			break;
		case "screen":
			foreach (string s in Engine.screen) Console.WriteLine (s);
			break;
		case "objects":
			foreach (GameObject go in Engine.objects.Where (o => o.activeInHierarchy)) {
				DestroyableObject d = go.GetComponent<DestroyableObject> ();
				Console.WriteLine (go.name + " " + go.transform.position + (d ? " health " + d.currentHealth : ""));
			}
			break;
		default:
			Console.WriteLine ("unknown command: " + w[0]);
			break;
		}
	}
}
