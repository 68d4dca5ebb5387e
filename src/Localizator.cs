/*
 * Strings by key for the default language, from Resources/Localization/LANGUAGE.txt, lines
 * key=value. The system language, or English where it has no file; an unknown key gives the key.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Localizator {
	public static SystemLanguage defaultLanguage;

	private static Dictionary<string, string> strings = new Dictionary<string, string> ();

	static Localizator () {
		defaultLanguage = Application.systemLanguage;
		TextAsset file = Resources.Load ("Localization/" + defaultLanguage) as TextAsset;
		if (file == null) {
			defaultLanguage = SystemLanguage.English;
			file = Resources.Load ("Localization/English") as TextAsset;
		}
		foreach (string line in file.text.Split ('\n')) {
			int i = line.IndexOf ('=');
			if (i > 0) {
				strings[line.Substring (0, i).Trim ()] = line.Substring (i + 1).Trim ();
			}
		}
	}

	public static string GetString (string key) {
		string value;
		if (strings.TryGetValue (key, out value)) {
			return value;
		}
		return key;
	}
}
