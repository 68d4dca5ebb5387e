// Runs the levels as the example's host does: the same builders, input set before the frames.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Play {
	static Play () {
		Screen.width = 1024;
		Screen.height = 768;
		Levels.Register ();
	}

	public static void Level (int buildIndex) {
		Application.LoadLevel (buildIndex);
	}

	public static void Build (Action builder) {
		Engine.Build (builder);
	}

	public static void Frames (int n) {
		for (int i = 0; i < n; i++) Engine.Frame ();
	}

	public static T[] All<T> () {
		return Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<T> ()).Where (c => c != null).ToArray ();
	}

	public static T Find<T> () {
		return All<T> ().FirstOrDefault ();
	}

	public static int Count (string name) {
		return Engine.objects.Count (o => o.name == name && o.activeInHierarchy);
	}

	public static bool Shows (string line) {
		return Engine.screen.Any (s => s.EndsWith (line));
	}

	// What the program prints, logs and plays while it runs.
	public static string Output (Action run) {
		TextWriter o = Console.Out, e = Console.Error;
		StringWriter w = new StringWriter ();
		Console.SetOut (w);
		Console.SetError (w);
		try { run (); } finally { Console.SetOut (o); Console.SetError (e); }
		return w.ToString ();
	}
}
