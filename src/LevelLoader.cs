/*
 * Maps level i to build index i+1 and loads it asynchronously under a Pro licence, blocking
 * otherwise.
 */
using UnityEngine;

public class LevelLoader {
	
	public static void LoadLevel (int i) {
		if (Application.HasProLicense ()) {
			Application.LoadLevelAsync(i+1);
		} else {
			Application.LoadLevel(i+1);
		}
	}
}
